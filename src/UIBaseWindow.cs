/*
 * Base for stack windows: OnWindowEnter runs after a push and does nothing here.
 */
using UnityEngine;

public class UIBaseWindow : MonoBehaviour
{
	public virtual void OnWindowEnter()
	{
	}
}
