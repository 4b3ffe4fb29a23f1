/*
 * Collection helpers: DictionaryHelper.Copy makes a new dictionary with the same attribute values,
 * and Map wraps a dictionary in which the first binding for each key wins.
 */
using UnityEngine;
using System.Collections.Generic;

public class DictionaryHelper
{
	public static Dictionary<AttributeType,float> Copy(Dictionary<AttributeType,float> _dic)
	{
		Dictionary<AttributeType,float> dic = new Dictionary<AttributeType,float>();
		
		// Empty input returns null, not an empty dictionary.
		if(_dic.Count <= 0)
			return null;
		
		List<AttributeType> keys = new List<AttributeType>(_dic.Keys);
		List<float> values = new List<float>(_dic.Values);
		for(int i=0;i<keys.Count;i++)
		{
			dic.Add(keys[i],values[i]);
		}
		
		return dic;
	}
}

public class Map<T,K>
{
	private Dictionary<T,K> maps = new Dictionary<T,K>();
	
	public void Bind(T t,K k)
	{
		// A duplicate key is ignored, so Bind never replaces a value; call UnBind first to change
		// it.
		if(!maps.ContainsKey(t))
            maps.Add(t, k);
	}
	
	public void UnBind(T t)
	{
		if (maps.ContainsKey(t))
            maps.Remove(t);
	}

    public void Clear()
    {
        maps.Clear();
    }
	
	public K Get(T t)
	{
		K result;
        // A missing key gives default(K), such as null or 0.
        if (maps.TryGetValue(t, out result))
            return result;
		return default(K);
	}
	
	public Dictionary<T,K> RawData
    {
        get
        {
            // This is the live dictionary, so edits made through it change the map.
            return maps;
        }
	}


    /// <summary>
    /// 获取map中全部元素
    /// </summary>
    public System.Collections.Generic.IEnumerable<K> Values
    {
        get
        {
            return maps.Values;
        }
    }
}
