/*
 * Mail box part: OnWait runs the base step and falls straight through to OnEnter, which starts the
 * visit timer and opens the mail box panel with UIManager.Open.
 */
using UnityEngine;
using game.module.battle;

public class MailBoxStatus : PartBase<MailBoxType>{
	public MailBoxStatus (){
	}


	public override void OnWait ()
	{
		base.OnWait();
		OnEnter();
	}

	public override void OnEnter ()
	{
		base.OnEnter ();
		UIManager.mInstance.Open(HudType.MailBoxPanel, PanelCloseType.None);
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
