/*
 * Reads the Hero table into list and builds the id lookup in table, keeping the first row for each
 * id.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class HeroList : AssetList<HeroModel>
{
	public HeroList()
	{
		
	}
}
public partial class HeroCTable : CTable<int, HeroModel, HeroList>
{
	public static void Init()
	{
		TableName = "Hero";
		// A null result from the as cast makes the .list read throw before any row is indexed.
		list = (DataLoader.Instance.GetTable(TableName) as HeroList).list;
		for (int i = 0; i < list.Count; i++)
		{
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("HeroCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
