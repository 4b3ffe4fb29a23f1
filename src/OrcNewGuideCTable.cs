/*
 * Loads the OrcNewGuide rows from DataLoader and indexes them by integer id, logging instead of
 * adding when an id repeats.
 */
using UnityEngine;
[System.Serializable]
public class OrcNewGuideList : AssetList<OrcNewGuideModel>
{
}

public class OrcNewGuideCTable :CTable<int,OrcNewGuideModel,OrcNewGuideList>
{
	public OrcNewGuideCTable()
    {
	}

    public static void Init()
    {
        // TableName must be set before GetTable, since the same name selects which loaded table is
        // read and cast.
        TableName = "OrcNewGuide";
        list = (DataLoader.Instance.GetTable(TableName) as OrcNewGuideList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("OrcNewGuideCTable exsit id:" + list[i].id);
            }
            else
            {
                table.Add(list[i].id, list[i]);
            }
        }
    }
}
