/*
 * Replays an arena fight as one battle. OnWait loads the BattleOnce scene, and OnEnterStage seeds
 * Random, initialises the replay and buff cores, publishes a one-fight way info and loads the
 * player team. A win, a loss or a timeout (which counts as a loss) ends in EndBattle, which shows
 * the result panel with OnExit as its callback. OnExit goes back to the lobby and then requests
 * the arena panel.
 */
using System.Collections.Generic;
using UnityEngine;
using game.core;
using game.module.question;

public class RePlayStatus : BattleBaseStatus
{
	bool _battleWin;
	
	public RePlayStatus() { Init(); }
	
	public override void OnWait()
	{
		ApplicationHelper.LoadLevel("BattleOnce");
	}
	
	public override void OnExit()
	{
		base.OnExit();
		// The replay's player list is cleared after the lobby switch, and the arena panel request
		// waits 0.5 seconds on TimerAction.
		Singleton<GameStatus>.Instance.Go(PartType.Lobby);
        Singleton<ArenaReplayCore>.Instance.playerlist.Clear();
        SingletonUnity<TimerAction>.Instance.DoAction(0.5f, ShowArenaPanel);
	}
	
	void ShowArenaPanel()
	{
        game.module.battle.C2SViewArenaPanel data = new game.module.battle.C2SViewArenaPanel();
		Messenger<game.module.battle.C2SViewArenaPanel>.Invoke(ClientNetEvent.C2SViewArenaPanel.ToString(),data);
	}
	
	public override void OnEnterStage()
	{
		base.OnEnterStage();
		
		// A fixed seed makes every replay draw the same sequence from UnityEngine.Random.
		Random.seed = 100;
		
		EnterInit();
		
		wayInfo = Singleton<BattleCore>.Instance.GetWay();
		
		MaxBattle = 1;
		currentId = 1;
		WayInfoMsg data;
		data.MaxBattle = MaxBattle;
		data.CurrentId = currentId;
		Messenger<WayInfoMsg>.Invoke(StageChannel.Get(StageMsg.set_way_info), data);
		
		// PrePoint must be set before LoadPlayer, which initialises the player team at it.
		PrePoint = wayInfo.NextPoint();
		
		Singleton<ArenaBuffCore>.Instance.Init();
		
		LoadPlayer();
	}
	
	public override void EnterInit()
	{
        Singleton<ArenaReplayCore>.Instance.Init();
	}
	
	public override void LoadPlayer()
	{
		PlayerTeam.Init(PrePoint, Singleton<BattleCore>.Instance.GetPlayer(PrePoint, PlayerTeam));
	}
	
	public override void LoadMonster()
	{
		EnemyTeam.Init(PrePoint, Singleton<BattleCore>.Instance.GetMonster(PrePoint, EnemyTeam));
	}
	
	public override void OnFightWin()
	{
		base.OnFightWin();
		
		// _battleWin is set before EndBattle, which reads it to choose Win or Fail.
		_battleWin = true;
		
		EndBattle();
		
		BindUpdate(FightWinUpdate);
	}
	
	public override void OnFightFali()
	{
		base.OnFightFali();
		
		_battleWin = false;
		
		EndBattle();
		
		BindUpdate(FightFaliUpdate);
	}
	
	void EndBattle()
	{
		Singleton<ArenaBuffCore>.Instance.Clear();
		
		BattleResultType result = _battleWin ? BattleResultType.Win : BattleResultType.Fail;
        BattleResultPanel.Instance.Show(BattleType.Arena, result, Singleton<ArenaReplayCore>.Instance.playerlist, null, OnExit);
	}
	
	List<ItemStruct> stageAwardList = new List<ItemStruct>();
	List<ItemStruct> BattleRewardList
	{
		get
		{
            List<ProtoItemInfoRaw> rw = Singleton<ArenaCore>.Instance.s2cArenaEndBattle.reward_items;
			
			stageAwardList.Clear();
			
			for (int i = 0; i < rw.Count; i ++)
				stageAwardList.Add(new ItemStruct(rw[i].template_id, rw[i].count));
			
			return stageAwardList;
		}
	}
	
	public override void OnTimeOut()
	{
		base.OnTimeOut();
		
		OnFightFali();
	}
}
