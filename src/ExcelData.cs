using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// エクセルデータ。
/// </summary>
public class ExcelData : ScriptableObject
{
	/// <summary>
	/// 行データリスト。
	/// </summary>
	public List<RowData> RowDataList = new List<RowData>();
	
	/// <summary>
	/// 列データのリストを取得する。
	/// </summary>
	/// <returns></returns>
	/// <param name="columnNo">Column no.</param>
	public List<string> GetColumnDataList(int columnNo)
	{
		// One entry per row, in row order; no rows gives an empty list.
		List<string> columnDataList = new List<string>();
		
		foreach(var rowData in this.RowDataList)
		{
			// columnNo must be valid for every row; a shorter row throws
			// ArgumentOutOfRangeException.
			columnDataList.Add(rowData.DataList[columnNo]);
		}
		
		return columnDataList;
	}
	
	/// <summary>
	/// 行。
	/// </summary>
	[Serializable]
	public class RowData
	{
		/// <summary>
		/// 行データリスト。
		/// </summary>
		public List<string> DataList = new List<string>();
	}
}
