/*
 * Loads the RenderRes data table into a lookup keyed by id.
 */
using UnityEngine;


[System.Serializable]
public class RenderList : AssetList<RenderModel>
{

}

public class RenderCTable : CTable<string, RenderModel, RenderList>
{
    public static void Init()
    {
        TableName = "RenderRes";
        // If the loaded table is not a RenderList, the as-cast yields null and reading .list
        // throws.
        list = (DataLoader.Instance.GetTable(TableName) as RenderList).list;
        for (int i = 0; i < list.Count; i++)
        {
            // Duplicate ids keep the first row. With ids "a", "b", "a", two entries are stored and
            // one error is logged.
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("OthersCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }

    }
}
