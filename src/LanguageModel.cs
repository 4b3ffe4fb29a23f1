using UnityEngine;
using System;

/// <summary>
/// id is a string key, unlike the int ids in other tables. Only Chinese, English and Thai columns
/// exist, though LanguageType also lists Japan and Korea.
/// </summary>
[Serializable]
public struct LanguageModel
{
    /// <summary>
    /// 唯一ID
    /// </summary>
    public string id;
    
    /// <summary>
    /// 中文
    /// </summary>
    public string chinese;
    
    /// <summary>
    /// 英文
    /// </summary>
    public string english;
    
    /// <summary>
    /// 泰文
    /// </summary>
    public string thai;

    /// <summary>
    /// 是否需要使用特殊方法
    /// </summary>
    public string func;
}
