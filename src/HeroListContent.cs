/*
 * Shows the hero roster with five tabs: tabs 0 to 3 list owned heroes filtered by stance, and tab
 * 4 lists heroes not yet owned. A tab switch hides both card pools, resets the scroll, and fills
 * cards again from index 0. One card is created at once and the rest one per timer tick under a
 * shared key, reusing pooled cards by index. When an experience item is set through SetUseExp,
 * owned cards show a mask and clicks spend the item instead of opening the hero detail. The pools
 * are destroyed on disable, and the bag and member listeners are only active while the object is
 * enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using game.module.equip;
using game.module.question;


public class HeroListContent : MonoBehaviour
{
	public UIButton			Btn_Close;
	public TabMenu			tabMenuManager;
	public UIScrollView		SV_HerosSV;
	public UIPanel			Panel_HerosSV;
	public Transform		Panel_Heros;
	
	public int				parentDepth;

	public Callback			OnCloseHandler;

	/// <summary>
	/// Updated only when a tab is selected by hand, so that returning from a fragment source can
	/// reopen that tab.
	/// </summary>
	private int						_oldTabMenuIndex;						//记录老的标签栏的索引
	/// <summary>
	/// Kept so that OpenFragmentSource can reopen the same hero's source panel.
	/// </summary>
	private int						_heroNoContentId;						//记录查看途径的英雄Id
	private HeroOwnContent			_heroOwnContent;
	private HeroNoContent			_heroNoContent;
	/// <summary>
	/// A non-null value puts owned cards into item-use mode.
	/// </summary>
	private ProtoItemInfo			_protoItemInfo;
	
	//脚本容器
	private List<HeroCore>					_heroNoList;
	/// <summary>
	/// Card pools indexed by list position; they survive tab switches but are destroyed in
	/// OnDisable.
	/// </summary>
	private List<HeroContentBase>			_heroOwnContentList = new List<HeroContentBase>();
	private List<HeroContentBase>			_heroNoContentList = new List<HeroContentBase>();
	//数据容器
	private List<HeroInfo>					_heroInfoList;
	private List<HeroCore>					_heroCoreList;
	//创建索引
	private int								_createdIndex;
	private void Awake()
	{
		UIEventListener.Get(Btn_Close.gameObject).onClick = OnBtnCloseClickHandler;
	}

	void OnEnable()
	{
		// Both listeners are removed in OnDisable.
		Messenger.AddListener(MainChannel.Get("BagItemsChanged"), OnUpdateAllHeroNetDataHandler);
		Messenger.AddListener(MainChannel.Get("HeroMemberChanged"), OnHeroMemberChangedHandler);
		Singleton<NameManager>.Instance.SetName(Btn_Close.gameObject, "heroTavernPanelClose");
	}

	void OnDisable()
	{
		SV_HerosSV.ResetPosition();
		Panel_HerosSV.clipOffset = new Vector2(0, 0);
		Panel_HerosSV.transform.localPosition = new Vector3(-450, 290, 0);

		// The pending incremental creation is cancelled before the pools it fills are destroyed.
		Singleton<TimerInterval>.Instance.Clear("OnTimerIntervalCreateHeroContentListHandler");
		ClearHeroContentList(_heroOwnContentList);
		ClearHeroContentList(_heroNoContentList);
		_protoItemInfo = null;
		Messenger.RemoveListener(MainChannel.Get("BagItemsChanged"), OnUpdateAllHeroNetDataHandler);
		Messenger.RemoveListener(MainChannel.Get("HeroMemberChanged"), OnHeroMemberChangedHandler);
	}

	/// <summary>
	/// 谨慎使用工具类 - 更新所以Hero的信息列表
	/// </summary>
	private void OnUpdateAllHeroNetDataHandler()
	{
		Singleton<PlayerCore>.Instance.UpdateAllHeroNetData();
		// Tab 4 shows a tip circle while any unowned hero can be obtained.
		tabMenuManager.GetTabMenu(4).SetTipCircle(Singleton<PlayerCore>.Instance.GetNoOwnButCanGetHeroList.Count > 0);
	}

	/// <summary>
	/// 监听Hero阵容状态改变
	/// </summary>
	private void OnHeroMemberChangedHandler()
	{
		_heroNoList = null;
		// Reselecting the current tab rebuilds its list from fresh data.
		tabMenuManager.SelectByIndex(tabMenuManager.SelectedIndex);
	}

	/// <summary>
	/// 更改界面数据
	/// </summary>
	public void ChangeData()
	{
		//改变Hero列表层级, tabMenu层级会已改变
		Panel_HerosSV.depth							= parentDepth + 1;
		// The five labels map to tab indices 0 to 4, which OnSelectedHandler receives.
		tabMenuManager.InitUI(PartType.HeroTavern, 
			0,
			new string[] { Locallanguage.Get("bu_100"), Locallanguage.Get("la_002"),
			Locallanguage.Get("la_003"), Locallanguage.Get("la_004"), Locallanguage.Get("sy_hero_04") },
			OnSelectedHandler, null, 0);

		Singleton<NameManager>.Instance.SetName(tabMenuManager.GetTabMenu(0).gameObject, "hasHeroTab");
		Singleton<NameManager>.Instance.SetName(tabMenuManager.GetTabMenu(4).gameObject, "noHasHeroTab");
		
		tabMenuManager.GetTabMenu(4).SetTipCircle(Singleton<PlayerCore>.Instance.GetNoOwnButCanGetHeroList.Count > 0);
	}

	/// <summary>
	/// Called with no argument, it leaves item-use mode; in both cases it refreshes the masks on
	/// existing owned cards.
	/// </summary>
	public void SetUseExp(ProtoItemInfo protoItemInfo = null)
	{
		_protoItemInfo = protoItemInfo;
		ChangeMaskHeroOwnContentList();
	}

	/// <summary>
	/// 选择标签栏
	/// </summary>
	/// <param name="index">标签索引</param>
	public void SelectTabMenu(int index)
	{
		tabMenuManager.SelectByIndex(index);
	}
	#region Tab选卡器相关 - 
	/// <summary>
	/// 根据index索引选择标签栏
	/// </summary>
	/// <param name="index">选择的索引</param>
	private void OnSelectedHandler(int index)
	{
		// Stops the previous tab's incremental creation so that it cannot write into the new list.
		Singleton<TimerInterval>.Instance.Clear("OnTimerIntervalCreateHeroContentListHandler");
		//记录老的标签栏的索引
		if (tabMenuManager.IsHandSeclected) _oldTabMenuIndex          = index;

		// Cards are hidden, not destroyed, so the new tab reuses them by index.
		HideHeroContentList(_heroNoContentList);
		HideHeroContentList(_heroOwnContentList);

		SV_HerosSV.ResetPosition();
		Panel_HerosSV.clipOffset = new Vector2(0, 0);
		Panel_HerosSV.transform.localPosition = new Vector3(-450, 290, 0);
		_createdIndex = 0;

		switch (index)
		{
			case 0:
			case 1:
			case 2:
			case 3:
				// Tabs 0 to 3 cast straight to the stance type used to filter owned heroes.
				_heroInfoList = Singleton<PlayerCore>.Instance.GetOwnHeroInfoTypeList((HeroStanceType)index);
				_heroInfoList = GameAssistManager.HeroListSortToAlreadyHave(_heroInfoList);
				//新手需求刘二毛和艾伦 卡夏
				if (Singleton<ModuleGuideManager>.Instance.IsGuiding())
				{
					// During the guide, heroes 2006, 2009 and 3001 are swapped into slots 0, 1 and
					// 2 so the guide can point at fixed grid cells. A swap whose slot lies past
					// the end of the list is skipped.
					for (int i = 0; i < _heroInfoList.Count; ++i)
					{
						if (_heroInfoList[i].template_id == 2006 )
						{
							HeroInfo info1 = _heroInfoList[0];
							_heroInfoList[0] = _heroInfoList[i];
							_heroInfoList[i] = info1;
						}
						if (_heroInfoList[i].template_id ==2009 && _heroInfoList.Count > 1)
						{
							HeroInfo info2 = _heroInfoList[1];
							_heroInfoList[1] = _heroInfoList[i];
							_heroInfoList[i] = info2;

						}
						if (_heroInfoList[i].template_id == 3001 && _heroInfoList.Count > 2)
						{
							HeroInfo info3 = _heroInfoList[2];
							_heroInfoList[2] = _heroInfoList[i];
							_heroInfoList[i] = info3;
						}

					}
				}
				
				Debug.Log("英雄数量3:" + _heroInfoList.Count);
				CreateHeroOwnContentList(1);
				// After the first card is created synchronously, the timer is given Count - 1 for
				// the cards still remaining.
				if (_heroInfoList.Count > 1) Singleton<TimerInterval>.Instance.Add("OnTimerIntervalCreateHeroContentListHandler", OnTimerIntervalCreateHeroOwnContentListHandler, 0, 0, _heroInfoList.Count - 1);
				break;
			case 4:
				_heroCoreList = Singleton<PlayerCore>.Instance.GetNoOwnHeroCoreList();
				Debug.Log("英雄数量4:" + _heroCoreList.Count);
				CreateHeroNoContentList(1);
				if (_heroCoreList.Count > 1) Singleton<TimerInterval>.Instance.Add("OnTimerIntervalCreateHeroContentListHandler", OnTimerIntervalCreateHeroNoContentListHandler, 0, 0, (_heroCoreList.Count - 1));
				break;
		}
	}

	private void OnTimerIntervalCreateHeroOwnContentListHandler()
	{
		CreateHeroOwnContentList(1);
	}

	private void OnTimerIntervalCreateHeroNoContentListHandler()
	{
		CreateHeroNoContentList(1);
	}
	/// <summary>
	/// 创建拥有的英雄列表
	/// </summary>
	private void CreateHeroOwnContentList(int limitCount = 3)
	{
		// When every card exists, the mask state is applied across the whole pool.
		if (_createdIndex >= _heroInfoList.Count) 
		{
			ChangeMaskHeroOwnContentList();
			return;
		}
		for (int i = 0; i < limitCount; ++i) 
		{
			if (_createdIndex >= _heroInfoList.Count)
			{
				ChangeMaskHeroOwnContentList();
				break;
			}
			_heroOwnContent = GetHeroOwnContent(_createdIndex, Panel_Heros.gameObject);
			_heroOwnContent.OnClickHandler = OnHeroItemClickHandler;
			_heroOwnContent.OnIntervalExecuteHandler = OnIntervalExecuteHandler;
			_heroOwnContent.ChangeData(_heroInfoList[_createdIndex]);
			// Each new card takes the current item-use mask state.
			_heroOwnContent.SetMaskShow(null != _protoItemInfo);
			_createdIndex++;
		}
	}

	private void ChangeMaskHeroOwnContentList()
	{
		for (int i = 0; i < _heroOwnContentList.Count; ++i)
		{
			HeroOwnContent heroContent = _heroOwnContentList[i] as HeroOwnContent;
			heroContent.SetMaskShow(null != _protoItemInfo);
		}
	}

	/// <summary>
	/// 创建未拥有的英雄列英表
	/// </summary>
	private void CreateHeroNoContentList(int limitCount = 9)
	{
		// This branch has no mask step because unowned cards have no item-use mode.
		if (_createdIndex >= _heroCoreList.Count) return;
		for (int i = 0; i < limitCount; ++i) 
		{
			if (_createdIndex >= _heroCoreList.Count) break;
			_heroNoContent							= GetHeroNoContent(_createdIndex, "HeroTavernPanel/HeroNoContent", Panel_Heros.gameObject);
			_heroNoContent.OpenFragmentSourceHandler = OpenFragmentSourceHandler;
			_heroNoContent.ChangeData(_heroCoreList[_createdIndex]);
			_createdIndex++;
		}
	}

	private void OpenFragmentSourceHandler(int heroId)
	{
		_heroNoContentId = heroId;
		//挂上一个模块的回调处理（HeroTavern模块）
		ItemFunctionPanel.Instance.Show(ItemFuncType.FragmentSourceContent).ChangeData(_heroNoContentId);
		ModuleStatus nextModuleStatus = Singleton<BacktrackManager>.Instance.GetModuleStatus(PartType.HeroTavern);
		nextModuleStatus.OnCallbackHanlder = OpenFragmentSource;
	}

	private void OpenFragmentSource()
	{
		SelectTabMenu(_oldTabMenuIndex);
		ItemFunctionPanel.Instance.Show(ItemFuncType.FragmentSourceContent).ChangeData(_heroNoContentId);
	}
	/// <summary>
	/// 获取拥有的英雄
	/// </summary>
	private HeroOwnContent GetHeroOwnContent(int index, GameObject parent)
	{
		HeroOwnContent heroOwnContent;
		// The pool grows by at most one card per call because _createdIndex rises by one, so a
		// missing index is always the next one.
		if (index >= _heroOwnContentList.Count)
		{
			GameObject go = GetHeroContent(index, "HeroTavernPanel/HeroOwnContent", parent);
			heroOwnContent = go.GetComponent<HeroOwnContent>();
			_heroOwnContentList.Add(heroOwnContent);
		}
		else
		{
			heroOwnContent = _heroOwnContentList[index] as HeroOwnContent;
		}
		NGUITools.SetActive(heroOwnContent.gameObject, true);
		return heroOwnContent;
	}

	/// <summary>
	/// 获取未拥有的英雄
	/// </summary>
	private HeroNoContent GetHeroNoContent(int index, string path, GameObject parent)
	{
		HeroNoContent heroNoContent;
		if (index >= _heroNoContentList.Count)
		{
			GameObject go = GetHeroContent(index, path, parent);
			heroNoContent = go.GetComponent<HeroNoContent>();
			_heroNoContentList.Add(heroNoContent);
		}
		else
		{
			heroNoContent = _heroNoContentList[index] as HeroNoContent;
		}
		NGUITools.SetActive(heroNoContent.gameObject, true);
		return heroNoContent;
	}

	/// <summary>
	/// 创建英雄
	/// </summary>
	private GameObject GetHeroContent(int index, string path, GameObject parent)
	{
		GameObject go					= Singleton<HudManager>.Instance.Create(path, parent.transform);
		go.transform.parent             = parent.transform;
		// Three columns 300 wide and rows 200 tall: index 4 lands at (450, -310).
		go.transform.localPosition		= new Vector3(index % 3 * 300 + 150, -(index / 3) * 200 - 110, 0);
		go.transform.localRotation		= Quaternion.identity;
		go.transform.localScale			= Vector3.one;
		go.layer						= parent.layer;
		return go;
	}

	/// <summary>
	/// 清空HeroContent列表
	/// </summary>
	private void ClearHeroContentList(List<HeroContentBase> heroList)
	{
		// Destroys every pooled card and empties the list, so the next enable builds new ones.
		for (int i = 0; i < heroList.Count; ++i)
		{
			Destroy(heroList[i].gameObject);
		}
		heroList.Clear();
	}

	/// <summary>
	/// 隐藏HeroContent
	/// </summary>
	private void HideHeroContentList(List<HeroContentBase> heroList)
	{
		for (int i = 0; i < heroList.Count; ++i)
		{
			NGUITools.SetActive(heroList[i].gameObject, false);
		}
	}
	#endregion

	#region HeroContent事件，HeroContent点击事件相关 - 
	/// <summary>
	/// 关闭界面
	/// </summary>
	/// <param name="go"></param>
	private void OnBtnCloseClickHandler(GameObject go)
	{
		if (null != OnCloseHandler) OnCloseHandler();
	}


	/// <summary>
	/// 英雄点击事件
	/// </summary>
	/// <param name="heroOwnContent"></param>
	private void OnHeroItemClickHandler(HeroOwnContent heroOwnContent)
	{
		// In item-use mode with items left, a click spends one item on the hero instead of opening
		// its detail.
		if (null != _protoItemInfo && _protoItemInfo.count > 0)
		{
			//满级满经验值则不能右键增加经验值
			if (heroOwnContent.HeroCore.mLevel == NetData.mPlayerData.mLevel &&
				heroOwnContent.HeroCore.mExp >= heroOwnContent.HeroCore.mExpMax)
			{
				Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("co_040"));
				return;
			}
			Singleton<ItemsCore>.Instance.ItemUsedHandler(_protoItemInfo.template_id, 1, heroOwnContent.HeroCore.mHeroInfo.template_id);
			heroOwnContent.UsageCount = 1;
			// The local count is lowered so that later clicks stop once it reaches zero.
			_protoItemInfo.count--;
			return;
		}
		// Records this module for backtracking before going to the selected hero's detail.
		Singleton<BacktrackManager>.Instance.UpdateStatus(PartType.HeroTavern, true);
		Singleton<HeroMsgCore>.Instance.curSelectedHeroId = heroOwnContent.HeroInfo.template_id;
		Singleton<GameStatus>.Instance.Go(PartType.HeroMsg, heroOwnContent.HeroInfo.template_id, 0);
	}

	private void OnIntervalExecuteHandler(HeroOwnContent heroOwnContent, bool state)
	{
		// Without an item, a repeated press acts as a single click.
		if (null == _protoItemInfo)
		{
			OnHeroItemClickHandler(heroOwnContent);
			return;
		}
		if (_protoItemInfo.count <= 0) return;
		heroOwnContent.PressedUseItem(_protoItemInfo, state);
		// The card's updated item info replaces the local copy, so the remaining count follows the
		// card's usage.
		_protoItemInfo = heroOwnContent.GetProtoiteminfo;
	}

	#endregion
}
