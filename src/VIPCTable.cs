/*
 * Declares the VIP row list; Init indexes the rows of the "VIP" asset by id in the inherited
 * table.
 */
using UnityEngine;


[System.Serializable]
public class VIPList : AssetList<VIPModel>
{
}
public class VIPCTable : CTable<int, VIPModel, VIPList>
{
    public static void Init()
    {
        // Set before loading, since GetTable is called with this name on the next line.
        TableName = "VIP";
        list = (DataLoader.Instance.GetTable(TableName) as VIPList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("VIPCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}
