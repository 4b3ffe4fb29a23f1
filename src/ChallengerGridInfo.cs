/*
 * Fills one arena opponent card from an IOArenaToAttackPlayer message. Init saves rank, robot id
 * and slot, clears old hero boxes and bumps the shared ArenaCore.ChallengerPlayerNum counter. It
 * then builds the header and hero row either from the message (real player) or from the robot
 * tables. ShowMasterChallenger then overrides frame, name, colours and background for master cards
 * (rank -1), and ShowXuXian adds the dashed lines. Because the static masterNum and the ArenaCore
 * counter carry over between cards, cards must be set up in slot order 0, 1, 2. The challenge
 * button copies this opponent into SelectHeroCore and ArenaBattleCore and opens hero selection.
 */
using UnityEngine;
using game.module.question;
using System.Collections.Generic;
using game.module.battle;


public class ChallengerGridInfo : MonoBehaviour {

	public GameObject Spr_BgHong;
	public GameObject Spr_BgHuang;

	public GameObject Spr_XuXianUp;
	public GameObject Spr_XuXianDown;
	public UISprite Spr_PlayerIconBg;
	public UISprite Spr_PlayerIcon;
	public UILabel Lbl_PlayerLevel;
	public UILabel Lbl_PlayerName;
	public UILabel Lbl_UnionName;
	public UISprite Spr_NoUnion;
	public UILabel Lbl_PlayerRankingForce;
	public UILabel Lbl_PlayerRanking;
	public UILabel Lbl_PlayerFightingForce;

	public GameObject Btn_Challenge;

	public UIGrid ChallengerHeroGrid;
	public GameObject ChallengerHeroInfo;
	public GameObject Hero1Bg;
	public GameObject Hero2Bg;
	public GameObject Hero3Bg;
	public GameObject Hero4Bg;
	public GameObject Hero5Bg;
	/// <summary>
	/// Boxes made for this card, kept so ClearGridList can destroy them on the next Init.
	/// </summary>
	List<HeroBox> ChallengerHeroList = new List<HeroBox>();
	public IOArenaToAttackPlayer ioArenaToAttackPlayer;
	HeroBox _herobox;
	/// <summary>
	/// Filled only by the robot path. The click handler uses its non-emptiness to send robot data
	/// instead of hero_info.
	/// </summary>
	List<HeroCore> monsterList = new List<HeroCore>();
	
	
	/// <summary>
	/// Empty-slot backgrounds in slot order: index i is hero position i.
	/// </summary>
	List<GameObject> HeroBgList = new List<GameObject>();
	int rank;
	int robot_id;
	int place;
	int power;
	private S2CChatPush s2CChatPush;

	static int masterNum;
	
	void OnEnable()
	{
		UIEventListener.Get(Btn_Challenge).onClick = BtnChallenge_OnClickHandler;
	}
	
	void OnDisable()
	{
		
	}
	
	public void Init(IOArenaToAttackPlayer msg,int _place)
	{
		// The list is rebuilt on every Init so that calling Init again does not pile up duplicate
		// entries.
		HeroBgList.Clear ();
		place = _place;
		HeroBgList.Add (Hero1Bg);
		HeroBgList.Add (Hero2Bg);
		HeroBgList.Add (Hero3Bg);
		HeroBgList.Add (Hero4Bg);
		HeroBgList.Add (Hero5Bg);
		
		ioArenaToAttackPlayer = msg;
		ClearGridList ();
		Lbl_PlayerRankingForce.text = ioArenaToAttackPlayer.rank.ToString();
		rank = ioArenaToAttackPlayer.rank;
		robot_id = ioArenaToAttackPlayer.robot_id;
		// Reddish default colours. ShowMasterChallenger repaints them brown for master cards.
		Lbl_PlayerRankingForce.color = new Color(210.0f/255.0f, 84.0f/255.0f, 96.0f/255.0f, 255.0f/255.0f);
		Lbl_PlayerFightingForce.color = new Color(210.0f/255.0f, 84.0f/255.0f, 96.0f/255.0f, 255.0f/255.0f);
		// Counts cards as they are set up. This class never resets it; ShowMasterChallenger
		// decrements it again for some cards.
		Singleton<ArenaCore>.Instance.ChallengerPlayerNum++;
		// A robot_id of zero or below means a real player.
		if(ioArenaToAttackPlayer.robot_id <= 0)
		{
			ShowPlayerChanllenger();
		}else{
			ShowRobotChallenger();
		}
		ShowMasterChallenger ();
		ShowXuXian ();
		ChallengerHeroGrid.Reposition();
	}
	void ShowXuXian(){
		// Only the card that brings the counter to exactly 3 draws both lines. Example: the
		// player's rank is above 3 and there are three non-master cards, giving counts 1, 2, 3, so
		// only the third card shows them.
		if(Singleton<ArenaCore>.Instance.ChallengerPlayerNum == 3){
			Spr_XuXianDown.SetActive(true);
			Spr_XuXianUp.SetActive(true);
		}
	}
	
	void ShowPlayerChanllenger()
	{
		Spr_PlayerIconBg.spriteName = CTable<int, HeadFrameModel, HeadFrameList>.Find(ioArenaToAttackPlayer.head_frame_id).icon_name;
		// Icon ids 101 to 199 refer to the head-circle table, and any other id refers to a hero
		// template. Either sprite name gets a "C" prefix.
		if(ioArenaToAttackPlayer.icon > 100 && ioArenaToAttackPlayer.icon < 200)
		{
			BaseHeadCircleModel model = CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(ioArenaToAttackPlayer.icon);
			Spr_PlayerIcon.spriteName = "C" + model.iconName;
		}else{
			HeroModel heroModel = CTable<int, HeroModel, HeroList>.Find(ioArenaToAttackPlayer.icon);
			Spr_PlayerIcon.spriteName = "C" + heroModel.icon;
		}
		Lbl_PlayerLevel.text = ioArenaToAttackPlayer.level.ToString();
		Lbl_PlayerName.text = ioArenaToAttackPlayer.name;
		// Only a null guild name counts as no union. An empty string still shows the label.
		if(ioArenaToAttackPlayer.guild_name != null)
		{
			Spr_NoUnion.gameObject.SetActive(false);
			Lbl_UnionName.gameObject.SetActive(true);
			Lbl_UnionName.text = ioArenaToAttackPlayer.guild_name;
		}else{
			Spr_NoUnion.gameObject.SetActive(true);
			Lbl_UnionName.gameObject.SetActive(false);
		}
		Lbl_PlayerRanking.gameObject.SetActive(true);
		Lbl_PlayerRankingForce.gameObject.SetActive(true);
		power = ioArenaToAttackPlayer.battle_force;
		Lbl_PlayerFightingForce.text = ioArenaToAttackPlayer.battle_force.ToString();
		// Bubble sort by HeroModel.minrange, largest first. There is one pass per hero, and the
		// inner break stops at the last pair. Example: minranges 1, 3, 2 become 3, 1, 2 and then
		// 3, 2, 1 in the first pass. The message's own list is reordered, so the later click
		// handler passes this order on.
		for(int j = 0; j < ioArenaToAttackPlayer.hero_info.Count; j++)
		{
			for(int i = 0; i < ioArenaToAttackPlayer.hero_info.Count; i++)
			{
				if(i + 1 >= ioArenaToAttackPlayer.hero_info.Count)
				{
					break;
				}
				if(CTable<int, HeroModel, HeroList>.Find(ioArenaToAttackPlayer.hero_info[i].template_id).minrange < CTable<int, HeroModel, HeroList>.Find(ioArenaToAttackPlayer.hero_info[i+1].template_id).minrange)
				{
					IOHeroSimpleInfo a = ioArenaToAttackPlayer.hero_info[i];
					
					ioArenaToAttackPlayer.hero_info[i] = ioArenaToAttackPlayer.hero_info[i+1];
					ioArenaToAttackPlayer.hero_info[i+1] = a;
				}
			}
		}
		
		for (int i = 0; i < ioArenaToAttackPlayer.hero_info.Count;i++)
		{
			IOHeroSimpleInfo iOHeroProperty = ioArenaToAttackPlayer.hero_info[i];
			HeroModel heromodel = CTable<int, HeroModel, HeroList>.Find(iOHeroProperty.template_id);
			_herobox = Singleton<HudManager>.Instance.CreateHeroBox(ChallengerHeroGrid.transform, Vector3.zero, true);
			_herobox.ChangeData(iOHeroProperty.template_id, heromodel.icon, iOHeroProperty.level, iOHeroProperty.star_count, iOHeroProperty.advance_grade);
			_herobox.SetBoxCollider(false);
			ChallengerHeroList.Add(_herobox);
		}
		
		// Exactly five placeholder slots exist. Slots with a hero hide their empty background, and
		// the rest show it. Example: three heroes hide slots 0 to 2 and show 3 and 4.
		for (int i = 0; i < 5;i++)
		{
			if(i < ioArenaToAttackPlayer.hero_info.Count )
			{
				HeroBgList[i].SetActive(false);
			}else{
				HeroBgList[i].SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// The robot's team comes through a chain of lookups: robot table, then formation id, then
	/// battle monster entry, then its monster string, then MonsterCore. The result is reordered to
	/// formation order and stored in monsterList for the challenge.
	/// </summary>
	void ShowRobotChallenger()
	{
		// Robot cards always use the plain frame, with no head-frame lookup.
		Spr_PlayerIconBg.spriteName = "sy_headicon_1";
		if(ioArenaToAttackPlayer.guild_name != null)
		{
			Spr_NoUnion.gameObject.SetActive(false);
			Lbl_UnionName.gameObject.SetActive(true);
			Lbl_UnionName.text = ioArenaToAttackPlayer.guild_name;
		}else{
			Spr_NoUnion.gameObject.SetActive(true);
			Lbl_UnionName.gameObject.SetActive(false);
		}
		RobotModel robotModel = CTable<int, RobotModel, RobotList>.Find(ioArenaToAttackPlayer.robot_id);
		int formation = robotModel.formation;

		BattleMonsterModel battleMonsterModel = CTable<int, BattleMonsterModel, BattleMonsterList>.Find(formation);

		string monster = battleMonsterModel.monster;

		monsterList = Singleton<MonsterCore>.Instance.GetRobotList(monster);
		
		monsterList = GameAssistManager.HeroListSortToFormation(monsterList);
		
		Spr_PlayerIcon.spriteName = "C" + robotModel.headicon;
		Lbl_PlayerLevel.text = robotModel.teamlevel.ToString();
		power = robotModel.fighting;
		Lbl_PlayerFightingForce.text = robotModel.fighting.ToString() ;
		Lbl_PlayerName.text = ioArenaToAttackPlayer.name;

		for (int i = 0; i < monsterList.Count; i++)
		{
			_herobox = Singleton<HudManager>.Instance.CreateHeroBox(ChallengerHeroGrid.transform, Vector3.zero, true);
			_herobox.ChangeData(monsterList[i].mProtoId, monsterList[i].heroModel.icon, monsterList[i].mLevel, monsterList[i].mStar, monsterList[i].mQuality);
			_herobox.SetBoxCollider(false);
			ChallengerHeroList.Add(_herobox);
		}
		
		for (int i = 0; i < 5;i++)
		{
			if(i < monsterList.Count )
			{
				HeroBgList[i].SetActive(false);
			}else{
				HeroBgList[i].SetActive(true);
			}
		}
	}
	
	void ShowMasterChallenger()
	{
		// The value of others entry 1622 is split on '-' into localisation keys. Indices 0 to 2
		// name masters when the player's own rank is 3 or better, and indices 3 to 5 otherwise.
		OthersModel othersModel = CTable<int, OthersModel, OthersList>.Find(1622);
		string masterName = othersModel.value;
		string[] masterArray = masterName.Split('-');
		// In this branch every card decrements the counter, cancelling its increment from Init.
		if(Singleton<ArenaCore>.Instance.current_rank <= 3){
			Singleton<ArenaCore>.Instance.ChallengerPlayerNum--;
			// masterNum is carried across the three cards of a list: slot 0 sets it to 3 (master)
			// or 2 (player), slot 1 lowers it by one for a player, and slot 2 reads it to pick frame
			// and name. Example: master, player, master makes slot 2 use frame 3 and name index 1.
			switch(place)
			{
			case 0:
				// A rank of -1 marks a master card. It hides the rank labels, uses the brown
				// colours and shows the yellow background.
				if(ioArenaToAttackPlayer.rank == -1)
				{
					masterNum = 3;
					Lbl_PlayerRanking.gameObject.SetActive(false);
					Lbl_PlayerRankingForce.gameObject.SetActive(false);
					Spr_PlayerIconBg.spriteName = "sy_headicon_2";
					Lbl_PlayerRankingForce.color = new Color(124.0f/255.0f, 57.0f/255.0f, 8.0f/255.0f, 255.0f/255.0f);
					Lbl_PlayerFightingForce.color = new Color(124.0f/255.0f, 57.0f/255.0f, 8.0f/255.0f, 255.0f/255.0f);
					Spr_BgHuang.SetActive(true);
					if(masterArray != null)
					{
						Lbl_PlayerName.text = Locallanguage.Get(masterArray[0]);
					}
				}else{
					masterNum = 2;
					Spr_PlayerIconBg.spriteName = "sy_headicon_1";
				}
				break;
			case 1:
				if(ioArenaToAttackPlayer.rank == -1)
				{
					Lbl_PlayerRanking.gameObject.SetActive(false);
					Lbl_PlayerRankingForce.gameObject.SetActive(false);
					Lbl_PlayerRankingForce.color = new Color(124.0f/255.0f, 57.0f/255.0f, 8.0f/255.0f, 255.0f/255.0f);
					Lbl_PlayerFightingForce.color = new Color(124.0f/255.0f, 57.0f/255.0f, 8.0f/255.0f, 255.0f/255.0f);
					Spr_BgHuang.SetActive(true);
					if(masterNum == 3){
						Spr_PlayerIconBg.spriteName = "sy_headicon_3";
						if(masterArray != null)
						{
							Lbl_PlayerName.text = Locallanguage.Get(masterArray[1]);
						}
					}else if(masterNum == 2){
						Spr_PlayerIconBg.spriteName = "sy_headicon_2";
						if(masterArray != null)
						{
							Lbl_PlayerName.text = Locallanguage.Get(masterArray[0]);;
						}
					}
				}else{
					masterNum--;
					Spr_PlayerIconBg.spriteName = "sy_headicon_1";
				}
				break;
			case 2:
				if(ioArenaToAttackPlayer.rank == -1)
				{
					Lbl_PlayerRanking.gameObject.SetActive(false);
					Lbl_PlayerRankingForce.gameObject.SetActive(false);
					Lbl_PlayerRankingForce.color = new Color(124.0f/255.0f, 57.0f/255.0f, 8.0f/255.0f, 255.0f/255.0f);
					Lbl_PlayerFightingForce.color = new Color(124.0f/255.0f, 57.0f/255.0f, 8.0f/255.0f, 255.0f/255.0f);
					Spr_BgHuang.SetActive(true);
					Spr_XuXianUp.SetActive(true);
					if(masterNum == 3)
					{
						Spr_PlayerIconBg.spriteName = "sy_headicon_4";
						if(masterArray != null)
						{
							Lbl_PlayerName.text = Locallanguage.Get(masterArray[2]);
						}
					}else if(masterNum == 2)
					{
						Spr_PlayerIconBg.spriteName = "sy_headicon_3";
						if(masterArray != null)
						{
							Lbl_PlayerName.text = Locallanguage.Get(masterArray[1]);;
						}
					}else if(masterNum == 1)
					{
						Spr_PlayerIconBg.spriteName = "sy_headicon_2";
						if(masterArray != null)
						{
							Lbl_PlayerName.text = Locallanguage.Get(masterArray[0]);;
						}
					}
				}else{
					// A player in the last slot resets masterNum to 0. Neither master branch for
					// slot 2 matches that value.
					masterNum = 0;
					Spr_PlayerIconBg.spriteName = "sy_headicon_1";
				}
				break;
			}
		}
		// Here a master card's slot fixes its key and frame directly: slot 0 uses key 3 and frame
		// 2, up to slot 2 with key 5 and frame 4. The card also gets the red background and the
		// dashed line for its edge.
		if(Singleton<ArenaCore>.Instance.current_rank > 3)
		{
			if(ioArenaToAttackPlayer.rank == -1)
			{
				// Only master cards give back their counter increment here, so the counter counts
				// non-master cards.
				Singleton<ArenaCore>.Instance.ChallengerPlayerNum--;
				Lbl_PlayerRankingForce.color = new Color(124.0f/255.0f, 57.0f/255.0f, 8.0f/255.0f, 255.0f/255.0f);
				Lbl_PlayerFightingForce.color = new Color(124.0f/255.0f, 57.0f/255.0f, 8.0f/255.0f, 255.0f/255.0f);
				Spr_BgHong.SetActive(true);
				Lbl_PlayerRanking.gameObject.SetActive(false);
				Lbl_PlayerRankingForce.gameObject.SetActive(false);
				switch(place)
				{
				case 0:
					Spr_XuXianDown.SetActive(true);
					if(masterArray != null)
					{
						Lbl_PlayerName.text = Locallanguage.Get(masterArray[3]);
					}
					Spr_PlayerIconBg.spriteName = "sy_headicon_2";
					break;
				case 1:
					if(masterArray != null)
					{
						Lbl_PlayerName.text = Locallanguage.Get(masterArray[4]);;
					}
					Spr_PlayerIconBg.spriteName = "sy_headicon_3";
					break;
				case 2:
					Spr_XuXianUp.SetActive(true);
					if(masterArray != null)
					{
						Lbl_PlayerName.text = Locallanguage.Get(masterArray[5]);;
					}
					Spr_PlayerIconBg.spriteName = "sy_headicon_4";
					break;
				}
			}else{
				Spr_PlayerIconBg.spriteName = "sy_headicon_1";
				Lbl_PlayerRanking.gameObject.SetActive(true);
				Lbl_PlayerRankingForce.gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Destroys the previous card's boxes and empties the list so they are not destroyed twice.
	/// </summary>
	public void ClearGridList()
	{
		for (int i = 0; i < ChallengerHeroList.Count; i++)
		{
			GameObject.Destroy(ChallengerHeroList[i].gameObject);
		}
		ChallengerHeroList.Clear();
	}

	void BtnChallenge_OnClickHandler(GameObject Go)
	{
		// A non-zero s2cTime blocks the challenge with a tip. So does having no attacks left.
		if (Singleton<ArenaCore>.Instance.s2cTime != 0)
		{
			Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("402"));
			return;
		}
		
		if (Singleton<ArenaCore>.Instance.left_attack_times == 0)
		{
			Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_jjc_57"));
			return;
		}
		Singleton<WorldCore>.Instance._battle_summary_type = BATTLE_SUMMARY_TYPE.NORMAL;
		// SelectHeroCore is set up and given its battle handler before the enemy data is set and
		// the panel opens.
		Singleton<SelectHeroCore>.Instance.Init(Singleton<ArenaCore>.Instance.AttackHeroListId,false,true);
		Singleton<SelectHeroCore>.Instance.Battle_Handle = Singleton<ArenaBattleCore>.Instance.StartBattle;
		// A non-empty monsterList sends the robot team. Otherwise the player's hero_info goes to
		// both SelectHeroCore and ArenaBattleCore, and CRepalyManager is told which kind of
		// opponent it is.
		if(monsterList.Count > 0)
		{
			Singleton<SelectHeroCore>.Instance.SetEnemyInfo(monsterList,power);
			Singleton<ArenaBattleCore>.Instance.monsterList = monsterList;
			Singleton<CRepalyManager>.Instance.isPlayer = false;
		}else{
			Singleton<SelectHeroCore>.Instance.SetEnemyInfo(ioArenaToAttackPlayer.hero_info,power);
			Singleton<ArenaBattleCore>.Instance.InitMonster(ioArenaToAttackPlayer.hero_info);
			Singleton<CRepalyManager>.Instance.isPlayer = true;
		}
		// Slot, rank and robot id are copied so ArenaBattleCore has the opponent when the battle
		// starts. isRevence is cleared because this card starts a normal challenge.
		Singleton<ArenaBattleCore>.Instance.place = place;
		Singleton<ArenaBattleCore>.Instance.rank = rank;
		Singleton<ArenaBattleCore>.Instance.robot_id = robot_id;
		Singleton<ArenaBattleCore>.Instance.isRevence = false;
		UIManager.mInstance.AddOpen(HudType.SelectHeroPanel, PanelCloseType.None);
	}
}
