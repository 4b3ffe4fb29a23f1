/*
 * Loads the OrcStage rows and builds an integer-keyed lookup from them, logging any id that
 * already has an entry.
 */
using UnityEngine;
/// <summary>
/// Serializable lets Unity deserialize the stored asset into this list type, which Init then reads
/// through as.
/// </summary>
[System.Serializable]
public class OrcStageList : AssetList<OrcStageModel>
{
}

public class OrcStageCTable :CTable<int,OrcStageModel,OrcStageList>
{
	public OrcStageCTable()
    {
	}

    public static void Init()
    {
        TableName = "OrcStage";
        list = (DataLoader.Instance.GetTable(TableName) as OrcStageList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("OrcStageCTable exsit id:" + list[i].id);
            }
            else
            {
                table.Add(list[i].id, list[i]);
            }
        }
    }
}
