using UnityEngine;
using System;

/// <summary>
/// icon浮动文字
/// </summary>
[System.Serializable]
public struct IconLeftModel
{
    /// <summary>
    /// ID
    /// </summary>
    public int id;

    /// <summary>
    /// 起始位置坐标
    /// </summary>
    public Vector3 pos;

    /// <summary>
    /// 描述
    /// </summary>
    public string info;

    /// <summary>
    /// 图标string
    /// </summary>
    public string iconString;

    /// <summary>
    /// 顶部颜色
    /// </summary>
    public Color top_color;

    /// <summary>
    /// 底部颜色
    /// </summary>
    public Color bottom_color;

    /// <summary>
    /// 位移速度百分比
    /// </summary>
    public float speed_percent;

    /// <summary>
    /// y偏移量
    /// </summary>
    public float offsetY;
}
