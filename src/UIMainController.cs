/*
 * Lazily created singleton that keeps a stack of open UITypes. Push activates the window of that
 * name, records it and calls its OnWindowEnter. Clear pops and deactivates every entry.
 */
using System.Collections.Generic;

/// <summary>
/// 界面栈
/// </summary>
public class UIMainController
{
	private static UIMainController instance;
	private readonly Stack<UIType> _uiStack = new Stack<UIType>();

	public static UIMainController GetInstance()
	{
		if (instance == null)
			instance = new UIMainController();
		return instance;
	}

	public void Push(UIType type)
	{
		// When no descendant has that name, window is null and Push throws before anything is
		// recorded.
		UIBaseWindow window = UIWindowManager.GetInstance().GetWindow(type);
		window.gameObject.SetActive(true);
		_uiStack.Push(type);
		window.OnWindowEnter();
	}

	public void Clear()
	{
		while (_uiStack.Count > 0)
			UIWindowManager.GetInstance().GetWindow(_uiStack.Pop()).gameObject.SetActive(false);
	}

	public UIType GetCurrentUIType()
	{
		// An empty stack reports None.
		return _uiStack.Count > 0 ? _uiStack.Peek() : UIType.None;
	}
}
