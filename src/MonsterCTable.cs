/*
 * Loads the Monster table into the static list and indexes each distinct int id in table.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class MonsterList : AssetList<MonsterModel>
{
	public MonsterList()
	{
		
	}
}
public partial class MonsterCTable : CTable<int, MonsterModel, MonsterList>
{
	public static void Init()
	{
		TableName = "Monster";
		// GetTable must return a MonsterList; any other result becomes null after as, and .list
		// then throws.
		list = (DataLoader.Instance.GetTable(TableName) as MonsterList).list;
		for (int i = 0; i < list.Count; i++)
		{
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("MonsterCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
