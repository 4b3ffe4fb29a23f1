/*
 * Declares the laboratoryStage row list and a table that Init fills by id from the asset of that
 * name.
 */
using UnityEngine;

[System.Serializable]
public class laboratoryStageList : AssetList<laboratoryStageModel>
{
}
public class laboratoryStageCTable : CTable<int, laboratoryStageModel, laboratoryStageList>
{
    public static void Init()
    {
        TableName = "laboratoryStage";
        list = (DataLoader.Instance.GetTable(TableName) as laboratoryStageList).list;
        // Nothing here clears table first, so repeating Init on the same data logs every id as a
        // duplicate.
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("laboratoryStageCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}
