/*
 * Takes the MapPlus rows from DataLoader into list and adds each distinct id to table.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class MapPlusList : AssetList<MapPlusModel>
{
	public MapPlusList()
	{
		
	}
}
public partial class MapPlusCTable : CTable<int, MapPlusModel, MapPlusList>
{
	public static void Init()
	{
		TableName = "MapPlus";
		list = (DataLoader.Instance.GetTable(TableName) as MapPlusList).list;
		for (int i = 0; i < list.Count; i++)
		{
			// Rows are checked in list order, so the first row with a given id wins and later ones
			// are logged.
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("MapPlusCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
