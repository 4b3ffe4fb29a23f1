/*
 * Declares the SoundRes row list; Init maps each row of the "SoundRes" asset by id.
 */
using UnityEngine;

[System.Serializable]
public class SoundResList : AssetList<SoundResModel>
{
}
public class SoundResCTable : CTable<int, SoundResModel, SoundResList>
{
    public static void Init()
    {
        TableName = "SoundRes";
        list = (DataLoader.Instance.GetTable(TableName) as SoundResList).list;
        for (int i = 0; i < list.Count; i++)
        {
            // Nothing here clears table, so a second Init on the same asset finds each id already
            // present and logs it.
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("SoundResCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}
