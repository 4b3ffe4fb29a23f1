/*
 * Contract for a notice content: three init hooks, a type, layout sizes, an auto-close time and a
 * method that pushes data.
 */
using UnityEngine;

public interface IFunctionNotice
{
    void InitEnable();

    void InitStart();

    void InitDisable();

    GameObject Content { get; }

    FunctionNoticeType FunctionNoticeType { get; }

    int AutoCloseTime { get; }

    int Width { get; }

    int OffsetY { get; }

    void ChangeData(params object[] args);
}
