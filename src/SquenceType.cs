using UnityEngine;
/// <summary>
/// 序列帧类型
/// </summary>
public enum SquenceType{
    /// <summary>
    /// 运行
    /// </summary>
    Run,
    /// <summary>
    /// 暂停
    /// </summary>
    Pause,
    /// <summary>
    /// 反馈
    /// </summary>
    Stop
}
