/*
 * Takes the HudRes rows into the static list and adds each unique id to table.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class HudResList : AssetList<HudResModel>
{
	public HudResList()
	{
		
	}
}
public partial class HudResCTable : CTable<int, HudResModel, HudResList>
{
	public static void Init()
	{
		TableName = "HudRes";
		list = (DataLoader.Instance.GetTable(TableName) as HudResList).list;
		for (int i = 0; i < list.Count; i++)
		{
			// For repeated ids, only the first row enters table; every later copy produces one
			// logged error.
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("HudResCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
