/*
 * Declares the Tower row list and a table filled by id in Init from the "Tower" asset.
 */
using UnityEngine;


[System.Serializable]
public class TowerList : AssetList<TowerModel>
{
}
public class TowerCTable : CTable<int, TowerModel, TowerList>
{
    public static void Init()
    {
        TableName = "Tower";
        list = (DataLoader.Instance.GetTable(TableName) as TowerList).list;
        for (int i = 0; i < list.Count; i++)
        {
            // With ids [7, 7], the second row is logged and never reaches table.
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("TowerCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}
