/*
 * Declares the Stage row list and a table that Init fills by id from the "Stage" asset.
 */
using UnityEngine;

[System.Serializable]
public class StageList : AssetList<StageModel>
{
}
public class StageCTable : CTable<int, StageModel, StageList>
{
    public static void Init()
    {
        TableName = "Stage";
        list = (DataLoader.Instance.GetTable(TableName) as StageList).list;
        // An empty list leaves table unchanged and logs nothing.
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("StageCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}
