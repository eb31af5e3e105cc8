/*
 * Spaces the children evenly on a circle of _radius around this object's position. They are placed
 * in name order, starting at the top and going clockwise. OnValidate re-runs the layout whenever a
 * value is edited in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class CircleDeployer : MonoBehaviour
{
	[SerializeField] private float _radius = default;

	private void OnValidate()
	{
		this.Deploy();
	}

	[ContextMenu("Deploy")]
	public void Deploy()
	{
		var list = new List<GameObject>();

		foreach(Transform t in this.transform)
		{
			list.Add(t.gameObject);
		}
		list.Sort((a, b) => string.Compare(a.name, b.name));

		// With 4 children the step is 90 degrees, so the angles 90, 0, -90 and -180 place them at
		// top, right, bottom and left.
		var delta = 360f / this.transform.childCount;

		for (var i = 0; i < list.Count; i++)
		{
			var pos = this.transform.position;
			var angle = (90f - delta * i) * Mathf.Deg2Rad;
			pos.x += this._radius * Mathf.Cos(angle);
			pos.y += this._radius * Mathf.Sin(angle);

			list[i].transform.position = pos;
		}
	}
}
