using UnityEngine;

/// <summary>
/// Values are implicit: BOTTOM is 0, MIDDLE is 1, TOP is 2. Reordering changes any stored number.
/// </summary>
public enum AVATOR_POSITION {
	/// <summary>
	/// 底部
	/// </summary>
	BOTTOM,
	
	/// <summary>
	/// 中间
	/// </summary>
	MIDDLE,
	
	/// <summary>
	/// 最上面
	/// </summary>
	TOP
}
