/*
 * Asks the server for the sign-in list and opens the reward panel only when the OpenPanel message
 * comes back, starting on tab type 0.
 */
using UnityEngine;

public class AwardStatus : PartBase<AwardType>
{	
	public AwardStatus() : base(){}
	
	public override void OnWait ()
	{
		base.OnWait ();
		// Removing before adding keeps a repeated OnWait from registering the handler twice.
		Messenger.RemoveListener(AwardChannel.Get(AwardMsg.OpenPanel),OnOpenPanelHandler);
		Messenger.AddListener(AwardChannel.Get(AwardMsg.OpenPanel),OnOpenPanelHandler);
		Messenger< game.module.award.C2SListSign >.Invoke(ClientNetEvent.C2SListSign.ToString(), new game.module.award.C2SListSign());
	}
	
	public void OnOpenPanelHandler()
	{
		// One-shot: unsubscribes so that later OpenPanel messages don't reopen the panel through
		// this state.
		Messenger.RemoveListener(AwardChannel.Get(AwardMsg.OpenPanel),OnOpenPanelHandler);
		OnEnter();
	}

	public override void OnEnter ()
	{
		base.OnEnter ();		

		UIManager.mInstance.AddOpen(HudType.RewardPanel,PanelCloseType.None);
		AwardCore.Instance.CurOpenPanelType = 0;
		Messenger.Invoke(AwardChannel.Get(AwardMsg.SelectTabMenu));
	}

	
	public override void Update ()
	{
		base.Update ();	
	}

	public override void OnExit ()
	{
		base.OnExit ();
	}
}
