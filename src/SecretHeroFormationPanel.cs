/*
 * Builds the formation screen for a secret battle: five formation slots plus a tabbed list of
 * heroes and soldiers. Show creates the slots and the tabs, subscribes to three Messenger
 * channels, and sends the war and hero requests; OnBaseDisable removes those same listeners.
 * Formation data lives in SecretFormationCore. UpdateFormation copies its OnFormaHeroNpcList into
 * the slots and recounts power and headcounts, and UpdateHeroStatus refreshes the items on the
 * active tab. The battle button checks the formation and energy, asks for confirmation if fewer
 * than five are placed, then sends C2SSecretWar. The S2CSecretWar reply either enters the secret
 * scene or raises a reset alert.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using game.module.secret;
using game.module.equip;
using game.module.battle;

/// <summary>
/// SecretHeroFormationPanel.
/// 秘境英雄编队
/// </summary>
public class SecretHeroFormationPanel : BasePanelScript
{
	public TabMenu tabMenu;
	public UISprite Spr_BgHead;
	public UIButton Btn_Close;
	public UIButton Btn_Battle;
	public UIScrollView SV_MemberContent;
	public UIScrollBar SB_Bar;
	public Transform Obj_Formation;
	
	public UILabel Lab_Fighting;
	public UILabel Lab_Hero;
	public UILabel Lab_Soldier;
	
	private static SecretHeroFormationPanel _instance;
	/// <summary>
	/// 默认英雄可上阵数量
	/// </summary>
	private int _heroMaxFormationUpNum = 2;
	/// <summary>
	/// 佣兵可上阵数量
	/// </summary>
	private int _soldierMaxFormationUpNum = 3;

	/// <summary>
	/// 总共上阵数量
	/// </summary>
	private int _maxFormationUpNum = 5;


	/// <summary>
	/// Zero-based tab index; index + 1 is what gets compared with HeroGridType values.
	/// </summary>
	private int _tabMenuIndex;
	/// <summary>
	/// 英雄总战力
	/// </summary>
	private int _heroTotalFighting;
	/// <summary>
	/// 英雄上阵数量
	/// </summary>
	private int _heroFormationUpNum;
	/// <summary>
	/// 佣兵上阵数量
	/// </summary>
	private int _soldierFormationUpNum;

	private List<HeroGrid> _HeroGridList = new List<HeroGrid>();
	private List<SoldierContent> _SoldierContentList = new List<SoldierContent>();
	private List<FormationMember> _FormationMemberList = new List<FormationMember>();
	private List<int> _SoldierIdList = new List<int>();

	/// <summary>
	/// Looked up from UIManager on first access and cached afterwards.
	/// </summary>
	public static SecretHeroFormationPanel Instance
	{
		get
		{
			if (_instance == null) _instance = UIManager.mInstance.GetTarget<SecretHeroFormationPanel>(HudType.SecretHeroFormationPanel);
			return _instance;
		}
	}
	public override void OnBaseStart()
	{
		base.OnBaseStart();
        UIEventListener.Get(Btn_Close.gameObject).onClick = OnBtnCloseHandler;
        UIEventListener.Get(Btn_Battle.gameObject).onClick = OnBtnBattleHandler;

	}
	public override void InitPanel()
	{
		base.InitPanel();

	}
	public override void OnBaseDisable()
	{
		base.OnBaseDisable();
		Messenger.RemoveListener(SecretMapChannel.Get("UpdateUsedHero"), OnUpdateUsedHeroHandler);
		Messenger<S2CSecretFormation>.RemoveListener(SecretMapChannel.Get("SecretFormation"), OnSecretFormationHandler);
        Messenger<S2CSecretWarMsg>.RemoveListener(SecretMapChannel.Get("S2CSecretWar"), OnCheckBattleStartHandler);
	}
	public override void OnBaseEnable()
	{
		base.OnBaseEnable();
	}
	public void Show(int tabMenuIndex = 0)
	{
		_tabMenuIndex = tabMenuIndex;
		// The slots must exist before any update, because UpdateFormation indexes
		// _FormationMemberList from 0 to 4.
		CreateFormationList();
		//------.初始化TabMenu
		tabMenu.InitUI(PartType.NULL, 0, new string[] { Locallanguage.Get("la_001"), Locallanguage.Get("la_006") }, OnTabMenuSelectedHandler);
		tabMenu.SelectByIndex(_tabMenuIndex);
		Messenger.AddListener(SecretMapChannel.Get("UpdateUsedHero"), OnUpdateUsedHeroHandler);
		Messenger<S2CSecretFormation>.AddListener(SecretMapChannel.Get("SecretFormation"), OnSecretFormationHandler);
        Messenger<S2CSecretWarMsg>.AddListener(SecretMapChannel.Get("S2CSecretWar"), OnCheckBattleStartHandler);
        //------.战斗
        Singleton<SecretFormationCore>.Instance.SendC2SSecretWar();
		//------.发送秘境英雄信息
		Messenger<C2SSecretHero>.Invoke(ClientNetEvent.C2SSecretHero.ToString(), new C2SSecretHero());
	}
	private void OnUpdateUsedHeroHandler()
	{
		UIManager.mInstance.AddOpen(HudType.SecretHeroFormationPanel);
		UpdateHeroStatus();//更新Grid的上阵下阵状态
        UpdateFormation();
	}
	private void OnTabMenuSelectedHandler(int index)
	{
		// The previous tab's items are destroyed first, so the two lists never share the scroll
		// view.
		ClearMemberBoxList();
		SB_Bar.barSize = 1;
		SB_Bar.value = 0;
        // Puts the scroll view back at y 250 with zero clip offset, so a new list starts at its
        // top.
        SV_MemberContent.transform.localPosition = new Vector3(SV_MemberContent.transform.localPosition.x, 250, SV_MemberContent.transform.localPosition.z);
        SV_MemberContent.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
		// Only the hero and monster grid types build a list; any other tab value leaves the view
		// empty.
		switch (index + 1)
		{
			case (int)HeroGridType.Hero:
				Spr_BgHead.alpha = 1;
				CreateHeroList();
				break;
			case (int)HeroGridType.Monster:
				Spr_BgHead.alpha = 0;
				CreateSoldierList();
				break;
		}
        UpdateHeroStatus();
	}
	private void ClearMemberBoxList()
	{
		for (int i = 0; i < _HeroGridList.Count; i++)
		{
			Destroy(_HeroGridList[i].gameObject);
		}
		_HeroGridList.Clear();
		for (int i = 0; i < _SoldierContentList.Count; i++)
		{
			Destroy(_SoldierContentList[i].gameObject);
		}
		_SoldierContentList.Clear();
	}
	/// <summary>
	/// 创建英雄列表
	/// </summary>
	private void CreateHeroList()
	{
        List<HeroInfo> heroList = GameAssistManager.HeroListSortToAlreadyHave(NetData.mHeroInfoList);
		for (int i = 0; i < heroList.Count; i++)
		{
			HeroInfo heroInfo = heroList[i];
			HeroGrid heroGrid = Singleton<HudManager>.Instance.Create<HeroGrid>("SecretPanel/HeroGrid", SV_MemberContent.transform);
			heroGrid.transform.localScale = Vector3.one;
			// Six per row, 128 units apart. Example: i = 7 gives (128, -128), the second cell of
			// the second row.
			heroGrid.transform.localPosition = new Vector3(i % 6 * 128, -(i / 6) * 128, 0);
			_HeroGridList.Add(heroGrid);
			heroGrid.ChangeData(heroInfo.template_id, HeroGridType.Hero);
		}
	}
	/// <summary>
	/// 创建佣兵列表
	/// </summary>
	private void CreateSoldierList()
	{
        _SoldierIdList = Singleton<SecretFormationCore>.Instance.SoldierList;
		for (int i = 0; i < _SoldierIdList.Count; i++)
		{
			SoldierContent soldierContent = Singleton<HudManager>.Instance.Create<SoldierContent>("SecretPanel/SoldierContent", SV_MemberContent.transform);
			soldierContent.transform.localScale = Vector3.one;
			// Two columns 395 apart, rows 190 apart. Example: i = 3 gives (395, -190).
			soldierContent.transform.localPosition = new Vector3(i % 2 * 395, -(i / 2) * 190);
			_SoldierContentList.Add(soldierContent);
			soldierContent.ChangeData(_SoldierIdList[i], HeroGridType.Monster, i);
		}
	}
	/// <summary>
	/// 上下阵状态
	/// </summary>
	private void OnSecretFormationHandler(S2CSecretFormation msg)
	{
		UpdateFormation();
		UpdateHeroStatus();
	}
    /// <summary>
    /// 更新阵型状态
    /// </summary>
    private void UpdateHeroStatus(S2CSecretFormation msg = null)
    {
        if (tabMenu.SelectedIndex == (int)HeroGridType.Hero - 1)
        {
            for (int i = 0; i < _HeroGridList.Count; i++)
            {
                if (msg != null)
                {
                    if (_HeroGridList[i].HeroId == msg.hero_id)
                    {
                        _HeroGridList[i].UpdateStatus();
                        return;
                    }
                }
                else
                {
                    _HeroGridList[i].UpdateStatus();
                }
            }
        }
        else
        {
            for (int i = 0; i < _SoldierContentList.Count; i++)
            {
                _SoldierContentList[i].UpdateStatus(msg);
            }
        }
    }
	/// <summary>
	/// 更新上阵英雄
	/// </summary>
	public void UpdateFormation()
	{
		_heroTotalFighting = 0;
		_heroFormationUpNum = 0;
		_soldierFormationUpNum = 0;
		List<SecretHero> onFormaHeroNpcList = Singleton<SecretFormationCore>.Instance.OnFormaHeroNpcList;
		// Slots past the end of the list are cleared. Each filled slot adds its Fighting to the
		// total and counts as a hero when hero_type is 1, otherwise as a soldier. Example: three
		// entries with types 1, 1, 2 give 2 heroes and 1 soldier.
		for (int i = 0; i < 5; i++)
		{
			FormationMember formationMember = _FormationMemberList[i];
			if (i >= onFormaHeroNpcList.Count)
			{
				formationMember.ChangeData(null);
			}
			else
			{
				SecretHero formationData = onFormaHeroNpcList[i];
				formationMember.ChangeData(onFormaHeroNpcList[i]);					
				_heroTotalFighting += (int)formationMember.Fighting;
				if (formationData.hero_type == 1) { _heroFormationUpNum++; } else { _soldierFormationUpNum++; }
			}
		}
		ChangeMemberFormationUpNumber();
	}
	/// <summary>
	/// 创建阵型列表 
	/// </summary>
	private void CreateFormationList()
	{
		ClearFormationMemberList();
		for (int i = 0; i < 5; i++)
		{
			FormationMember tmpFormationItem = Singleton<HudManager>.Instance.Create<FormationMember>("SecretPanel/FormationMember", Obj_Formation);
			// Slot x positions run 70, 180, 290, 400, 510.
			tmpFormationItem.transform.localPosition = new Vector3(110 * i + 70, 17);
			// Taking a member down switches the tab to that member's grid type, so the matching
			// list is shown.
			tmpFormationItem.OnFormationDownHandler = OnFormationDownHandler;
			tmpFormationItem.ChangeData(null);
			_FormationMemberList.Add(tmpFormationItem);
		}
	}
	private void ClearFormationMemberList()
	{
		for (int i = 0; i < _FormationMemberList.Count; i++)
		{
			Destroy(_FormationMemberList[i].gameObject);
		}
		_FormationMemberList.Clear();
	}
	private void OnFormationDownHandler(HeroGridType heroGridType)
	{
		tabMenu.SelectByIndex((int)heroGridType - 1);
	}	
	private void OnBtnCloseHandler(GameObject go)
	{
		UIManager.mInstance.Close(HudType.SecretHeroFormationPanel);
		// Closing goes back to BattleInfoPreviewPanel.
		BattleInfoPreviewPanel.Instance.BackShow();
	}
	private void OnBtnBattleHandler(GameObject go)
	{
		// The secret's model is read here only for its strength cost in the energy check.
		SecretModel secretModel = SecretCTable.Find(Singleton<SecretFormationCore>.Instance.CurSecretId);
		if (Singleton<SecretFormationCore>.Instance.OnFormaHeroNpcList.Count <= 0)
		{
			Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_base22"));
			return;
		}
		// Too little energy opens the energy purchase flow, and no war request is sent.
		if (NetData.mPlayerData.mEnergy < secretModel.strength)
		{			
			GameAssistManager.DoBuyEnergy();
			return;
		}
		// Fewer than five members needs the player to confirm; only Yes sends the request.
		if (Singleton<SecretFormationCore>.Instance.OnFormaHeroNpcList.Count < 5)
		{
			Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("sy_base21"), (alertBtnType) =>
				{
					if (alertBtnType == AlertBtnType.Yes)
					{
						OnGoWear();
					}
				});
			return;
		}
		OnGoWear();
	}
	private void OnGoWear()
	{
        C2SSecretWar sendMsg = new C2SSecretWar();
		sendMsg.choose_type = 2;//挑战类型 1：选择 2：重置
		sendMsg.point_id = Singleton<SecretFormationCore>.Instance.CurSecretMapId;
		sendMsg.copy_id = Singleton<SecretFormationCore>.Instance.CurSecretId;
		Messenger<C2SSecretWar>.Invoke(ClientNetEvent.C2SSecretWar.ToString(), sendMsg);
		Debug.Log("进入战斗-->choose_type:" + sendMsg.choose_type + ",mapId:" + sendMsg.point_id + ",SecretId:" + sendMsg.copy_id);
	}
    private void OnCheckBattleStartHandler(S2CSecretWarMsg secretWar)
	{
        // is_reset 0 enters the secret scene; 1 shows an alert whose callback closes all panels
        // and returns to the secret map. Any other value does neither. SecretFormationPanel is
        // closed in every case.
        if (secretWar.Msg.is_reset == 0)
		{
			Singleton<GameStatus>.Instance.Go(PartType.Secret);
		}
        else if (secretWar.Msg.is_reset == 1)
		{
			Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("sy_base18"), OnRestartOpen);	
		}
		UIManager.mInstance.Close(HudType.SecretFormationPanel);
	}
	private void OnRestartOpen()
	{
		UIManager.mInstance.CloseAll();
		Singleton<GameStatus>.Instance.Go(PartType.SecretMap);
	}	
	/// <summary>
	/// 改变成员上阵人数
	/// </summary>
	private void ChangeMemberFormationUpNumber()
	{
		Lab_Fighting.text = _heroTotalFighting + string.Empty;
		Lab_Hero.text = _heroFormationUpNum + "/" + _heroMaxFormationUpNum;
        // Soldier capacity is whatever the heroes leave of five. Example: 2 heroes give "x/3", and
        // 4 heroes give "x/1".
        _soldierMaxFormationUpNum = _maxFormationUpNum - _heroFormationUpNum;
		Lab_Soldier.text = _soldierFormationUpNum + "/" + _soldierMaxFormationUpNum;
	}
}
