/*
 * Reads the Guide table from DataLoader, keeping the rows in list and an id lookup in table.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class GuideList : AssetList<GuideModel>
{
	public GuideList()
	{
		
	}
}
public partial class GuideCTable : CTable<int, GuideModel, GuideList>
{
	public static void Init()
	{
		TableName = "Guide";
		// The as cast yields null for a table of another type, and the .list access then throws.
		list = (DataLoader.Instance.GetTable(TableName) as GuideList).list;
		for (int i = 0; i < list.Count; i++)
		{
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("GuideCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
