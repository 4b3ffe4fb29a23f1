/*
 * Fetches the PlayerHeadFrame table by name and indexes its rows by integer id, keeping the
 * earliest row per id and logging repeats.
 */
using UnityEngine;
[System.Serializable]
public class PlayerHeadFrameList : AssetList<PlayerHeadFrameModel>
{
}

public class PlayerHeadFrameCTable :CTable<int,PlayerHeadFrameModel,PlayerHeadFrameList>
{
	public PlayerHeadFrameCTable()
    {
	}

    public static void Init()
    {
        TableName = "PlayerHeadFrame";
        // The as cast yields null for a table of another type, after which reading .list throws
        // NullReferenceException.
        list = (DataLoader.Instance.GetTable(TableName) as PlayerHeadFrameList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("PlayerHeadFrameCTable exsit id:" + list[i].id);
            }
            else
            {
                table.Add(list[i].id, list[i]);
            }
        }
    }
}
