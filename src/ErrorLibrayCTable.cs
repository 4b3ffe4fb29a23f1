/*
 * Takes the ErrorLibray rows from DataLoader and indexes them by id, so lookups go through table.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class ErrorLibrayList : AssetList<ErrorLibrayModel>
{
	public ErrorLibrayList()
	{
		
	}
}
public partial class ErrorLibrayCTable : CTable<int, ErrorLibrayModel, ErrorLibrayList>
{
	public static void Init()
	{
		// TableName must be set before GetTable, since the same name selects the data and appears
		// in no other step here.
		TableName = "ErrorLibray";
		list = (DataLoader.Instance.GetTable(TableName) as ErrorLibrayList).list;
		for (int i = 0; i < list.Count; i++)
		{
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("ErrorLibrayCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
