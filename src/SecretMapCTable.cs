/*
 * Builds an integer-keyed lookup over the SecretMap rows fetched from DataLoader, reporting and
 * skipping ids already present.
 */
using UnityEngine;
[System.Serializable]
public class SecretMapList : AssetList<SecretMapModel>
{
}

public class SecretMapCTable :CTable<int,SecretMapModel,SecretMapList>
{
	public SecretMapCTable()
    {
	}

    public static void Init()
    {
        TableName = "SecretMap";
        list = (DataLoader.Instance.GetTable(TableName) as SecretMapList).list;
        for (int i = 0; i < list.Count; i++)
        {
            // For ids 4, 4, 6 the first row 4 and row 6 are indexed, and the second row 4 produces
            // only a log.
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("SecretMapCTable exsit id:" + list[i].id);
            }
            else
            {
                table.Add(list[i].id, list[i]);
            }
        }
    }
}
