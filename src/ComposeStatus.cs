/*
 * Opens the alchemy panel once the player's level reaches the level in system-module record 9. A
 * furnace tab passed through SetParams can be selected on entry.
 */
using UnityEngine;

public class ComposeStatus : PartBase<ComposeType>
{
	/// <summary>
	/// Enchant stands for "no tab requested": OnEnter makes no tab call for it and resets to it
	/// afterwards, so a later entry without SetParams selects no tab.
	/// </summary>
	private FurnaceType _FurnaceType;
	
	public ComposeStatus(): base(){}
	
	public override void OnWait ()
	{
		base.OnWait ();		
		SystemModuleModel modelModel = CTable<int,SystemModuleModel,SystemModuleList>.Find(9);
		int levelTemp = modelModel.lv;
		if(NetData.mPlayerData.mLevel < levelTemp)
		{
			SystemTipsManager.Instance.FloatTip(Locallanguage.Get("1501"));
			return;
		}
		OnEnter ();	
	}
	
	public override void OnEnter ()
	{
		base.OnEnter ();
		UIManager.mInstance.AddOpen<AlchemyPanel>(HudType.AlchemyPanel,PanelCloseType.None);				
		if( _FurnaceType != FurnaceType.Enchant )
		{
			AlchemyPanel.Instance.SetSelectedTabMenuHandler((int)_FurnaceType);
		}
		_FurnaceType = FurnaceType.Enchant;	
	}
	
	public override void SetParams (params object[] args)
	{
		base.SetParams (args);
		if ( args[0] is FurnaceType )
		_FurnaceType = (FurnaceType)((int)args[0]);
	}
}
