/*
 * Adds a click handler to a button's onClick event.
 */
using UnityEngine.Events;
using UnityEngine.UI;

public class EventTriggerListener
{
	public static void OnClickAddListener(Button button, UnityAction action)
	{
		button.onClick.AddListener(action);
	}
}
