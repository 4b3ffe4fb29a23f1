/*
 * Fetches the RandomSurnames table and builds an integer-keyed lookup from its rows, keeping the
 * earliest row for each id and logging later ones.
 */
using UnityEngine;
[System.Serializable]
public class RandomSurnamesList : AssetList<RandomSurnamesModel>
{
}

public class RandomSurnamesCTable :CTable<int,RandomSurnamesModel,RandomSurnamesList>
{
	public RandomSurnamesCTable()
    {
	}

    public static void Init()
    {
        TableName = "RandomSurnames";
        list = (DataLoader.Instance.GetTable(TableName) as RandomSurnamesList).list;
        for (int i = 0; i < list.Count; i++)
        {
            // With ids 10, 11, 10 the lookup ends with the first 10 and 11, and the second 10 only
            // logs an error.
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("RandomSurnamesCTable exsit id:" + list[i].id);
            }
            else
            {
                table.Add(list[i].id, list[i]);
            }
        }
    }
}
