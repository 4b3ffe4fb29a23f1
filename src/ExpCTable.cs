/*
 * Loads the Exp rows into list and indexes each by its int id in table.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class ExpList : AssetList<ExpModel>
{
	public ExpList()
	{
		
	}
}
public partial class ExpCTable : CTable<int, ExpModel, ExpList>
{
	public static void Init()
	{
		TableName = "Exp";
		list = (DataLoader.Instance.GetTable(TableName) as ExpList).list;
		for (int i = 0; i < list.Count; i++)
		{
			// A repeated id is logged and dropped from table but remains in list.
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("ExpCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
