using UnityEngine;

/// <summary>
/// 表现接口
/// </summary>
public interface IFx
{
    /// <summary>
    /// 播放
    /// </summary>
    /// <param name="pos">起始位置</param>
    /// <param name="time">持续时间</param>
    FXBase Play(Vector3 pos, float time);

    /// <summary>
    /// 播放
    /// </summary>
    /// <param name="follow">父节点</param>
    /// <param name="offset">偏移</param>
    FXBase Play(Transform follow, Vector3 offset);

    /// <summary>
    /// 播放
    /// </summary>
    /// <param name="follow">父节点</param>
    /// <param name="offset">偏移</param>
    /// <param name="time">时间</param>
    FXBase Play(Transform follow, Vector3 offset, float time);

    /// <summary>
    /// 清除
    /// </summary>
    void RemoveFx();
}
