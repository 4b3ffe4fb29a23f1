/*
 * Loads the IosRecharge rows into list and builds table, an int-id lookup that holds the first row
 * for each id.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class IosRechargeList : AssetList<IosRechargeModel>
{
	public IosRechargeList()
	{
		
	}
}
public partial class IosRechargeCTable : CTable<int, IosRechargeModel, IosRechargeList>
{
	public static void Init()
	{
		TableName = "IosRecharge";
		list = (DataLoader.Instance.GetTable(TableName) as IosRechargeList).list;
		for (int i = 0; i < list.Count; i++)
		{
			// Example: ids 1, 2, 2 add 1 and 2 to table and log one error for id 2.
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("IosRechargeCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
