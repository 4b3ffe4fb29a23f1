/*
 * Reads ModuleGuide rows into list and builds table, keyed by int id, from them.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class ModuleGuideList : AssetList<ModuleGuideModel>
{
	public ModuleGuideList()
	{
		
	}
}
public partial class ModuleGuideCTable : CTable<int, ModuleGuideModel, ModuleGuideList>
{
	public static void Init()
	{
		TableName = "ModuleGuide";
		list = (DataLoader.Instance.GetTable(TableName) as ModuleGuideList).list;
		for (int i = 0; i < list.Count; i++)
		{
			// A duplicate id is skipped rather than overwritten, so the stored row is the first
			// one in list.
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("ModuleGuideCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
