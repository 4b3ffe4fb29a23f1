using UnityEngine;

/// <summary>
/// 关于游戏的一些关键参数
/// </summary>
public class GameParameter
{
    /// <summary>
	/// 统一限时100s
	/// </summary>
	public const float LimitTime = 100000f;
}
