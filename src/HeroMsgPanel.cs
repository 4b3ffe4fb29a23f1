/*
 * Shows a detail panel for one hero, with three tabs: general info, skills and runes. The hero can
 * be set directly from a HeroInfo/HeroCore pair or by template id, which is looked up in
 * NetData.mHeroInfoList. InitShow then builds the tabs and a pager over a sorted copy of the hero
 * list. Turning a page calls Show again with the new hero and keeps the selected tab. A red dot on
 * the skill tab is refreshed through a one-shot listener for skill-upgrade replies.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroMsgPanel : BasePanelScript
{
	public UIButton Btn_Close;
	public TabMenu tabMenuManager;
	public MsgContent msgContent;
	public HeroSkill heroSkill;
	public RuneContent runeContent;
	public DataSwitch dataSwitch;
	private int _heroId;
	private game.module.equip.HeroInfo _heroInfo;
	private HeroCore _heroCore;
	private List<game.module.equip.HeroInfo> _heroInfoList;
	private List<int> _heroSoundList = new List<int>();
	
	public override void OnBaseStart() 
	{
		base.OnBaseStart();
		UIEventListener.Get(Btn_Close.gameObject).onClick = OnCloseHandler;

	}

	public override void OnBaseEnable() 
	{
		base.OnBaseEnable();
	}

	public override void OnBaseDisable() 
	{
		base.OnBaseDisable();
		// Leaving the panel sends a notification-cooldown request and stops the named
		// skill-cooldown timer.
		game.module.question.C2SNotificationCd c2sNotificationCd = new game.module.question.C2SNotificationCd();
		Messenger<game.module.question.C2SNotificationCd>.Invoke(ClientNetEvent.C2SNotificationCd.ToString(), c2sNotificationCd);
		Singleton<TimerInterval>.Instance.Clear("OnTimerIntervalSkillCdUpdateHandler");
	}

	/// <summary>
	/// Uses the caller's data as given and skips the NetData lookup that the id overload does.
	/// </summary>
	public void Show(game.module.equip.HeroInfo heroInfo,HeroCore heroCore, int tabMenuIndex = 0)
	{
		_heroInfo = heroInfo;
		_heroCore = heroCore;
		_heroId = heroInfo.template_id;
		PlayHeroSound(heroInfo.template_id);
		InitShow(tabMenuIndex);
	}

	public void Show(int heroId, int tabMenuIndex = 0)
	{
		_heroId = heroId;
		PlayHeroSound(_heroId);
		ChangeData();
		InitShow(tabMenuIndex);
	}

	/// <summary>
	/// Records the id on HeroMsgCore before playing the hero's sound clip, named "&lt;id&gt;_hero".
	/// </summary>
	private void PlayHeroSound(int heroId)
	{
		Singleton<HeroMsgCore>.Instance.curSelectedHeroId = heroId;
		SoundManager.Instance.Play(heroId + "_hero");
	}

	/// <summary>
	/// Rebuilds the panel for the current hero, so the tab resets to index 0.
	/// </summary>
	public void Show()
	{
		Show(_heroId);
	}

	private void InitShow(int tabMenuIndex) 
	{
		Debug.Log("=====================HeroId:" + _heroInfo.template_id);
		UIManager.mInstance.AddOpen(HudType.HeroMsgPanel, PanelCloseType.None);
		// Table entry 1711 holds the player level at which the rune tab opens, parsed from text.
		int userOpenLv = int.Parse(CTable<int, OthersModel, OthersList>.Find(1711).value);
		
		tabMenuManager.InitUI(PartType.HeroTavern, 1, new string[]{Locallanguage.Get("bu_100"), Locallanguage.Get("sy_hero_05"), Locallanguage.Get("sy_fw_01")}, SetSelectedTabMenu, null, 0);
		// Index 0 is already chosen by InitUI, so a select call is only needed for other tabs.
		if (tabMenuIndex != 0) {
			tabMenuManager.SelectByIndex(tabMenuIndex);
		}
		
		Singleton<NameManager>.Instance.SetName(tabMenuManager.GetTabMenu(1).gameObject, "skillTabMenu");
		Singleton<NameManager>.Instance.SetName(Btn_Close.gameObject, "skillClose_btn");
		Singleton<NameManager>.Instance.SetName(tabMenuManager.GetTabMenu(2).gameObject, "RuneTabMenu");
        // Below the required level the rune tab is disabled, and its click shows a level tip
        // instead.
        if (NetData.mPlayerData.mLevel < userOpenLv)
        {
            tabMenuManager.SetEnabled(2, false);
           VTabMenu rt =tabMenuManager.GetTabMenu(2) as VTabMenu;
           UIEventListener.Get(rt.gameObject).onClick = LevelLimitShowTip;
             
        }
		dataSwitch.InitUI(OnPageChangeHandler, DSCallbackType.PageNum, 0, true, DSShowCondition.OnlyIfNeeded, false);
		// The pager is 1-based, so the 0-based index from GetHeroIdIndex gets +1; an unknown hero
		// lands on page 1.
		dataSwitch.ChangeData(NetData.mHeroInfoList.Count, 1, GetHeroIdIndex(_heroId) + 1, false, true);

		CheckSkillUpdate();
	}

    private void LevelLimitShowTip(GameObject target)
    {

        if (null != target )
        {
            int userOpenLv = int.Parse(CTable<int, OthersModel, OthersList>.Find(1711).value);
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.GetFormat("sy_fw_10", userOpenLv));
        }
    }

	private void OnPageChangeHandler(int index, int totalCount) {
		// The page number maps back to the sorted copy used by GetHeroIdIndex for the start page.
		var _heroInfo = _heroInfoList[index - 1];
		Show(_heroInfo.template_id, tabMenuManager.SelectedIndex);
	}

	/// <summary>
	/// Builds the sorted list once per panel instance and reuses it afterwards. The match is made
	/// against the _heroId field, and -1 never comes back; a miss gives 0.
	/// </summary>
	private int GetHeroIdIndex(int id) {
		if (_heroInfoList == null) {
			_heroInfoList = GameAssistManager.HeroListSortToAlreadyHave(NetData.mHeroInfoList);
		}
		for (int i = 0; i < _heroInfoList.Count; i++) {
			var heroInfo = _heroInfoList[i];
			if (heroInfo.template_id == _heroId) {
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// Scans the whole list, so the last match wins. If no hero matches, _heroInfo keeps its
	/// earlier value.
	/// </summary>
	private void ChangeData() {
		var _heroInfoCount = NetData.mHeroInfoList.Count;
		for (int i = 0; i < _heroInfoCount; i++)
		{
			if (NetData.mHeroInfoList[i].template_id == _heroId)
			{
				_heroInfo = NetData.mHeroInfoList[i];
			}
		}
		_heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(_heroId);
		Singleton<PlayerCore>.Instance.UpdateHeroNetData( _heroInfo);
	}

	/// <summary>
	/// Clears the skill tab dot, then lights it if any skill level is below the hero level.
	/// Removing the listener before adding it keeps one subscription across repeated calls.
	/// </summary>
	private void CheckSkillUpdate() {
		tabMenuManager.SetTipCircle(1, false);
		var skillLevelList = _heroInfo.skill_level;
		for (int index = 0; index < skillLevelList.Count; index++)
		{
			if (skillLevelList[index] < _heroInfo.level)
			{
				tabMenuManager.SetTipCircle(1, true);
				Messenger<game.module.equip.S2CUpgradeHeroSkill>.RemoveListener(HeroChannel.Get("UpgradeHeroSkill"), OnUpgradeHeroSkillHandler);
				Messenger<game.module.equip.S2CUpgradeHeroSkill>.AddListener(HeroChannel.Get("UpgradeHeroSkill"), OnUpgradeHeroSkillHandler);
				break;
			}
		}

	}

	/// <summary>
	/// The listener is one-shot; the recheck runs through TimerInterval so it can register again if
	/// skills are still upgradable.
	/// </summary>
	private void OnUpgradeHeroSkillHandler(game.module.equip.S2CUpgradeHeroSkill msg) 
	{
		Messenger<game.module.equip.S2CUpgradeHeroSkill>.RemoveListener(HeroChannel.Get("UpgradeHeroSkill"), OnUpgradeHeroSkillHandler);
		Singleton<TimerInterval>.Instance.Add("CheckSkillUpdate", CheckSkillUpdate, 0f, 0.1f, 1);
	}

	/// <summary>
	/// Hides all three content views first, so exactly one is visible after any known index.
	/// </summary>
	private void SetSelectedTabMenu(int index) 
	{
		heroSkill.gameObject.SetActive(false);
		msgContent.gameObject.SetActive(false);
		runeContent.gameObject.SetActive(false);
		switch (index) 
		{
			case 0:
				msgContent.ChangeData(_heroInfo, _heroCore);
				msgContent.gameObject.SetActive(true);
				break;
			case 1:
				// The skill request goes out only when the user picked the tab by hand, not when
				// it was selected in code.
				if (tabMenuManager.IsHandSeclected) {
					Singleton<HeroMsgCore>.Instance.SendSkillRequest();
				}
				heroSkill.ChangeData(_heroInfo, _heroCore);
				heroSkill.gameObject.SetActive(true);
				break;
			case 2:
				runeContent.ChangeData(_heroInfo, _heroCore);
				runeContent.gameObject.SetActive(true);
				break;
			default:
				break;
		}
	}

	private void OnCloseHandler(GameObject button) 
	{
		UIManager.mInstance.Close(HudType.HeroMsgPanel, PanelCloseType.None);
		// After closing, the back-navigation stack is stepped back one level.
		Singleton<BacktrackManager>.Instance.Back(1);
	}
}
