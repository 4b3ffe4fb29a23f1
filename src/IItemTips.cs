/*
 * Tip contract that pushes data through ChangeData and then reads the float Height and Width back.
 */
using UnityEngine;

public interface IItemTips
{
    /// <summary>
    /// 数据变更
    /// </summary>
    void ChangeData(object info);

    float Height { get; }

    float Width { get; }
   
}
