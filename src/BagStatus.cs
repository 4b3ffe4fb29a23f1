/*
 * Opens the bag panel as soon as this state is waited on, with no level check and no server round
 * trip.
 */
using UnityEngine;

public class BagStatus : PartBase<BagType> 
{	
	public BagStatus() : base()
	{}
	
	public override void OnWait ()
	{
		base.OnWait ();		
		OnEnter();
	}

	public override void OnEnter ()
	{
		base.OnEnter ();
		GameObject panel = UIManager.mInstance.AddOpen(HudType.BagPanel,PanelCloseType.None);	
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
