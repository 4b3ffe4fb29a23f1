/*
 * Runs a single-wave arena fight on top of the shared battle flow. Entering the stage sets up one
 * wave, loads the player team at the first route point and resets arena state. A win, loss or
 * timeout is sent to the server, and the server's reply opens the result panel. That panel is
 * given OnExit, which returns to the lobby and asks for the arena panel again.
 */
using UnityEngine ;
using System.Collections.Generic;
using game.module.battle;
using game.module.question;
using game.module.boss;
using game.module.friend;
using game.module.award;
using game.module.mail;
using game.module.task;
public class ArenaBattleStatus : BattleBaseStatus
{
	private bool _battleWin=false;	
	/// <summary>
	/// Reused buffer filled by BattleRewardList; each read clears and refills it, so a list
	/// returned earlier changes as well.
	/// </summary>
	private List<ItemStruct> stageAwardList=new List<ItemStruct>();		
	public ArenaBattleStatus()
	{
		base.Init ();
	}	
	public override void OnWait ()
	{
		ApplicationHelper.LoadLevel("BattleOnce");									
	}

	public override void OnExit ()
	{
		base.OnExit ();
		LoadHelper.Instance.Add (OnLoadingCompletedHandler);		
		GameStatus.Instance.Go ( PartType.Lobby);
		ArenaBattleCore.Instance.playerlist.Clear();
		// Asks for the arena panel half a second later, after the lobby switch and the cleanup
		// above have run.
		TimerAction.Instance.DoAction(0.5f,ShowArenaPanel);
	}
 	private void OnLoadingCompletedHandler ()
	{
		BacktrackManager.Instance.ClearUpToPartType ( PartType.Pvp, 0);					
	}
	private void ShowArenaPanel()
	{
		C2SViewArenaPanel param = new C2SViewArenaPanel ();
		Messenger<C2SViewArenaPanel>.Invoke (ClientNetEvent.C2SViewArenaPanel.ToString (), param);
	}	
	public override void OnEnterStage ()
	{
		base.OnEnterStage ();
		EnterInit();
		wayInfo = BattleCore.Instance.GetWay();
		// One wave, with the current id already at 1, so OnOneBattleOver sees currentId >=
		// MaxBattle when the first enemy team falls and goes straight to the win branch.
		MaxBattle = 1;
		currentId = 1;
		WayInfoMsg recWayInfo = new WayInfoMsg();
		recWayInfo.MaxBattle = MaxBattle;
		recWayInfo.CurrentId = currentId;
		Messenger<WayInfoMsg>.Invoke(StageChannel.Get(StageMsg.set_way_info),recWayInfo);
		PrePoint = wayInfo.NextPoint();
		ArenaBuffCore.Instance.Init();
		LoadPlayer();
	}
	
	public override void EnterInit ()
	{
		ArenaBattleCore.Instance.Init();
	}
	

	public override void LoadPlayer ()
	{
		PlayerTeam.Init(PrePoint,BattleCore.Instance.GetPlayer(PrePoint,PlayerTeam));
	}	
	
	public override void LoadMonster ()
	{
		EnemyTeam.Init(PrePoint,BattleCore.Instance.GetMonster(PrePoint,EnemyTeam));
	}
	
	public override void OnFightWin ()
	{
		_battleWin = true;
		EndBattle();
		BindUpdate(FightWinUpdate);
	}
	
	public override void OnFightFali ()
	{
		_battleWin = false;
		EndBattle();
		BindUpdate(FightFaliUpdate);
	}	

	private void EndBattle()
	{
		ArenaBuffCore.Instance.Clear();
		C2SArenaEndBattle rec = new C2SArenaEndBattle();
		rec.is_win = _battleWin;
		rec.bean_attack = new BeanAttack1();		
		Messenger<C2SArenaEndBattle>.Invoke (ClientNetEvent.C2SArenaEndBattle.ToString(),rec);			
		// Added on each battle end and removed by the handler, so each server reply opens the
		// result panel once.
		Messenger<ArenaEndBattleMsg>.AddListener(ArenaChannel.Get(ArenaMsg.EndBattle), ArenaEndBattleHandler);			
	}
	
	private void ArenaEndBattleHandler(ArenaEndBattleMsg _arenaEndBattleMsg)
	{				
		BattleResultType satis = _battleWin?BattleResultType.Win:BattleResultType.Fail;
		BattleResultPanel.Instance.Show(BattleType.Arena,satis,ArenaBattleCore.Instance.playerlist,BattleRewardList,OnExit,-1);
		Messenger<ArenaEndBattleMsg>.RemoveListener(ArenaChannel.Get(ArenaMsg.EndBattle), ArenaEndBattleHandler);				
	}
	
	List<ItemStruct> BattleRewardList
	{
		get
		{	
			// Turns the reward items held by ArenaCore into ItemStruct pairs of template id and
			// count; an empty reward list gives an empty list.
			List<ProtoItemInfoRaw> reward_items=ArenaCore.Instance.s2cArenaEndBattle.reward_items;
			stageAwardList.Clear();
			for (int i = 0; i < reward_items.Count; i++) 
			{
				stageAwardList.Add(new ItemStruct(reward_items[i].template_id,reward_items[i].count));
			}	
			return stageAwardList;
		}
	}

	public override void OnTimeOut ()
	{
		base.OnTimeOut ();
		this.OnFightFali();
	}
}
