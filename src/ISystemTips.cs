/*
 * Contract for a system tip: three init hooks, type, exist and alignment getters, width and
 * height, data pushes, a UI setup callback and a close callback.
 */
using UnityEngine;

public interface ISystemTips
{
    void InitEnable();

    void InitStart();

    void InitDisable();

    GameObject Content { get; }

    SystemTipsType SystemTipsType { get; }
    
    /// <summary>
    /// 频繁关闭
    /// </summary>
    ExistType ExistType { get; }

    AlignmentType AlignmentType { get; }

    int Width { get; }

    int Height { get; }

    void ChangeData(params object[] args);

    /// <summary>
    /// UI回调
    /// </summary>
    void InitUI();

    /// <summary>
    /// 关闭允许回调
    /// </summary>
    void OnClose();
}
