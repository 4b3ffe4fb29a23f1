/*
 * Declares the WheelStage row list and a table that Init fills from the "WheelStage" asset, keyed
 * by id.
 */
using UnityEngine;

[System.Serializable]
public class WheelStageList : AssetList<WheelStageModel>
{
}
public class WheelStageCTable : CTable<int, WheelStageModel, WheelStageList>
{
    public static void Init()
    {
        TableName = "WheelStage";
        list = (DataLoader.Instance.GetTable(TableName) as WheelStageList).list;
        for (int i = 0; i < list.Count; i++)
        {
            // Only the first row for each id enters table; each later one is logged and skipped.
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("WheelStageCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}
