/*
 * Maps each SceneRes row to its integer id after fetching the table by name; a row whose id
 * already exists is logged and dropped.
 */
using UnityEngine;
/// <summary>
/// Serializable lets Unity deserialize the stored asset into this list type, which Init reads
/// through the as cast.
/// </summary>
[System.Serializable]
public class SceneResList : AssetList<SceneResModel>
{
}

public class SceneResCTable :CTable<int,SceneResModel,SceneResList>
{
	public SceneResCTable()
    {
	}

    public static void Init()
    {
        TableName = "SceneRes";
        list = (DataLoader.Instance.GetTable(TableName) as SceneResList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("SceneResCTable exsit id:" + list[i].id);
            }
            else
            {
                table.Add(list[i].id, list[i]);
            }
        }
    }
}
