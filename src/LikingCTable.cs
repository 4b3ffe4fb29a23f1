/*
 * Fills list from DataLoader's Liking table and maps each distinct int id to its row.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class LikingList : AssetList<LikingModel>
{
	public LikingList()
	{
		
	}
}
public partial class LikingCTable : CTable<int, LikingModel, LikingList>
{
	public static void Init()
	{
		TableName = "Liking";
		list = (DataLoader.Instance.GetTable(TableName) as LikingList).list;
		for (int i = 0; i < list.Count; i++)
		{
			// A duplicate id leaves the first stored row in place and only writes an error log.
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("LikingCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
