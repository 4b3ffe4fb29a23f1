/*
 * Builds a lookup of Recharge rows keyed by string id rather than int, logging and skipping any id
 * already present.
 */
using UnityEngine;
[System.Serializable]
public class RechargeList : AssetList<RechargeModel>
{
}

public class RechargeCTable :CTable<string,RechargeModel,RechargeList>
{
	public RechargeCTable()
    {
	}

    public static void Init()
    {
        TableName = "Recharge";
        list = (DataLoader.Instance.GetTable(TableName) as RechargeList).list;
        for (int i = 0; i < list.Count; i++)
        {
            // The string keys compare by exact value, so ids that differ only in case are stored
            // as separate entries.
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("RechargeCTable exsit id:" + list[i].id);
            }
            else
            {
                table.Add(list[i].id, list[i]);
            }
        }
    }
}
