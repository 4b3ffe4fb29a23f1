/*
 * Indexes the Secret rows by integer id, keeping the first row for each id and logging any later
 * repeat.
 */
using UnityEngine;
[System.Serializable]
public class SecretList : AssetList<SecretModel>
{
}

public class SecretCTable :CTable<int,SecretModel,SecretList>
{
	public SecretCTable()
    {
	}

    public static void Init()
    {
        TableName = "Secret";
        // If the loaded table is not a SecretList, the as cast yields null and reading .list
        // throws NullReferenceException.
        list = (DataLoader.Instance.GetTable(TableName) as SecretList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("SecretCTable exsit id:" + list[i].id);
            }
            else
            {
                table.Add(list[i].id, list[i]);
            }
        }
    }
}
