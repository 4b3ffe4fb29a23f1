using UnityEngine;

/// <summary>
/// None is the only member and equals 0.
/// </summary>
public enum ShopNormalStatusType{
	/// <summary>
	/// 没有状态
	/// </summary>
	None,
}
