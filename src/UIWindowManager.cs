/*
 * Awake publishes the instance, which stays null until then. Each GetWindow searches its
 * descendants for the UIType name, inactive ones included.
 */
using UnityEngine;

/// <summary>
/// 挂在 UI 根节点上，窗口是以 UIType 命名的子物体
/// </summary>
public class UIWindowManager : MonoBehaviour
{
	private static UIWindowManager instance;

	public static UIWindowManager GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	public UIBaseWindow GetWindow(UIType type)
	{
		return GameUtility.FindDeepChild<UIBaseWindow>(this.gameObject, type.ToString());
	}
}
