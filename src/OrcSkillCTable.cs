/*
 * Indexes the OrcSkill rows by integer id after loading them from DataLoader; a repeated id is
 * reported and not inserted.
 */
using UnityEngine;
[System.Serializable]
public class OrcSkillList : AssetList<OrcSkillModel>
{
}

public class OrcSkillCTable :CTable<int,OrcSkillModel,OrcSkillList>
{
	public OrcSkillCTable()
    {
	}

    public static void Init()
    {
        TableName = "OrcSkill";
        list = (DataLoader.Instance.GetTable(TableName) as OrcSkillList).list;
        for (int i = 0; i < list.Count; i++)
        {
            // Init never removes entries, so running it twice without resetting table logs every
            // id as a repeat.
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("OrcSkillCTable exsit id:" + list[i].id);
            }
            else
            {
                table.Add(list[i].id, list[i]);
            }
        }
    }
}
