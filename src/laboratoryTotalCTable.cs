/*
 * Declares the laboratoryTotal row list; Init loads the "laboratoryTotal" asset and indexes its
 * rows by id.
 */
using UnityEngine;

[System.Serializable]
public class laboratoryTotalList : AssetList<laboratoryTotalModel>
{
}
public class laboratoryTotalCTable : CTable<int, laboratoryTotalModel, laboratoryTotalList>
{
    public static void Init()
    {
        TableName = "laboratoryTotal";
        list = (DataLoader.Instance.GetTable(TableName) as laboratoryTotalList).list;
        for (int i = 0; i < list.Count; i++)
        {
            // For ids [2, 4, 2], table holds two entries while list keeps three, and one error
            // names id 2.
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("laboratoryTotalCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}
