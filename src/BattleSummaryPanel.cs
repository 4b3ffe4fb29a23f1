/*
 * Drives the pre-battle summary panel for either a campaign stage or an enemy-invasion level. Show
 * takes the monster ids, award ids and star count from the invasion table or from WorldCore's
 * selected StageInfo. InitUI then rebuilds the monster bodies, award boxes, stars and counters
 * from those values. The sweep count is shared with WorldCore through SweepCountArr and
 * sweepCount, and GetSweepInfo is where it is clamped and published. Battle hands over to the hero
 * selection panel and StartBattle; sweep opens the sweep result part; buying a reset goes through
 * an alert and a C2SResetStage/S2CResetStage round trip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 战斗结算面板脚本
/// </summary>
public class BattleSummaryPanel : BasePanelScript
{
	#region Widget区
	public UIButton Spr_Close;

	public UIButton Btn_Battle;
	public UIButton Btn_Sweep;

	public UIButton Btn_BuyChallengeNumber;
	public UIButton Btn_AddCount;
	public UIButton Btn_DeincreaseCount;

	public GameObject obj_BuyFight;
	public GameObject Obj_Sweep;

	public UILabel Lab_StageName;
	public UILabel Lab_Tili;
	public UILabel Lab_FightNumber;
	public UILabel Lab_ResetNumber;
	public UILabel Lab_SweepTicket;
	public UILabel Lab_SweepNumber;

	/// <summary>
	/// 奖励内容
	/// </summary>
	public Transform SV_ItemContent;

	public Transform Obj_MonsterContent;
	/// <summary>
	/// Star sprites in display order; InitStar activates the first stars entries and hides the
	/// rest.
	/// </summary>
	public List<UISprite> sp_Stars = new List<UISprite>();

	public UILabel m_pLabContent;
	public UIGrid m_pGrid;
	public GameObject m_pRightContent;

	#endregion


	[HideInInspector]
	public int StageId;

	private MonsterBody _MonsterBody;
	private int stars;

	/// <summary>
	/// Number of sweeps the player has picked; GetSweepInfo clamps it against RemineChallengeCount
	/// and copies it into WorldCore.
	/// </summary>
	private int _sweepCount = 1;


	private ItemBox _itemBox;

	private List<ItemBox> _itemBoxList = new List<ItemBox>();
	private List<MonsterBody> _bodyContentList = new List<MonsterBody>();

	private StageInfo _stageInfo;

	/// <summary>
	/// Invasion row found by SecretCore.hard_level; set only on the ENEMY_INVADE path, where it
	/// also supplies the energy cost.
	/// </summary>
	private EnemyInvadeModel _enemyInvadeModel;
	/// <summary>
	/// 扫荡需要的票数
	/// </summary>
	private int _sweepTicketCount;
	/// <summary>
	/// Daily cap behind RemineChallengeCount: the elite table value for stage type 2 and
	/// int.MaxValue for type 1. For other types it keeps its previous value, starting at 0.
	/// </summary>
	private int _SweepTotalTimes = 0;

	/// <summary>
	/// Monster table ids, since MonsterBody.ChangeData looks each one up in MonsterList; each entry
	/// gets one body.
	/// </summary>
	private List<int> heroList;
	/// <summary>
	/// Item ids, each shown as an award box with no count.
	/// </summary>
	private List<int> awardList;

	private GameObject _Obj_MapBg;

	/// <summary>
	/// Hero boxes for the last battle's monsters; ClearHeroBox destroys them before SetLabContent
	/// adds new ones.
	/// </summary>
	private List<HeroBox> m_pHeroboxList = new List<HeroBox>();

	/// <summary>
	/// Cleared and passed to SelectHeroCore.Init in place of a saved selection while a module guide
	/// is running.
	/// </summary>
	private List<int> defaultHeroList = new List<int> ();

	/// <summary>
	/// 添加监听器和触发事件。
	/// </summary>
	public override void OnBaseEnable()
	{
		base.OnBaseEnable();

		// Both count buttons share OnBtnPressHandler, which tells them apart by comparing the
		// target with Btn_AddCount. The bag listener keeps the sweep ticket label current.
		Singleton<PressManager>.Instance.Register(Btn_AddCount.gameObject, OnBtnPressHandler, 0.1f, 0.3f);
		Singleton<PressManager>.Instance.Register(Btn_DeincreaseCount.gameObject, OnBtnPressHandler, 0.1f, 0.3f);
		Messenger.AddListener(MainChannel.Get("BagItemsChanged"), ResfreshBattleUIHandler);

		// Show runs on every enable, so the panel is rebuilt from the current core state each time
		// it reappears.
		Show();
	}

	/// <summary>
	/// 在这个方法中实现搜索ob.
	/// 在这个方法中实现如触发事件初始化
	/// </summary>
	public override void OnBaseStart()
	{
		base.OnBaseStart();

		//最佳位置, 初始化特效
		if (_Obj_MapBg == null) {
			// Created only when missing, so repeated starts do not stack backgrounds.
			_Obj_MapBg = Singleton<HudManager>.Instance.Create("WorldMapPanel/Obj_MapBg", transform);
		}

		UIEventListener.Get(Spr_Close.gameObject).onClick = OnCloseBtnClickHandler;
		UIEventListener.Get(Btn_Battle.gameObject).onClick = OnBattleClickHandler;
		UIEventListener.Get(Btn_Sweep.gameObject).onClick = OnSweepClickHandler;
		UIEventListener.Get(Btn_BuyChallengeNumber.gameObject).onClick = OnBuyChallengeNumberClickHandler;

		Singleton<NameManager>.Instance.SetName(Btn_Battle.gameObject, "fight_btn");
	}

	/// <summary>
	/// 移除监听器。
	/// </summary>
	public override void OnBaseDisable()
	{
		base.OnBaseDisable();

		// Unregisters exactly what OnBaseEnable registered, so each enable/disable pair leaves no
		// duplicate press or BagItemsChanged handlers.
		Singleton<PressManager>.Instance.Unregister(Btn_AddCount.gameObject);
		Singleton<PressManager>.Instance.Unregister(Btn_DeincreaseCount.gameObject);
		Messenger.RemoveListener(MainChannel.Get("BagItemsChanged"), ResfreshBattleUIHandler);
	}

	#region 主流程


	/// <summary>
	/// 数据显示刷新
	/// </summary>
	public void Show()
	{
		// In invasion mode the content comes from the EnemyInvadeList row for the current hard
		// level rather than from a StageInfo, and the right-hand detail block is hidden.
		if (Singleton<WorldCore>.Instance._battle_summary_type == BATTLE_SUMMARY_TYPE.ENEMY_INVADE) {
			m_pRightContent.gameObject.SetActive (false);

			int level = Singleton<SecretCore>.Instance.hard_level;

			_enemyInvadeModel = CTable<int, EnemyInvadeModel, EnemyInvadeList>.Find (level);

			// monstershow and award are '-'-separated id lists, e.g. "11-12" gives [11, 12].
			// int.Parse throws on any non-numeric piece, including an empty one left by a doubled
			// dash.
			string[] heroArr = _enemyInvadeModel.monstershow.Split (new char[]{ '-' });
			heroList = new List<int> ();
			foreach (string s in heroArr) {
				heroList.Add (int.Parse (s));
			}

			awardList = new List<int> ();
			string[] awardArr = _enemyInvadeModel.award.Split (new char[]{ '-' });
			foreach (string award_id in awardArr) {
				awardList.Add (int.Parse (award_id));
			}

			// Invasion levels always light three stars.
			stars = 3;
		}
		else {

			_stageInfo = Singleton<WorldCore>.Instance.GetStageInfo ();

			heroList = _stageInfo.GetHeroList ();
			awardList = _stageInfo.GetAwardList ();

			stars = _stageInfo.Stars;

			// Only stage type 1 shows the right-hand block with the story text and the last wave's
			// monsters.
			if (Singleton<WorldCore>.Instance.SelectedStageTypeIndex == 1) {
				m_pRightContent.gameObject.SetActive(true);
				SetLabContent ();
			} else {
				m_pRightContent.gameObject.SetActive(false);
			}

		}

		// Sets the cap read by RemineChallengeCount. This runs after both branches, so invasion
		// mode also takes it when SelectedStageTypeIndex is 1 or 2.
		if (Singleton<WorldCore>.Instance.SelectedStageTypeIndex == 2) {
			_SweepTotalTimes = Singleton<OtherCore>.Instance.GetInt(OtherRatioType.elite_instance_dungeon_day_times);
		}
		else if (Singleton<WorldCore>.Instance.SelectedStageTypeIndex == 1) {
			_SweepTotalTimes = int.MaxValue;
		}

		InitUI();
	}

	/// <summary>
	/// Fills the right-hand block with the localized vent text and one hero box per monster of the
	/// last battle listed in stageModel.battles.
	/// </summary>
	void SetLabContent()
	{
		ClearHeroBox ();
		m_pLabContent.text = Locallanguage.Get( _stageInfo.stageModel.vent);

		string battles = _stageInfo.stageModel.battles;
		string[] list = battles.Split(new char[]{'-'});
		// Only the final id is used, e.g. battles "301-302-303" looks up BattleMonsterModel 303.
		BattleMonsterModel battleModel = CTable<int, BattleMonsterModel, BattleMonsterList>.Find (int.Parse(list [list.Length - 1]));

		string monsters = battleModel.monster;

		string[] tempList = monsters.Split (new char[]{'-'});

		MonsterModel monsterModel;
		HeroModel heroModel;

		HeroCore hc = null;
		for (int i = 0; i < tempList.Length; i++) {
			monsterModel = CTable<int, MonsterModel, MonsterList>.Find (int.Parse (tempList [i]));
			heroModel = CTable<int, HeroModel, HeroList>.Find (monsterModel.hero);

			HeroBox hb = Singleton<HudManager>.Instance.CreateHeroBox (m_pGrid.transform, Vector3.zero, false);
			hb.transform.localScale = Vector3.one;
			// Each MonsterModel supplies level, star and quality. Its hero field picks the
			// HeroModel whose id feeds a HeroCore built only to fill the box.
			hc = new HeroCore (heroModel.id, monsterModel.lv, monsterModel.star, monsterModel.quality, -1, -1, false);
			hb.ChangeData (hc, HeroGridType.Hero);
			m_pHeroboxList.Add (hb);
		}
		
		m_pGrid.Reposition ();

	}
	

	/// <summary>
	/// 展示waitTime
	/// </summary>
	/// <param name="time"></param>
	/// <returns></returns>
	IEnumerator WaitTimePlayAni(float time)
	{

		// After the delay, each body whose hero model has soul above zero plays a random animator
		// action. Random.Range with int bounds excludes the upper bound, so the action is 2, 3 or
		// 4.
		yield return new WaitForSeconds(time);

		MonsterBody _monBody;

		for (int i = 0; i < _bodyContentList.Count; i++) {
			_monBody = _bodyContentList [i];
			if (_monBody.Heromodel.soul > 0) {
				SingletonUnity<AnimatorManager>.Instance.DoAct(_bodyContentList [i].Avatar.animator, (AnimatorType)Random.Range(2, 5), true);
			}
			
		}

		// Restarts itself with a 3 second delay, so the random actions repeat until coroutines
		// stop or the GameObject is deactivated or destroyed.
		StartCoroutine (WaitTimePlayAni (3f));

	}

	/// <summary>
	/// Destroys the hero box objects and empties the list, so the list never refers to destroyed
	/// boxes.
	/// </summary>
	void ClearHeroBox()
	{
		if (m_pHeroboxList.Count <= 0) {
			return;
		}

		for (int i = 0; i < m_pHeroboxList.Count; i++) {
			Destroy (m_pHeroboxList [i].gameObject);
		}
		m_pHeroboxList.Clear ();
	}

	/// <summary>
	/// 初始化界面。
	/// </summary>
	private void InitUI()
	{
		//顶部Tab信息
		TopTabPanel.Show(transform, TabModelType.TopTabToMain, TopTabType.GoldCoin, TopTabType.Diamond, TopTabType.Tili);
		// Invasion mode has no sweeping. Energy cost and title come from the invasion row, looked
		// up again by the same hard level Show used.
		if (Singleton<WorldCore>.Instance._battle_summary_type == BATTLE_SUMMARY_TYPE.ENEMY_INVADE) {
			Obj_Sweep.SetActive (false);

			int level = Singleton<SecretCore>.Instance.hard_level;

			_enemyInvadeModel = CTable<int, EnemyInvadeModel, EnemyInvadeList>.Find (level);

			Lab_Tili.text = _enemyInvadeModel.strength + "";

			Debug.Log (_enemyInvadeModel.strength);

			Lab_StageName.text = "异族入侵 - 难度" + level;
		} else {
			// The sweep block appears only once the VIP level reaches
			// VipCore.GetOpenSweepingLimitLv.
			Obj_Sweep.SetActive (NetData.mPlayerData.mVipLevel < VipCore.GetOpenSweepingLimitLv ? false : true);
			Lab_Tili.text = _stageInfo.stageModel.winenergy + "";
			Lab_StageName.text = Locallanguage.Get(_stageInfo.stageModel.name);

		}

		//战斗次数和重置次数信息
		ResfreshBattleUIHandler();

		//显示现实怪物
		InitMonster();

		//奖励列表初始化
		InitAwardList();

		InitStar();
		// The first random animation fires one second after the bodies are built, and the
		// coroutine then keeps repeating on its own.
		StartCoroutine (WaitTimePlayAni(1.0f));
	}


	/// <summary>
	/// 初始化怪物。
	/// </summary>
	private void InitMonster()
	{
		// Old bodies are destroyed first. New ones sit 200 units apart on x (e.g. three monsters
		// at 0, 200 and 400), and each also receives its index.
		ClearMonster();

		for (var i = 0; i < heroList.Count; i++) {
			var monster = Singleton<HudManager>.Instance.Create<MonsterBody>("BattleSummaryPanel/MonsterBody", Obj_MonsterContent);
			monster.transform.localScale = Vector3.one;
			monster.transform.localPosition = new Vector3(200 * i, 0, 0);
			monster.ChangeData(heroList[i], i);
			monster.gameObject.SetActive(true);
			_bodyContentList.Add(monster);
		}
	}

	/// <summary>
	/// 清除Monster
	/// </summary>
	private void ClearMonster()
	{
		for (int i = 0; i < _bodyContentList.Count; i++) {
			Destroy(_bodyContentList[i].gameObject);
		}
		_bodyContentList.Clear();
	}

	/// <summary>
	/// 初始化奖励列表
	/// </summary>
	private void InitAwardList()
	{
		ClearItemBox();

		// Award boxes are spaced 100 units apart, with num from integer division. For 3 awards,
		// num is 1 and the offset 0, giving x of -100, 0 and 100. For 4 awards, num is 2 and the
		// offset 48, giving -152, -52, 48 and 148.
		float tempValue = (awardList.Count / 2) + 0.5f;
		float widthOffset = awardList.Count % 2 == 0 ? 48 : 0;
		int num = Mathf.FloorToInt(tempValue);

		for (int i = 0; i < awardList.Count; i++) {
			_itemBox = Singleton<HudManager>.Instance.CreateItemBox(SV_ItemContent, new Vector3((i - num) * 100 + widthOffset, 0), false);
			_itemBox.ChangeData(awardList[i], 0, GridItemNumType.None);
			_itemBox.SetCanUseTip(true);
			_itemBoxList.Add(_itemBox);
		}

	}

	/// <summary>
	/// 清除ItemBox
	/// </summary>
	private void ClearItemBox()
	{
		for (int i = 0; i < _itemBoxList.Count; i++) {
			Destroy(_itemBoxList[i].gameObject);
		}
		_itemBoxList.Clear();
	}

	/// <summary>
	/// 星级
	/// </summary>
	private void InitStar()
	{
		for (var i = 0; i < sp_Stars.Count; i++) {
			// Shows the first stars sprites, e.g. stars 2 with three sprites shows the first two;
			// stars 0 hides all of them.
			sp_Stars[i].gameObject.SetActive(i > stars-1 ? false : true);
		}
	}

	/// <summary>
	/// 返回按钮点击事件
	/// </summary>
	/// <param name="target">Target.</param>
	private void OnCloseBtnClickHandler(GameObject target)
	{
		UIManager.mInstance.Close();
		Singleton<BacktrackManager>.Instance.Back();
	}

	/// <summary>
	/// 战斗按钮点击事件
	/// </summary>
	/// <param name="target">Target.</param>
	private void OnBattleClickHandler(GameObject target)
	{
		// The energy cost is the invasion strength in invasion mode and the stage's winenergy
		// otherwise. With too little energy the player goes to the energy purchase, unless the buy
		// count has reached the VIP limit; then only a tip appears.
		if(NetData.mPlayerData.mEnergy < (Singleton<WorldCore>.Instance._battle_summary_type == BATTLE_SUMMARY_TYPE.ENEMY_INVADE ? _enemyInvadeModel.strength : _stageInfo.stageModel.winenergy))
		{
			if(NetData.mPlayerData.mBuyStrengthCount>=VipCore.GetEnergyBuyLimitNumber)
			{
				Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("1607"));
				return;
			}

			GameAssistManager.DoEnergy();
		}
		else
		{
			// StartBattle is stored as the callback before the selection panel opens, so it is in
			// place when that panel is shown.
			Singleton<SelectHeroCore>.Instance.Battle_Handle = StartBattle;

			// During a module guide the selection starts from the cleared default list instead of
			// a saved one.
			if(Singleton<ModuleGuideManager>.Instance.IsGuiding ())
			{
				defaultHeroList.Clear();
				Singleton<SelectHeroCore>.Instance.Init(defaultHeroList,false, false);
			}
			else
			{
				// Invasion and stage battles keep separate saved hero selections, in SecretCore
				// and in WorldCore.
				if(Singleton<WorldCore>.Instance._battle_summary_type == BATTLE_SUMMARY_TYPE.ENEMY_INVADE) {
					Singleton<SelectHeroCore>.Instance.Init(Singleton<SecretCore>.Instance.selected_hero, false, false);
				}
				else{
					Singleton<SelectHeroCore>.Instance.Init(Singleton<WorldCore>.Instance.selected_hero, false, false);
				}

				Debug.Log("SecretCore:" + (Singleton<SecretCore>.Instance.selected_hero == null ? "null" : Singleton<SecretCore>.Instance.selected_hero.Count.ToString()) + "WorldCore:" + (Singleton<WorldCore>.Instance.selected_hero == null ? "null" : Singleton<WorldCore>.Instance.selected_hero.Count.ToString()));
			}

			UIManager.mInstance.AddOpen(HudType.SelectHeroPanel, PanelCloseType.None);
		}
	}

	/// <summary>
	/// 处理SelectHeroPanel设置的战斗调用的回调。
	/// </summary>
	public void StartBattle()
	{
		// At least one chosen defence hero is required; otherwise only the sy_fm_17 tip shows.
		if (Singleton<SelectHeroCore>.Instance.DefenceHeroListInfo.Count > 0)
		{
			if(Singleton<WorldCore>.Instance._battle_summary_type == BATTLE_SUMMARY_TYPE.ENEMY_INVADE)
			{
				Debug.Log("start secret battle!");

				if (Singleton<SelectHeroCore>.Instance.DefenceHeroListInfo.Count > 0)
				{
					// Energy is checked again here against the invasion strength; stage battles
					// leave that check to WorldCore.VerifyStrength.
					if(NetData.mPlayerData.mEnergy < _enemyInvadeModel.strength)
					{
						Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("1607"));
					}
					else
					{
						Singleton<SecretCore>.Instance.SendStartBattle();			
					}
				}
				else
				{
					Singleton<SystemTipsManager>.Instance.FloatTip (Locallanguage.Get ("sy_fm_17"));
				}
			}
			else
			{
				if(Singleton<WorldCore>.Instance.VerifyStrength())
				{
					Singleton<WorldCore>.Instance.SendStartBattle();
				}
				else
				{
					Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("1607"));
				}
			}
		}
		else
		{
			Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_fm_17"));
		}
	}


	/// <summary>
	/// 战斗次数和重置次数相关
	/// </summary>
	private void ResfreshBattleUIHandler()
	{
		// Restores the sweep count WorldCore saved for the current stage type. GetSweepInfo(0)
		// then re-clamps it against the remaining challenges and redraws the label.
		_sweepCount = Singleton<WorldCore>.Instance.SweepCountArr[Singleton<WorldCore>.Instance.SelectedStageTypeIndex];
		Lab_SweepNumber.text = GetSweepInfo(0);

		// The ticket count is the bag count of the item whose id is the OtherCore coupons setting.
		// BagItemsChanged also calls this method, so the label follows bag changes.
		_sweepTicketCount = Singleton<ItemsCore>.Instance.GetItemCount(Singleton<OtherCore>.Instance.GetInt(OtherRatioType.coupons));
		Lab_SweepTicket.text = _sweepTicketCount + "";

		ChangeBtnBattleStatus();

		// The sweep button and count buttons are restyled only for GOALS summaries.
		if (Singleton<WorldCore>.Instance._battle_summary_type == BATTLE_SUMMARY_TYPE.GOALS) {
			ChangeBtnSweepStatus();
		}
	}

	/// <summary>
	/// 改变战斗按钮状态
	/// </summary>
	void ChangeBtnBattleStatus()
	{
		// Every stage type starts with the buy block hidden and both buttons set to true. Only
		// type 2 goes on to show the block and the counters.
		obj_BuyFight.SetActive(false);

		CFTools.SetButtonGray(Btn_Battle, true);
		CFTools.SetButtonGray(Btn_BuyChallengeNumber, true);

		if (Singleton<WorldCore>.Instance.SelectedStageTypeIndex != 2 )
			return;

		obj_BuyFight.SetActive(true);

		// With no challenges left, the count is wrapped in the first NGUI colour tag; Battle and
		// Sweep get false and the buy button gets true. With challenges left, those values flip.
		if (RemineChallengeCount <= 0) {
			Lab_FightNumber.text = "[ff2929]" + RemineChallengeCount + "[-]/" + _SweepTotalTimes;
			CFTools.SetButtonGray(Btn_Battle, false);
			CFTools.SetButtonGray(Btn_Sweep, false);
			CFTools.SetButtonGray(Btn_BuyChallengeNumber, true);
		} else {
			Lab_FightNumber.text = "[FFFFFF]" + RemineChallengeCount + "[-]/" + _SweepTotalTimes;
			CFTools.SetButtonGray(Btn_Battle, true);
			CFTools.SetButtonGray(Btn_Sweep, true);
			CFTools.SetButtonGray(Btn_BuyChallengeNumber, false);
		}

		// Shows resets used against the VIP reset limit, e.g. (1/3).
		Lab_ResetNumber.text = "(" + _stageInfo.reset_count + "/" + VipCore.GetEliteResetLimitNumber + ")";

	}

	/// <summary>
	/// 购买挑战次数。
	/// </summary>
	private void OnBuyChallengeNumberClickHandler(GameObject go)
	{
		// A VIP reset limit of zero or less means no resets can be bought.
		if (VipCore.GetEliteResetLimitNumber <= 0) {
			Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("co_046"));
			return;
		}

		// At the limit, players at VipCore.MaxVip get co_047 and everyone else gets co_046.
		if (_stageInfo.reset_count >= VipCore.GetEliteResetLimitNumber) {
			if (NetData.mPlayerData.mVipLevel == VipCore.MaxVip) {
				Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("co_047"));
			}else {
				Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("co_046"));
			}
		}else {
			// The price is for the next reset, so with reset_count 1 it asks for the price of
			// reset 2. The confirm alert appears only when DoRecharge returns false.
			var money = VipCore.GetEliteResetResetMoney(_stageInfo.reset_count + 1);
			if (!GameAssistManager.DoRecharge(money))
			{
				Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat("co_045", new object[] {
					money,
					_stageInfo.reset_count}), OnResetStageClickHandler);
			}
		}
	}

	/// <summary>
	/// 重置章节关卡
	/// </summary>
	private void OnResetStageClickHandler(AlertBtnType alertBtnType)
	{
		// Only a Yes answer sends the reset request.
		if (alertBtnType != AlertBtnType.Yes)
			return;

		// Removing before adding keeps a single handler registered even if the alert is confirmed
		// again before the reply arrives.
		Messenger<game.module.battle.S2CResetStage>.RemoveListener(ServerNetEvent.S2CResetStage.ToString(), OnS2CResetStageHandler);
		Messenger<game.module.battle.S2CResetStage>.AddListener(ServerNetEvent.S2CResetStage.ToString(), OnS2CResetStageHandler);


		//C->S发送重置消息
		game.module.battle.C2SResetStage sendItem = new game.module.battle.C2SResetStage();
		// The request identifies the stage by WorldCore's selected chapter and stage indices.
		sendItem.chapter_index = Singleton<WorldCore>.Instance.SelectedChapterIndex;
		sendItem.stage_index =  Singleton<WorldCore>.Instance.SelectedStageIndex;
		Messenger<game.module.battle.C2SResetStage>.Invoke(ClientNetEvent.C2SResetStage.ToString(), sendItem);

	}

	/// <summary>
	/// 处理S2CResetStage：chapterIndex章节序号:stageIndex关卡序号返回处理
	/// </summary>
	private void OnS2CResetStageHandler(game.module.battle.S2CResetStage msg)
	{
		// One-shot handler: it unregisters itself before applying the reply.
		Messenger<game.module.battle.S2CResetStage>.RemoveListener(ServerNetEvent.S2CResetStage.ToString(), OnS2CResetStageHandler);

		// A reset clears the local attack count and takes the server's reset count; the counters
		// then redraw.
		_stageInfo.attack_count = 0;
		_stageInfo.reset_count = msg.reset_count;

		ResfreshBattleUIHandler();
	}

	private void OnSweepClickHandler(GameObject target)
	{
		// Cost scales with the number of sweeps, e.g. winenergy 6 and _sweepCount 3 need 18
		// energy. The energy purchase path matches OnBattleClickHandler.
		if(_stageInfo.stageModel.winenergy * _sweepCount > NetData.mPlayerData.mEnergy)
		{
			if(NetData.mPlayerData.mBuyStrengthCount>=VipCore.GetEnergyBuyLimitNumber)
			{
				Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("1607"));
				return;
			}

			GameAssistManager.DoEnergy();
		}else {
			// On success the sweep result part opens, and the sweeps are added to the local attack
			// count, which lowers RemineChallengeCount.
			Singleton<GameStatus>.Instance.Go(PartType.SweepResult);
			_stageInfo.attack_count += _sweepCount;
		}
	}


	/// <summary>
	/// 按钮按钮点击事件。注意，按钮都是按下的情况下
	/// </summary>
	/// <param name="target">添加+，减别去-.</param>
	private void OnBtnPressHandler(GameObject target, bool isPressed, MouseAction mouseAction)
	{
		// The VIP gate runs before the isPressed check, so a player below
		// GetSweepingContinuousLimitLv sees the tip on every callback, pressed or not.
		if (VipCore.GetSweepingContinuousLimitLv > NetData.mPlayerData.mVipLevel)
		{
			Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("1316"));
			return;
		}

		if (!isPressed)
			return;

		// Any target other than Btn_AddCount is treated as the decrease button.
		if (target == Btn_AddCount.gameObject) {
			Lab_SweepNumber.text = GetSweepInfo(1);
		}
		else {
			Lab_SweepNumber.text = GetSweepInfo(-1);
		}

		if (Singleton<WorldCore>.Instance._battle_summary_type == BATTLE_SUMMARY_TYPE.GOALS) {
			ChangeBtnSweepStatus();
		}
	}

	/// <summary>
	/// 改变扫荡按钮状态
	/// </summary>
	void ChangeBtnSweepStatus()
	{
		// Sweep gets false when tickets are short, the stage has fewer than three stars, or no
		// challenges remain.
		if (_sweepCount > _sweepTicketCount || _stageInfo.Stars < 3 || RemineChallengeCount <= 0) {
			CFTools.SetButtonGray(Btn_Sweep, false);
		}else {
			CFTools.SetButtonGray(Btn_Sweep, true);
		}

		// With one or no challenge left, both count buttons get false. At the upper bound only Add
		// gets false, at 1 only Decrease does, and in between both get true.
		if (RemineChallengeCount <= 1) {
			CFTools.SetButtonGray(Btn_AddCount, false);
			CFTools.SetButtonGray(Btn_DeincreaseCount, false);
		}else if (_sweepCount >= RemineChallengeCount) {
			CFTools.SetButtonGray(Btn_AddCount, false);
			CFTools.SetButtonGray(Btn_DeincreaseCount, true);
		}else if (_sweepCount <= 1) {
			CFTools.SetButtonGray(Btn_AddCount, true);
			CFTools.SetButtonGray(Btn_DeincreaseCount, false);
		}else {
			CFTools.SetButtonGray(Btn_AddCount, true);
			CFTools.SetButtonGray(Btn_DeincreaseCount, true);
		}
	}



	public string GetSweepInfo(int number)
	{
		// Adds the step, then clamps: with 5 remaining, 5 + 1 becomes 5 and 1 - 1 stays 1. The
		// upper check runs first, so when nothing remains the count takes that value (0 or below)
		// rather than 1.
		_sweepCount += number;

		if (_sweepCount >= RemineChallengeCount) {
			_sweepCount = RemineChallengeCount;
		}else if (_sweepCount <= 1) {
			_sweepCount = 1;
		}

		string content = _sweepCount + "/" + RemineChallengeCount;

		// Publishes the count to WorldCore both per stage type and as the current sweepCount;
		// ResfreshBattleUIHandler reads the per-type value back.
		Singleton<WorldCore>.Instance.SweepCountArr[Singleton<WorldCore>.Instance.SelectedStageTypeIndex] = _sweepCount;
		Singleton<WorldCore>.Instance.sweepCount = _sweepCount;
		return content;
	}

	int RemineChallengeCount
	{
		get
		{
			// Stage type 1 always reports 10 remaining. Other types subtract the stage's
			// attack_count from _SweepTotalTimes (e.g. 3 - 1 = 2), subtracting 0 when there is no
			// StageInfo.
			if (Singleton<WorldCore>.Instance.SelectedStageTypeIndex == 1) {
				return 10;
			}
			return _SweepTotalTimes - (_stageInfo == null ? 0 : _stageInfo.attack_count);
		}
	}

	#endregion

}
