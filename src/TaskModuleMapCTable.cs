/*
 * Declares the TaskModuleMap row list; Init reads the "TaskModuleMap" asset and indexes each row
 * by its id.
 */
using UnityEngine;

[System.Serializable]
public class TaskModuleMapList : AssetList<TaskModuleMapModel>
{
}
public class TaskModuleMapCTable : CTable<int, TaskModuleMapModel, TaskModuleMapList>
{
    public static void Init()
    {
        TableName = "TaskModuleMap";
        // A missing or differently typed asset makes the as-cast null, so reading .list throws.
        list = (DataLoader.Instance.GetTable(TableName) as TaskModuleMapList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("TaskModuleMapCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}
