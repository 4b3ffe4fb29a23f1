/*
 * Confirms a revenge battle against the opponent of one arena record. Init fills in the opponent's
 * portrait, frame, level, name and rank, plus the player's own rank, from view-rank and
 * arena-panel replies cached in ArenaCore. OnEnable colors the diamond cost by whether the player
 * can afford it. The OK button checks the cooldown, remaining attempts and rank order. It then
 * hands the opponent's heroes to SelectHeroCore and ArenaBattleCore, marks the battle as a
 * revenge, hides this panel and opens hero selection.
 */
using UnityEngine;
using game.module.battle;

public class ArenaRevenvePanel : MonoBehaviour
{
		
		public GameObject Btn_Close;
		public GameObject Btn_OK;//挑战前的确认按钮
		public UILabel Lbl_DiamondNeed;//复仇需要的钻石
		public GameObject GoEnemy;//敌人的信息面板
	    public GameObject GoOwn;//己方的信息面板
		public UISprite Spr_PlayerIcon;//敌人的头像
		public UISprite Spr_HeadFrame;//敌人的头像框
		public UILabel Lbl_PlayerLevel;//敌人的等级
		public UILabel Lbl_PlayerName;//敌人的姓名
		public UILabel Lbl_EnemyForce;//敌人的名次
		public UILabel Lbl_OwnForce;//己方的名次

		int rank;
		S2CArenaViewRank _s2cArenaViewRank;
		IOArenaRecordItem _ioArenaRecordItem;
		S2CViewArenaPanel _s2cViewArenaPanel;
		void OnEnable ()
		{
				UIEventListener.Get (Btn_Close).onClick = BtnClose_OnClickHandler;
				UIEventListener.Get (Btn_OK).onClick = BtnOK_OnClickHandler;
				SetShow ();
		}

		public void Init (IOArenaRecordItem msg)
		{
				// Both replies must already be in ArenaCore; Init reads them, and
				// BtnOK_OnClickHandler later compares their ranks.
				_s2cArenaViewRank = Singleton<ArenaCore>.Instance.s2cArenaViewRank;
				rank = _s2cArenaViewRank.rank;
				_s2cViewArenaPanel = Singleton<ArenaCore>.Instance.s2cViewArenaPanel;
				_ioArenaRecordItem = msg;
				// Same icon rule as the record row: ids strictly between 100 and 200 use the
				// head-circle table, all others the hero table.
				if (_ioArenaRecordItem.target_player_icon > 100 && _ioArenaRecordItem.target_player_icon < 200) {
						BaseHeadCircleModel model = CTable<int,BaseHeadCircleModel,BaseHeadCircleList>.Find (_ioArenaRecordItem.target_player_icon);			
						Spr_PlayerIcon.spriteName = "C" + model.iconName;
				} else {
						HeroModel model = CTable<int,HeroModel,HeroList>.Find (_ioArenaRecordItem.target_player_icon);			
						Spr_PlayerIcon.spriteName = "C" + model.icon;
				}
				Spr_HeadFrame.spriteName = CTable<int,HeadFrameModel,HeadFrameList>.Find (_ioArenaRecordItem.target_player_head_frame_id).icon_name;
				Lbl_PlayerLevel.text = _ioArenaRecordItem.target_player_level.ToString ();							
				Lbl_PlayerName.text = _ioArenaRecordItem.target_name;							
				Lbl_EnemyForce.text = _s2cArenaViewRank.rank.ToString ();	
				Lbl_OwnForce.text = _s2cViewArenaPanel.current_rank.ToString ();
				// For defending records, both panels are reset to the origin.
				if (_ioArenaRecordItem.is_attacker) {
						GoOwn.transform.localPosition = new Vector3 (-268, 0, 0);
						GoEnemy.transform.localPosition = new Vector3 (267, 0, 0);
				} else {
						GoOwn.transform.localPosition = new Vector3 (0, 0, 0);
						GoEnemy.transform.localPosition = new Vector3 (0, 0, 0);
				}
		
				OthersModel model1 = CTable<int,OthersModel,OthersList>.Find (1282);
				Lbl_DiamondNeed.text = model1.value;
		}

		void SetShow ()
		{
				OthersModel model1 = CTable<int,OthersModel,OthersList>.Find (1282);
				// The table value is parsed as an int, so a non-numeric entry throws here. Color
				// takes components from 0 to 1, hence the division by 255. The first color is used
				// when the player has fewer diamonds than the cost.
				if (NetData.mPlayerData.mDiamond < int.Parse (model1.value)) {
						Lbl_DiamondNeed.color = new Color (255f / 255, 36f / 255, 0);
				}else{
						Lbl_DiamondNeed.color = new Color (154f / 255, 255f / 255, 46f / 255);
				}
		}
	
		public void BtnClose_OnClickHandler (GameObject GO)
		{
				NGUITools.SetActive (gameObject, false);
		}

		public void BtnOK_OnClickHandler (GameObject GO)
		{
				// The checks run in order, and the first one that fails shows its tip and aborts.
				// They are a nonzero s2cTime, no attacks left, and then the player's current rank
				// number being lower than the opponent's; for example, own rank 5 against opponent
				// rank 12 is refused.
				if(Singleton<ArenaCore>.Instance.s2cTime!=0f)
				{
					Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("402"));
					return;
				}
				if(Singleton<ArenaCore>.Instance.left_attack_times==0)
				{
					Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_jjc_57"));
					return;
				}
				if(_s2cViewArenaPanel.current_rank<_s2cArenaViewRank.rank)
				{
					Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_jjc_61"));
					return;
				}
				Singleton<WorldCore>.Instance._battle_summary_type=BATTLE_SUMMARY_TYPE.NORMAL;
				// The enemy heroes and battle force go to hero selection, and Battle_Handle points
				// at ArenaBattleCore.StartBattle. Whatever invokes it therefore starts this arena
				// battle with monsters loaded from the same hero info.
				Singleton <SelectHeroCore>.Instance.SetEnemyInfo (_ioArenaRecordItem.hero_info,_ioArenaRecordItem.battle_force);
				Singleton <SelectHeroCore>.Instance.Init (Singleton <ArenaCore>.Instance.AttackHeroListId, false,true);
				Singleton <SelectHeroCore>.Instance.Battle_Handle = Singleton <ArenaBattleCore>.Instance.StartBattle;
				Singleton <ArenaBattleCore>.Instance.InitMonster (_ioArenaRecordItem.hero_info);
				Singleton<ArenaBattleCore>.Instance.target_playerId=_ioArenaRecordItem.target_player_id;
				// Together with target_playerId, this tells ArenaBattleCore which player the
				// battle targets and that it is a revenge.
				Singleton<ArenaBattleCore>.Instance.isRevence=true;
				NGUITools.SetActive (gameObject, false);
				UIManager.mInstance.AddOpen (HudType.SelectHeroPanel);
		}
	
		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{
		
		}
}
