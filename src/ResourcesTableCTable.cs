/*
 * Fetches the ResourcesTable rows by name and maps each integer id to its row, keeping the first
 * row and logging any repeat.
 */
using UnityEngine;
[System.Serializable]
public class ResourcesTableList : AssetList<ResourcesTableModel>
{
}

public class ResourcesTableCTable :CTable<int,ResourcesTableModel,ResourcesTableList>
{
	public ResourcesTableCTable()
    {
	}

    public static void Init()
    {
        TableName = "ResourcesTable";
        // The as cast returns null for a table of any other type, so .list then throws
        // NullReferenceException and nothing is indexed.
        list = (DataLoader.Instance.GetTable(TableName) as ResourcesTableList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("ResourcesTableCTable exsit id:" + list[i].id);                
            }
            else
            {
                table.Add(list[i].id, list[i]);
            }
        }
    }
}
