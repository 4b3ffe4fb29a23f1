/*
 * Loads Hud rows from DataLoader into list and indexes them by int id in table.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class HudList : AssetList<HudModel>
{
	public HudList()
	{
		
	}
}
public partial class HudCTable : CTable<int, HudModel, HudList>
{
	public static void Init()
	{
		TableName = "Hud";
		list = (DataLoader.Instance.GetTable(TableName) as HudList).list;
		for (int i = 0; i < list.Count; i++)
		{
			// An empty list leaves table unchanged, because the loop body never runs.
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("HudCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
