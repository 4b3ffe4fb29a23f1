/*
 * Builds the OrcBoss lookup: Init fetches the loaded table by name, keeps its row list, and
 * indexes each row by integer id, logging repeated ids instead of adding them.
 */
using UnityEngine;

public class OrcBossCTable :CTable<int,OrcBossModel,OrcBossList>
{
	public OrcBossCTable()
    {
	}
    public static void Init()
    {
        TableName = "OrcBoss";
        list = (DataLoader.Instance.GetTable(TableName) as OrcBossList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id)){
                Debug.LogError("OrcBossCTable exsit id:" + list[i].id);
            }
            else{
                table.Add(list[i].id, list[i]);
            }
        }
    }
}
