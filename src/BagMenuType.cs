/// <summary>
/// 背包最顶端分类菜单的枚举
/// </summary>
public enum BagMenuType
{
	/// <summary>
	/// All is 0 and the default menu value.
	/// </summary>
	All,
	
	Equip,
	
	Consume,
	
	SoulStone,
	
	Scroll
}
