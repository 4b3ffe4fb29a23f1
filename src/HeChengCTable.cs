/*
 * Fills list from DataLoader's HeCheng table and indexes every row by its int id.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class HeChengList : AssetList<HeChengModel>
{
	public HeChengList()
	{
		
	}
}
public partial class HeChengCTable : CTable<int, HeChengModel, HeChengList>
{
	public static void Init()
	{
		TableName = "HeCheng";
		list = (DataLoader.Instance.GetTable(TableName) as HeChengList).list;
		for (int i = 0; i < list.Count; i++)
		{
			// Rows are handled in list order, so for a repeated id the earliest row is the one
			// stored.
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("HeChengCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
