/*
 * Options part: OnWait falls through to OnEnter, which calls UIManager.Close() before adding the
 * option panel through AddOpen; SetParams only forwards to the base.
 */
using UnityEngine;

public class OptionStatus : PartBase< OptionStatusType>{
	
	public OptionStatus (){
	}


	public override void OnWait ()
	{
		base.OnWait();
		OnEnter();
	}

	public override void OnEnter ()
	{
		base.OnEnter ();
		UIManager.mInstance.Close();
		UIManager.mInstance.AddOpen(HudType.OptionPanel, PanelCloseType.None);
	}

	public override void Update ()
	{
		base.Update ();
	}

	public override void OnExit ()
	{
		base.OnExit ();
	}

	public override void SetParams (params object[] args)
	{
		base.SetParams (args);
	}
}
