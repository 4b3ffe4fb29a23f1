/*
 * Loads the EquipInformation rows into the static list and maps every unique int id to its row in
 * table.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class EquipInformationList : AssetList<EquipInformationModel>
{
	public EquipInformationList()
	{
		
	}
}
public partial class EquipInformationCTable : CTable<int, EquipInformationModel, EquipInformationList>
{
	public static void Init()
	{
		TableName = "EquipInformation";
		list = (DataLoader.Instance.GetTable(TableName) as EquipInformationList).list;
		for (int i = 0; i < list.Count; i++)
		{
			// Example: ids 3, 8, 3 give table entries 3 and 8, one logged error for 3, and list
			// still holds all three rows.
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("EquipInformationCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
