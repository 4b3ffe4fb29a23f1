/*
 * Tower map menu. It wires the return, rule, reset, battle and shop buttons, and while enabled
 * keeps the reset count label current by listening for player and tower data changes. Reset and
 * battle first check TowerMapCore's state, and battle opens the formation panel on top of this
 * one.
 */
using UnityEngine;
using game.module.battle;

public class TowerMapPanel : BasePanelScript
{
	public UIButton Btn_Return;
	public UIButton Btn_Rule;
	public UIButton Btn_Reset;
	public UIButton Btn_Battle;
	public UIButton Btn_Shop;
	public UILabel Lab_Btn_Reset;
	
	/// <summary>
	/// 当点击外部框时，回调的方法
	/// </summary>
    public System.Action ReturnHandler;

	void Start () {
				// Each button is wired once at start.
				UIEventListener.Get (Btn_Return.gameObject).onClick = ReturnBtn_OnClickHandler;
				UIEventListener.Get (Btn_Battle.gameObject).onClick = BattleBtn_OnClickHandler;
				UIEventListener.Get (Btn_Reset.gameObject).onClick = ResetBtn_OnClickHandler;
				UIEventListener.Get (Btn_Shop.gameObject).onClick = ShopBtn_OnClickHandler;
				UIEventListener.Get (Btn_Rule.gameObject).onClick = RuleBtn_OnClickHandler;
	}
	
	#region 继承 
	public override void OnBaseEnable ()
	{
		base.OnBaseEnable ();
		// Both messages only refresh the reset label, and both listeners are removed on disable.
		Messenger.AddListener (MainChannel.Get ("PlayerDataChanged"), OnPlayerDataChangedHandler);
		Messenger.AddListener (TowerChannel.Get ("UpdateTowerData"), OnUpdateTowerDataHandler);
		UpdateResetNum ();
	}
	
	public override void OnBaseDisable ()
	{
		base.OnBaseDisable ();
		Messenger.RemoveListener (MainChannel.Get ("PlayerDataChanged"), OnPlayerDataChangedHandler);
		Messenger.RemoveListener (TowerChannel.Get ("UpdateTowerData"), OnUpdateTowerDataHandler);
	}
	
	#endregion
	void OnUpdateTowerDataHandler ()
	{
		UpdateResetNum ();
	}
	void OnPlayerDataChangedHandler ()
	{
		UpdateResetNum ();
	}
	/// <summary>
	/// 重置按钮
	/// </summary>
	/// <param name="target"></param>
	private void ResetBtn_OnClickHandler(GameObject target) 
	{
        // While the box is open a warning is shown first; on Yes it sends the same reset request.
        if(Singleton<TowerMapCore>.Instance.TowerStatusType == TowerStatusType.OpenBox)
		{
            Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("sy_tower_14"), ResetTowerNoGetRewardHandler);
			return;
		}
		// The reset is offered only while reset_count is above zero; otherwise only a tip appears.
		if(Singleton<TowerMapCore>.Instance.s2cOpenTower.reset_count > 0)
		{
		        Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("sy_tower_10"), ResetTowerHandler);
		}
		else
		{
		        Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("1502"));
		}
	}
	
	private void ResetTowerNoGetRewardHandler(AlertBtnType alertBtnType)
	{
		ResetTowerHandler(alertBtnType);
	}
	
	private void ResetTowerHandler (AlertBtnType alertBtnType)
	{
		if (alertBtnType == AlertBtnType.Yes) {
			Singleton<TowerMapCore>.Instance.SendResetTowerMsg();
		}
	}
	
	/// <summary>
	/// 战斗按钮
	/// </summary>
	/// <param name="target"></param>
	private void BattleBtn_OnClickHandler(GameObject target) 
	{
		// Does nothing at the top floor.
		if(Singleton<TowerMapCore>.Instance.IsMaxTower)
		{
			return;
		}
		if(Singleton<TowerMapCore>.Instance.TowerStatusType == TowerStatusType.OpenBox)
		{
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("1507"));
			return;
		}
        // AddOpen opens the formation panel on top of this one.
        UIManager.mInstance.AddOpen(HudType.SkyTowerFormationPanel);
	}
	
	/// <summary>
	/// 返回按钮
	/// </summary>
	/// <param name="target"></param>
	private void ReturnBtn_OnClickHandler(GameObject target) 
	{
		// Passes one less than the number of TowerMap backtrack entries before going to the lobby.
		int count = Singleton<BacktrackManager>.Instance.GetStatusCount(PartType.TowerMap);
		Singleton<BacktrackManager>.Instance.ClearUpToPartType(PartType.TowerMap, count - 1);
		Singleton<GameStatus>.Instance.Go(PartType.Lobby);
	}

    private void ShopBtn_OnClickHandler(GameObject target)
    {
        // Opens the quartermaster shop on its sky tower tab.
        Singleton<GameStatus>.Instance.Go(PartType.Quartermaster, new object[]{ShopTabType.Skytower});
    }

    /// <summary>
    /// 规则按钮
    /// </summary>
    /// <param name="target"></param>
    void RuleBtn_OnClickHandler(GameObject target)
    {
        UIManager.mInstance.AddOpen(HudType.NoticePanel);
    }

    void UpdateResetNum()
    {
        // The label shows reset_count over the VIP extra plus one; e.g. a VIP extra of 2 shows
        // "reset_count/3".
        int ResetCount = Singleton<VipCore>.Instance.SkyTowerResetAddCout + 1;

        Lab_Btn_Reset.text = Locallanguage.Get("bu_112") + " " + Singleton<TowerMapCore>.Instance.s2cOpenTower.reset_count.ToString() + "/" + ResetCount;
    }
}
