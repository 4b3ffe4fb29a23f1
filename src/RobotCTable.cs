/*
 * Indexes the Robot rows by integer id after loading them from DataLoader, reporting and skipping
 * every id already in table.
 */
using UnityEngine;
[System.Serializable]
public class RobotList : AssetList<RobotModel>
{
}

public class RobotCTable :CTable<int,RobotModel,RobotList>
{
	public RobotCTable()
    {
	}

    public static void Init()
    {
        TableName = "Robot";
        list = (DataLoader.Instance.GetTable(TableName) as RobotList).list;
        for (int i = 0; i < list.Count; i++)
        {
            // Init never clears table, so calling it again without a reset logs each id as a
            // repeat.
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("RobotCTable exsit id:" + list[i].id);
            }
            else
            {
                table.Add(list[i].id, list[i]);
            }
        }
    }
}
