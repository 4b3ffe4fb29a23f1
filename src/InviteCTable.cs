/*
 * Fills list with the Invite rows from DataLoader and indexes them by id in table.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class InviteList : AssetList<InviteModel>
{
	public InviteList()
	{
		
	}
}
public partial class InviteCTable : CTable<int, InviteModel, InviteList>
{
	public static void Init()
	{
		TableName = "Invite";
		list = (DataLoader.Instance.GetTable(TableName) as InviteList).list;
		for (int i = 0; i < list.Count; i++)
		{
			// A repeated id is logged and left out of table, but it stays in list.
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("InviteCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
