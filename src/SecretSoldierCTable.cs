/*
 * Loads the "SecretSoldier" asset rows into the inherited list and indexes them by id in the
 * inherited table.
 */
using UnityEngine;

public class SecretSoldierCTable : CTable<int, SecretSoldierModel, SecretSoldierList>
{
    public static void Init()
    {
        TableName = "SecretSoldier";
        list = (DataLoader.Instance.GetTable(TableName) as SecretSoldierList).list;
        for (int i = 0; i < list.Count; i++)
        {
            // For ids [3, 5, 3], table keeps the first row with id 3 and logs one error.
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("SecretSoldierCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}
