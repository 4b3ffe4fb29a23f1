/*
 * Turns the OrcHero rows into an integer-keyed lookup, fetched from DataLoader under the name set
 * in TableName before the cast.
 */
using UnityEngine;
[System.Serializable]
public class OrcHeroList : AssetList<OrcHeroModel>
{
}

public class OrcHeroCTable :CTable<int,OrcHeroModel,OrcHeroList>
{
	public OrcHeroCTable()
    {
	}

    public static void Init()
    {
        TableName = "OrcHero";
        list = (DataLoader.Instance.GetTable(TableName) as OrcHeroList).list;
        for (int i = 0; i < list.Count; i++)
        {
            // Init does not clear table, so a second call finds every id already present and logs
            // each one.
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("OrcHeroCTable exsit id:" + list[i].id);
            }
            else
            {
                table.Add(list[i].id, list[i]);
            }
        }
    }   
}
