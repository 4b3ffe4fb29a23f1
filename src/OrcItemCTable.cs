/*
 * Fetches the OrcItem table by name, stores its row list, and maps each row's integer id to that
 * row, keeping the earliest duplicate.
 */
using UnityEngine;
/// <summary>
/// Serializable lets Unity deserialize the loaded asset as this list type, which the as cast in
/// Init relies on.
/// </summary>
[System.Serializable]
public class OrcItemList : AssetList<OrcItemModel>
{
}

public class OrcItemCTable :CTable<int,OrcItemModel,OrcItemList>
{
	public OrcItemCTable()
    {
	}

    public static void Init()
    {
        TableName = "OrcItem";
        list = (DataLoader.Instance.GetTable(TableName) as OrcItemList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("OrcItemCTable exsit id:" + list[i].id);
            }
            else
            {
                table.Add(list[i].id, list[i]);
            }
        }
    }
}
