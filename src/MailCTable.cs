/*
 * Reads the Mail table into list and builds the id-to-row lookup in table.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class MailList : AssetList<MailModel>
{
	public MailList()
	{
		
	}
}
public partial class MailCTable : CTable<int, MailModel, MailList>
{
	public static void Init()
	{
		TableName = "Mail";
		list = (DataLoader.Instance.GetTable(TableName) as MailList).list;
		for (int i = 0; i < list.Count; i++)
		{
			// Repeated ids are logged, and table keeps the earliest row for each one.
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("MailCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
