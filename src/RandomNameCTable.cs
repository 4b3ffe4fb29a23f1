/*
 * Indexes the RandomName rows by integer id after fetching that table by name, with repeated ids
 * reported through Debug.LogError.
 */
using UnityEngine;
[System.Serializable]
public class RandomNameList : AssetList<RandomNameModel>
{
}

public class RandomNameCTable :CTable<int,RandomNameModel,RandomNameList>
{
	public RandomNameCTable()
    {
	}

    public static void Init()
    {
        TableName = "RandomName";
        // If the loaded table is not a RandomNameList, the as cast gives null and the .list access
        // throws NullReferenceException.
        list = (DataLoader.Instance.GetTable(TableName) as RandomNameList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("RandomNameCTable exsit id:" + list[i].id);
            }
            else
            {
                table.Add(list[i].id, list[i]);
            }
        }
    }
}
