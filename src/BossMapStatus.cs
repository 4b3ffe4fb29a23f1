/*
 * Asks the server for the boss log list and opens the boss map panel when the OpenBossMapPanel
 * message arrives.
 */
using UnityEngine;
using game.module.boss;

public class BossMapStatus : PartBase<BossMapType>
{	
	public BossMapStatus():base()
	{}
	
	public override void OnWait ()
	{
		base.OnWait ();
		// Removed first so that repeated waits keep a single listener; the handler removes it
		// again after opening once.
		Messenger.RemoveListener(BossMapChannel.Get(BossMapMsg.OpenBossMapPanel),openBossMapPannel);
		Messenger.AddListener(BossMapChannel.Get(BossMapMsg.OpenBossMapPanel),openBossMapPannel);
		Messenger<C2SListBossLog>.Invoke(ClientNetEvent.C2SListBossLog.ToString(), new C2SListBossLog());
	}
	
	private void openBossMapPannel()
	{
		Messenger.RemoveListener(BossMapChannel.Get(BossMapMsg.OpenBossMapPanel),openBossMapPannel);
		OnEnter();
	}

	public override void OnEnter ()
	{
		base.OnEnter ();
		UIManager.mInstance.Open(HudType.BossMapPanel,PanelCloseType.None);
	}		
}
