/*
 * Fills list from DataLoader's EnemyInvadeGuide table and builds the id lookup in table.
 */
using UnityEngine;

#pragma warning disable 1591

public partial class EnemyInvadeGuideCTable : CTable<int, EnemyInvadeGuideModel, EnemyInvadeGuideList>
{
	public static void Init()
	{
		TableName = "EnemyInvadeGuide";
		// If GetTable returns something that isn't an EnemyInvadeGuideList, the as cast gives null
		// and reading .list throws.
		list = (DataLoader.Instance.GetTable(TableName) as EnemyInvadeGuideList).list;
		for (int i = 0; i < list.Count; i++)
		{
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("EnemyInvadeGuideCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
