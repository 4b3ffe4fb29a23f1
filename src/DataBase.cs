/*
 * Makes a shallow MemberwiseClone copy; clone() casts it to T and throws when the object isn't a
 * T.
 */
using System;

/// <summary>
/// 用于客户端和服务器间数据的传输和缓存
/// </summary>
[Serializable]
public class DataBase<T> : System.ICloneable
{
    public DataBase() { }
    public object Clone()
    {
        return this.MemberwiseClone();
    }
    public T clone()
    {
        return (T)Clone();
    }
}
