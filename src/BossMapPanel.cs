/*
 * Runs the boss map panel. Enabling it resets the sweep count to 1, builds three boss tiles and a
 * row of stage difficulty tiles, and shows the default boss model. Four messages drive it:
 * GateActiveGridClick (boss chosen), GateLvGridClick (stage chosen), SweepCnt (sweep count or
 * stage changed) and SweepOver (sweep finished). The panel shares state through the LaboratoryCore
 * singleton. The stage tiles write point_id there and jiaAndJian changes sweep_cnt, and this panel
 * reads both to price sweeps and enable the sweep and battle buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.boss;


public class BossMapPanel : BasePanelScript {
	public GateLvGrid gateLvGridModul;
	public JiaAndJianBtn jiaAndJian;
	public GameObject close;
	public UIScrollView scrollView;
	public UIScrollBar scrollbar;
	public ActiveGateGrid activeGridModul;
	public UIButton sweep;
	public UIButton battle;
	public UILabel openTime;
	public UILabel bossDescrition;
	public Transform rewardTran;
	public AwardGrid rewardGrid;
	public UILabel tlNum;
	public UILabel selfTicketNum;
	public UILabel bossName;
	public UILabel sweepTicketNum;

	private AwardGrid _rewardGrid;
	private GateLvGrid _gateLvGrid;
	private ActiveGateGrid _activeGateGrid;
	private AvatarBase _avatar;
	private ItemBox _gridItem;
	private List<GateLvGrid> _gateList = new List<GateLvGrid>();
	private List<ActiveGateGrid> _atvGateGridList = new List<ActiveGateGrid>();
	private List<laboratoryStageModel> _clickList = new List<laboratoryStageModel>();
	private List<ItemBox> _awardGridList = new List<ItemBox>();
	private laboratoryStageModel _tlData;
	private int _biaoji = 0;
	/// <summary>
	/// ClickShow uses this to skip repeat clicks on the shown boss. OnDisable sets it to -1, so the
	/// first click after the panel reopens always rebuilds.
	/// </summary>
	private int currentBossId = 0;
	private HeroCore _heroCore;
	void Awake ()
	{
		UIEventListener.Get( battle.gameObject ).onClick = OnBattleClick;
		UIEventListener.Get( close ).onClick = OnCloseClick;
		UIEventListener.Get( sweep.gameObject ).onClick = OnSweepClick;
	}

	void OnEnable()
	{
		Messenger<laboratoryTotalModel>.AddListener(BossMapChannel.Get(BossMapMsg.GateActiveGridClick), ClickShow);
		Messenger<laboratoryStageModel>.AddListener(BossMapChannel.Get(BossMapMsg.GateLvGridClick), showAwardGirdInfo);
		Messenger.AddListener(BossMapChannel.Get(BossMapMsg.SweepCnt),FreshEnergy);
		Messenger<S2CBossPointChoose>.AddListener(BossMapChannel.Get(BossMapMsg.SweepOver),openRewardPanel);
		InitUi();

	}

	void OnDisable()
	{
		Messenger<laboratoryTotalModel>.RemoveListener(BossMapChannel.Get(BossMapMsg.GateActiveGridClick), ClickShow);
		Messenger<laboratoryStageModel>.RemoveListener(BossMapChannel.Get(BossMapMsg.GateLvGridClick), showAwardGirdInfo);
		Messenger.RemoveListener(BossMapChannel.Get(BossMapMsg.SweepCnt),FreshEnergy);
		Messenger<S2CBossPointChoose>.RemoveListener(BossMapChannel.Get(BossMapMsg.SweepOver),openRewardPanel);
		currentBossId = -1;
	}

	void openRewardPanel(S2CBossPointChoose msg)
	{
        // The item counted here has the same id that ShowSweepTicketNum checks the sweep cost
        // against.
        selfTicketNum.text = Singleton<ItemsCore>.Instance.FindProtoItemInfo(11080001).count.ToString();
		UIManager.mInstance.AddOpen<SweepAwardPanel>(HudType.SweepAwardPanel).ShowAward(msg);

		ShowSweepTicketNum();
	}

	void FreshEnergy()
	{
		// Energy shown = the selected stage's winenergy times the sweep count; winenergy 6 with
		// sweep_cnt 3 shows 18. _tlData comes from showAwardGirdInfo, so this needs a stage click
		// to have been handled first.
		tlNum.text = _tlData.winenergy * Singleton<LaboratoryCore>.Instance.sweep_cnt+"";
		ShowSweepTicketNum();
	}

	// Use this for initialization
	public override void OnBaseStart () {
		base.OnBaseStart();


	}

	/// <summary>
	/// 初始化界面
	/// </summary>
	void InitUi()
	{
		// Each opening starts from one sweep, before any cost is shown.
		Singleton<LaboratoryCore>.Instance.sweep_cnt = 1;
		// If there are no stages open today, the panel is left without tiles, stage row or model.
		if(null == Singleton<LaboratoryCore>.Instance.TodayOpenStages())
		{
			return;
		}

		// The count comes from GetItemCount here but from FindProtoItemInfo in openRewardPanel.
		selfTicketNum.text = Singleton<ItemsCore>.Instance.GetItemCount(11080001).ToString();

		ShowSweepTicketNum();
		//创建上方显示
		CreateActiveGateGrid();
		//下方显示具体
		ShowWhich(Singleton<LaboratoryCore>.Instance.TodayOpenStages());

		//模型展示
		BossLogMsg defaultBoss  = Singleton<LaboratoryCore>.Instance.defaultBoss();
		// The boss tile for today may already have fired ClickShow during CreateActiveGateGrid.
		// ShowWhich clears its row first, and CreateHeroModel removes the old avatar, so the calls
		// here replace what that click built.
		CreateHeroModel((CTable<int,laboratoryTotalModel, laboratoryTotalList>.Find(defaultBoss.boss_id)).monstershow);
	}

	void ShowSweepTicketNum()
	{
		// Cost = the selected stage's sweep value times sweep_cnt; sweep 2 with sweep_cnt 3 costs
		// 6. The label turns red when the cost exceeds the tickets held, otherwise green.
		int costCount = CTable<int,laboratoryStageModel, laboratoryStageList>.Find(Singleton<LaboratoryCore>.Instance.point_id).sweep*
			Singleton<LaboratoryCore>.Instance.sweep_cnt;
		sweepTicketNum.text = costCount.ToString();
		if(costCount > Singleton<ItemsCore>.Instance.GetItemCount(11080001))
		{
			sweepTicketNum.color = new Color(1f,0.24313726f,0.24313726f);
		}else
		{
			sweepTicketNum.color = new Color(0.59215686f,0.93333333f,0f);
		}

		bool canSweep = Singleton<LaboratoryCore>.Instance.canSweep();
		bool canBattle = Singleton<LaboratoryCore>.Instance.canBattle();
		CFTools.SetButtonEnabled(sweep, canSweep, ClickStatus.Auto);
		CFTools.SetButtonEnabled(battle, canBattle, ClickStatus.Auto);
	}

	void CreateActiveGateGrid()
	{
		ClearActiveGateList();
		// There are always three tiles, for boss ids 1 to 3, at x = -350, -130 and 90.
		for(int i = 0; i<3; i++)
		{
			GameObject gateGrid = Instantiate(activeGridModul.gameObject) as GameObject;
			gateGrid.SetActive(true);
			gateGrid.transform.parent = this.transform;
			gateGrid.transform.localScale = Vector3.one;
			gateGrid.transform.localPosition = new Vector3(-350+i*220, -132f);
			_activeGateGrid = gateGrid.GetComponent<ActiveGateGrid>();
			_activeGateGrid.Setdata(i+1 );
			_atvGateGridList.Add(_activeGateGrid);
		}
	}
	void ClearGateLvList()
	{
		for(int i = 0; i < _gateList.Count; i++)
		{
			GameObject.Destroy(_gateList[i].gameObject);
		}
		_gateList.Clear();
	}
	/// <summary>
	/// 显示选中者
	/// </summary>
	/// <param name="stageModulList">Stage model list.</param>
	void ShowWhich(List<laboratoryStageModel> stageModulList)
	{
		//计算玩家的等级落在哪个区间
		_biaoji = 0;
		// The count ends up as the number of stages whose required level the player has reached.
		// For example, with stage levels 10, 20, 30, 40 and a player at level 25, the count is 2.
		ClearGateLvList();
		for(int i = 0; i <stageModulList.Count; i++)
		{
			if(NetData.mPlayerData.mLevel >= stageModulList[i].lv)
			{
				_biaoji++;
			}
		}
		for(int i = 0; i< stageModulList.Count; i++)
		{
			GameObject gateLvGrid = Instantiate(gateLvGridModul.gameObject) as GameObject;
			gateLvGrid.SetActive(true);
			gateLvGrid.transform.parent = scrollView.transform;
			gateLvGrid.transform.localScale = Vector3.one;
			// Tiles sit 164 units apart, starting at x = -200.
			gateLvGrid.transform.localPosition = new Vector3(-200+i*164, 0);
			_gateLvGrid = gateLvGrid.GetComponent<GateLvGrid>();
			_gateLvGrid.setData(stageModulList[i], i+1 );
			// The tile at that count's position is highlighted and selected through LetFg. A count
			// of 4 scrolls the row to its end, and any other count scrolls to the start. A count
			// of 0 highlights nothing.
			if(i+1 == _biaoji )
			{
				if(_biaoji == 4)
				{
					scrollbar.value = 1f;
				}
				else
				{
					scrollbar.value = 0f;
				}
				_gateLvGrid.LetFg();

			}
			_gateList.Add(_gateLvGrid);
		}
	}
	/// <summary>
	/// 点击改变相应界面
	/// </summary>
	/// <param name="data">Boss data.</param>
	void ClickShow(laboratoryTotalModel data)
	{
		if(currentBossId == data.id){return;}
		openTime.text = Singleton<LaboratoryCore>.Instance.NumToWeek(data.time);
		bossDescrition.text = Locallanguage.Get(data.vent);
		bossName.text = Locallanguage.Get(data.name);
	    //获取相应的关卡等级对象列表
		_clickList.Clear();
		// data.stage holds stage ids separated by '|'; each is looked up in the stage table, in
		// order, to build the row.
		List<int> stageList = CFTools.AddIntList(data.stage,'|');
		for(int i = 0; i<stageList.Count; i++)
		{
			_clickList.Add(CTable<int,laboratoryStageModel, laboratoryStageList>.Find(stageList[i]));
		}
		//改变底部显示
		ShowWhich(_clickList);

		//改变加减号对应数据
		jiaAndJian.setSweepInfo(data.id);
		//改变对应模型数据
		CreateHeroModel(data.monstershow);
		currentBossId = data.id;
	}
	/// <summary>
	/// 根据点击的灯亮大奖
	/// </summary>
	/// <param name="data">Data.</param>
	void showAwardGirdInfo(laboratoryStageModel data)
	{
		//先清除之前的
		clearAwardList();
		// data.award holds item ids separated by '-'. Each becomes an ItemBox with count 1, at
		// half scale, placed 60 units apart.
		List<int> boxList = CFTools.AddIntList(data.award,'-');
		for(int i = 0; i<boxList.Count; i++)
		{
			_gridItem = Singleton<HudManager>.Instance.CreateItemBox(rewardTran, default(Vector3), false);
			_gridItem.ChangeData(boxList[i], 1, GridItemNumType.Custom);
			_gridItem.gameObject.SetActive(true);
			_gridItem.transform.localPosition = new Vector3(60*i, 0, 0);
			_gridItem.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			_awardGridList.Add(_gridItem);
		}
		// The stage is kept for FreshEnergy. Until the sweep count changes, the energy shown is
		// for a single run.
		_tlData = data;
		tlNum.text = data.winenergy  +"";
	}
		
	/// <summary>
	/// 创建模型
	/// </summary>
	void CreateHeroModel(string bossId)
	{
		ClearAvatar();

		// The string is parsed as a model id; int.Parse throws on text that is not a number.
		_avatar = Singleton<ModelManager>.Instance.Create<AvatarBase>((int.Parse)(bossId), this.transform.position);

        _avatar.DoAction(ACTION_NAME.ON_IDLE);
        _avatar.tran.parent = this.transform;
        _avatar.tran.localRotation = Quaternion.Euler(0f, 178f, 0f);
        // Model 7002 faces 135 degrees, and every other model faces 178.
        if ((int.Parse)(bossId) == 7002) 
            _avatar.tran.localRotation = Quaternion.Euler(0f, 135f, 0f);

        _avatar.tran.localPosition = new Vector3(-316, 2, -200);
        _avatar.tran.localScale = Vector3.one * 55f;
        // The model is moved to the UI layer so it draws with the panel's interface.
        ChangeLayer.Set(_avatar.gameObject,LayerString.UI);
        FXTools.Scale(_avatar.gameObject);

	}
	void ClearAvatar()
	{
		if(null != _avatar)
		{
			_avatar.Remove();
		}
	}
	void clearAwardList()
	{
		for(int i = 0; i < _awardGridList.Count;i++)
		{
			Destroy(_awardGridList[i].gameObject);
		}
		_awardGridList.Clear();
	}

	void ClearActiveGateList()
	{
		for(int i = 0; i < _atvGateGridList.Count; i++)
		{
			Destroy(_atvGateGridList[i].gameObject);
		}
		_atvGateGridList.Clear();
	}
	void OnCloseClick(GameObject target)
	{
		ClearAvatar();
		UIManager.mInstance.Close();
		Singleton<BacktrackManager>.Instance.Back();
	}

	void OnSweepClick(GameObject target)
	{
		// Sweeping and battling go through LaboratoryCore, which uses the point_id and sweep_cnt
		// set by the stage tiles and jiaAndJian.
		Singleton<LaboratoryCore>.Instance.goSweep();
	}
	void OnBattleClick(GameObject target)
	{
		// The battle summary type is set to NORMAL before the battle starts.
		Singleton<WorldCore>.Instance._battle_summary_type = BATTLE_SUMMARY_TYPE.NORMAL;
		Singleton<LaboratoryCore>.Instance.goBattle();
	}
}
