/*
 * Lets the player pick up to five heroes for a sky tower fight against the shown enemy team, then
 * asks TowerMapCore to start the battle. On each enable it rebuilds the enemy row, fills the five
 * formation slots and sets up the hero tabs; picking a tab builds the pooled hero grid. Clicks on
 * grids or slots go through OnFormationUpdateHandler to TowerMapCore.UpdateFormation. When the
 * UpdateFormation message arrives, the panel redraws the slots, the total power and the matching
 * grid's selection. TowerMapCore's TowerFormationList is the shared state that every part reads.
 */
using game.module.battle;
using game.module.equip;
using UnityEngine;
using System.Collections.Generic;

public class SkyTowerFormationPanel : BasePanelScript
{
	public TabMenu tabMenu;
	public UIButton Btn_Colse;
	public UIScrollView scrollView;
	public UIPanel SV_Panel;
	public UILabel Lab_Fighting;
	public Transform Obj_FormationMember;
	public UIButton Btn_Battle;
	public UILabel Lab_EnemyFighting;
	public Transform Obj_EnemyMember;
	
	private List<HeroCore> _heroList = new List<HeroCore>();
	/// <summary>
	/// Every grid created so far, reused by index across tab switches; grids are only hidden here,
	/// never destroyed.
	/// </summary>
	private List<TowerHeroGrid> _TowerHeroGridPool = new List<TowerHeroGrid>();
	/// <summary>
	/// The grids shown for the current tab, in display order; UpdateHeroList searches only these.
	/// </summary>
	private List<TowerHeroGrid> _TowerHeroGridList = new List<TowerHeroGrid>();
	/// <summary>
	/// The five slot widgets, created once and then only refilled.
	/// </summary>
	private List<SkyFormationMember> _SkyFormationMemberList = new List<SkyFormationMember>();
	/// <summary>
	/// Enemy widgets, destroyed and created again on every enable.
	/// </summary>
	private List<SkyEnemyMember> _SkyEnemyMemberList = new List<SkyEnemyMember>();
	
	/// <summary>
	/// Number of usable heroes (level 20 or more and alive) counted when tab 0 is built; other tabs
	/// leave the last value in place.
	/// </summary>
	private int _canFormationUpCount;
	
	public override void OnBaseEnable ()
	{
		base.OnBaseEnable ();
		// Added here and removed in OnBaseDisable, so updates arrive only while the panel is
		// enabled and the handler is never registered twice.
		Messenger<int, bool>.AddListener (TowerChannel.Get ("UpdateFormation"), OnUpdateFormationHandler);
		InitUI ();
	}

	public override void OnBaseStart ()
	{
		base.OnBaseStart ();
		// Wired once at start, since these handlers don't depend on the shown data.
		UIEventListener.Get (Btn_Colse.gameObject).onClick = OnBtnColseClickHandler;
		UIEventListener.Get (Btn_Battle.gameObject).onClick = OnBtnBattleClickHandler;
	}

	public override void OnBaseDisable ()
	{
		base.OnBaseDisable ();
		Messenger<int, bool>.RemoveListener (TowerChannel.Get ("UpdateFormation"), OnUpdateFormationHandler);
	}

	public void OnRefresh ()
	{
	}

	private void InitUI ()
	{
        // The slots must exist before UpdateFormationMember indexes them by 0..4, so this order
        // matters.
        CreateSkyEnemyMemberList ();
		CreateFormationMemberList ();
		UpdateFormationMember ();
		// Four tabs; OnSelectedHandler gets the tab index, which CreateHeroBoxList casts to
		// HeroStanceType.
		tabMenu.InitUI (PartType.HeroTavern, 0, new string[] {Locallanguage.Get("bu_100"),
																	Locallanguage.Get("la_002"),
																	Locallanguage.Get("la_003"),
																	Locallanguage.Get("la_004")},
						OnSelectedHandler);
	}
	
	
	/// <summary>
	/// Runs only when TowerMapCore's PlayerList is empty. It offers each default id to every pooled
	/// grid, hidden ones included; DefaultClick ignores ids that don't match its hero's model id,
	/// and dead grids ignore it too.
	/// </summary>
	private void InitDefaultList()
	{
		if(Singleton<TowerMapCore>.Instance.PlayerList.Count <= 0)
		{
			int tempModel = 0;
			for(int i = 0; i < Singleton<TowerMapCore>.Instance.defaultList.Count; i ++)
			{
				tempModel = Singleton<TowerMapCore>.Instance.defaultList[i];
				for(int j = 0; j < _TowerHeroGridPool.Count; j++)
				{
					
					if(Singleton<TowerMapCore>.Instance.defaultList[i] == tempModel)
					{
						_TowerHeroGridPool[j].DefaultClick(tempModel);
					}
				}
			}
		}
		
	}
	
	/// <summary>
	/// 关闭按钮
	/// </summary>
	/// <param name="go"></param>
	void OnBtnColseClickHandler (GameObject go)
	{
        
		UIManager.mInstance.Close ((HudType.SkyTowerFormationPanel), PanelCloseType.None);
	}
	
	/// <summary>
	/// 开始战斗按钮
	/// </summary>
	/// <param name="go"></param>
	void OnBtnBattleClickHandler (GameObject go)
	{
        // Asks for confirmation while usable heroes are left out: fewer heroes placed than usable
        // and fewer than five. E.g. 3 placed with 8 usable shows the alert; 3 placed with 2 usable
        // starts at once.
        if (Singleton<TowerMapCore>.Instance.TowerFormationList.Count < _canFormationUpCount && Singleton<TowerMapCore>.Instance.TowerFormationList.Count < 5)
        {
            Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("sy_base21"), OnStartHandler);
        }
        else
        {
            OnStartHandler(AlertBtnType.Yes);
        }
	}

	private void OnStartHandler (AlertBtnType alertBtnType)
	{
		// Any answer other than Yes drops the request.
		if (alertBtnType == AlertBtnType.Yes) {
			//判断自动匹配退出
			if (Singleton<SecretCore>.Instance.m_pMatchType != MatchType.None) {
				// A pending match must be cancelled first. On Yes a cancel goes out for Godswar or
				// Pvp, and the tower battle is then requested whatever the match type was.
				Singleton<SystemTipsManager>.Instance.Alert (Locallanguage.Get("sy_match_001"), (alertBtnType2) => {
					if (alertBtnType2 != AlertBtnType.Yes)
						return;
					switch (Singleton<SecretCore>.Instance.m_pMatchType) {
					case MatchType.Godswar:
						C2SCraftCancelMatch log1 = new C2SCraftCancelMatch ();
						Messenger<C2SCraftCancelMatch>.Invoke (ClientNetEvent.C2SCraftCancelMatch.ToString (), log1);
						break;
					case MatchType.Pvp:
						C2SPvpMatchCancel log = new C2SPvpMatchCancel ();
						Messenger<C2SPvpMatchCancel>.Invoke (ClientNetEvent.C2SPvpMatchCancel.ToString (), log);
						break;
					}
					Singleton<TowerMapCore>.Instance.SendC2SStartBattleTower ();
				});
			} else {
				Singleton<TowerMapCore>.Instance.SendC2SStartBattleTower ();
			}
		}
	}

	
	/// <summary>
	/// 当点击分页时，产生英雄列表
	/// </summary>
	/// <param name="index"></param>
	void OnSelectedHandler (int index)
	{
		CreateHeroBoxList (index);
	}
	
	/// <summary>
	/// 英雄上阵，更新英雄状态
	/// </summary>
	/// <param name="heroCore"></param>
	/// <param name="isFormationUp"></param>
	void OnFormationUpdateHandler (HeroCore heroCore, bool isFormationUp = false)
	{
		// The cap of five applies only to adding; removing a hero always reaches TowerMapCore.
		if (isFormationUp && Singleton<TowerMapCore>.Instance.TowerFormationList.Count >= 5) {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_base20"));
			return;
		}
		
		Singleton<TowerMapCore>.Instance.UpdateFormation (heroCore, isFormationUp);
	}
	
	/// <summary>
	/// 英雄布阵broadcast
	/// </summary>
	/// <param name="heroId"></param>
	/// <param name="isFormationUp"></param>
	void OnUpdateFormationHandler (int heroId, bool isFormationUp)
	{
		// Slots and power are redrawn first, then the one grid whose hero changed.
		UpdateFormationMember ();
		UpdateHeroList (heroId, isFormationUp);
	}
	

	void CreateHeroBoxList (int index)
	{
		// All pooled grids are hidden, then the first heroCoreList.Count are shown again, so extra
		// grids left from a longer tab stay hidden.
		HideAllTowerHeroGrid ();
		_TowerHeroGridList.Clear ();

		List <HeroInfo> heroCoreList = GameAssistManager.HeroListSortToAlreadyHave (
			Singleton<PlayerCore>.Instance.GetOwnHeroInfoTypeList ((HeroStanceType)index));
		// Only tab 0 resets and recounts the usable heroes.
		if (index == 0) {
			_canFormationUpCount = 0;
		}
		int heroListCount = 0;

		for (int i = 0; i < heroCoreList.Count; i++) {
			TowerHeroGrid itor = GetTowerHeroGrid (i);
			itor.gameObject.SetActive (true);
			// Six columns, 130 apart, with rows 120 apart. E.g. i = 7 gives column 1, row 1, so
			// the grid sits at (205, -195).
			itor.transform.localPosition = new Vector3 (130 * (i % 6) + 75, -120 * (i / 6) - 75, 0);
			itor.ChangeData (heroCoreList [i].template_id);
			_TowerHeroGridList.Add (itor);
			if (index == 0 && itor.IsActive)
				_canFormationUpCount ++;
			heroListCount++;
		}

		scrollView.ResetPosition ();
		// Scrolling is on only with more than 18 heroes, which is more than three full rows of
		// six.
		scrollView.enabled = heroListCount > 18 ? true : false;
		// The panel offset and clip are set back to fixed values so each rebuild starts at the top
		// of the list.
		this.SV_Panel.transform.localPosition = new Vector3 (-400, 315, 0);
		this.SV_Panel.clipOffset = new Vector2 (400, -185);
		// Called after every grid has its hero data, because DefaultClick matches against it.
		InitDefaultList ();
	}
	
	/// <summary>
	/// 得到TowerHeroGrid对象
	/// </summary>
	/// <returns></returns>
	TowerHeroGrid GetTowerHeroGrid (int index)
	{
		TowerHeroGrid itor;
		// The pool grows by one when index reaches its size. CreateHeroBoxList asks for indices 0,
		// 1, 2… in order, so no gap can form.
		if (index > _TowerHeroGridPool.Count - 1) {
			
			itor = Singleton<HudManager>.Instance.Create<TowerHeroGrid> ("Tower/TowerHeroGrid", scrollView.transform);
			// The callback is set only on creation; reused grids keep it.
			itor.OnFormationUpdateHandler = OnFormationUpdateHandler;
			_TowerHeroGridPool.Add (itor);
		} else {
			itor = _TowerHeroGridPool [index];
		}
		
		return itor;
	}
	
	/// <summary>
	/// 隐藏所有TowerHeroGrid
	/// </summary>
	void HideAllTowerHeroGrid ()
	{
		for (int i = 0; i < _TowerHeroGridPool.Count; i++) {
			_TowerHeroGridPool[i].gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// 更新英雄列表
	/// </summary>
	/// <param name="heroId"></param>
	/// <param name="isFormationUp"></param>
	void UpdateHeroList (int heroId, bool isFormationUp)
	{
		for (int i = 0; i < _TowerHeroGridList.Count; i++) 
		{
			// Only the first grid with this hero id is updated.
			if (_TowerHeroGridList[i].HeroId == heroId)
			{
				_TowerHeroGridList[i].SetSlected (isFormationUp);
				break;
			}
		}
	}

	/// <summary>
	/// 创建英雄的
	/// </summary>
	void CreateFormationMemberList ()
	{
		// InitUI runs on every enable, so this guard keeps the five slots from being created
		// again.
		if (_SkyFormationMemberList.Count >= 5)
			return;
		
		for (int i = 0; i < 5; i++) {
			SkyFormationMember itor = Singleton<HudManager>.Instance.Create<SkyFormationMember> ("Tower/SkyFormationMember", Obj_FormationMember);
			// A slot reports a removal through the same handler a grid uses to add or remove.
			itor.OnFormationDownHandler = OnFormationUpdateHandler;
			// Slots sit at x = 70, 190, 310, 430, 550.
			itor.transform.localPosition = new Vector3 (120 * i + 70, 0, 0);
			_SkyFormationMemberList.Add (itor);
			itor.ChangeData(null);
		}
	}
	
	/// <summary>
	/// 更新英雄
	/// </summary>
	void UpdateFormationMember ()
	{
        int totalFighting = 0;
		for (int i = 0; i < 5; i++) {
			SkyFormationMember itor = _SkyFormationMemberList [i];
			
			// The first TowerFormationList.Count slots show heroes in list order, and the rest are
			// emptied; only placed heroes add to the power.
			if (i < Singleton<TowerMapCore>.Instance.TowerFormationList.Count) {
				HeroCore heroCore = Singleton<TowerMapCore>.Instance.TowerFormationList [i];
				itor.ChangeData (heroCore);
                totalFighting += heroCore.mFighting;
			} else {
				itor.ChangeData (null);
			}
		}

        // The summed power is also stored in SelectHeroCore.battleForce.
        Singleton<SelectHeroCore>.Instance.battleForce = totalFighting;

        Lab_Fighting.text = "[BBC7D8]" + Locallanguage.Get("sy_jjc_39") + "[-][FF0000]" + totalFighting + "[-]";
		// Battle is enabled only while at least one hero is placed.
		CFTools.SetButtonEnabled (Btn_Battle, Singleton<TowerMapCore>.Instance.TowerFormationList.Count > 0);
	}
	
	/// <summary>
	/// 创建非玩家战队
	/// </summary>
	void CreateSkyEnemyMemberList()
	{
		// Old enemy widgets are destroyed first so repeated enables don't stack rows.
		ClearSkyEnemyMemberList();
        int totalFighting = 0;
		List<HeroCore> heroCoreList = Singleton<TowerMapCore> .Instance.CurTowerEnemyList;
		for(int i = 0 ; i < heroCoreList.Count; i ++)
		{
			SkyEnemyMember itor = Singleton<HudManager>.Instance.Create<SkyEnemyMember>("Tower/SkyEnemyMember", Obj_EnemyMember);
			// Enemies sit 80 apart: x = 40, 120, 200 and so on.
			itor.transform.localPosition = new Vector3(80 * i + 40, 0, 0);
			itor.ChangeData(heroCoreList[i]);
            totalFighting += heroCoreList[i].mFighting;
			_SkyEnemyMemberList.Add(itor);
		}

        Lab_EnemyFighting.text = "[d5e3ff]" + Locallanguage.Get("sy_jjc_39") + "[-][e00000]" + totalFighting + "[-]";
	}
	
	/// <summary>
	/// 清除
	/// </summary>
	void ClearSkyEnemyMemberList()
	{
		for(int i = 0; i < _SkyEnemyMemberList.Count; i++)
		{
			UnityEngine.Object.Destroy(_SkyEnemyMemberList[i].gameObject);
		}
		
		_SkyEnemyMemberList.Clear();
	}
}
