/*
 * Declares the serializable Skill row list; SkillCTable.Init indexes the rows of the "Skill" asset
 * by id.
 */
using UnityEngine;

[System.Serializable]
public class SkillList : AssetList<SkillModel>
{
}
public class SkillCTable : CTable<int, SkillModel, SkillList>
{
    public static void Init()
    {
        // TableName must be set first, because the next line fetches the asset by this name.
        TableName = "Skill";
        list = (DataLoader.Instance.GetTable(TableName) as SkillList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("SkillCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}
