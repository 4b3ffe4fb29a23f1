/*
 * Loads GuildIcon rows into the static list and adds each unique id to table, logging repeats.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class GuildIconList : AssetList<GuildIconModel>
{
	public GuildIconList()
	{
		
	}
}
public partial class GuildIconCTable : CTable<int, GuildIconModel, GuildIconList>
{
	public static void Init()
	{
		TableName = "GuildIcon";
		list = (DataLoader.Instance.GetTable(TableName) as GuildIconList).list;
		for (int i = 0; i < list.Count; i++)
		{
			// With ids 4, 4, table keeps only the first row; the second produces one error log.
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("GuildIconCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
