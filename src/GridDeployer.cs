/*
 * Lays the children out in a grid along two chosen local axes. Each child's index steps along the
 * previous axis. When _limit is set, the children wrap into rows along the next axis. Each axis is
 * either centred on the origin or starts at 0, depending on its pivot. OnValidate keeps the two
 * axes different, clamps the limit at 0 and redeploys.
 */
using UnityEngine;
using System.Collections.Generic;

public class GridDeployer : MonoBehaviour
{
	private enum Type
	{
		x,
		y,
		z,
	}

	public enum PivotType
	{
		Center,
		First,
	}

	[SerializeField]
	private Type _previousDimension = Type.x;
	[SerializeField]
	private Type _nextDimension = Type.y;
	[SerializeField]
	private float _previousSpace = 1;
	[SerializeField]
	private float _nextSpace = 1;
	[SerializeField]
	private PivotType _previousPivot;
	[SerializeField]
	private PivotType _nextPivot;
	[SerializeField, Header("0 == Unlimit")]
	private int _limit = 0;

	public PivotType PreviousPivot
	{
		set { this._previousPivot = value; }
	}

	public PivotType NextPivot
	{
		set { this._nextPivot = value; }
	}

	public Vector2 Space
	{
		get { return new Vector2(this._previousSpace, this._nextSpace); }
		set
		{
			this._previousSpace = value.x;
			this._nextSpace = value.y;
		}
	}

	public int Limit
	{
		set { this._limit = value; }
	}

	private void OnValidate()
	{
		// If both axes are the same, the loop tries x, y and z for the next axis until they
		// differ. Both x gives next y; both y gives next x.
		foreach (Type type in System.Enum.GetValues(typeof(Type)))
		{
			if (this._previousDimension != this._nextDimension) break;
			this._nextDimension = type;
		}

		this._limit = Mathf.Max(0, this._limit);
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

		// With no limit, 5 children at spacing 1 start at -2, which gives -2 to 2.
		var defaultPreviousPos = -this._previousSpace * (list.Count - 1) / 2;
		var nextPos = 0f;

		if (this._limit != 0)
		{
			// With limit 3 and 7 children, columns start at -1 and give -1, 0, 1. There are
			// ceil(7/3) = 3 rows, so rows start at -1.
			defaultPreviousPos = -this._previousSpace * ((Mathf.Min(this._limit, list.Count) - 1) / 2f);
			var xLineNum = Mathf.CeilToInt((float)list.Count / this._limit);
			nextPos = -this._nextSpace * ((xLineNum - 1) / 2f);
		}

		if (this._previousPivot == PivotType.First)
		{
			defaultPreviousPos = 0;
		}

		if (this._nextPivot == PivotType.First)
		{
			nextPos = 0;
		}

		for (var nn = 0; nn < list.Count; nn++)
		{
			var n = nn;
			var previousPos = defaultPreviousPos;
			var nextPos2 = nextPos;

			if (this._limit != 0)
			{
				n = nn % this._limit;
				// Integer division gives the row index, so child 4 lands in column 1 and row 1,
				// both at 0.
				nextPos2 += this._nextSpace * (nn / this._limit);
			}

			previousPos += this._previousSpace * n;

			// The axis that is used by neither dimension stays at 0.
			var pos = Vector3.zero;
			pos = this.UpdatePosFromeDimension(pos, this._previousDimension, previousPos);
			pos = this.UpdatePosFromeDimension(pos, this._nextDimension, nextPos2);

			list[nn].transform.localPosition = pos;
		}
	}

	// 対象のディメンジョンに値を適用します
	private Vector3 UpdatePosFromeDimension(Vector3 pos, Type dimension, float value)
	{
		if (dimension == Type.x) pos.x = value;
		else if (dimension == Type.y) pos.y = value;
		else if (dimension == Type.z) pos.z = value;
		return pos;
	}
}
