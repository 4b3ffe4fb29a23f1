/*
 * Serializable row container; Add casts each object to T and throws on a mismatched type.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetList<T> : ScriptableObject, IData
{
    public List<T> list = new List<T>();

    public virtual void Add(object data)
    {
        list.Add((T)data);
    }
}
