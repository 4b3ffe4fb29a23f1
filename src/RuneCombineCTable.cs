/*
 * Loads the RuneCombine table by name and builds an integer-keyed lookup over its rows, logging
 * instead of adding repeated ids.
 */
using UnityEngine;
[System.Serializable]
public class RuneCombineList : AssetList<RuneCombineModel>
{
}

public class RuneCombineCTable :CTable<int,RuneCombineModel,RuneCombineList>
{
	public RuneCombineCTable()
    {
	}

    public static void Init()
    {
        TableName = "RuneCombine";
        list = (DataLoader.Instance.GetTable(TableName) as RuneCombineList).list;
        for (int i = 0; i < list.Count; i++)
        {
            // With ids 8, 9, 8 the table holds the first 8 and 9, while list keeps all three rows.
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("RuneCombineCTable exsit id:" + list[i].id);
            }
            else
            {
                table.Add(list[i].id, list[i]);
            }
        }
    }
}
