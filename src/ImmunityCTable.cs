/*
 * Loads the Immunity table into list and maps each distinct int id to its row in table.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class ImmunityList : AssetList<ImmunityModel>
{
	public ImmunityList()
	{
		
	}
}
public partial class ImmunityCTable : CTable<int, ImmunityModel, ImmunityList>
{
	public static void Init()
	{
		TableName = "Immunity";
		list = (DataLoader.Instance.GetTable(TableName) as ImmunityList).list;
		// Rows are read by index, so table follows list order and the first copy of an id wins.
		for (int i = 0; i < list.Count; i++)
		{
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("ImmunityCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
