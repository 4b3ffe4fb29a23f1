/*
 * Loads Map rows into the static list and indexes every unique int id in table.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class MapList : AssetList<MapModel>
{
	public MapList()
	{
		
	}
}
public partial class MapCTable : CTable<int, MapModel, MapList>
{
	public static void Init()
	{
		TableName = "Map";
		// A null result from the as cast causes a throw at .list before the loop starts.
		list = (DataLoader.Instance.GetTable(TableName) as MapList).list;
		for (int i = 0; i < list.Count; i++)
		{
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("MapCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
