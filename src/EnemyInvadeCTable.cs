/*
 * Reads the EnemyInvade table from DataLoader into the static list, then indexes each row by its
 * int id in table.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class EnemyInvadeList : AssetList<EnemyInvadeModel>
{
	public EnemyInvadeList()
	{
		
	}
}
public partial class EnemyInvadeCTable : CTable<int, EnemyInvadeModel, EnemyInvadeList>
{
	public static void Init()
	{
		TableName = "EnemyInvade";
		list = (DataLoader.Instance.GetTable(TableName) as EnemyInvadeList).list;
		for (int i = 0; i < list.Count; i++)
		{
			// When an id repeats, the first row keeps its place in table and each later row is
			// only logged.
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("EnemyInvadeCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
