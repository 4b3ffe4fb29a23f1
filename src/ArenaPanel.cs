/*
 * Hosts the arena window's tab bar and side panels. The Main tab requests fresh panel data from
 * the server, and the Rules tab shows the rules panel and swaps the tab visuals. The grocery
 * message shows the grocery panel and swaps the visuals back, and the record message opens the
 * record panel. Listeners are registered in OnBaseEnable and removed in OnBaseDisable.
 */
using UnityEngine;
using game.module.battle;

public class ArenaPanel : BasePanelScript
{
	public TabMenu tabMenuManager;
	public GameObject Btn_Close;
	public GameObject Rules_Panel;
	public GameObject Grocery_Panel;
	public GameObject ResetTimePanel;
	public GameObject BuyTimesPanel;
	public GameObject ArenaRecordPanel;
	public GameObject ChangeTeamPanel;
	public UILabel Lbl_RemainingTimes;

	public UILabel Lbl_ColddownTime;
	public UIButton Btn_Main;
	public UIButton Btn_Rules;
	public UISprite Spr_Main;
	public UISprite Spr_Rules;

	public override void OnBaseEnable()
	{
		base.OnBaseEnable();
		Messenger<OpenArenaRecordPanelMsg>.AddListener(ArenaChannel.Get(ArenaMsg.Record), ArenaRecord_OnHandler);
		Messenger<OpenGroceryStoreMsg>.AddListener(ArenaChannel.Get(ArenaMsg.grocery), Grocery_OnHandler);

		UIEventListener.Get(Btn_Close).onClick = MenuBtnClose_OnClickHandler;
		UIEventListener.Get (Btn_Main.gameObject).onClick = OnSelectedHandler;
		UIEventListener.Get (Btn_Rules.gameObject).onClick = OnSelectedHandler;
	}

	public override void OnBaseDisable()
	{
		base.OnBaseDisable();
		Messenger<OpenArenaRecordPanelMsg>.RemoveListener(ArenaChannel.Get(ArenaMsg.Record), ArenaRecord_OnHandler);
		Messenger<OpenGroceryStoreMsg>.RemoveListener(ArenaChannel.Get(ArenaMsg.grocery), Grocery_OnHandler);
	}

	private void OnSelectedHandler(GameObject target)
	{
		Debug.Log (target);
		// The Main tab changes no panels here; it only sends C2SViewArenaPanel.
		if (target == Btn_Main.gameObject) {
			C2SViewArenaPanel c2sViewArenaPanel = new C2SViewArenaPanel ();
			Messenger<C2SViewArenaPanel>.Invoke (ClientNetEvent.C2SViewArenaPanel.ToString (), c2sViewArenaPanel);
		} else if (target == Btn_Rules.gameObject) {
			Grocery_Panel.gameObject.SetActive (false);
			Rules_Panel.gameObject.SetActive (true);
			Btn_Main.gameObject.SetActive (true);
			Btn_Rules.gameObject.SetActive (false);

			Spr_Main.gameObject.SetActive (false);
			// The active tab sprite gets depth 2 and the inactive one 0, so the selected tab draws
			// on top in NGUI.
			Spr_Main.depth = 0;
			Spr_Rules.gameObject.SetActive (true);
			Spr_Rules.depth = 2;
		}
	}

	/// <summary>
	/// Hides this panel, closes the top UI and steps back one level through BacktrackManager.
	/// </summary>
	public void MenuBtnClose_OnClickHandler(GameObject go)
	{
		NGUITools.SetActive(base.gameObject, false);
		UIManager.mInstance.Close();
		Singleton<BacktrackManager>.Instance.Back(1);
	}

	public void Grocery_OnHandler(OpenGroceryStoreMsg openGroceryStoreMsg)
	{
		// Closes hero selection if it is open, hides both panels, then shows grocery. The button
		// for the current tab is hidden and the other is shown, mirroring the Rules branch of
		// OnSelectedHandler.
		UIManager.mInstance.Close (HudType.SelectHeroPanel);
		Grocery_Panel.gameObject.SetActive (false);
		Rules_Panel.gameObject.SetActive (false);
		Grocery_Panel.gameObject.SetActive (true);

		Btn_Main.gameObject.SetActive (false);
		Btn_Rules.gameObject.SetActive (true);

		Spr_Main.gameObject.SetActive (true);
		Spr_Main.depth = 2;
		Spr_Rules.gameObject.SetActive (false);
		Spr_Rules.depth = 0;
	}
 
	public void ArenaRecord_OnHandler(OpenArenaRecordPanelMsg openArenaRecordPanelMsg)
	{
		ArenaRecordPanel.gameObject.SetActive (true);
	}
}
