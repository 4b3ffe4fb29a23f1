/*
 * Declares the SkillTable row list and a table that Init fills by id.
 */
using UnityEngine;


[System.Serializable]
public class SkillTableList : AssetList<SkillTableModel>
{
}
public class SkillTableCTable : CTable<int, SkillTableModel, SkillTableList>
{
    public static void Init()
    {
        TableName = "SkillTable";
        // The list field keeps every row, duplicates included, while table holds only the first
        // row for each id.
        list = (DataLoader.Instance.GetTable(TableName) as SkillTableList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("SkillTableCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}
