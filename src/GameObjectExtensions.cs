/*
 * Two GameObject helpers: one collects the direct children by walking its Transform, the other
 * makes an empty child under it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// GameObject の拡張メソッド
/// </summary>
public static class GameObjectExtensions
{
	/// <summary>
	/// 直下の子オブジェクトを返す
	/// </summary>
	public static List<GameObject> GetChildren(this GameObject self)
	{
		var children = new List<GameObject>();
		foreach (Transform child in self.transform)
		{
			children.Add(child.gameObject);
		}
		return children;
	}

	/// <summary>
	/// 子オブジェクトを作って返す
	/// </summary>
	public static GameObject CreateChild(this GameObject self, string name)
	{
		var child = new GameObject(name);
		// With false, the child keeps default local position, rotation and scale instead of
		// holding its world pose.
		child.transform.SetParent(self.transform, false);
		return child;
	}
}
