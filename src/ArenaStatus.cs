/*
 * Lets the player into the arena only when their level reaches the level in system-module record
 * 7, and shows a tip otherwise. Entry sends a view-panel request and opens no UI itself.
 */
using UnityEngine;

public class ArenaStatus : PartBase<ArenaType>
{
	
	public ArenaStatus():base(){}
	
	public override void OnWait ()
	{
		base.OnWait ();
		SystemModuleModel modelModel = CTable<int,SystemModuleModel,SystemModuleList>.Find(7);
		int levelTemp = modelModel.lv;
		// A player level equal to the required level is let through.
		if(NetData.mPlayerData.mLevel < levelTemp)
		{
			SystemTipsManager.Instance.FloatTip(Locallanguage.Get("1501"));
			return;
		}
		game.module.battle.C2SViewArenaPanel param=new game.module.battle.C2SViewArenaPanel();
		Messenger<game.module.battle.C2SViewArenaPanel>.Invoke(ClientNetEvent.C2SViewArenaPanel.ToString(),param);		
	}
	
	public override void OnEnter ()
	{
		base.OnEnter ();

    }

	public override void OnExit ()
	{
		base.OnExit ();			
	}
	
	public override void Update ()
	{
		base.Update ();
	}	
}
