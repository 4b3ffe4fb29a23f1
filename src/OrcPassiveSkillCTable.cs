/*
 * Fetches the OrcPassiveSkill table by name and maps each row's integer id to its row, keeping the
 * first and logging later repeats.
 */
using UnityEngine;
[System.Serializable]
public class OrcPassiveSkillList : AssetList<OrcPassiveSkillModel>
{
}

public class OrcPassiveSkillCTable :CTable<int,OrcPassiveSkillModel,OrcPassiveSkillList>
{
	public OrcPassiveSkillCTable()
    {
	}

    public static void Init()
    {
        TableName = "OrcPassiveSkill";
        list = (DataLoader.Instance.GetTable(TableName) as OrcPassiveSkillList).list;
        for (int i = 0; i < list.Count; i++)
        {
            // With ids 3, 3, 4 the lookup holds the first row 3 and row 4; the second row 3 stays
            // only in list.
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("OrcPassiveSkillCTable exsit id:" + list[i].id);
            }
            else
            {
                table.Add(list[i].id, list[i]);
            }
        }
    }
}
