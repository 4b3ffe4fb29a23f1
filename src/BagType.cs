/// <summary>
/// 背包类型的枚举
/// </summary>
public enum BagType
{
	
	/// <summary>
	/// NULL is the only member and the default value.
	/// </summary>
	NULL=0,
}
