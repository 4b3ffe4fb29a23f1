/*
 * Drives the arena main view from the server data cached in ArenaCore. Init fills the labels,
 * builds one hero box per defence hero and one cloned challenger row per opponent, and starts a
 * per-second cooldown tick through TimerInterval. A single reset button changes meaning with
 * state: it opens the buy-attempts panel when no attempts remain, opens the cooldown-reset panel
 * while a cooldown runs, and otherwise asks the server for new opponents. Server replies arrive as
 * Messenger messages registered in OnEnable and removed in OnDisable, which also stops the tick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using game.module.battle;
using game.module.question;

public class ArenaMainPanel : MonoBehaviour
{
	public GameObject Spr_XuXianUp;
	public GameObject Spr_XuXianDown;
	public CommonTip commonTip;
	public UIGrid PlayerHeroItemGrid;
	public UIGrid ChallengerItemGrid;
	public GameObject PlayerHeroInfo;
	public GameObject ChallengerInfo;
	public GameObject Btn_Adjust;
	public GameObject Btn_Ranking;
	public GameObject Btn_Record;
	public GameObject Btn_ArenaShop;
	public GameObject Btn_Reset;
	public UILabel Lbl_Ranking;
	public UILabel Lbl_FightingCapacity;
	public UILabel Lbl_RemainingTimes;
	public UILabel Lbl_ColddownTime;
	public UILabel Lbl_ResetTime;
	public UILabel Lbl_ChangeEnemy;
	public UILabel Lbl_BuyTimes;
	public UILabel Lbl_Count;
	public UISprite Spr_Diamond;

	/// <summary>
	/// Holds the instantiated challenger rows so ClearChallengerGridList can destroy them before a
	/// rebuild; PlayerHeroItemGridList does the same for hero boxes.
	/// </summary>
	private List<GameObject> ChallengerItemGridList = new List<GameObject>();
	private List<HeroBox> PlayerHeroItemGridList = new List<HeroBox>();
	/// <summary>
	/// Init indexes this list from 0 to 4, so it must hold at least five slot backgrounds, one per
	/// defence position.
	/// </summary>
	public List<GameObject> HeroBgList = new List<GameObject>();

	public S2CViewArenaPanel _s2cViewArenaPanel;
	private HeroBox _herobox;

	public GameObject ResetTimePanel;
	public GameObject BuyTimesPanel;
	/// <summary>
	/// Diamond costs kept as text from the others table; Reset_OnClickHandler parses them with
	/// int.Parse, so a non-numeric table value throws there.
	/// </summary>
	public string timeDiamond;
	public string timesDiamond;
	/// <summary>
	/// Debounces the change-enemy request: it is false for 0.5 seconds after each send and set back
	/// by ResetButtonClick.
	/// </summary>
	public bool canResetClick = true;

	void OnEnable()
	{
		// Every listener added here is removed with the same channel key in OnDisable, so a
		// disabled panel stops receiving arena replies.
		Messenger<ArenaChangeEnemyMsg>.AddListener (ArenaChannel.Get (ArenaMsg.ChangeEnemy), ChangeEnemy_OnHandler);
		Messenger<ArenaChangeTeamMsg>.AddListener (ArenaChannel.Get (ArenaMsg.ChangeTeam), ChangeTeam_OnHandler);

		Messenger<OpenResetTimePanelMsg>.AddListener (ArenaChannel.Get (ArenaMsg.ResetTime), Reset_OnHandler);
		Messenger<OpenBuyTimesPanelMsg>.AddListener (ArenaChannel.Get (ArenaMsg.BuyTimes), BuyTimes_OnHandler);

		UIEventListener.Get (Btn_Adjust).onClick = AdjustLineup_OnClickHandler;
		UIEventListener.Get(Btn_Ranking).onClick = Ranking_OnClickHandler;
		UIEventListener.Get(Btn_Record).onClick = Record_OnClickHandler;
		UIEventListener.Get(Btn_ArenaShop).onClick = ArenaShop_OnClickHandler;
		UIEventListener.Get(Btn_Reset).onClick = Reset_OnClickHandler;
		// Init runs on every enable, so the view always reflects what ArenaCore holds at that
		// moment.
		Init ();
	}

	void Update()
	{
	}

	void OnDisable()
	{
		// Stops the cooldown tick while the panel is hidden; Init registers it again on the next
		// enable.
		Singleton<TimerInterval>.Instance.Clear (SetTime);

		Messenger<ArenaChangeEnemyMsg>.RemoveListener (ArenaChannel.Get (ArenaMsg.ChangeEnemy), ChangeEnemy_OnHandler);
		Messenger<ArenaChangeTeamMsg>.RemoveListener (ArenaChannel.Get (ArenaMsg.ChangeTeam), ChangeTeam_OnHandler);
      
		Messenger<OpenResetTimePanelMsg>.RemoveListener (ArenaChannel.Get (ArenaMsg.ResetTime), Reset_OnHandler);
        Messenger<OpenBuyTimesPanelMsg>.RemoveListener (ArenaChannel.Get (ArenaMsg.BuyTimes), BuyTimes_OnHandler);
	}

	public void Init()
	{
		int playerForce = 0;

		_s2cViewArenaPanel = Singleton<ArenaCore>.Instance.s2cViewArenaPanel;
		Lbl_Ranking.text = _s2cViewArenaPanel.current_rank.ToString ();
		Lbl_RemainingTimes.text = _s2cViewArenaPanel.left_attack_count.ToString ();
		// Zero attempts shows the count in red, any other count in white.
		if (_s2cViewArenaPanel.left_attack_count == 0) {
			Lbl_RemainingTimes.color = new Color (1f, 0f, 0f);
		} else {
			Lbl_RemainingTimes.color = new Color (1f, 1f, 1f);
		}
      
		// Clearing first means a repeated Init leaves one SetTime registration rather than adding
		// another.
		Singleton<TimerInterval>.Instance.Clear (SetTime);
		Singleton<TimerInterval>.Instance.Add("ArenaMainPanel_Init", SetTime, 1, 0, 0);

		// Row 1281 gives the buy-attempts cost (timesDiamond) and row 1280 the cooldown-reset cost
		// (timeDiamond).
		OthersModel othersModelTimesDamond = CTable<int, OthersModel, OthersList>.Find (1281);
		OthersModel othersModelTimeDamond = CTable<int, OthersModel, OthersList>.Find (1280);
		timeDiamond = othersModelTimeDamond.value;
		timesDiamond = othersModelTimesDamond.value;
      
		// The branches decide what the reset button offers, in the same order Reset_OnClickHandler
		// checks them. With zero attempts the buy label and timesDiamond show even if a cooldown
		// runs; with 3 attempts and s2cTime 120 the reset label and timeDiamond show; with 3
		// attempts and s2cTime 0 the cost is hidden and change-enemy shows.
		if (Singleton<ArenaCore>.Instance.left_attack_times == 0) {
			Lbl_BuyTimes.gameObject.SetActive (true);
			Lbl_ResetTime.gameObject.SetActive (false);
			Lbl_ChangeEnemy.gameObject.SetActive (false);

			Lbl_Count.text = timesDiamond;
			Spr_Diamond.gameObject.SetActive (true);
			Lbl_Count.gameObject.SetActive (true);
		} else if (Singleton<ArenaCore>.Instance.s2cTime != 0) {
			Lbl_BuyTimes.gameObject.SetActive (false);
			Lbl_ResetTime.gameObject.SetActive (true);
			Lbl_ChangeEnemy.gameObject.SetActive (false);

			Lbl_Count.text = timeDiamond;
			Spr_Diamond.gameObject.SetActive (true);
			Lbl_Count.gameObject.SetActive (true);
		} else {
			Lbl_BuyTimes.gameObject.SetActive (false);
			Lbl_ResetTime.gameObject.SetActive (false);
			Lbl_ChangeEnemy.gameObject.SetActive (true);
            
			Spr_Diamond.gameObject.SetActive (false);
			Lbl_Count.gameObject.SetActive (false);
		}

		// DefenceHeroListInfo is rebuilt from scratch: each id in defence_team is looked up in
		// PlayerCore and its mFighting is added to playerForce. For example, heroes of 1200, 800
		// and 500 show 2500.
		Singleton<ArenaCore>.Instance.DefenceHeroListInfo.Clear ();
		ClearPlayerHeroGridList ();
		for (int i = 0; i < _s2cViewArenaPanel.defence_team.Count; i++) {
			int hero_id = _s2cViewArenaPanel.defence_team [i];
			HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHeroCore (hero_id);
			playerForce = playerForce + heroCore.mFighting;
			Singleton<ArenaCore>.Instance.DefenceHeroListInfo.Add (heroCore);
		}
		// The formation sort runs after summing, so it changes only the order of the boxes, not
		// the total.
		Singleton<ArenaCore>.Instance.DefenceHeroListInfo = GameAssistManager.HeroListSortToFormation (Singleton<ArenaCore>.Instance.DefenceHeroListInfo);
		for (int j = 0; j < Singleton<ArenaCore>.Instance.DefenceHeroListInfo.Count; j++) {
			_herobox = Singleton<HudManager>.Instance.CreateHeroBox (PlayerHeroItemGrid.transform, Vector3.zero, false);
			_herobox.ChangeData (Singleton<ArenaCore>.Instance.DefenceHeroListInfo [j].mTemplate_id,
				Singleton<ArenaCore>.Instance.DefenceHeroListInfo [j].heroModel.icon,
				Singleton<ArenaCore>.Instance.DefenceHeroListInfo [j].mLevel,
				Singleton<ArenaCore>.Instance.DefenceHeroListInfo [j].mStar,
				Singleton<ArenaCore>.Instance.DefenceHeroListInfo [j].mQuality);
			_herobox.SetBoxCollider (false);
			PlayerHeroItemGridList.Add (_herobox);
		}
		// Five fixed slots: a slot covered by a hero hides its empty background. For example,
		// three heroes hide backgrounds 0 to 2 and show 3 and 4.
		for (int k = 0; k < 5; k++) {
			if (k < _s2cViewArenaPanel.defence_team.Count)
				HeroBgList [k].SetActive (false);
			else
				HeroBgList [k].SetActive (true);
		}
		Lbl_FightingCapacity.text = playerForce.ToString ();
		// Lays out the newly parented hero boxes in the grid.
		PlayerHeroItemGrid.Reposition ();

		ClearChallengerGridList ();
		// Each opponent gets a clone of the ChallengerInfo template, parented under the grid,
		// activated, and initialised with its data and its index i.
		for (int i = 0; i < _s2cViewArenaPanel.to_attack_player.Count; i++) {
			GameObject challengerPlayerObj = UnityEngine.Object.Instantiate (ChallengerInfo) as GameObject;
			challengerPlayerObj.transform.parent = ChallengerItemGrid.transform;
			// Assigning transform.parent keeps the world scale, so local scale is reset to one to
			// match the grid.
			challengerPlayerObj.transform.localScale = Vector3.one;
			challengerPlayerObj.gameObject.SetActive (true);

			IOArenaToAttackPlayer _ioArenaToAttackPlayer = _s2cViewArenaPanel.to_attack_player [i];
			ChallengerGridInfo challengerGridInfo = challengerPlayerObj.GetComponent<ChallengerGridInfo> ();
			challengerGridInfo.Init (_ioArenaToAttackPlayer, i);

			ChallengerItemGridList.Add (challengerPlayerObj);
		}
		ChallengerItemGrid.Reposition ();
	}

	public void ClearChallengerGridList()
	{
		// Besides destroying the rows, this resets ChallengerPlayerNum in ArenaCore to zero and
		// hides both Spr_XuXian sprites.
		Singleton<ArenaCore>.Instance.ChallengerPlayerNum = 0;
		Spr_XuXianDown.SetActive (false);
		Spr_XuXianUp.SetActive (false);
		for (int i = 0; i < ChallengerItemGridList.Count; i++) {
			// Destroys every tracked row, then empties the list so the next build starts from
			// nothing.
			NGUITools.Destroy (ChallengerItemGridList [i]);
		}
		ChallengerItemGridList.Clear ();
	}

	public void ClearPlayerHeroGridList()
	{
		for (int i = 0; i < PlayerHeroItemGridList.Count; i++) {
			NGUITools.Destroy (PlayerHeroItemGridList [i].gameObject);
		}
		PlayerHeroItemGridList.Clear ();
	}

	/// <summary>
	/// Called on each timer tick: it counts s2cTime down by one until it reaches zero, then keeps
	/// showing zero. For example, 65 becomes 64 and is shown through CFTools.GetFormatTime with ":"
	/// as the separator.
	/// </summary>
	private void SetTime()
	{
		if (Singleton<ArenaCore>.Instance.s2cTime == 0) {
			Lbl_ColddownTime.text = CFTools.GetFormatTime ((int)Singleton<ArenaCore>.Instance.s2cTime, ":");
		} else {
			Singleton<ArenaCore>.Instance.s2cTime--;
			Lbl_ColddownTime.text = CFTools.GetFormatTime ((int)Singleton<ArenaCore>.Instance.s2cTime, ":");
		}
	}

	/// <summary>
	/// Opens hero selection preloaded with the current defence ids and hands AdjustSave over as
	/// Battle_Handle for SelectHeroCore to call.
	/// </summary>
	public void AdjustLineup_OnClickHandler(GameObject go)
	{
		Singleton<WorldCore>.Instance._battle_summary_type = BATTLE_SUMMARY_TYPE.NORMAL;
		Singleton<SelectHeroCore>.Instance.Battle_Handle = AdjustSave;
		Singleton<SelectHeroCore>.Instance.Init (Singleton<ArenaCore>.Instance.DefenceHeroListId, false, false);
		UIManager.mInstance.AddOpen (HudType.SelectHeroPanel);
	}

	/// <summary>
	/// Sends the chosen template ids and battleForce as C2SArenaChangeTeam. An empty selection
	/// shows the hero tip instead, so an empty team is never sent.
	/// </summary>
	void AdjustSave()
	{
		if (Singleton<SelectHeroCore>.Instance.DefenceHeroListId.Count != 0) {
			C2SArenaChangeTeam c2sArenaChangeTeam = new C2SArenaChangeTeam ();
			for (int i = 0; i < Singleton<SelectHeroCore>.Instance.DefenceHeroListId.Count; i++) {
				c2sArenaChangeTeam.hero_template_id.Add (Singleton<SelectHeroCore>.Instance.DefenceHeroListId [i]);
			}
			c2sArenaChangeTeam.battle_force = Singleton<SelectHeroCore>.Instance.battleForce;
			Messenger<C2SArenaChangeTeam>.Invoke (ClientNetEvent.C2SArenaChangeTeam.ToString (), c2sArenaChangeTeam);
		} else {
			commonTip.gameObject.SetActive (true);
			commonTip.ChangeData (TipType.Model_Hero);
		}
	}

	/// <summary>
	/// After a team change the whole panel is requested again rather than patched locally.
	/// </summary>
	public void ChangeTeam_OnHandler(ArenaChangeTeamMsg arenaChangeTeamMsg)
	{
				Messenger<C2SViewArenaPanel>.Invoke (ClientNetEvent.C2SViewArenaPanel.ToString (), new C2SViewArenaPanel ());
	}

	public void Ranking_OnClickHandler(GameObject go)
	{
		// Marks the rank request as coming from the arena before it is sent.
		Singleton<RankCore>.Instance.arenaToRank = true;

		C2SRank c2sRank = new C2SRank ();
		c2sRank.rank_type = IORankType.RANK_ARENA_POSITION;
		Messenger<C2SRank>.Invoke (ClientNetEvent.C2SRank.ToString (), c2sRank);
	}

	public void Record_OnClickHandler(GameObject go)
	{
      
		C2SArenaRecord c2sArenaRecord = new C2SArenaRecord ();
		Messenger<C2SArenaRecord>.Invoke (ClientNetEvent.C2SArenaRecord.ToString (), c2sArenaRecord);
	}

	public void ArenaShop_OnClickHandler(GameObject go)
	{
		Singleton<GameStatus>.Instance.Go (PartType.Quartermaster, ShopTabType.Arena);
	}
 

	/// <summary>
	/// In the first two branches, a diamond shortfall raises an alert stating the missing amount
	/// (cost 50 with 20 held shows 30); otherwise the matching confirmation panel opens. The last
	/// branch sends C2SArenaChangeEnemy and blocks repeat sends for 0.5 seconds.
	/// </summary>
	public void Reset_OnClickHandler(GameObject go)
	{
		if (Singleton<ArenaCore>.Instance.left_attack_times == 0) {
			if (NetData.mPlayerData.mDiamond < int.Parse (timesDiamond)) {
				Singleton<SystemTipsManager>.Instance.Alert (Locallanguage.GetFormat ("sy_base24", new object[]{
					int.Parse (timesDiamond) - NetData.mPlayerData.mDiamond
				}), GameAssistManager.DoAlertRechargeHandler, Locallanguage.GetFormat ("bu_008", new object[] {  }), string.Empty);
			} else {
				BuyTimesPanel.gameObject.SetActive (true);
			}
		} else if (Singleton<ArenaCore>.Instance.s2cTime != 0) {
			if (NetData.mPlayerData.mDiamond < int.Parse (timeDiamond)) {
				Singleton<SystemTipsManager>.Instance.Alert (Locallanguage.GetFormat ("sy_base24", new object[]{
					int.Parse (timeDiamond) - NetData.mPlayerData.mDiamond
				}), GameAssistManager.DoAlertRechargeHandler, Locallanguage.GetFormat ("bu_008", new object[] {  }), string.Empty);
			} else {
				ResetTimePanel.gameObject.SetActive (true);
			}
		} else if (canResetClick) {
			C2SArenaChangeEnemy c2sArenaChangeEnemy = new C2SArenaChangeEnemy ();
			Messenger<C2SArenaChangeEnemy>.Invoke (ClientNetEvent.C2SArenaChangeEnemy.ToString (), c2sArenaChangeEnemy);
			canResetClick = false;
			SingletonUnity<TimerAction>.Instance.DoAction (0.5f, ResetButtonClick);
		}
	}

	private void ResetButtonClick()
	{
		canResetClick = true;
	}

	/// <summary>
	/// After a cooldown reset, s2cTime is zeroed, the label shows zero, and the button switches to
	/// change-enemy with no cost shown.
	/// </summary>
	public void Reset_OnHandler(OpenResetTimePanelMsg openResetTimePanelMsg)
	{
		ResetTimePanel.gameObject.SetActive (false);
		Singleton<ArenaCore>.Instance.s2cTime = 0;
		Lbl_ColddownTime.text = CFTools.GetFormatTime ((int)Singleton<ArenaCore>.Instance.s2cTime, ":");
      
		Lbl_BuyTimes.gameObject.SetActive(false);
		Lbl_ResetTime.gameObject.SetActive(false);
		Lbl_ChangeEnemy.gameObject.SetActive(true);
      
		Spr_Diamond.gameObject.SetActive (false);
		Lbl_Count.gameObject.SetActive (false);
	}
    
	public void BuyTimes_OnHandler(OpenBuyTimesPanelMsg openBuyTimesPanelMsg)
	{
		BuyTimesPanel.gameObject.SetActive (false);
		// Attempts are set to five locally; the button then moves to the cooldown-reset or
		// change-enemy state depending on s2cTime.
		Singleton<ArenaCore>.Instance.left_attack_times = 5;
		Lbl_RemainingTimes.text = Singleton<ArenaCore>.Instance.left_attack_times.ToString ();
		if (Singleton<ArenaCore>.Instance.left_attack_times == 0) {
			Lbl_RemainingTimes.color = new Color (1f, 0f, 0f);
		} else {
			Lbl_RemainingTimes.color = new Color (1f, 1f, 1f);
		}
		if (Singleton<ArenaCore>.Instance.s2cTime != 0) {
			Lbl_BuyTimes.gameObject.SetActive(false);
			Lbl_ResetTime.gameObject.SetActive(true);
			Lbl_ChangeEnemy.gameObject.SetActive(false);
            
			Lbl_Count.text = timeDiamond;
			Spr_Diamond.gameObject.SetActive (true);
			Lbl_Count.gameObject.SetActive (true);
            
		} else {
			Lbl_BuyTimes.gameObject.SetActive(false);
			Lbl_ResetTime.gameObject.SetActive(false);
			Lbl_ChangeEnemy.gameObject.SetActive(true);
            
			Spr_Diamond.gameObject.SetActive (false);
			Lbl_Count.gameObject.SetActive (false);
		}
	}
 
	/// <summary>
	/// Rebuilds the challenger rows from s2cArenaChangeEnemy and reads exactly three entries, so
	/// the reply must hold at least three opponents.
	/// </summary>
	public void ChangeEnemy_OnHandler(ArenaChangeEnemyMsg arenaChangeEnemyMsg)
	{
		ClearChallengerGridList ();
		for (int i = 0; i < 3; i++) {
			GameObject challengerPlayerObj = UnityEngine.Object.Instantiate (ChallengerInfo) as GameObject;
			challengerPlayerObj.transform.parent = ChallengerItemGrid.transform;
			challengerPlayerObj.transform.localScale = Vector3.one;
			challengerPlayerObj.gameObject.SetActive (true);
         
			IOArenaToAttackPlayer _ioArenaToAttackPlayer = Singleton<ArenaCore>.Instance.s2cArenaChangeEnemy.to_attack_player[i];
			ChallengerGridInfo challengerGridInfo = challengerPlayerObj.GetComponent<ChallengerGridInfo>();
			challengerGridInfo.Init(_ioArenaToAttackPlayer,i);
         
			ChallengerItemGridList.Add(challengerPlayerObj);
		}
		ChallengerItemGrid.Reposition ();
	}
}
