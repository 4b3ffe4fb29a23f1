/*
 * Runs the two-player hero draft screen for a match: the player listed first in the match message
 * fills the left five slots and the other player the right five, over six steps that alternate
 * left and right (one slot, then two, two, two, two, one). ChangeData stores the match message and
 * Init builds the hero grid and both slot rows. Grid taps send a tentative pick to the server and
 * the OK button sends a confirm, but picks only appear in slots when the server pushes them back.
 * Each confirm push locks the step's slots, grays the confirmed heroes, opens the next step's
 * slots and restarts the timer that Update counts down. Tab clicks refilter the grid by reusing
 * existing tiles, so grays are reapplied afterwards, and a match status push either starts the
 * match scene or closes the panel.
 */
using System;
using System.Collections.Generic;
using game.module.battle;
using game.module.equip;
using game.module.question;
using UnityEngine;

public class GodsWarChoseHeroPanel : BasePanelScript {
	public GodsWarChoseHeroItem choseheroitem;
	public UIGrid m_pLeftGrid;
	public UIGrid m_pRightGrid;
	public UIGrid m_pCenterGrid;
	public UILabel m_pLeftName;
	public UILabel m_pRightName;
	public UILabel m_pTime;
	public UILabel m_pok;
	public UIButton m_pBtnOk;
	public UIScrollView scrollview;
	public UIScrollBar scrollbar;
	public SelectHeroInfo m_pHeroinfo;
	public TweenRotation m_pTweenRotation;
	public UILabel m_pLeftTip;
	public UILabel m_pRightTip;
	public UISprite m_pSelect;
	public UILabel m_pAll;
	public UILabel m_pShort;
	public UILabel m_pCenter;
	public UILabel m_pLong;

	/// <summary>
	/// Match message from ChangeData; Init returns early while it is null, so nothing is built
	/// before ChangeData runs.
	/// </summary>
	private PushCraftMatchPlayer pushCraftMatchPlayer;

	/// <summary>
	/// Hero tiles in the center grid, free-week heroes first and owned heroes after, in the order
	/// CreateAllHero built them; ChangeIndexHeroItem reuses them by index when a tab filters the
	/// list.
	/// </summary>
	private List<SelectHeroInfo> m_pHerolist = new List<SelectHeroInfo>();
	/// <summary>
	/// Hero ids of every confirmed slot from both sides, used by ResetHeroGray to gray them again
	/// after a tab change.
	/// </summary>
	private List<int> m_pAllSelectHeroList = new List<int>();
	/// <summary>
	/// True when the local player is at index 0 of the match's player ids; decides which slot row
	/// the local player controls and which row gets click handlers.
	/// </summary>
	private bool m_isLeft = false;
	private bool m_isCanSelect = false;
	private bool m_isCanEnter = false;
	private bool m_isLastOver = false;
	private bool m_isOpen = false;
	private bool m_isChangeTab = false;
	/// <summary>
	/// Slot index, 0 to 4, within the acting side's row that the next tentative pick is sent for.
	/// </summary>
	private int m_nSelectPos = -1;
	/// <summary>
	/// Draft step: select_index of the last confirm plus one, so 0 to 5 while picking; even steps
	/// belong to the left side.
	/// </summary>
	private int m_nCurIndex = -1;
	/// <summary>
	/// Seconds left on the displayed step timer; reset to 60 on every confirm and to 5 after the
	/// final one.
	/// </summary>
	private float m_fTime = 60;
	/// <summary>
	/// Latest hero id pushed for each slot position, overwritten when a position is picked again.
	/// </summary>
	private Dictionary<int, int> m_pCurSelectHeroid = new Dictionary<int, int>();
	private List<GodsWarChoseHeroItem> m_pLeftItemList = new List<GodsWarChoseHeroItem>();
	private List<GodsWarChoseHeroItem> m_pRightItemList = new List<GodsWarChoseHeroItem>();
	/// <summary>
	/// Slots open in the current step, filled by ShowCanSelectHero and emptied after each confirm;
	/// the OK button requires every one of them to hold a hero.
	/// </summary>
	private List<GodsWarChoseHeroItem> m_pCurSelectList = new List<GodsWarChoseHeroItem>();

	/// <summary>
	/// Hero id whose grid tile is currently grayed as the tentative pick for the active slot, or 0
	/// for none; ungrayed when the next pick replaces it.
	/// </summary>
	private int m_pLastSelectHeroinfo = 0;
	/// <summary>
	/// Tile the local player last tapped; set only by a local tap and cleared after each confirm,
	/// so a pushed pick only grays a tile after a local tap in the same step.
	/// </summary>
	private SelectHeroInfo m_pSelectHeroInfo;

	private GodsWarChoseHeroItem m_pLastSelectItem = null;
	private GodsWarChoseHeroItem m_pSelectItem = null;

	/// <summary>
	/// Stores the match message and rebuilds the panel from it.
	/// </summary>
	public void ChangeData(PushCraftMatchPlayer msg) {
		pushCraftMatchPlayer = msg;
		Init();
	}

	/// <summary>
	/// Handlers registered here are removed one for one in OnDisable, so a disabled panel receives
	/// no server pushes.
	/// </summary>
	void OnEnable() {
		UIEventListener.Get(m_pBtnOk.gameObject).onClick = Ok_OnClickHandler;

		UIEventListener.Get(m_pAll.gameObject).onClick = AllHero_OnClickHandler;
		UIEventListener.Get(m_pShort.gameObject).onClick = ShortHero_OnClickHandler;
		UIEventListener.Get(m_pCenter.gameObject).onClick = CenterHero_OnClickHandler;
		UIEventListener.Get(m_pLong.gameObject).onClick = LongHero_OnClickHandler;

		Messenger<PushCraftSelectHeroConfirm>.AddListener(ServerNetEvent.PushCraftSelectHeroConfirm.ToString(),
		                                               ReceivePushCraftSelectHeroConfirm);
		Messenger<PushCraftSelectHero>.AddListener(ServerNetEvent.PushCraftSelectHero.ToString(),
		                                               ReceivePushCraftSelectHero);
		Messenger<PushCraftMatchStatus>.AddListener(ServerNetEvent.PushCraftMatchStatus.ToString(),
		                                               ReceivePushCraftMatchStatus);
	}
	void OnDisable() {
		// Slot rows are destroyed on disable; hero tiles stay until CreateAllHero clears them on
		// the next Init.
		ClearItemList();
		Messenger<PushCraftSelectHeroConfirm>.RemoveListener(ServerNetEvent.PushCraftSelectHeroConfirm.ToString(),
		                                                     ReceivePushCraftSelectHeroConfirm);
		Messenger<PushCraftSelectHero>.RemoveListener(ServerNetEvent.PushCraftSelectHero.ToString(),
		                                                     ReceivePushCraftSelectHero);
		Messenger<PushCraftMatchStatus>.RemoveListener(ServerNetEvent.PushCraftMatchStatus.ToString(),
		                                                     ReceivePushCraftMatchStatus);
	}

	/// <summary>
	/// Counts the step timer down each frame until m_isOpen is set. Only the final step has a stop:
	/// after the last confirm sets 5 seconds and m_isLastOver, reaching 1 second freezes the value
	/// at 0, shows the closing text and ends the countdown.
	/// </summary>
	void Update() {
		if (!m_isOpen) {
			m_fTime -= Time.deltaTime;
			m_pTime.text = CFTools.GetFormatTime((int)m_fTime, ":");
			if (m_isLastOver && m_fTime <= 1) {
				m_fTime = 0;
				m_isOpen = true;
				m_pTime.text = Locallanguage.Get("sy_godswar_027");
				m_isLastOver = false;
			}
		}
	}

	/// <summary>
	/// Side is decided by position in player_id, index 0 being left. The grid is built with the all
	/// tab, then both slot rows, then step 0's single left slot is opened and the pointer turns
	/// left with label 1, since the left side acts first.
	/// </summary>
	private void Init() {
		if (pushCraftMatchPlayer == null) return;
		for (int i = 0; i < pushCraftMatchPlayer.player_id.Count; i++) {
			if (pushCraftMatchPlayer.player_id[i] == NetData.mPlayerData.mID) {
				m_isLeft = i == 0 ? true : false;
			}
		}
		m_isOpen = false;
		CreateAllHero(0);
		// Only the player the server names as current picker may tap tiles at the start.
		if (pushCraftMatchPlayer.current_select_hero_player == NetData.mPlayerData.mID) {
			m_isCanSelect = true;
		}
		if (m_isLeft) {
			m_pLeftName.text = NetData.mPlayerData.mName;
			m_pRightName.text = Locallanguage.Get("sy_godswar_006");
			// The left side's first pick goes to slot 0.
			m_nSelectPos = 0;
			Singleton<SystemTipsManager>.Instance
				.FloatTip(Locallanguage.Get("sy_godswar_007"));
		}
		else {
			m_pLeftName.text = Locallanguage.Get("sy_godswar_006");
			m_pRightName.text = NetData.mPlayerData.mName;
			
			// The right side never acts first, so its OK button starts disabled.
			SetButtonGray(m_pBtnOk, true);
		}
		// Must run after m_isLeft is set, because slot click handlers are attached only to the
		// local player's row.
		CreateItemList(true);
		CreateItemList(false);
		ShowCanSelectHero(0);
		ShowPointerAndLab(true, "1");
		m_nCurIndex = 0;
	}

	/// <summary>
	/// Tab for all positions (0): slides the highlight sprite over the tab in 0.25 seconds, refills
	/// the grid, then reapplies the grays the refill cleared, confirmed heroes first and then the
	/// open step's picks.
	/// </summary>
	private void AllHero_OnClickHandler(GameObject target) {
		if (null == target) return;
		iTween.MoveTo(m_pSelect.gameObject, 
		              iTween.Hash("position", target.transform.position, 
		            "islocal", false, "time", 0.25f, 
		            "easetype", iTween.EaseType.easeOutCirc, 
		            "oncompletetarget", m_pSelect.gameObject));
		ChangeIndexHeroItem(0);
		ResetHeroGray();
		ResetCurSelectheroGray();
		m_isChangeTab = true;
	}

	/// <summary>
	/// Same as the all tab with position filter 1.
	/// </summary>
	private void ShortHero_OnClickHandler(GameObject target) {
		if (null == target) return;
		iTween.MoveTo(m_pSelect.gameObject, 
		              iTween.Hash("position", target.transform.position, 
		            "islocal", false, "time", 0.25f, 
		            "easetype", iTween.EaseType.easeOutCirc, 
		            "oncompletetarget", m_pSelect.gameObject));
		ChangeIndexHeroItem(1);
		ResetHeroGray();
		ResetCurSelectheroGray();
		m_isChangeTab = true;
	}

	/// <summary>
	/// Same as the all tab with position filter 2.
	/// </summary>
	private void CenterHero_OnClickHandler(GameObject target) {
		if (null == target) return;
		iTween.MoveTo(m_pSelect.gameObject, 
		              iTween.Hash("position", target.transform.position, 
		            "islocal", false, "time", 0.25f, 
		            "easetype", iTween.EaseType.easeOutCirc, 
		            "oncompletetarget", m_pSelect.gameObject));
		ChangeIndexHeroItem(2);
		ResetHeroGray();
		ResetCurSelectheroGray();
		m_isChangeTab = true;
	}

	/// <summary>
	/// Same as the all tab with position filter 3.
	/// </summary>
	private void LongHero_OnClickHandler(GameObject target) {
		if (null == target) return;
		iTween.MoveTo(m_pSelect.gameObject, 
		              iTween.Hash("position", target.transform.position, 
		            "islocal", false, "time", 0.25f, 
		            "easetype", iTween.EaseType.easeOutCirc, 
		            "oncompletetarget", m_pSelect.gameObject));
		ChangeIndexHeroItem(3);
		ResetHeroGray();
		ResetCurSelectheroGray();
		m_isChangeTab = true;
	}

	/// <summary>
	/// Checks that every open slot holds a hero; empty ones show their warning frame and a tip
	/// appears instead of sending. Otherwise the hero ids go to the server in slot order, and the
	/// slots are only locked when the confirm push arrives.
	/// </summary>
	private void Ok_OnClickHandler(GameObject target) {
		if (null == target) return;
		m_isCanEnter = true;
		for (int i = 0; i < m_pCurSelectList.Count; i++) {
			if (!m_pCurSelectList[i].HasHero) {
				m_isCanEnter = false;
				m_pCurSelectList[i].m_pWarmframe.gameObject.SetActive(true);
			}
		}
		if (m_isCanEnter) {
			var c2s = new C2SCraftSelectHeroConfirm();
			for (int i = 0; i < m_pCurSelectList.Count; i++) {
				c2s.hero_id.Add(m_pCurSelectList[i].heroid);
			}
			Messenger<C2SCraftSelectHeroConfirm>.Invoke(
				ClientNetEvent.C2SCraftSelectHeroConfirm.ToString(), c2s);
		}
		else {
			Singleton<SystemTipsManager>.Instance
				.FloatTip(Locallanguage.Get("sy_godswar_011"));
			return;
		}
	}

	/// <summary>
	/// Grid tile tap: on the local player's turn it remembers the tile and sends a tentative pick
	/// for slot m_nSelectPos; the slot is only filled when the server pushes the pick back. Off
	/// turn, a tip is shown.
	/// </summary>
	private void HeroInfo_OnClickHandler(GameObject target) {
		if (null == target) return;
		if (m_isCanSelect) {
			m_pSelectHeroInfo = target.GetComponent<SelectHeroInfo>();
			var c2s = new C2SCraftSelectHero();
			c2s.hero_id = m_pSelectHeroInfo.heroCore.mProtoId;
			c2s.position_index = m_nSelectPos;
			Messenger<C2SCraftSelectHero>.Invoke(
				ClientNetEvent.C2SCraftSelectHero.ToString(), c2s);
		}
		else {
			Singleton<SystemTipsManager>.Instance
				.FloatTip(Locallanguage.Get("sy_godswar_012"));
		}
	}

	/// <summary>
	/// Slot tap: moves the highlight from the previous slot to this one and hides its warning
	/// frame. When the tap moves to another slot, the hero already in that slot (or 0) becomes the
	/// one to ungray on the next pick, so replacing it frees its tile.
	/// </summary>
	private void Item_OnClickHandler(GameObject target) {
		if (null == target) return;
		if (null != m_pLastSelectItem) {
			m_pLastSelectItem.m_pSelect.gameObject.SetActive(false);
		}
		m_pSelectItem = target.gameObject.GetComponent<GodsWarChoseHeroItem>();
		if (m_pSelectItem.m_pWarmframe.gameObject.activeSelf) {
			m_pSelectItem.m_pWarmframe.gameObject.SetActive(false);
		}
		m_pSelectItem.m_pSelect.gameObject.SetActive(true);
		if (m_pSelectItem.pos != m_nSelectPos) {
			if (!m_pSelectItem.HasHero)
				m_pLastSelectHeroinfo = 0;
			else
				m_pLastSelectHeroinfo = m_pSelectItem.heroid;
		}
		// The next tentative pick goes to this slot.
		m_nSelectPos = m_pSelectItem.pos;
		m_pLastSelectItem = m_pSelectItem;
	}

	/// <summary>
	/// Orders heroes by their template's attack_distance, largest first, by negating the ascending
	/// comparison; for distances 1 and 3 the result puts 3 before 1.
	/// </summary>
	private int CompareHeroById(IOHeroSimpleInfo left, IOHeroSimpleInfo right) {
		var l = CTable<int, OrcHeroModel, OrcHeroList>.Find(left.template_id);
		var r = CTable<int, OrcHeroModel, OrcHeroList>.Find(right.template_id);
		return -l.attack_distance.CompareTo(r.attack_distance);
	}

	/// <summary>
	/// Match outcome: op_type 3 starts the match; any other value closes the panel and goes back
	/// one step, with 1 and the rest showing different alerts. The match type is reset in both
	/// cases.
	/// </summary>
	private void ReceivePushCraftMatchStatus(PushCraftMatchStatus msg) {
		Singleton<SecretCore>.Instance.m_pMatchType = MatchType.None;
		if (msg.op_type != 3) {
			UIManager.mInstance.Close();
			Singleton<BacktrackManager>.Instance.Back(1);
			if (msg.op_type == 1) {
				Singleton<SystemTipsManager>.Instance
					.Alert(Locallanguage.Get("sy_godswar_009"));				
			}
			else {
				Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("sy_godswar_010"));
			}
		}
		else {
			Debug.Log("开始喽");
			// The stored message is sorted in place, so every player's hero list is largest
			// attack_distance first before the scene and loading panel read it.
			Singleton<SecretCore>.Instance.craftMatchInfo = msg;
			foreach (var i in Singleton<SecretCore>.Instance.craftMatchInfo.match_player) {
				i.heros.Sort(CompareHeroById);
			}
			Singleton<GameStatus>.Instance.Go(PartType.CraftScene);
			PvpLoadingPanel mPvpLoadingPanel = UIManager.mInstance.GetTarget<PvpLoadingPanel>(HudType.PvpLoadingPanel);
			mPvpLoadingPanel.ChangeGodsWarData(msg.match_player);
		}
	}

	/// <summary>
	/// Confirm of step select_index: locks every open slot (highlight hidden, lock shown, scale
	/// tween, collider off), records their heroes as taken and clears the open list, then sets up
	/// step select_index + 1 with its starting slot and turn. Example: select_index 1 gives step 2,
	/// slot 1, the left side's turn and the label 2、3.
	/// </summary>
	private void ReceivePushCraftSelectHeroConfirm(PushCraftSelectHeroConfirm msg) {
		Debug.Log("确认英雄");
		m_nCurIndex = msg.select_index + 1;
		m_pLastSelectHeroinfo = 0;
		if (m_pCurSelectList.Count >= 0) {
			for (int i = 0; i < m_pCurSelectList.Count; i++) {
				if (m_pCurSelectList[i].m_pSelect.gameObject.activeSelf)
					m_pCurSelectList[i].m_pSelect.gameObject.SetActive(false);
				if (!m_pCurSelectList[i].m_pLock.gameObject.activeSelf)
					m_pCurSelectList[i].m_pLock.gameObject.SetActive(true);
				m_pCurSelectList[i].m_pTweenScale.enabled = true;
				m_pCurSelectList[i].collider.enabled = false;
				m_pCurSelectList[i].m_pTweenScale.PlayForward();
				// Feeds ResetHeroGray, so these stay gray after tab changes.
				m_pAllSelectHeroList.Add(m_pCurSelectList[i].heroid);
				m_pCurSelectList[i].m_pSelectHeroInfo = 
					GetSelectheroinfo(m_pCurSelectList[i].heroid);
				if (null != m_pCurSelectList[i].m_pSelectHeroInfo) {
					m_pCurSelectList[i].m_pSelectHeroInfo.Spr_selected.gameObject.SetActive(false);
				}
			}
			m_pCurSelectList.Clear();
		}
		
		// mIsShow is true when the next step belongs to the left side; step 6, after the last
		// confirm, matches no case and leaves the slot and mIsShow unchanged.
		bool mIsShow = false;
		switch (m_nCurIndex) {
		case 0:
			m_nSelectPos = 0;
			mIsShow = true;
			break;
		case 1:
			m_nSelectPos = 0;
			mIsShow = false;
			break;
		case 2:
			m_nSelectPos = 1;
			mIsShow = true;
			break;
		case 3:
			m_nSelectPos = 2;
			mIsShow = false;
			break;
		case 4:
			m_nSelectPos = 3;
			mIsShow = true;
			break;
		case 5:
			m_nSelectPos = 4;
			mIsShow = false;
			break;
		}
		if (mIsShow) {
			if (m_isLeft) {
				m_isCanSelect = true;
			}
			else {
				m_isCanSelect = false;
			}
		}
		else {
			if (m_isLeft) {
				m_isCanSelect = false;
			}
			else {
				m_isCanSelect = true;
			}
		}
		// The side that is not acting has its OK button grayed.
		if (m_isCanSelect) {
			SetButtonGray(m_pBtnOk, false);
			if (m_isLastOver) {
				Singleton<SystemTipsManager>.Instance
					.FloatTip(Locallanguage.Get("sy_godswar_007"));
			}
		}
		else {
			SetButtonGray(m_pBtnOk, true);
		}
		// Opens the next step's slots; m_pCurSelectList was just emptied, so it holds only those.
		ShowCanSelectHero(msg.select_index + 1);

		// Heroes named in the confirm are grayed in the grid so neither side can pick them again.
		for (int i = 0; i < msg.hero_id.Count; i++) {
			SetSelectHeroListGray(msg.hero_id[i], true);
		}
		// Each step restarts the 60-second display. After step 4 only one slot remains, so the
		// label shows a single number; after step 5 the draft is over: 5 seconds are left, both
		// tips and the pointer hide and OK is grayed.
		m_fTime = 60;
		if (msg.select_index == 4) {
			ShowPointerAndLab(mIsShow, (m_nSelectPos + 1).ToString());
		}
		else if (msg.select_index == 5) {
			m_fTime = 5;
			m_isLastOver = true;
			m_pLeftTip.gameObject.SetActive(false);
			m_pRightTip.gameObject.SetActive(false);
			m_pTweenRotation.gameObject.SetActive(false);
			SetButtonGray(m_pBtnOk, true);
		}
		else {
			ShowPointerAndLab(mIsShow, (m_nSelectPos + 1).ToString() + "、" + (m_nSelectPos + 2).ToString());
		}
		// Forgets the local tap so the next step starts with no tile to gray.
		m_pSelectHeroInfo = null;
	}

	/// <summary>
	/// Tentative pick pushed by the server for either side: fills the slot, ungrays the previous
	/// tentative hero for the active slot, and grays and marks the locally tapped tile, remembering
	/// its id so a later pick in the same slot frees it.
	/// </summary>
	private void ReceivePushCraftSelectHero(PushCraftSelectHero msg) {
		Debug.Log("选择英雄");
		if (m_pCurSelectHeroid.ContainsKey(msg.position_index)) {
			m_pCurSelectHeroid[msg.position_index] = msg.hero_id;
		}
		else {
			m_pCurSelectHeroid.Add(msg.position_index, msg.hero_id);
		}
		SetSelectHeroInfo(msg);
		if (m_pLastSelectHeroinfo != 0) {
			SetSelectHeroGrayAndSelect(m_pLastSelectHeroinfo, false);
		}
		if (null != m_pSelectHeroInfo) {
			SetSelectHeroGrayAndSelect(m_pSelectHeroInfo.heroCore.mProtoId, true);
			m_pLastSelectHeroinfo = m_pSelectHeroInfo.heroCore.mProtoId;
		}
	}

	/// <summary>
	/// Turns the pointer toward the acting side, playing the rotation forward for left and in
	/// reverse for right, and shows the pick tip with the given slot numbers only on that side.
	/// </summary>
	private void ShowPointerAndLab(bool isLeft, string strLab) {
		if (isLeft) {
			m_pTweenRotation.enabled = true;
			m_pTweenRotation.PlayForward();
			m_pLeftTip.text = Locallanguage.GetFormat("sy_godswar_008", strLab);
			if (!m_pLeftTip.gameObject.activeSelf) {
				m_pLeftTip.gameObject.SetActive(true);
			}
			if (m_pRightTip.gameObject.activeSelf) {
				m_pRightTip.gameObject.SetActive(false);
			}
		}
		else {
			m_pTweenRotation.enabled = true;
			m_pTweenRotation.PlayReverse();
			m_pRightTip.text = Locallanguage.GetFormat("sy_godswar_008", strLab);
			if (!m_pRightTip.gameObject.activeSelf) {
				m_pRightTip.gameObject.SetActive(true);
			}
			if (m_pLeftTip.gameObject.activeSelf) {
				m_pLeftTip.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Grays every confirmed hero again; needed after a tab refill because ChangeIndexHeroItem
	/// ungrays reused tiles.
	/// </summary>
	private void ResetHeroGray() {
		if (m_pAllSelectHeroList.Count <= 0)
			return;
		for (int i = 0; i < m_pAllSelectHeroList.Count; i++) {
			SetSelectHeroListGray(m_pAllSelectHeroList[i], true);
		}
	}

	/// <summary>
	/// Grays and marks the open step's slot heroes only when it is the local player's turn (even
	/// m_nCurIndex for left, odd for right), so the local player's tentative picks stay marked
	/// after a tab change.
	/// </summary>
	private void ResetCurSelectheroGray() {
		if (m_pCurSelectList.Count <= 0)
			return;
		bool mIsShow = false;
		if (m_nCurIndex % 2 == 0) {
			mIsShow = true;
		}
		else {
			mIsShow = false;
		}
		if (mIsShow) {
			if (m_isLeft) {
				for (int i = 0; i < m_pCurSelectList.Count; i++) {
					SetSelectHeroGrayAndSelect(m_pCurSelectList[i].heroid, true);
				}
			}
		}
		else {
			if (!m_isLeft) {
				for (int i = 0; i < m_pCurSelectList.Count; i++) {
					SetSelectHeroGrayAndSelect(m_pCurSelectList[i].heroid, true);
				}
			}
		}
	}

	/// <summary>
	/// Linear search of the grid by hero id; returns null when no tile shows that hero, for example
	/// when the current tab filters it out.
	/// </summary>
	private SelectHeroInfo GetSelectheroinfo(int _id) {
		SelectHeroInfo temInfo = null;
		for (int i = 0; i < m_pHerolist.Count; i++) {
			if (m_pHerolist[i].heroCore.mProtoId == _id) {
				temInfo = m_pHerolist[i];
				break;
			}
		}
		return temInfo;
	}

	/// <summary>
	/// Affects only the first tile with the id: gray turns the collider off and tints (0,1,1),
	/// ungray restores the collider and white. The selected marker is untouched, unlike
	/// SetSelectHeroGrayAndSelect.
	/// </summary>
	private void SetSelectHeroListGray(int id, bool isgray) {
		for (int i = 0; i < m_pHerolist.Count; i++) {
			if (m_pHerolist[i].heroCore.mProtoId == id) {
				if (isgray) {
					m_pHerolist[i].collider.enabled = false;
					m_pHerolist[i].Spr_HeroIcon.color = new Color(0, 1, 1);
					m_pHerolist[i].Spr_HeroQuality.color = new Color(0, 1, 1);
					return;
				} else {
					m_pHerolist[i].collider.enabled = true;
					m_pHerolist[i].Spr_HeroIcon.color = new Color(1, 1, 1);
					m_pHerolist[i].Spr_HeroQuality.color = new Color(1, 1, 1);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Same as SetSelectHeroListGray but also shows or hides the tile's selected marker.
	/// </summary>
	private void SetSelectHeroGrayAndSelect(int id, bool isgray) {
		for (int i = 0; i < m_pHerolist.Count; i++) {
			if (m_pHerolist[i].heroCore.mProtoId == id) {
				if (isgray) {
					m_pHerolist[i].collider.enabled = false;
					m_pHerolist[i].Spr_HeroIcon.color = new Color(0, 1, 1);
					m_pHerolist[i].Spr_HeroQuality.color = new Color(0, 1, 1);
					m_pHerolist[i].Spr_selected.gameObject.SetActive(true);
					return;
				}
				else {
					m_pHerolist[i].collider.enabled = true;
					m_pHerolist[i].Spr_HeroIcon.color = new Color(1, 1, 1);
					m_pHerolist[i].Spr_HeroQuality.color = new Color(1, 1, 1);
					m_pHerolist[i].Spr_selected.gameObject.SetActive(false);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Puts a pushed pick into its slot: even select_index fills the left row, odd the right. On
	/// the local player's own row the slot gets the grid's HeroCore, null when no tile shows that
	/// hero, plus the tapped tile; on the opponent's row only the hero id is passed and the tile is
	/// looked up by id.
	/// </summary>
	private void SetSelectHeroInfo(PushCraftSelectHero info) {
		HeroCore mHeroCore = null;
		for (int i = 0; i < m_pHerolist.Count; i++) {
			if (m_pHerolist[i].heroCore.mProtoId == info.hero_id) {
				mHeroCore = m_pHerolist[i].heroCore;
				break;
			}
		}
		switch (info.select_index) {
		case 0:
		case 2:
		case 4:
			if (m_isLeft) {
				m_pLeftItemList[info.position_index].ChangeData(mHeroCore);
				m_pLeftItemList[info.position_index].m_pSelectHeroInfo = m_pSelectHeroInfo;
			}
			else {
				m_pLeftItemList[info.position_index].ChangeEnemyData(info.hero_id);
				for (int i = 0; i < m_pHerolist.Count; i++) {
					if (info.hero_id == m_pHerolist[i].heroCore.mProtoId) {
						m_pLeftItemList[info.position_index].m_pSelectHeroInfo = m_pHerolist[i];
						break;
					}
				}
			}
			break;
		case 1:
		case 3:
		case 5:
			if (m_isLeft) {
				m_pRightItemList[info.position_index].ChangeEnemyData(info.hero_id);
				for (int i = 0; i < m_pHerolist.Count; i++) {
					if (info.hero_id == m_pHerolist[i].heroCore.mProtoId) {
						m_pRightItemList[info.position_index].m_pSelectHeroInfo = m_pHerolist[i];
						break;
					}
				}
			}
			else {
				m_pRightItemList[info.position_index].ChangeData(mHeroCore);
				m_pRightItemList[info.position_index].m_pSelectHeroInfo = m_pSelectHeroInfo;
			}
			break;
		}
	}

	/// <summary>
	/// Marks step index's slots as selectable and appends them to m_pCurSelectList: step 0 is left
	/// slot 0, steps 1 to 4 take two slots each alternating right and left, step 5 is right slot 4,
	/// any other index opens nothing. The first slot is highlighted only for the side whose turn it
	/// is and becomes m_pLastSelectItem, so the next slot tap hides it.
	/// </summary>
	private void ShowCanSelectHero(int index) {
		bool mIsShow = false;
		switch (index) {
		case 0:
			m_pLeftItemList[0].ShowCanSelect();
			m_pCurSelectList.Add(m_pLeftItemList[0]);
			mIsShow = true;
			break;
		case 1:
			m_pRightItemList[0].ShowCanSelect();
			m_pRightItemList[1].ShowCanSelect();
			m_pCurSelectList.Add(m_pRightItemList[0]);
			m_pCurSelectList.Add(m_pRightItemList[1]);
			mIsShow = false;
			break;
		case 2:
			m_pLeftItemList[1].ShowCanSelect();
			m_pLeftItemList[2].ShowCanSelect();
			m_pCurSelectList.Add(m_pLeftItemList[1]);
			m_pCurSelectList.Add(m_pLeftItemList[2]);
			mIsShow = true;
			break;
		case 3:
			m_pRightItemList[2].ShowCanSelect();
			m_pRightItemList[3].ShowCanSelect();
			m_pCurSelectList.Add(m_pRightItemList[2]);
			m_pCurSelectList.Add(m_pRightItemList[3]);
			mIsShow = false;
			break;
		case 4:
			m_pLeftItemList[3].ShowCanSelect();
			m_pLeftItemList[4].ShowCanSelect();
			m_pCurSelectList.Add(m_pLeftItemList[3]);
			m_pCurSelectList.Add(m_pLeftItemList[4]);
			mIsShow = true;
			break;
		case 5:
			m_pRightItemList[4].ShowCanSelect();
			m_pCurSelectList.Add(m_pRightItemList[4]);
			mIsShow = false;
			break;
		}
		if (m_pCurSelectList.Count > 0) {
			if (mIsShow) {
				if (m_isLeft) {
					m_pCurSelectList[0].m_pSelect.gameObject.SetActive(true);
				}
				else {
					m_pCurSelectList[0].m_pSelect.gameObject.SetActive(false);
				}
			}
			else {
				if (m_isLeft) {
					m_pCurSelectList[0].m_pSelect.gameObject.SetActive(false);
				}
				else {
					m_pCurSelectList[0].m_pSelect.gameObject.SetActive(true);
				}
			}
			m_pLastSelectItem = m_pCurSelectList[0];
		}
	}

	/// <summary>
	/// Works on a copy of the owned hero list. Position 0 returns all heroes; other values keep
	/// only heroes whose model position equals it; both results go through the same sort.
	/// </summary>
	private List<HeroInfo> GetOwnedHeroesList(int position)
	{
		List<HeroInfo> mOwnHeros 
			= new List<HeroInfo>(NetData.mHeroInfoList);
		if (position == 0) {
			mOwnHeros = GameAssistManager.PvpHeroListSortToAlreadyHave(mOwnHeros);
			return mOwnHeros;
		}
		List<HeroInfo> mOwnedPositionHeros = new List<HeroInfo>();
		for (int i = 0; i < mOwnHeros.Count; i++) {
			var mHeroCore = Singleton<PlayerCore>.Instance
				.FindHeroCore(mOwnHeros[i].template_id);
			if (mHeroCore.heroModel.position == position) {
				mOwnedPositionHeros.Add(mOwnHeros[i]);
			}
		}
		mOwnedPositionHeros
			= GameAssistManager.PvpHeroListSortToAlreadyHave(mOwnedPositionHeros);
		return mOwnedPositionHeros;
	}

	/// <summary>
	/// Gray disables the collider and the button component and tints it (0,1,1); ungray restores
	/// both and white.
	/// </summary>
	private void SetButtonGray(UIButton btn, bool isGray) {
		if (null == btn)
			return;
		if (isGray) {
			btn.collider.enabled = false;
			btn.defaultColor = new Color(0, 1, 1);
			btn.enabled = false;
		}
		else {
			btn.collider.enabled = true;
			btn.defaultColor = new Color(1, 1, 1);
			btn.enabled = true;
		}
	}

	/// <summary>
	/// Rebuilds the grid: owned heroes that are also free-week heroes are dropped, free-week tiles
	/// are created first and owned tiles after, which is the index layout ChangeIndexHeroItem
	/// relies on. Every tile gets the tap handler.
	/// </summary>
	private void CreateAllHero(int position) {
		ClearAllHero();
		var mOwnHeros = GetOwnedHeroesList(position);
		for (int i = 0; i < Singleton<SecretCore>.Instance.FreeWeekHeroList.Count; i++) {
			for (int n = 0; n < mOwnHeros.Count; n ++) {
				if (Singleton<SecretCore>.Instance.FreeWeekHeroList[i] == mOwnHeros[n].template_id) {
					// The break leaves after the first match for each free-week id.
					mOwnHeros.RemoveAt(n);
					break;
				}
			}
		}
		CreateFreeWeekHero();
		for (int i = 0; i < mOwnHeros.Count; i++) {
			var mInfo = mOwnHeros[i];
			var mHeroInfo = (Instantiate(m_pHeroinfo) as SelectHeroInfo);
			mHeroInfo.transform.parent = m_pCenterGrid.transform;
			mHeroInfo.transform.localScale = Vector3.one;
			mHeroInfo.gameObject.SetActive(true);
			m_pHerolist.Add(mHeroInfo);
			mHeroInfo.Spr_selected.gameObject.SetActive(false);
			var mHeroCore = Singleton<PlayerCore>.Instance.FindHeroCore(mInfo.template_id);
			mHeroInfo.heroCore = new HeroCore(mInfo.template_id,  
			                                  60, 
			                                  mHeroCore.mStar, 
			                                  10, 
			                                  -1, -1, 
			                                  false);
			mHeroInfo.ChangeData();
			UIEventListener.Get(mHeroInfo.gameObject).onClick = HeroInfo_OnClickHandler;
		}
		m_pCenterGrid.Reposition();
		ResetScrollView();
		m_pCenterGrid.transform.localPosition = new Vector3(-249, 115, 0);
	}

	/// <summary>
	/// Refilters the grid without creating or destroying tiles: the first tiles show the filtered
	/// free-week heroes, the next show filtered owned heroes after free-week ones are removed, and
	/// the rest are hidden. Example: 10 tiles, 2 matching free-week and 5 matching owned heroes
	/// give tiles 0-1 free-week, 2-6 owned, 7-9 hidden. Reused tiles are ungrayed and unmarked, so
	/// callers reapply grays.
	/// </summary>
	private void ChangeIndexHeroItem(int position) {
		// With no tiles built there is nothing to refill.
		if (m_pHerolist.Count <= 0)
			return;
		var mOwnHeros = GetOwnedHeroesList(position);
		List<int> mTempHeroIdlist = new List<int>();
		HeroCore mHeroCore = null;
		if (position == 0) {
			mTempHeroIdlist = Singleton<SecretCore>.Instance.FreeWeekHeroList;
		}
		else {
			for (int i = 0; i < Singleton<SecretCore>.Instance.FreeWeekHeroList.Count; i++) {
				mHeroCore = Singleton<PlayerCore>.Instance
					.FindHeroCore(Singleton<SecretCore>.Instance.FreeWeekHeroList[i]);
				if (mHeroCore.heroModel.position == position) {
					mTempHeroIdlist.Add(Singleton<SecretCore>.Instance.FreeWeekHeroList[i]);
				}
			}
		}
		for (int i = 0; i < mTempHeroIdlist.Count; i++) {
			for (int j = 0; j < mOwnHeros.Count; j++) {
				if (mTempHeroIdlist[i] == mOwnHeros[j].template_id) {
					mOwnHeros.RemoveAt(j);
				}
			}
		}
		for (int i = 0; i < m_pHerolist.Count; i++) {
			if (i < mTempHeroIdlist.Count) {
				if (!m_pHerolist[i].gameObject.activeSelf) {
					m_pHerolist[i].gameObject.SetActive(true);
				}
				var mHero = Singleton<PlayerCore>.Instance.FindHeroCore(mTempHeroIdlist[i]);
				m_pHerolist[i].heroCore = 
					new HeroCore(mTempHeroIdlist[i], 
					             60, 5, 10, 
					             -1, -1, 
					             false);
				m_pHerolist[i].ChangeData();
				if (!m_pHerolist[i].collider.enabled) {
					SetSelectHeroListGray(m_pHerolist[i].heroCore.mProtoId, false);
				}
				if (m_pHerolist[i].Spr_selected.gameObject.activeSelf) {
					m_pHerolist[i].Spr_selected.gameObject.SetActive(false);
				}
			}
			else if (i < mOwnHeros.Count + mTempHeroIdlist.Count) {
				if (!m_pHerolist[i].gameObject.activeSelf) {
					m_pHerolist[i].gameObject.SetActive(true);
				}
				var mHeroCoreTmper = Singleton<PlayerCore>.Instance
					.FindHeroCore(mOwnHeros[i - mTempHeroIdlist.Count].template_id);
				m_pHerolist[i].heroCore = 
					new HeroCore(mOwnHeros[i - mTempHeroIdlist.Count].template_id, 
					             60, mHeroCoreTmper.mStar, 10, 
					             -1, -1, 
					             false);
				m_pHerolist[i].ChangeData();
				if (!m_pHerolist[i].collider.enabled) {
					SetSelectHeroListGray(m_pHerolist[i].heroCore.mProtoId, false);
				}
				if (m_pHerolist[i].Spr_selected.gameObject.activeSelf) {
					m_pHerolist[i].Spr_selected.gameObject.SetActive(false);
				}
			}
			else {
				if (m_pHerolist[i].gameObject.activeSelf) {
					m_pHerolist[i].gameObject.SetActive(false);
				}
			}
		}
		// Reposition and scroll reset are deferred through TimerAction, the reposition with no
		// delay and the scroll reset 0.06 seconds later so it runs after it.
		SingletonUnity<TimerAction>.Instance.DoAction(0.06f, ResetScrollView);
		SingletonUnity<TimerAction>.Instance.DoAction(0f, m_pCenterGrid.Reposition);
		m_pCenterGrid.transform.localPosition = new Vector3(-249, 115, 0);
	}

	/// <summary>
	/// Adds one tile per free-week hero id to the end of m_pHerolist; CreateAllHero calls it before
	/// adding owned tiles.
	/// </summary>
	private void CreateFreeWeekHero() {
		var mOwnHeros = Singleton<SecretCore>.Instance.FreeWeekHeroList;
		for (int i = 0; i < mOwnHeros.Count; i++) {
			var mInfo = mOwnHeros[i];
			var mHeroInfo = (Instantiate(m_pHeroinfo) as SelectHeroInfo);
			mHeroInfo.transform.parent = m_pCenterGrid.transform;
			mHeroInfo.transform.localScale = Vector3.one;
			mHeroInfo.gameObject.SetActive(true);
			m_pHerolist.Add(mHeroInfo);
			mHeroInfo.Spr_selected.gameObject.SetActive(false);
			mHeroInfo.heroCore = new HeroCore(mInfo, 
			                                  60, 
			                                  5, 
			                                  10, 
			                                  -1, -1, 
			                                  false);
			mHeroInfo.ChangeData();
			UIEventListener.Get(mHeroInfo.gameObject).onClick = HeroInfo_OnClickHandler;
		}
	}

	/// <summary>
	/// Scrolls back to the start by zeroing the scroll position, transform and the panel's clip
	/// offset.
	/// </summary>
	private void ResetScrollView() {
		scrollview.ResetPosition();
		scrollview.transform.localPosition = Vector3.zero;
		scrollview.GetComponent<UIPanel>().clipOffset = Vector2.zero;
	}

	/// <summary>
	/// Destroys every tile object and empties the list.
	/// </summary>
	private void ClearAllHero() {
		for (int i = 0; i < m_pHerolist.Count; i++) {
			NGUITools.Destroy(m_pHerolist[i].gameObject);
		}
		m_pHerolist.Clear();
	}

	/// <summary>
	/// Builds five slots for one side with pos 0 to 4; only the local player's row gets the click
	/// handler, so m_isLeft must already be set.
	/// </summary>
	private void CreateItemList(bool isleft) {
		for (int i = 0; i < 5; i++) {
			var mItem = (Instantiate(choseheroitem) as GodsWarChoseHeroItem);
			mItem.transform.parent = isleft ? m_pLeftGrid.transform : m_pRightGrid.transform;
			mItem.transform.localScale = Vector3.one;
			mItem.gameObject.SetActive(true);
			mItem.pos = i;
			if (isleft) {
				m_pLeftItemList.Add(mItem);
				if (m_isLeft)
					UIEventListener.Get(mItem.gameObject).onClick = Item_OnClickHandler;
			}
			else {
				m_pRightItemList.Add(mItem);
				if (!m_isLeft)
					UIEventListener.Get(mItem.gameObject).onClick = Item_OnClickHandler;
			}
		}
	}

	/// <summary>
	/// Indexes the right list by the left count, so both rows must have the same length, as
	/// CreateItemList gives them.
	/// </summary>
	private void ClearItemList() {
		for (int i = 0; i < m_pLeftItemList.Count; i++) {
			Destroy(m_pLeftItemList[i].gameObject);
			Destroy(m_pRightItemList[i].gameObject);
		}
		m_pLeftItemList.Clear();
		m_pRightItemList.Clear();
		m_pCurSelectList.Clear();
	}
}
