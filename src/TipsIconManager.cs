using UnityEngine;

/// <summary>
/// 图标提示
/// </summary>
public class TipsIconManager : TipManagerBase<BattleTipsIcon>
{
	public TipsIconManager()
	{
	
	}
}
