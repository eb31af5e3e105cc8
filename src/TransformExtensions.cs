/*
 * One-call Transform setters for scale or a single axis. Each builds a new Vector3, since Vector3
 * is a struct and its fields cannot be set through the property. AddPositionX works in world
 * space, AddLoacalPositionX relative to the parent.
 */
using UnityEngine;

/// <summary>
/// Transform の拡張メソッド
/// </summary>
public static class TransformExtensions
{
	public static void SetLocalScale(this Transform self, float x, float y, float z)
	{
		self.localScale = new Vector3(x, y, z);
	}

	public static void SetLocalPositionX(this Transform self, float x)
	{
		self.localPosition = new Vector3(x, self.localPosition.y, self.localPosition.z);
	}

	public static void AddPositionX(this Transform self, float x)
	{
		self.position += new Vector3(x, 0, 0);
	}

	public static void AddLoacalPositionX(this Transform self, float x)
	{
		self.localPosition += new Vector3(x, 0, 0);
	}
}
