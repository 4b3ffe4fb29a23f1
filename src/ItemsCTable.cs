/*
 * Reads the Items table into the static list and indexes each unique id in table.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class ItemsList : AssetList<ItemsModel>
{
	public ItemsList()
	{
		
	}
}
public partial class ItemsCTable : CTable<int, ItemsModel, ItemsList>
{
	public static void Init()
	{
		TableName = "Items";
		// If the stored table isn't an ItemsList, the as cast returns null and the .list access
		// throws.
		list = (DataLoader.Instance.GetTable(TableName) as ItemsList).list;
		for (int i = 0; i < list.Count; i++)
		{
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("ItemsCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
