using UnityEngine;

/// <summary>
/// 界面
/// </summary>
public interface ITips
{
    /// <summary>
    /// 展示
    /// </summary>
    void OnShow(Vector3 pos, string info);
}
