/*
 * Loads the PvpScore rows and maps each integer id to its row; a row whose id already exists is
 * logged and dropped.
 */
using UnityEngine;
[System.Serializable]
public class PvpScoreList : AssetList<PvpScoreModel>
{
}

public class PvpScoreCTable :CTable<int,PvpScoreModel,PvpScoreList>
{
	public PvpScoreCTable()
    {
	}

    public static void Init()
    {
        TableName = "PvpScore";
        list = (DataLoader.Instance.GetTable(TableName) as PvpScoreList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("PvpScoreCTable exsit id:" + list[i].id);
            }
            else
            {
                table.Add(list[i].id, list[i]);
            }
        }
    }
}
