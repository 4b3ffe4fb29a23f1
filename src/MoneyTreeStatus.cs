/*
 * Money tree part: OnWait falls straight through to OnEnter, which starts the visit timer and adds
 * the money tree panel through UIManager.AddOpen.
 */
using UnityEngine;

public class MoneyTreeStatus : PartBase< MoneyTreeStatusType>{
	public MoneyTreeStatus (){
	}


	public override void OnWait ()
	{
		base.OnWait();
		OnEnter();
	}

	public override void OnEnter ()
	{
		base.OnEnter ();
		UIManager.mInstance.AddOpen(HudType.MoneyTreePanel, PanelCloseType.None);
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
