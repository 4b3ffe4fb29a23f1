/*
 * Loads the ResDepend rows and indexes them by integer id; unlike the other tables, a repeated id
 * is skipped without any log.
 */
using UnityEngine;
[System.Serializable]
public class ResDependList : AssetList<ResDependModel>
{
}

public class ResDependCTable :CTable<int,ResDependModel,ResDependList>
{
	public ResDependCTable()
    {
	}

    public static void Init()
    {
        TableName = "ResDepend";
        list = (DataLoader.Instance.GetTable(TableName) as ResDependList).list;
        for (int i = 0; i < list.Count; i++)
        {
            // For ids 2, 2 the first row wins and the second is silently ignored, so repeats in
            // this data go unreported.
            if (table.ContainsKey(list[i].id))
            {
                continue;
            }
            else
            {
                table.Add(list[i].id, list[i]);
            }
        }
    }
}
