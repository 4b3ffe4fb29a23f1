/*
 * Builds an integer-keyed lookup over the OrcNewGuideChat rows, keeping the whole row list as well
 * and skipping repeated ids with a log.
 */
using UnityEngine;
[System.Serializable]
public class OrcNewGuideChatList : AssetList<OrcNewGuideChatModel>
{
}

public class OrcNewGuideChatCTable :CTable<int,OrcNewGuideChatModel,OrcNewGuideChatList>
{
	public OrcNewGuideChatCTable()
    {
	}

    public static void Init()
    {
        TableName = "OrcNewGuideChat";
        // If the loaded table is not an OrcNewGuideChatList, the as cast gives null and the .list
        // access throws NullReferenceException.
        list = (DataLoader.Instance.GetTable(TableName) as OrcNewGuideChatList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("OrcNewGuideChatCTable exsit id:" + list[i].id);
            }
            else
            {
                table.Add(list[i].id, list[i]);
            }
        }
    }
}
