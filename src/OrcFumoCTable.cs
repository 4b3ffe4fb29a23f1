/*
 * Indexes the OrcFumo rows by integer id after fetching that table from DataLoader by name; a
 * repeated id is logged and skipped.
 */
using UnityEngine;
[System.Serializable]
public class OrcFumoList : AssetList<OrcFumoModel>
{
}

public class OrcFumoCTable :CTable<int,OrcFumoModel,OrcFumoList>
{
	public OrcFumoCTable()
    {
	}

    public static void Init()
    {
        TableName = "OrcFumo";
        list = (DataLoader.Instance.GetTable(TableName) as OrcFumoList).list;
        for (int i = 0; i < list.Count; i++)
        {
            // For ids 5, 7, 5 the table ends with the first 5 and 7, and the second 5 only
            // produces an error log.
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("OrcFumoCTable exsit id:" + list[i].id);
            }
            else
            {
                table.Add(list[i].id, list[i]);
            }
        }
    }
}
