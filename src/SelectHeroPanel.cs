/*
 * Runs the hero selection panel: a tabbed grid of owned heroes, a row of chosen heroes, an
 * optional enemy row, and OK and close buttons. The battle summary type picks the layout;
 * ENEMY_INVADE uses its own grid, backgrounds, labels and OK button with six slots, and any other
 * type uses five. Tile clicks change SelectHeroCore's chosen lists and set
 * SelectHeroInfo.IsChanged, which Update polls to rebuild the chosen row. A ResetGrid message,
 * listened for only between enable and disable, rebuilds the owned grid for a position from 0 to
 * 3.
 */
using UnityEngine;
using System.Collections.Generic;


public class SelectHeroPanel : BasePanelScript {

	public GameObject Hero1Bg;
	public GameObject Hero2Bg;
	public GameObject Hero3Bg;
	public GameObject Hero4Bg;
	public GameObject Hero5Bg;
	public GameObject m_pBG;
	public GameObject m_pBGintrusion;
	public GameObject m_pBGkuang;
	public GameObject[] m_pIntrusion;
	/// <summary>
	/// Refilled by each chosen-grid build with the slot backgrounds. Index i is hidden when slot i
	/// holds a hero.
	/// </summary>
	public List<GameObject> HeroBgList = new List<GameObject>();

	#region 自己号的英雄
	public UIGrid HeroesOwnGrid;
	public UIGrid ChosenHeroesGrid;
	public UIGrid ChosenHeroesGridIntrusion;
	/// <summary>
	/// Holds the tiles of the last position-0 build. Its Count is the owned-hero total that
	/// OK_OnClickHandler compares with the chosen count.
	/// </summary>
	List<GameObject> playerAllHeroList = new List<GameObject>();
	List<GameObject> playerOwnHeroList = new List<GameObject>();
	List<GameObject> playerChosenHeroList = new List<GameObject>();
	List<GameObject> playerChosenIntrusionHeroList = new List<GameObject>();
	public GameObject PlayerHeroInfo;
	public GameObject ChosenHeroInfo;
	public GameObject ChosenHeroIntrusion;
	public UIPanel HeroesScrollview;
	public UIScrollView HeroesSV;
	public TabMenu tabMenuManager;
	#endregion ===============

	public GameObject Btn_Close;
	public GameObject Btn_OK;
	public GameObject Btn_OKIntrusion;

	public UILabel Lbl_Fighting;
	public UILabel Lbl_FightIntrusion;

	public UILabel lbl_par;
	public UILabel lbl_parIntrusion;

	public UIScrollBar bar;

	/// <summary>
	/// Passed to Init as _upDown. Owned tiles get up (true) and chosen tiles get down, which stays
	/// false.
	/// </summary>
	private bool up = true;
	private bool down;
	private bool isInit;
	private bool isIntursion;

	#region 敌方的英雄
	public GameObject GoEnemyButtom;
	public UIGrid EnemyGrid;
	List<HeroBox> EnemyList = new List<HeroBox>();
	public List<GameObject> EnemyBgList = new List<GameObject>();
	public UILabel Lbl_EnemyFightingForce;
	HeroBox _herobox;
	#endregion //======================================

	#region 那个转着的英雄
	public GameObject GoHeroDi;
	#endregion

	/// <summary>
	/// Binds the OK handler only to the button that SetBgShow left visible for this battle type.
	/// </summary>
	public override void OnBaseStart()
	{
		base.OnBaseStart();

		bar.value = 0;
		SetBgShow();
		if (Singleton<WorldCore>.Instance._battle_summary_type == BATTLE_SUMMARY_TYPE.ENEMY_INVADE)
		{
			UIEventListener.Get(Btn_OKIntrusion).onClick = OK_OnClickHandler;
		}
		else
		{
			UIEventListener.Get(Btn_OK).onClick = OK_OnClickHandler;
		}
		UIEventListener.Get(Btn_Close).onClick = Close_OnClickHandler;

	
	}



	/// <summary>
	/// Runs on every enable: it places the chosen row, shows the enemies, subscribes to ResetGrid,
	/// builds the chosen row, and sets up four tabs whose selection goes to onSelectedHandler.
	/// </summary>
	public override void OnBaseEnable()
	{
		base.OnBaseEnable();
		if (Singleton<WorldCore>.Instance._battle_summary_type == BATTLE_SUMMARY_TYPE.ENEMY_INVADE)
		{
			SetChosenHeroPositionIntrusion();
		}
		else
		{
			SetChosenHeroPosition();

		}

		SetEnemyShow();

		Singleton<NameManager>.Instance.SetName(Btn_OK, "sel_hero_ok_btn");

		// Paired with the RemoveListener in OnDisable, so each enable leaves exactly one
		// subscription.
		Messenger<SelectHeroResetGridMsg>.AddListener(SelectHeroChannel.Get(SelectHeroMsg.ResetGrid), ResetGrid_OnHandler);

		if ((int)Singleton<WorldCore>.Instance._battle_summary_type == (int)BATTLE_SUMMARY_TYPE.ENEMY_INVADE)
		{
			SetChosenHerosGridIntrusion();
		}
		else
		{
			SetChosenHerosGrid();
		}


		tabMenuManager.InitUI(PartType.NULL, 0, new string[] { Locallanguage.Get("sy_tower_11"), Locallanguage.Get("la_002"), Locallanguage.Get("la_003"), Locallanguage.Get("la_004") }, onSelectedHandler, null);
	}

	void OnDisable()
	{
		Messenger<SelectHeroResetGridMsg>.RemoveListener(SelectHeroChannel.Get(SelectHeroMsg.ResetGrid), ResetGrid_OnHandler);
		ClearAllHeroList();
	}

	void Update()
	{
		// Polling the shared flag means any number of tile clicks in a frame cause one rebuild of
		// the chosen row. The flag is cleared after that rebuild.
		if (SelectHeroInfo.IsChanged)
		{
			if ((int)Singleton<WorldCore>.Instance._battle_summary_type == (int)BATTLE_SUMMARY_TYPE.ENEMY_INVADE)
			{
				SetChosenHerosGridIntrusion();
			}
			else
			{
				SetChosenHerosGrid();
			}
			SelectHeroInfo.IsChanged = false;
			Lbl_Fighting.text = Lbl_FightIntrusion.text = Singleton<SelectHeroCore>.Instance.battleForce.ToString();
		}
	}


	#region Private 方法
	/// <summary>
	/// 设置背景是否显示
	/// </summary>
	void SetBgShow()
	{

		if ((int)Singleton<WorldCore>.Instance._battle_summary_type == (int)BATTLE_SUMMARY_TYPE.ENEMY_INVADE)
		{
			m_pBG.SetActive(false);
			m_pBGintrusion.SetActive(true);
			Btn_OK.SetActive(false);
			Btn_OKIntrusion.SetActive(true);
			lbl_par.gameObject.SetActive(false);
			lbl_parIntrusion.gameObject.SetActive(true);
			Lbl_Fighting.gameObject.SetActive(false);
			Lbl_FightIntrusion.gameObject.SetActive(true);

		}
		else
		{
			m_pBG.SetActive(true);
			m_pBGintrusion.SetActive(false);
			Btn_OK.SetActive(true);
			Btn_OKIntrusion.SetActive(false);
			lbl_par.gameObject.SetActive(true);
			lbl_parIntrusion.gameObject.SetActive(false);
			Lbl_Fighting.gameObject.SetActive(true);
			Lbl_FightIntrusion.gameObject.SetActive(false);
			// Only the non-invasion layout moves m_pBGkuang.
			m_pBGkuang.transform.localPosition=new Vector3(0,-170,0);
		}
	}

	/// <summary>
	/// 设置是否有血量和能量条
	/// </summary>
	void SetChosenHeroPosition()
	{
		// Without bars, everything shifts down by 14.5: GoHeroDi goes from 0 to -14.5, the grid
		// from -152 to -166.5, and the OK button from -173.8 to -188.3.
		if (Singleton<SelectHeroCore>.Instance.isHaveBar)
		{
			GoHeroDi.transform.localPosition = new Vector3(0, 0, 0);
			ChosenHeroesGrid.transform.localPosition = new Vector3(143, -152, 0);
			Btn_OK.transform.localPosition = new Vector3(292, -173.8f, 0);
		}
		else
		{
			GoHeroDi.transform.localPosition = new Vector3(0, -14.5f, 0);
			ChosenHeroesGrid.transform.localPosition = new Vector3(143, -166.5f, 0);
			Btn_OK.transform.localPosition = new Vector3(292, -188.3f, 0);
		}
	}

	/// <summary>
	/// 入侵英雄位置调整
	/// </summary>
	void SetChosenHeroPositionIntrusion()
	{
		if (Singleton<SelectHeroCore>.Instance.isHaveBar)
		{
			ChosenHeroesGridIntrusion.transform.localPosition = new Vector3(286, -131,0);
		}
		else
		{
			ChosenHeroesGridIntrusion.transform.localPosition = new Vector3(288, -130, 0);
		}
	}

	/// <summary>
	/// 设置敌方英雄界面
	/// </summary>
	void SetEnemyShow()
	{
		GoEnemyButtom.SetActive(Singleton<SelectHeroCore>.Instance.isShowEnemy);
		if (Singleton<SelectHeroCore>.Instance.isShowEnemy)
		{
			SetEnemy();
		}
	}

	/// <summary>
	/// 设置敌方英雄
	/// </summary>
	void SetEnemy()
	{
		// If the simple-info list is empty, the enemy row is hidden even when EnemyHeroCoreList
		// has entries.
		if (Singleton<SelectHeroCore>.Instance.EnemyIOHeroSimpleInfoList.Count > 0)
		{
			ShowEnemyInfo();
			ShowEnemyBg();
		}
		else
		{
			GoEnemyButtom.SetActive(false);
		}
	}

	/// <summary>
	/// 设置对方英雄头像
	/// </summary>
	void ShowEnemyInfo()
	{
		// Destroys the previous boxes first. It then adds one box per simple info, taking the icon
		// from the HeroModel table by template id, and one box per enemy HeroCore, all with box
		// colliders turned off.
		ClearEnemyList();
		if (Singleton<SelectHeroCore>.Instance.EnemyIOHeroSimpleInfoList.Count > 0)
		{
			for (int i = 0; i < Singleton<SelectHeroCore>.Instance.EnemyIOHeroSimpleInfoList.Count; i++)
			{
				game.module.question.IOHeroSimpleInfo _IOHeroSimpleInfo = Singleton<SelectHeroCore>.Instance.EnemyIOHeroSimpleInfoList[i];
				HeroModel _HeroModel = CTable<int, HeroModel, HeroList>.Find(_IOHeroSimpleInfo.template_id);
				_herobox = Singleton<HudManager>.Instance.CreateHeroBox(EnemyGrid.transform, Vector3.zero);
				_herobox.ChangeData(_IOHeroSimpleInfo.template_id, _HeroModel.icon, _IOHeroSimpleInfo.level, _IOHeroSimpleInfo.star_count, _IOHeroSimpleInfo.advance_grade);
				_herobox.SetBoxCollider(false);
				EnemyList.Add(_herobox);
			}

		}
		if (Singleton<SelectHeroCore>.Instance.EnemyHeroCoreList.Count > 0)
		{
			for (int i = 0; i < Singleton<SelectHeroCore>.Instance.EnemyHeroCoreList.Count; i++)
			{
				_herobox = Singleton<HudManager>.Instance.CreateHeroBox(EnemyGrid.transform, Vector3.zero);
				_herobox.ChangeData(Singleton<SelectHeroCore>.Instance.EnemyHeroCoreList[i].mProtoId, Singleton<SelectHeroCore>.Instance.EnemyHeroCoreList[i].heroModel.icon, Singleton<SelectHeroCore>.Instance.EnemyHeroCoreList[i].mLevel, Singleton<SelectHeroCore>.Instance.EnemyHeroCoreList[i].mStar, Singleton<SelectHeroCore>.Instance.EnemyHeroCoreList[i].mQuality);
				_herobox.SetBoxCollider(false);
				EnemyList.Add(_herobox);
			}
		}

		// The grid layout runs 0.05 s later through TimerAction instead of at once.
		SingletonUnity<TimerAction>.Instance.DoAction(.05f, EnemyGrid.Reposition);
		bar.value = 0;
	}

	void ClearEnemyList()
	{
		if (EnemyList.Count > 0)
		{
			for (int i = 0; i < EnemyList.Count; i++)
			{
				NGUITools.Destroy(EnemyList[i].gameObject);
			}
		}
		EnemyList.Clear();
	}

	/// <summary>
	/// 设置有没有英雄的背景头像显示
	/// </summary>
	void ShowEnemyBg()
	{
		// There are five background slots. For example, 3 enemy simple infos hide backgrounds 0 to
		// 2 and show 3 and 4.
		for (int i = 0; i < 5; i++)
		{
			if (i < Singleton<SelectHeroCore>.Instance.EnemyIOHeroSimpleInfoList.Count)
			{
				EnemyBgList[i].SetActive(false);
			}
			else
			{
				EnemyBgList[i].SetActive(true);
			}
		}
		Lbl_EnemyFightingForce.text = Singleton<SelectHeroCore>.Instance.power.ToString();
	}

	/// <summary>
	/// Position 0 takes every hero in NetData.mHeroInfoList. Other positions keep only heroes whose
	/// HeroModel.position matches. Either list then goes through HeroListSortToAlreadyHave.
	/// </summary>
	List<game.module.equip.HeroInfo> GetOwnedHeroesList(int position)
	{
		List<game.module.equip.HeroInfo> temp_heroinfoList = NetData.mHeroInfoList;
		if (position == 0)
		{
			temp_heroinfoList = GameAssistManager.HeroListSortToAlreadyHave(temp_heroinfoList);
			return temp_heroinfoList;
		}
		List<game.module.equip.HeroInfo> _heroinfoList = new List<game.module.equip.HeroInfo>();
		for (int i = 0; i < temp_heroinfoList.Count; i++)
		{
			HeroCore _HeroCore = Singleton<PlayerCore>.Instance.FindHeroCore(temp_heroinfoList[i].template_id);
			if (_HeroCore.heroModel.position == position)
			{
				_heroinfoList.Add(temp_heroinfoList[i]);
			}
		}
		_heroinfoList = GameAssistManager.HeroListSortToAlreadyHave(_heroinfoList);
		return _heroinfoList;
	}

	/// <summary>
	/// Sets the heroes grid.
	/// </summary>
	void SetHeroesGrid(int position)
	{
		#region 自己号的英雄
		// Old tiles are destroyed before new ones are made. Each new tile is initialised in pick
		// mode and named by its template id.
		ClearGridList();
		for (int i = 0; i < GetOwnedHeroesList(position).Count; i++)
		{
			game.module.equip.HeroInfo _heroInfo = GetOwnedHeroesList(position)[i];
			GameObject _PlayerHeroInfo = (GameObject)Object.Instantiate(PlayerHeroInfo);
			_PlayerHeroInfo.transform.parent = HeroesOwnGrid.transform;
			_PlayerHeroInfo.transform.localScale = Vector3.one;
			_PlayerHeroInfo.SetActive(true);
			playerOwnHeroList.Add(_PlayerHeroInfo);
			SelectHeroInfo _selectInfo = _PlayerHeroInfo.GetComponent<SelectHeroInfo>();
			_selectInfo.Init(_heroInfo.template_id, up);
			Singleton<NameManager>.Instance.SetHeroName(_selectInfo.gameObject, _heroInfo.template_id);

		}
		HeroesOwnGrid.Reposition();
		isInit = true;
		HeroesOwnGrid.transform.localPosition = new Vector3(-322, 117.5f, 0);
		// For position 0, the all-heroes list is replaced with the same tile objects as the owned
		// list, which sets the count that OK reads.
		if (position == 0)
		{
			ClearAllHeroList();
			playerAllHeroList.AddRange(playerOwnHeroList);
		}
		#endregion
	}

	/// <summary>
	/// Sets the chosen heroes grid.
	/// </summary>
	void SetChosenHerosGrid()
	{
		// The five fixed fields supply the backgrounds here; the invasion build takes them from
		// m_pIntrusion instead.
		HeroBgList.Clear();
		HeroBgList.Add(Hero1Bg);
		HeroBgList.Add(Hero2Bg);
		HeroBgList.Add(Hero3Bg);
		HeroBgList.Add(Hero4Bg);
		HeroBgList.Add(Hero5Bg);
		ClearChosenGridList();
		// battleForce is recomputed from zero as the sum of mFighting over the chosen heroes, then
		// written to both fighting labels.
		Singleton<SelectHeroCore>.Instance.battleForce = 0;
		List<HeroCore> heroCoreList = GameAssistManager.HeroListSortToFormation(Singleton<SelectHeroCore>.Instance.DefenceHeroListInfo);

		for (int i = 0; i < heroCoreList.Count; i++)
		{
			HeroCore _core = heroCoreList[i];
			Singleton<SelectHeroCore>.Instance.battleForce += _core.mFighting;

			GameObject _PlayerHeroInfo = (GameObject)Object.Instantiate(ChosenHeroInfo);
			_PlayerHeroInfo.transform.parent = ChosenHeroesGrid.transform;
			_PlayerHeroInfo.transform.localScale = Vector3.one;
			_PlayerHeroInfo.SetActive(true);
			playerChosenHeroList.Add(_PlayerHeroInfo);
			SelectHeroInfo _selectInfo = _PlayerHeroInfo.GetComponent<SelectHeroInfo>();
			_selectInfo.Init(_core.mTemplate_id, down);
		}

		ChosenHeroesGrid.Reposition();

		// Example: 2 chosen heroes hide backgrounds 0 and 1 and show 2 to 4.
		for (int i = 0; i < 5; i++)
		{
			if (i < heroCoreList.Count)
			{
				HeroBgList[i].SetActive(false);
			}
			else
			{
				HeroBgList[i].SetActive(true);
			}
		}

		Lbl_Fighting.text = Lbl_FightIntrusion.text = Singleton<SelectHeroCore>.Instance.battleForce.ToString();

	}

	/// <summary>
	/// Sets the chosen heros grid intrusion.
	/// </summary>
	void SetChosenHerosGridIntrusion()
	{
		HeroBgList.Clear();
		if (m_pIntrusion.Length > 0)
		{
			for (int i = 0; i < m_pIntrusion.Length; i++)
			{
				HeroBgList.Add(m_pIntrusion[i]);
			}
			
		}
		ClearChosenIntrusionGridList();
		Singleton<SelectHeroCore>.Instance.battleForce = 0;
		List<HeroCore> heroCoreList = GameAssistManager.HeroListSortToFormation(Singleton<SelectHeroCore>.Instance.DefenceHeroListInfo);
		for (int i = 0; i < heroCoreList.Count; i++)
		{
			HeroCore _core = heroCoreList[i];
			Singleton<SelectHeroCore>.Instance.battleForce += _core.mFighting;

			GameObject _PlayerHeroInfo = (GameObject)Object.Instantiate(ChosenHeroIntrusion);
			_PlayerHeroInfo.transform.parent = ChosenHeroesGridIntrusion.transform;
			_PlayerHeroInfo.transform.localScale = Vector3.one;
			_PlayerHeroInfo.SetActive(true);
			playerChosenIntrusionHeroList.Add(_PlayerHeroInfo);
			SelectHeroInfo _selectInfo = _PlayerHeroInfo.GetComponent<SelectHeroInfo>();
			_selectInfo.Init(_core.mTemplate_id, down);
		}

		ChosenHeroesGridIntrusion.Reposition();

		// There are six slots here, so m_pIntrusion needs at least six entries. For example, 4
		// chosen heroes hide slots 0 to 3 and show 4 and 5.
		for (int i = 0; i < 6; i++)
		{
			if (i < heroCoreList.Count)
			{
				HeroBgList[i].SetActive(false);
			}
			else
			{
				HeroBgList[i].SetActive(true);
			}
		}

		Lbl_Fighting.text = Lbl_FightIntrusion.text = Singleton<SelectHeroCore>.Instance.battleForce.ToString();
	}

	void ClearGridList()
	{
		for (int i = 0; i < playerOwnHeroList.Count; i++)
		{
			NGUITools.Destroy(playerOwnHeroList[i]);
		}
		playerOwnHeroList.Clear();
	}

	void ClearAllHeroList()
	{
		for (int i = 0; i < playerAllHeroList.Count; i++)
		{
			Object.Destroy(playerAllHeroList[i]);
		}
		playerAllHeroList.Clear();
	}

	void ClearChosenGridList()
	{
		for (int i = 0; i < playerChosenHeroList.Count; i++)
		{
			NGUITools.Destroy(playerChosenHeroList[i]);
		}
		playerChosenHeroList.Clear();
	}

	void ClearChosenIntrusionGridList()
	{
		for (int i = 0; i < playerChosenIntrusionHeroList.Count; i++)
		{
			NGUITools.Destroy(playerChosenIntrusionHeroList[i]);
		}
		playerChosenIntrusionHeroList.Clear();
	}

	/// <summary>
	/// Tabs 0 to 3 each schedule SetHeroesScrollview 0.2 s later and pass the same index to
	/// ResetHeroGrid. Other indexes do nothing.
	/// </summary>
	public void onSelectedHandler(int index)
	{

		switch (index)
		{
			case 0:
				SingletonUnity<TimerAction>.Instance.DoAction(.2f, SetHeroesScrollview);
				Singleton<SelectHeroCore>.Instance.ResetHeroGrid(0);
				break;
			case 1:
				SingletonUnity<TimerAction>.Instance.DoAction(.2f, SetHeroesScrollview);
				Singleton<SelectHeroCore>.Instance.ResetHeroGrid(1);
				break;
			case 2:
				SingletonUnity<TimerAction>.Instance.DoAction(.2f, SetHeroesScrollview);
				Singleton<SelectHeroCore>.Instance.ResetHeroGrid(2);
				break;
			case 3:
				SingletonUnity<TimerAction>.Instance.DoAction(.2f, SetHeroesScrollview);
				Singleton<SelectHeroCore>.Instance.ResetHeroGrid(3);
				break;
		}

	}

	/// <summary>
	/// Puts the owned-heroes scroll view back at its start by resetting the scroll, zeroing the
	/// clip offset and restoring the panel position.
	/// </summary>
	void SetHeroesScrollview()
	{
		#region 自己号的英雄
		HeroesSV.ResetPosition();
		HeroesScrollview.clipOffset = new UnityEngine.Vector2(0, 0);
		HeroesScrollview.transform.localPosition = new Vector3(-16, 125, 0);
		#endregion
	}
	#endregion

	#region 点击事件
	/// <summary>
	/// Closes this panel through UIManager without a close effect type.
	/// </summary>
	public void Close_OnClickHandler(GameObject Go)
	{
		UIManager.mInstance.Close(HudType.SelectHeroPanel,PanelCloseType.None);
	}


	public void OK_OnClickHandler(GameObject Go)
	{
		// Asks for confirmation when fewer heroes are chosen than could be, for example 8 owned
		// with 3 chosen, or 3 owned with 2 chosen. With 3 owned and 3 chosen it goes straight on.
		if (((playerAllHeroList.Count >= 5) && Singleton<SelectHeroCore>.Instance.DefenceHeroListInfo.Count < 5) ||
			(playerAllHeroList.Count < 5 && playerAllHeroList.Count != Singleton<SelectHeroCore>.Instance.DefenceHeroListInfo.Count))
		{
			Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("sy_base21"), delegate(AlertBtnType alertBtnType)
			{
				switch (alertBtnType)
				{
					case AlertBtnType.Cancel:
						return;
					case AlertBtnType.Yes:
						// If a match is pending, a second alert asks whether to cancel it. On Yes,
						// the cancel message for Godswar or Pvp is sent and then OnEnter runs.
						if ((int)Singleton<SecretCore>.Instance.m_pMatchType != (int)MatchType.None)
						{
							Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("sy_match_001"), delegate(AlertBtnType alertBtnType1)
							{
								if (alertBtnType1 == AlertBtnType.Yes)
								{
									switch (Singleton<SecretCore>.Instance.m_pMatchType)
									{
										case MatchType.Godswar:
											game.module.battle.C2SCraftCancelMatch C2SCraftCancelMatchInfo = new game.module.battle.C2SCraftCancelMatch();
											Messenger<game.module.battle.C2SCraftCancelMatch>.Invoke(ClientNetEvent.C2SCraftCancelMatch.ToString(), C2SCraftCancelMatchInfo);
											break;
										case MatchType.Pvp:
											game.module.battle.C2SPvpMatchCancel C2SPvpMatchCancelInfo = new game.module.battle.C2SPvpMatchCancel();	
											Messenger<game.module.battle.C2SPvpMatchCancel>.Invoke(ClientNetEvent.C2SPvpMatchCancel.ToString(), C2SPvpMatchCancelInfo);
											break;
									}
									OnEnter();
								}
							});
						}
						else
						{
							OnEnter();
						}
						break;
				}
			}, Locallanguage.Get("bu_001"), Locallanguage.Get("bu_002"));

			return;
		}
		else
		{
			// Same pending-match check as the confirmed path above, but without the first alert.
			if ((int)Singleton<SecretCore>.Instance.m_pMatchType != (int)MatchType.None)
			{
				Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("sy_match_001"), delegate(AlertBtnType alertBtnType1)
				{
					if (alertBtnType1 == AlertBtnType.Yes)
					{
						switch (Singleton<SecretCore>.Instance.m_pMatchType)
						{
							case MatchType.Godswar:
								game.module.battle.C2SCraftCancelMatch C2SCraftCancelMatchInfo = new game.module.battle.C2SCraftCancelMatch();
								Messenger<game.module.battle.C2SCraftCancelMatch>.Invoke(ClientNetEvent.C2SCraftCancelMatch.ToString(), C2SCraftCancelMatchInfo);
								break;
							case MatchType.Pvp:
								game.module.battle.C2SPvpMatchCancel C2SPvpMatchCancelInfo = new game.module.battle.C2SPvpMatchCancel();
								Messenger<game.module.battle.C2SPvpMatchCancel>.Invoke(ClientNetEvent.C2SPvpMatchCancel.ToString(), C2SPvpMatchCancelInfo);
								break;
						}
						OnEnter();
					}
				});
			}
			else
			{
				OnEnter();
			}
		}
	}

	/// <summary>
	/// Starts whatever SelectHeroCore.Battle_Handle holds. If no handler is set, OK does nothing
	/// further.
	/// </summary>
	void OnEnter()
	{
		if (Singleton<SelectHeroCore>.Instance.Battle_Handle != null)
		{

			Singleton<SelectHeroCore>.Instance.Battle_Handle();
		}
	}


	/// <summary>
	/// Rebuilds the owned grid for positions 0 to 3 only; any other position is ignored.
	/// </summary>
	public void ResetGrid_OnHandler(SelectHeroResetGridMsg selectHeroResetGridMsg)
	{
		switch (selectHeroResetGridMsg.position)
		{
			case 0:
				SetHeroesGrid(0);
				break;
			case 1:
				SetHeroesGrid(1);
				break;
			case 2:
				SetHeroesGrid(2);
				break;
			case 3:
				SetHeroesGrid(3);
				break;
		}
	}
	#endregion
}
