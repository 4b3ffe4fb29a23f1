/*
 * Declares the Sign row list and a table that indexes its rows by id in Init.
 */
using UnityEngine;

[System.Serializable]
public class SignList : AssetList<SignModel>
{
}
public class SignCTable : CTable<int, SignModel, SignList>
{
    public static void Init()
    {
        TableName = "Sign";
        // If GetTable returns null or another type, the as-cast gives null and reading .list
        // throws NullReferenceException.
        list = (DataLoader.Instance.GetTable(TableName) as SignList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("SignCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}
