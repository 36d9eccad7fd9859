/*
 * Depth-first search by name that checks each child before that child's descendants. The first
 * name match ends the search, even when that object lacks T and null comes back.
 */
using UnityEngine;

public class GameUtility
{
	/// <summary>
	/// 深度优先查找子物体（包括未激活的），返回其组件 T，找不到时返回 null
	/// </summary>
	public static T FindDeepChild<T>(GameObject parent, string name) where T : Component
	{
		for (int i = 0; i < parent.transform.childCount; i++)
		{
			GameObject child = parent.transform.GetChild(i).gameObject;
			if (child.name == name)
				return child.GetComponent<T>();
			T found = FindDeepChild<T>(child, name);
			if (found != null)
				return found;
		}
		return null;
	}
}
