/*
 * Maps each row of the Others table to its integer id, reporting and skipping rows whose id is
 * already present.
 */
using UnityEngine;
[System.Serializable]
public class OthersList : AssetList<OthersModel>
{
}

public class OthersCTable :CTable<int,OthersModel,OthersList>
{
	public OthersCTable()
    {
	}

    public static void Init()
    {
        TableName = "Others";
        list = (DataLoader.Instance.GetTable(TableName) as OthersList).list;
        for (int i = 0; i < list.Count; i++)
        {
            // ContainsKey guards the Add, so a repeated id leaves the first row in place rather
            // than stopping the loop.
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("OthersCTable exsit id:" + list[i].id);
            }
            else
            {
                table.Add(list[i].id, list[i]);
            }
        }
    }
}
