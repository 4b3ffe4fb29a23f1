/*
 * Static lookup over table rows keyed by id; each combination of type arguments has its own
 * separate table and list.
 */
using UnityEngine;
using System.Collections.Generic;

public class CTable<T, K, M>
    where M : AssetList<K>
{
    protected static Dictionary<T, K> table = new Dictionary<T, K>();
    public static List<K> list = null;

    protected static string TableName = string.Empty;

    protected static Dictionary<T, K> Table
    {
        get
        {
            return table;
        }
    }

    public static K Find(T id)
    {
        K v;
        if (Table.TryGetValue(id, out v))
            return v;
        // A missing id yields default(K), which is null for reference-type rows.
        return default(K);
    }
}
