/*
 * Fills list with OnlineAward rows from DataLoader and maps every unique id to its row in table.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class OnlineAwardList : AssetList<OnlineAwardModel>
{
	public OnlineAwardList()
	{
		
	}
}
public partial class OnlineAwardCTable : CTable<int, OnlineAwardModel, OnlineAwardList>
{
	public static void Init()
	{
		TableName = "OnlineAward";
		list = (DataLoader.Instance.GetTable(TableName) as OnlineAwardList).list;
		for (int i = 0; i < list.Count; i++)
		{
			// Example: ids 2, 5, 2 leave table with 2 and 5, and one logged error for id 2.
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("OnlineAwardCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
