/*
 * Recharge part: OnWait falls through to OnEnter, which adds the recharge panel through AddOpen.
 */
using UnityEngine;

public class RechargeStatus : PartBase<RechargeType>{
	
	public RechargeStatus (){
	}


	public override void OnWait ()
	{
		base.OnWait();
		OnEnter();
	}

	public override void OnEnter ()
	{
		base.OnEnter ();
		UIManager.mInstance.AddOpen(HudType.RechargePanel, PanelCloseType.None);
	}
}
