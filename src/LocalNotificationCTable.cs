/*
 * Loads LocalNotification rows from DataLoader into list and indexes them by int id in table,
 * keeping the first row for each id.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class LocalNotificationList : AssetList<LocalNotificationModel>
{
	public LocalNotificationList()
	{
		
	}
}
public partial class LocalNotificationCTable : CTable<int, LocalNotificationModel, LocalNotificationList>
{
	public static void Init()
	{
		TableName = "LocalNotification";
		list = (DataLoader.Instance.GetTable(TableName) as LocalNotificationList).list;
		for (int i = 0; i < list.Count; i++)
		{
			// Example: ids 10, 11, 10 add two entries to table and log "exsit id:10" once, while
			// list.Count stays 3.
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("LocalNotificationCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
