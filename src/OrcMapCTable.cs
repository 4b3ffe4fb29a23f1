/*
 * Indexes the OrcMap rows by integer id; rows whose id is already in table are reported through
 * Debug.LogError and left out.
 */
using UnityEngine;
[System.Serializable]
public class OrcMapList : AssetList<OrcMapModel>
{
}

public class OrcMapCTable :CTable<int,OrcMapModel,OrcMapList>
{
	public OrcMapCTable()
    {
	}

    public static void Init()
    {
        TableName = "OrcMap";
        list = (DataLoader.Instance.GetTable(TableName) as OrcMapList).list;
        for (int i = 0; i < list.Count; i++)
        {
            // The ContainsKey check keeps Dictionary-style Add from throwing on a repeated id, so
            // loading continues past bad rows.
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("OrcMapCTable exsit id:" + list[i].id);
            }
            else
            {
                table.Add(list[i].id, list[i]);
            }
        }
    }

}
