/*
 * Loads the OrcChapter rows into an integer-keyed lookup, keeping the first row for each id and
 * logging any later repeat.
 */
using UnityEngine;
[System.Serializable]
public class OrcChapterList : AssetList<OrcChapterModel>
{
}

public class OrcChapterCTable :CTable<int,OrcChapterModel,OrcChapterList>
{
	public OrcChapterCTable()
    {
	}

    public static void Init()
    {
        TableName = "OrcChapter";
        // The as cast yields null when the loaded table is not an OrcChapterList, so reading .list
        // then throws NullReferenceException.
        list = (DataLoader.Instance.GetTable(TableName) as OrcChapterList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("OrcChapterCTable exsit id:" + list[i].id);
            }
            else
            {
                table.Add(list[i].id, list[i]);
            }
        }
    }
}
