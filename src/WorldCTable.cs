/*
 * Declares the World row list; Init maps each row of the "World" asset to its id.
 */
using UnityEngine;

[System.Serializable]
public class WorldList : AssetList<WorldModel>
{
}
public class WorldCTable : CTable<int, WorldModel, WorldList>
{
    public static void Init()
    {
        TableName = "World";
        // Rows are read in list order, which decides which of two rows with the same id is kept.
        list = (DataLoader.Instance.GetTable(TableName) as WorldList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("WorldCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}
