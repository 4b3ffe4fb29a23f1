/*
 * Declares the Task row list and a table that Init indexes by id from the "Task" asset.
 */
using UnityEngine;

[System.Serializable]
public class TaskList : AssetList<TaskModel>
{
}
public class TaskCTable : CTable<int, TaskModel, TaskList>
{
    public static void Init()
    {
        TableName = "Task";
        list = (DataLoader.Instance.GetTable(TableName) as TaskList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                // The later row is left out of table but stays in list.
                Debug.LogError("TaskCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}
