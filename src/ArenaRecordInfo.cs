/*
 * Fills one arena battle-record row from an IOArenaRecordItem and handles its buttons. Init sets
 * the result and rank-change icons, the opponent's portrait and level from config tables, the
 * layout by attacker side, a relative time label and the revenge diamond cost. Each enabled row
 * takes a fresh number from a static counter and listens for view-rank messages on a channel keyed
 * by that number. Clicking revenge stores the number in ArenaCore and sends a view-rank request,
 * and a message on the row's channel opens the revenge panel for this record. Clicking the head
 * opens the enemy info panel.
 */
using UnityEngine;
using System;
using game.module.battle;

public class ArenaRecordInfo : MonoBehaviour
{
		
		public UISprite Spr_Win;
		public UISprite Spr_Lose;
		public UISprite Spr_PositionChangeDown;
		public UISprite Spr_PositionChangeUp;
		public UILabel Lbl_PositionChangeDown;
		public UILabel Lbl_PositionChangeUp;
		public UISprite Spr_PositionNoChange;
		public UISprite Spr_Head;
		public UILabel Lbl_Level;
		public UILabel Lbl_Name;
		public GameObject GoPlayerHead;
		public UILabel Lbl_Ownside;
		public DateTime recordTime;
		public int time;
		public UILabel Lbl_Time;
		public UIButton Btn_ShareWorld;
		public UIButton Btn_ShareUnion;
		public UIButton Btn_Replay;
		public UIButton Bnt_Revence;
		public UISprite Btn_Head;
		public UILabel Lbl_DiamondNeed;
		public GameObject EnemyInfoPanel;
		public GameObject revenvePanel;
		public IOArenaRecordItem ArenaRecordMsg;
		private int id = 0;

		/// <summary>
		/// Counter shared by all rows; each OnEnable increments it, so rows enabled at different
		/// times get different channel numbers.
		/// </summary>
		public  static int msgId = 0;

		/// <summary>
		/// This row's channel number, kept so OnDisable removes the same listener that OnEnable
		/// added.
		/// </summary>
		private int _msgId=0;

		void OnEnable ()
		{
				msgId++;
				_msgId=msgId;
				Messenger<OpenArenaViewRankMsg>.AddListener (ArenaChannel.Get(ArenaMsg.ViewRank,_msgId), ViewRank_OnHandler);
				UIEventListener.Get (Bnt_Revence.gameObject).onClick = Revence_OnClickHandler;
				UIEventListener.Get (Btn_Head.gameObject).onClick = Head_OnClickHandler;
		}
	
		void OnDisable ()
		{

			Messenger<OpenArenaViewRankMsg>.RemoveListener (ArenaChannel.Get(ArenaMsg.ViewRank,_msgId), ViewRank_OnHandler);


		}

		public void Init (IOArenaRecordItem msg)
		{
				ArenaRecordMsg = msg;
				// Kept for the revenge request, which sends this player id.
				id = ArenaRecordMsg.target_player_id;
				// A win with a nonzero change shows the up arrow and the raw value. A loss shows
				// the down arrow with Math.Abs, so -5 displays as 5. Zero shows the no-change icon
				// in either case.
				if (ArenaRecordMsg.is_win) {
						Spr_Lose.gameObject.SetActive (false);
						Spr_Win.gameObject.SetActive (true);
						if (ArenaRecordMsg.rank_change == 0) {
								Spr_PositionNoChange.gameObject.SetActive (true);
								Spr_PositionChangeUp.gameObject.SetActive (false);
								Spr_PositionChangeDown.gameObject.SetActive (false);
						} else {
								Spr_PositionNoChange.gameObject.SetActive (false);
								Spr_PositionChangeUp.gameObject.SetActive (true);
								Spr_PositionChangeDown.gameObject.SetActive (false);
								Lbl_PositionChangeUp.text = ArenaRecordMsg.rank_change.ToString ();
						}		
				} else {
						Spr_Lose.gameObject.SetActive (true);
						Spr_Win.gameObject.SetActive (false);
						if (ArenaRecordMsg.rank_change == 0) {
								Spr_PositionNoChange.gameObject.SetActive (true);
								Spr_PositionChangeUp.gameObject.SetActive (false);
								Spr_PositionChangeDown.gameObject.SetActive (false);
						} else {
								Spr_PositionChangeDown.gameObject.SetActive (true);
								Spr_PositionNoChange.gameObject.SetActive (false);
								Spr_PositionChangeUp.gameObject.SetActive (false);
								Lbl_PositionChangeDown.text = Math.Abs (ArenaRecordMsg.rank_change).ToString ();
						}		
				}

				// A robot_id of zero or less means a real player: the portrait and frame come from
				// the player's icon and frame ids, and revenge is enabled. Robots take their
				// portrait and level from RobotList and have revenge disabled.
				if (ArenaRecordMsg.robot_id <= 0) {
						// Icon ids strictly between 100 and 200 are looked up in the head-circle
						// table and all others in the hero table, so 150 uses the former and 200
						// the latter.
						if (ArenaRecordMsg.target_player_icon > 100 && ArenaRecordMsg.target_player_icon < 200) {
								BaseHeadCircleModel model = CTable<int,BaseHeadCircleModel,BaseHeadCircleList>.Find (ArenaRecordMsg.target_player_icon);			
								Spr_Head.spriteName = "C" + model.iconName;
						} else {
								HeroModel model = CTable<int,HeroModel,HeroList>.Find (ArenaRecordMsg.target_player_icon);			
								Spr_Head.spriteName = "C" + model.icon;
						}
						Btn_Head.spriteName = CTable<int,HeadFrameModel,HeadFrameList>.Find (ArenaRecordMsg.target_player_head_frame_id).icon_name;
						Lbl_Level.text = ArenaRecordMsg.target_player_level.ToString ();							
						Lbl_Name.text = ArenaRecordMsg.target_name;

						CFTools.SetButtonEnabled (Bnt_Revence, true, ClickStatus.Auto);
				} else {
						RobotModel model = CTable<int,RobotModel,RobotList>.Find (ArenaRecordMsg.robot_id);							
						Spr_Head.spriteName = "C" + model.headicon;
						Btn_Head.spriteName = "sy_headicon_1";
						Lbl_Level.text = model.teamlevel.ToString ();
						Lbl_Name.text = ArenaRecordMsg.target_name;
						CFTools.SetButtonEnabled (Bnt_Revence, false, ClickStatus.Auto);
				}
		
		
		
				// This runs after the robot branch, so the attacker side decides the final revenge
				// state: disabled when this player attacked, enabled when defending.
				if (ArenaRecordMsg.is_attacker) {
						Lbl_Ownside.transform.localPosition = new Vector3 (-198, 182, 0);
						GoPlayerHead.transform.localPosition = new Vector3 (150, 174.49f, 0);
						CFTools.SetButtonEnabled (Bnt_Revence, false, ClickStatus.Auto);
				} else {
						Lbl_Ownside.transform.localPosition = new Vector3 (195, 182, 0);
						GoPlayerHead.transform.localPosition = new Vector3 (-240, 174.49f, 0);
						CFTools.SetButtonEnabled (Bnt_Revence, true, ClickStatus.Auto);
				}
				// attack_time is read as seconds since the Unix epoch. Appending seven zeros
				// multiplies it by 10^7, the number of TimeSpan ticks per second, so 60 becomes
				// 600000000 ticks, which is one minute. The epoch is converted to local time
				// first.
				DateTime startTimeStamp = TimeZone.CurrentTimeZone.ToLocalTime (new System.DateTime (1970, 1, 1));
				Int64 value = Int64.Parse (ArenaRecordMsg.attack_time.ToString () + "0000000");
				TimeSpan timeSpan = new TimeSpan (value);
				recordTime = startTimeStamp.Add (timeSpan);

				DateTime now = DateTime.Now;
				// This is the hours between the calendar days plus the hour-of-day difference,
				// ignoring minutes; all is that figure in minutes plus the minute difference plus
				// 2. At 14:40, a record from 14:10 gives hourTemp 0 and all 32, shown via
				// sy_jjc_33. A record from 12:10 gives all 152, shown as 2 via sy_jjc_45.
				int hourTemp = Mathf.Abs ((now.Date - recordTime.Date).Days * 24 + now.Hour - recordTime.Hour);
				int all = hourTemp * 60 + now.Minute - recordTime.Minute + 2;
		
				// At 72 hours or more the argument is always 3; from 24 to 71 hours it is whole
				// days, so 1 or 2.
				if (hourTemp >= 72) {
						Lbl_Time.text = Locallanguage.GetFormat ("sy_jjc_46",3);
				} else if (hourTemp >= 24) {
						Lbl_Time.text = Locallanguage.GetFormat ("sy_jjc_46",hourTemp / 24);
				} else if (all >= 60) {
						Lbl_Time.text = Locallanguage.GetFormat ("sy_jjc_45", all / 60);
				} else {
						Lbl_Time.text = Locallanguage.GetFormat ("sy_jjc_33", all);
				}
				// The revenge cost text is taken as is from the Others entry keyed 1282, the same
				// entry ArenaRevenvePanel shows and checks.
				OthersModel model1 = CTable<int,OthersModel,OthersList>.Find (1282);
				Lbl_DiamondNeed.text = model1.value;
		}
	
	
		public void ShareWorld_OnClickHandler (GameObject Go)
		{
		
		}
	
		public void ShareUnion_OnClickHandler (GameObject Go)
		{
		
		}
	
		public void Replay_OnClickHandler (GameObject Go)
		{
				// Requests the battle report for this record by its id, through the Messenger
				// event named after the ClientNetEvent value.
				C2SArenaBattleReport msg = new C2SArenaBattleReport ();
				msg.battle_report_id = ArenaRecordMsg.battle_report_id;
				Messenger<C2SArenaBattleReport>.Invoke (ClientNetEvent.C2SArenaBattleReport.ToString (), msg);
		}

		public void Head_OnClickHandler (GameObject Go)
		{
				// The panel is activated before Init, so its own enable logic has already run when
				// it receives the record.
				EnemyInfoPanel.gameObject.SetActive (true);
				EnemyInfoPanel info = EnemyInfoPanel.GetComponent<EnemyInfoPanel> ();
				info.Init (ArenaRecordMsg);
		}

		/// <summary>
		/// The payload is not read; ArenaRevenvePanel.Init takes the reply data from ArenaCore.
		/// Activating the panel first runs its OnEnable, including the diamond color check, before
		/// Init fills the labels.
		/// </summary>
		public void ViewRank_OnHandler (OpenArenaViewRankMsg openArenaViewRankMsg)
		{
				revenvePanel.gameObject.SetActive (true);
				ArenaRevenvePanel ArenaRevenvePanel = revenvePanel.GetComponent<ArenaRevenvePanel> ();
				ArenaRevenvePanel.Init (ArenaRecordMsg);
		}

		public void Revence_OnClickHandler (GameObject Go)
		{
				// Stores this row's channel number in ArenaCore before sending the request for the
				// opponent's rank.
				Singleton<ArenaCore>.Instance.record_Id=_msgId;
				C2SArenaViewRank msg = new C2SArenaViewRank ();
				msg.player_id = id;
				Messenger<C2SArenaViewRank>.Invoke (ClientNetEvent.C2SArenaViewRank.ToString (), msg);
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
