/*
 * Keeps arena state received from the server and turns each reply into a UI broadcast on
 * ArenaChannel. Most handlers store the message in a public field for panels to read, then send an
 * empty notification message. The view and end-battle replies also refresh the rank, cooldown and
 * remaining attack count. The start-battle reply hands the selected heroes, the enemy list and the
 * message's t to LongExistManager, then switches to the battle level.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.question;
using game.module.battle;

public class ArenaCore : Singleton<ArenaCore>
{
	public int ChallengerPlayerNum;
	
	public S2CViewArenaPanel s2cViewArenaPanel;
	
	public S2CArenaChangeEnemy s2cArenaChangeEnemy;
	
	public S2CArenaRecord s2cArenaRecord;
	
	public S2CArenaViewRank s2cArenaViewRank;
	
	public S2CArenaEndBattle s2cArenaEndBattle;
	
	public int current_rank;
	
	/// <summary>
	/// Holds the cooldown as last sent by the server; both the view reply and the end-battle reply
	/// refresh it.
	/// </summary>
	public float s2cTime;
	
	public int left_attack_times;
	
	///<summary>[接受] 玩家防守队伍id </summary>

	public List<int> DefenceHeroListId = new List<int>();
	
	///<summary>[接受] 玩家防守队伍HeroCore </summary>

	public List<HeroCore> DefenceHeroListInfo = new List<HeroCore>();
	
	///<summary>[发送] 玩家进攻队伍id</summary>

	public List<int> AttackHeroListId = new List<int>();
	
	public int position;//被点击格子位置
	
	public int record_Id;

	public ArenaCore()
	{
	
	}
	
	///<summary>[S2C] 协议：SC_VIEW_ARENA</summary>
	public void ReceiveS2CViewArenaPanel(game.module.battle.S2CViewArenaPanel msg)
	{
		s2cViewArenaPanel = msg;
		current_rank = s2cViewArenaPanel.current_rank;
		s2cTime = s2cViewArenaPanel.attatck_cd_time;
		left_attack_times = s2cViewArenaPanel.left_attack_count;
		// Both id lists are cleared and refilled from the message, so they mirror the server's
		// teams rather than accumulate.
		AttackHeroListId.Clear();
		DefenceHeroListId.Clear();
		for(int i=0;i<s2cViewArenaPanel.defence_team.Count;i++)
		{
			DefenceHeroListId.Add(s2cViewArenaPanel.defence_team[i]);
		}
		for(int i=0;i<s2cViewArenaPanel.selected_hero.Count;i++)
		{
			AttackHeroListId.Add(s2cViewArenaPanel.selected_hero[i]);
		}
		UIManager.mInstance.Open(HudType.ArenaPanel, PanelCloseType.None);
		Messenger<OpenGroceryStoreMsg>.Invoke(ArenaChannel.Get(ArenaMsg.grocery),new OpenGroceryStoreMsg());
	}


	///<summary>[接受] 回复S2CArenaChangeTeam</summary>
	public void ReceiveS2CArenaChangeTeam(S2CArenaChangeTeam msg)
	{
		Messenger<ArenaChangeTeamMsg>.Invoke(ArenaChannel.Get(ArenaMsg.ChangeTeam),new ArenaChangeTeamMsg());
	}
	
	///<summary>[接受] 回复清除防守英雄动作S2CArenaResetCd</summary>
	public void ReceiveS2CArenaResetCd(S2CArenaResetCd msg)
	{
		Messenger<OpenResetTimePanelMsg>.Invoke(ArenaChannel.Get(ArenaMsg.ResetTime),new OpenResetTimePanelMsg());
	}

	///<summary>[接受] 回复购买攻击次数S2CArenaBuyAttackCount</summary>
	public void ReceiveS2CArenaBuyAttackCount(S2CArenaBuyAttackCount msg)
	{
		Messenger<OpenBuyTimesPanelMsg>.Invoke(ArenaChannel.Get(ArenaMsg.BuyTimes),new OpenBuyTimesPanelMsg());
	}
	
	///<summary>[接受] 回复查看天梯战报S2CArenaRecord</summary>
	public void ReceiveS2CArenaRecord(S2CArenaRecord msg)
	{
		s2cArenaRecord = msg;
		Messenger<OpenArenaRecordPanelMsg>.Invoke(ArenaChannel.Get(ArenaMsg.Record),new OpenArenaRecordPanelMsg());
	}
	
	
	///<summary>[接受] 回复发起战斗S2CArenaStartBattle</summary>
	public void ReceiveS2CArenaStartBattle(S2CArenaStartBattle msg)
	{
		List<int> helpIds = new List<int> ();
		// Only template ids are forwarded. The enemy list is ArenaBattleCore's monsterList, so
		// whatever InitMonster last built there is what LongExistManager receives.
		foreach (HeroCore h in Singleton<SelectHeroCore>.Instance.DefenceHeroListInfo) {
			helpIds.Add (h.mTemplate_id);
		}
		SingletonUnity<LongExistManager>.Instance.setHeroIds(helpIds);
		SingletonUnity<LongExistManager>.Instance.T = msg.t;
		List<HeroCore> e = Singleton<ArenaBattleCore>.Instance.monsterList;
		SingletonUnity<LongExistManager>.Instance.EnemyList = e;
		// OrcBattleMap is pushed onto the backtrack stack before every panel is closed and the
		// dynamicLoad level is requested; scene id 104 is set last.
		Singleton<BacktrackManager>.Instance.AddStack(PartType.OrcBattleMap);
		UIManager.mInstance.CloseAll();
		ApplicationHelper.LoadLevel("dynamicLoad");
        SingletonUnity<LongExistManager>.Instance.setSceneId(104);
	}
	
	
	///<summary>[接受] 回复S2CArenaEndBattle</summary>
	public void ReceiveS2CArenaEndBattle(S2CArenaEndBattle msg)
	{
        s2cArenaEndBattle = msg;
        // Attack count and cooldown are refreshed here too, so the panel reflects the fight just
        // ended without another view request.
        left_attack_times = s2cArenaEndBattle.left_attack_count;
        s2cTime = s2cArenaEndBattle.attatck_cd_time;
        Messenger<S2CArenaEndBattle>.Invoke(ArenaChannel.Get(ArenaMsg.EndBattle),msg);
	}
	
	///<summary>[接受] 回复刷新匹配对手S2CArenaChangeEnemy</summary>
	public void ReceiveS2CArenaChangeEnemy(S2CArenaChangeEnemy msg)
	{
		s2cArenaChangeEnemy = msg;
		Messenger<ArenaChangeEnemyMsg>.Invoke(ArenaChannel.Get(ArenaMsg.ChangeEnemy),new ArenaChangeEnemyMsg());
	}
	
	///<summary>[接受] 回复S2CArenaViewRank</summary>
	public void ReceiveS2CArenaViewRank(S2CArenaViewRank msg)
	{
		s2cArenaViewRank = msg;
		// Unlike the other handlers, this one passes record_Id into the channel lookup, so
		// record_Id must be set before this reply arrives.
		Messenger<OpenArenaViewRankMsg>.Invoke(ArenaChannel.Get(ArenaMsg.ViewRank,record_Id),new OpenArenaViewRankMsg());
	}

	/// <summary>
	/// 刷新天梯英雄设置，发送
	/// </summary>
	/// <param name="_position">_position.</param>
	public void ResetHeroGrid(int _position)
	{
		// The clicked slot is stored before the broadcast, so listeners can read position as well
		// as the message.
		position = _position;
		Messenger<ResetGridMsg>.Invoke(ArenaChannel.Get(ArenaMsg.ResetGrid),new ResetGridMsg(position));
	}

}
