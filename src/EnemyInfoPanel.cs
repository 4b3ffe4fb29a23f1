/*
 * Pop-up showing an opponent from an arena record entry. Init removes the previous hero boxes and
 * enables chat only for real players. It then fills level, name, VIP badge, frame, power and the
 * hero grid, either from the record itself or from the robot tables when robot_id is positive. The
 * mask and close button only hide the pop-up. The chat button also hides the arena panels, closes
 * the current UI and sends messages that open a private chat with the record's target.
 */
using UnityEngine;
using game.module.question;
using game.module.battle;
using System.Collections.Generic;

public class EnemyInfoPanel : MonoBehaviour {
	
	public ArenaRecordPanel ArenaRecordPanel;
	public ArenaMainPanel ArenaMainPanel;
	public ArenaPanel ArenaPanel;
	public int id;
	public UILabel Lbl_TeamLv;
	public UILabel Lbl_PlayerName;
	public UILabel Lbl_VipLv;
	public UISprite Spr_VipLv;
	public UILabel Lbl_UnionName;
	public UILabel Lbl_FightingCapacityValue;
	public UISprite spr_Icon;
	public UISprite spr_HeadFrame;
	public GameObject Btn_Close;
	public UIButton Btn_Chat;
	public GameObject Mask;
	public GameObject Hero;
	public UIGrid grid;
	IOArenaRecordItem _ioArenaRecordItem;
	HeroBox _herobox;
	
	/// <summary>
	/// Hero boxes made by the last Init, destroyed by ClearGridList before the next fill.
	/// </summary>
	List<HeroBox> _GridList = new List<HeroBox>();
	
	/// <summary>
	/// Handlers are assigned with "=" rather than added, so enabling the panel again does not stack
	/// duplicate click handlers.
	/// </summary>
	public void OnEnable()
	{
		UIEventListener.Get(Mask).onClick = Mask_OnClickHandler;
		UIEventListener.Get(Btn_Close).onClick = BtnClose_OnClickHandler;
		UIEventListener.Get(Btn_Chat.gameObject).onClick = BtnChat_OnClickHandler;
	}
	
	public void Init(IOArenaRecordItem msg)
	{
		// Runs first so a reused pop-up never shows the previous opponent's heroes.
		ClearGridList();
		_ioArenaRecordItem = msg;
		SetButtonShow();
		if(_ioArenaRecordItem.robot_id <= 0)
		{
			// Icon ids 101 to 199 are head-circle entries, and any other id is a hero template.
			// Both get a "C" prefix.
			if(_ioArenaRecordItem.target_player_icon > 100 && _ioArenaRecordItem.target_player_icon < 200)
			{
				BaseHeadCircleModel model = CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(_ioArenaRecordItem.target_player_icon);
				spr_Icon.spriteName = "C" + model.iconName;
			}else{
				HeroModel heroModel = CTable<int, HeroModel, HeroList>.Find(_ioArenaRecordItem.target_player_icon);
				spr_Icon.spriteName = "C" + heroModel.icon;
			}
			
			spr_HeadFrame.spriteName = CTable<int, HeadFrameModel, HeadFrameList>.Find(_ioArenaRecordItem.target_player_head_frame_id).icon_name;
			Lbl_TeamLv.text = _ioArenaRecordItem.target_player_level.ToString();
			Lbl_PlayerName.text = _ioArenaRecordItem.target_name.ToString();
			
			// VIP level 0 hides the badge entirely.
			if(_ioArenaRecordItem.vip_level == 0)
			{
				Spr_VipLv.gameObject.SetActive(false);
			}else{
				Spr_VipLv.gameObject.SetActive(true);
				Lbl_VipLv.text = _ioArenaRecordItem.vip_level.ToString();
			}
			
			
			Lbl_UnionName.text = _ioArenaRecordItem.guild_name;
			Lbl_FightingCapacityValue.text = _ioArenaRecordItem.battle_force.ToString();
			// Heroes are shown in the order the record lists them, without sorting.
			for (int i = 0; i < _ioArenaRecordItem.hero_info.Count; i++)
			{
				IOHeroSimpleInfo iOHeroProperty = _ioArenaRecordItem.hero_info[i];
				HeroModel heromodel = CTable<int, HeroModel, HeroList>.Find(iOHeroProperty.template_id);
				_herobox = Singleton<HudManager>.Instance.CreateHeroBox(grid.transform, Vector3.zero, false);
				_herobox.ChangeData(iOHeroProperty.template_id, heromodel.icon, iOHeroProperty.level, iOHeroProperty.star_count, iOHeroProperty.advance_grade);
				_herobox.SetBoxCollider(false);
				_GridList.Add(_herobox);
			}
			grid.Reposition();
		}else{
			// The robot team is found through the robot's formation and battle monster entry. It
			// is not reordered to formation order here, and the robot path leaves the union label
			// unchanged.
			RobotModel robotModel = CTable<int, RobotModel, RobotList>.Find(_ioArenaRecordItem.robot_id);
			int formation = robotModel.formation;
			
			BattleMonsterModel battleMonsterModel = CTable<int, BattleMonsterModel, BattleMonsterList>.Find(formation);
			
			string monster = battleMonsterModel.monster;
			
			List<HeroCore> monsterList = Singleton<MonsterCore>.Instance.GetRobotList(monster);
			Lbl_TeamLv.text = robotModel.teamlevel.ToString();
			if(robotModel.viplv == 0)
			{
				Spr_VipLv.gameObject.SetActive(false);
			}else{
				Spr_VipLv.gameObject.SetActive(true);
				Lbl_VipLv.text = robotModel.viplv.ToString();
			}
			spr_Icon.spriteName = "C"+robotModel.headicon;
			spr_HeadFrame.spriteName = "sy_headicon_1";
			Lbl_FightingCapacityValue.text = robotModel.fighting.ToString();
			Lbl_PlayerName.text = _ioArenaRecordItem.target_name.ToString();
			for (int i = 0; i < monsterList.Count; i++)
			{
				_herobox = Singleton<HudManager>.Instance.CreateHeroBox(grid.transform, Vector3.zero, false);
				_herobox.ChangeData(monsterList[i].mProtoId, monsterList[i].heroModel.icon, monsterList[i].mLevel, monsterList[i].mStar, monsterList[i].mQuality);
				_herobox.SetBoxCollider(false);
				_GridList.Add(_herobox);
			}
			grid.Reposition();
		}
		
	}
	
	void SetButtonShow()
	{
		// Only real players (robot_id zero or below) can be chatted with.
		if(_ioArenaRecordItem.robot_id <= 0)
		{
			Btn_Chat.isEnabled = true;
		}else{
			Btn_Chat.isEnabled = false;
		}
	}
	
	void Mask_OnClickHandler(GameObject go)
	{
		NGUITools.SetActive(gameObject, false);
	}
	
	void BtnClose_OnClickHandler(GameObject go)
	{
		NGUITools.SetActive(gameObject, false);
	}
	
	void BtnChat_OnClickHandler(GameObject go)
	{
		// The arena panels are hidden and the UI closed before the chat panel is requested.
		// ChatCore's name and target id are set before the PrivateChat message, so they are
		// already in place when it is sent.
		NGUITools.SetActive(gameObject, false);
		ArenaRecordPanel.gameObject.SetActive(false);
		ArenaMainPanel.gameObject.SetActive(false);
		ArenaPanel.gameObject.SetActive(false);
		UIManager.mInstance.Close();
		Messenger<ShowChatPanelMsg>.Invoke(ChatChannel.Get( ChatMsg.ShowChatPanel),new ShowChatPanelMsg());
		Singleton<ChatCore>.Instance.privateName = _ioArenaRecordItem.target_name;
		Singleton<ChatCore>.Instance.target_id = _ioArenaRecordItem.target_player_id;
		Messenger<PrivateChatMsg>.Invoke(ChatChannel.Get(ChatMsg.PrivateChat), new PrivateChatMsg ());
	}
	
	public void ClearGridList()
	{
		for (int i = 0; i < _GridList.Count; i++)
		{
			NGUITools.Destroy(_GridList[i].gameObject);
		}
		_GridList.Clear();
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
