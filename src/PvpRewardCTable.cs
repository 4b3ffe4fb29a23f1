/*
 * Builds an integer-keyed lookup over the PvpReward rows loaded from DataLoader, logging instead
 * of adding any repeated id.
 */
using UnityEngine;
[System.Serializable]
public class PvpRewardList : AssetList<PvpRewardModel>
{
}

public class PvpRewardCTable :CTable<int,PvpRewardModel,PvpRewardList>
{
	public PvpRewardCTable()
    {
	}

    public static void Init()
    {
        TableName = "PvpReward";
        list = (DataLoader.Instance.GetTable(TableName) as PvpRewardList).list;
        for (int i = 0; i < list.Count; i++)
        {
            // For ids 1, 2, 2 the table keeps the first row 2, and list still holds all three
            // rows.
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("PvpRewardCTable exsit id:" + list[i].id);
            }
            else
            {
                table.Add(list[i].id, list[i]);
            }
        }
    }
}
