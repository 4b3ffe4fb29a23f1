using UnityEngine;
/// <summary>
/// 搜索范围类型
/// </summary>
public enum SearchRangeType
{
	None,
    /// <summary>
    /// 弧形
    /// </summary>
	Curve,
    /// <summary>
    /// 矩形
    /// </summary>
	RectRange,
    /// <summary>
    /// 第一个
    /// </summary>
	First,
    /// <summary>
    /// Farthest sits between First and Ring, so it has value 4 and Ring has 5.
    /// </summary>
    Farthest,
    /// <summary>
    /// 环
    /// </summary>
	Ring
}
