/*
 * Drives a battle along a route of points. OnEnter opens the battle HUD, subscribes to stage
 * messages and calls OnEnterStage, where subclasses build the route and teams. The route events
 * bound in Init move the player team between points, load enemies and start each fight. When an
 * enemy team is emptied, OnOneBattleOver either ends the battle as a win or moves on to the next
 * wave. Losing the last player hero sends the fail message, which leads back to OnFightFali.
 * Clear, run from OnExit, removes the listeners that OnEnter added and resets battle-wide
 * singletons.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleBaseStatus : PartBase<WayType>
{	
	/// <summary>
	/// OnNextEvent treats a null point from NextPoint as the end of the route.
	/// </summary>
	public WayInfo wayInfo;
	public PointModel PrePoint;
	/// <summary>
	/// Total waves; OnOneBattleOver ends the battle once currentId reaches this.
	/// </summary>
	public int MaxBattle;
	public int currentId;		
	public TeamPlayer PlayerTeam = new TeamPlayer();
	public TeamEnemy EnemyTeam = new TeamEnemy();	
	/// <summary>
	/// Reason the battle ended: Normal for a win or fail, TimeOut for the timer and Force for a
	/// quit.
	/// </summary>
	public ExitStatus mExitStatus;
	public BattleBaseStatus() : base(){Init();}

	public virtual void Init()
	{
		Bind (WayType.OnFight,OnFight);
		Bind (WayType.OnFindEvent,OnFindEvent);				
		Bind (WayType.OnReadyFight,OnReadyFight);
		Bind (WayType.OnTalk,OnTalk);
		Bind (WayType.OnNull,OnNull);
		Bind (WayType.OnCorner, OnCorner);
		Bind (WayType.OnNextPoint, OnNextEvent);
	}
	
	public override void OnWait ()
	{
		base.OnWait ();
	}

	public override void OnEnter()
	{	
		base.OnEnter ();

		UIManager.mInstance.Open(new HudType[]{HudType.BattlePanel,HudType.TipsPanel});
		// Every listener added here is removed again in Clear; keep the two lists in step.
		Messenger.AddListener(StageChannel.Get(StageMsg.next_event), OnClickNext);
		Messenger<RemoveAvatarMsg>.AddListener(StageChannel.Get(StageMsg.remove_avatar),RemovePlayer);
		Messenger.AddListener(StageChannel.Get(StageMsg.fail), OnFightFailHanlder);
		Messenger.AddListener(StageChannel.Get(StageMsg.quit_game), OnQuitGame);
		Messenger.AddListener(StageChannel.Get(StageMsg.time_out), OnTimeOut);
		OnEnterStage();
	}

	public override void Clear()
	{
		base.Clear ();
		Messenger.RemoveListener(StageChannel.Get(StageMsg.next_event), OnClickNext);
		Messenger<RemoveAvatarMsg>.RemoveListener(StageChannel.Get(StageMsg.remove_avatar),RemovePlayer);
		Messenger.RemoveListener(StageChannel.Get(StageMsg.fail), OnFightFailHanlder);
		Messenger.RemoveListener(StageChannel.Get(StageMsg.quit_game), OnQuitGame);
		Messenger.RemoveListener(StageChannel.Get(StageMsg.time_out), OnTimeOut);		
		StatisticsManager.Instance.Clear ();
		ResBuffLoader.Instance.Clear ();
		PlayerCore.Instance.Clear ();
	}
	
	public override void OnExit ()
	{
		base.OnExit ();
		Clear();
	}
	
	public override void Update ()
	{
		base.Update ();
	}
	
	public override void DoAction(object actionObj)
	{
		base.DoAction (actionObj);
	}
	
	/// <summary>
	/// 进入场景
	/// </summary>
	public virtual void OnEnterStage()
	{
		
	}
	
	public virtual void EnterInit()
	{
		
	}
	
	public virtual void LoadPlayer()
	{
		
	}
		
	public virtual void OnNull()
	{
		
	}

	public virtual void OnNextEvent()
	{
		// A null point means no points remain, so the battle ends as a normal win instead of
		// moving the team.
		PrePoint =  wayInfo.NextPoint();
		if(PrePoint == null )
		{			
			mExitStatus = ExitStatus.Normal;
			this.OnFightWin();
			return;
		}
		PlayerTeam.OnNextPoint(PrePoint);					
		DropCore.Instance.GetAllAward ();
	}
	
    public virtual void OnClickNext()
    {
		OnNextEvent();
		// Each hero with an avatar gets its Hp and energy recovery applied, and its position is
		// recorded for the floating numbers; heroes without an avatar are skipped.
		List<EndShowModel> pointList = new List<EndShowModel>();
		for(int i = 0; i < PlayerTeam.teamList.Count; i++)
		{
			HeroCore heroCore = PlayerCore.Instance.FindHero(PlayerTeam.teamList[i]);
			AvatarBase avatar = heroCore.avatar;
			if(avatar!=null)
			{	
				
				Vector3 pos = heroCore.avatar.HeaderPos();
				pos.y = 1.0f;
				EndShowModel model;
				model = new EndShowModel();
				model.pos = pos;
				model.blood = heroCore.attribute[AttributeType.Hp_recovery];
				model.energy = heroCore.attribute[AttributeType.En_recovery];
				pointList.Add(model);
				heroCore.ChangeAttribute(AttributeType.Energy,heroCore.attribute[AttributeType.En_recovery]);
				heroCore.ChangeAttribute(AttributeType.Hp,heroCore.attribute[AttributeType.Hp_recovery]);
			}
		 }
		//顺序给人物飘血
		pointList.Sort((EndShowModel small,EndShowModel big)=>{return small.pos.x.CompareTo(big.pos.x);});
		// Numbers are shown from the rightmost hero leftwards. dis flips sign each time, so z
		// alternates -0.2, +0.2, and so on. y rises by 0.3*(5-i) above 1.0, so i=0 gets 2.5 and
		// i=4 gets 1.3, which staggers the labels of neighbouring heroes.
		float dis = 0.2f;
		for(int i = pointList.Count - 1; i >= 0; i--)
		{
			dis *= -1;
			EndShowModel item = pointList[i];
			item.pos.z += dis;
			item.pos.y += 0.3f * (5-i);
			DamageColor.Instance.ShowEnergy(item.pos, item.energy.ToString(), 0.0f, true);
			DamageColor.Instance.ShowBloodEnd(item.pos, item.blood.ToString());
		}
    }
    
	public virtual void OnNextEventUpdate()
	{		
	}
	
	public virtual void OnFindEvent()
	{		
		OnNextEvent();
		LoadMonster();
		CameraObject.Instance.OnEvent(PrePoint);
		EnemyTeam.OnReadyFight(PrePoint);
		PlayerTeam.OnReadyFight(PrePoint);
		BindUpdate(OnFindEventUpdate);		
		OnFight();
		StatisticsManager.Instance.Clear();
		StatisticsManager.Instance.SetWave(currentId);
	}	
	public virtual void LoadMonster()
	{		
	}
	
	public virtual void OnFindEventUpdate()
	{
	}
		
	public virtual void OnReadyFight()
	{
		
	}

	public virtual void OnFightFailHanlder()
	{	
		// Reached through the fail message, which PlayerDead sends when the last player hero is
		// removed.
		mExitStatus = ExitStatus.Normal;
		OnFightFali();
	}

	public virtual void OnOneBattleOver()
	{		
		Messenger.Invoke(StageChannel.Get(StageMsg.pause_time));						
		// Last wave cleared: the battle ends as a win, every remaining hero plays its win action,
		// and their skills are enabled again.
		if(currentId >= MaxBattle)
		{					
			mExitStatus = ExitStatus.Normal;
			this.OnFightWin();
			for(int i = 0; i < PlayerTeam.teamList.Count; i ++)
			{
				var avatar = PlayerCore.Instance.Find(PlayerTeam.teamList[i]);
				if(avatar!=null)
				{					
					avatar.DoAction(ACTION_NAME.ON_WIN);
					Messenger<bool>.Invoke(StageChannel.Get(StageMsg.set_skill_enable,avatar.id),true);
				}
			}
			Messenger.Invoke(StageChannel.Get(StageMsg.close_pause));

			SoundManager.Instance.PlayerNullMusic ();
			BattleHelper.Instance.OnEnd ();
			
		}else
		{
            // The story guide may take OnOnBattleFinish and run it later; if the guide returns
            // false, the wave finishes now.
            if (!ModuleGuideManager.Instance.OnStoryGuide(GameStatus.Instance.Status, OnOnBattleFinish, currentId))
            {
                OnOnBattleFinish();
            }

			BindUpdate(OneBattleOverUpdate);			
			BuffManager.Instance.AllEnd ();
			BattleHelper.Instance.ClearData();
			for(int i = 0; i < PlayerTeam.teamList.Count; i ++)
			{
				HeroCore heroCore = PlayerCore.Instance.FindHero(PlayerTeam.teamList[i]);
				var avatar = heroCore.avatar;
				if(avatar!=null)
				{			
					avatar.squence.Reset();
					avatar.DoAction(ACTION_NAME.ON_IDLE);
					Messenger<bool>.Invoke(StageChannel.Get(StageMsg.set_skill_enable,avatar.id),true);
				}
			}
			ScriptManager.Instance.Clear();
		}
	}

    public void OnOnBattleFinish()
    {
        // With MaxBattle 3, finishing wave 1 sets currentId to 2; the battle ends when a wave is
        // cleared with currentId at 3.
        currentId ++;
        Messenger.Invoke(StageChannel.Get(StageMsg.one_battle_finish));
    }
	
	public virtual void OneBattleOverUpdate()
	{		
	}
	
	public virtual void OnFight()
	{		
		// Sends the current wave and total, then starts both teams, the timer, and the
		// start-of-battle and monster-out passives.
		WayInfoMsg recWayInfo = new WayInfoMsg();
		recWayInfo.MaxBattle = MaxBattle;
		recWayInfo.CurrentId = currentId;
		Messenger<WayInfoMsg>.Invoke(StageChannel.Get(StageMsg.set_way_info),recWayInfo);
		
		PlayerTeam.OnFight();
		EnemyTeam.OnFight();
		Messenger.Invoke(StageChannel.Get(StageMsg.start_time));
		PassiveSkillManager.Instance.DoPassive(OnPassiveType.OnStartBattle);
		PassiveSkillManager.Instance.DoPassive(OnPassiveType.OnMonsterOut);
		// Skills stay disabled for each player hero with an avatar while the fight runs;
		// OnOneBattleOver enables them again.
		for(int i = 0; i <PlayerTeam.teamList.Count; i ++)
		{
			
			var avatar =  PlayerCore.Instance.Find (PlayerTeam.teamList[i]);
			if(avatar!=null)
			{			
				Messenger<bool>.Invoke(StageChannel.Get(StageMsg.set_skill_enable,avatar.id),false);
			}
		}
	}	
	
	public virtual void OnTalk()
	{
		
	}
	
	public virtual void OnTalkUpdate()
	{
		
	}
	
	public virtual void OnFightUpdate()
	{
	}
	
	public virtual void OnFightWin()
	{
		OnTimeSlow();		
	}
	
	public virtual void FightWinUpdate()
	{
		
	}
	
	public virtual void OnFightFali()
	{
		
	}
	
	public virtual void FightFaliUpdate()
	{
	}
	
	public virtual void OnCorner()
	{
	}
		
	public override void ClearUp ()
	{
		base.ClearUp ();
		PlayerTeam = null;
		EnemyTeam = null;
	}
	
	public virtual void FightOver()
	{
	}
	
	public virtual void OnTimeOut()
	{
		// Only records the reason; the outcome is left to subclasses, and ArenaBattleStatus treats
		// it as a fail.
		mExitStatus = ExitStatus.TimeOut;
	}
		
	public virtual void RemovePlayer(RemoveAvatarMsg removeMsg)
	{				
		HeroCore heroCore = PlayerCore.Instance.FindHero (removeMsg.id);	
		if ( heroCore==null )
			return;
	
		if(heroCore.avatarType == AvatarType.PLAYER)
		{			
			PlayerTeam.RemoveTeammate(removeMsg.id);					
			// Losing the last player hero ends the battle through PlayerDead.
			if(PlayerTeam.teamList.Count <= 0)
			{
				PlayerDead();
				return;
			}
		}else
		{
			// Enemies drop their items and lose their PlayerCore data when removed; player heroes
			// keep their data.
			StageCore.Instance.DropItem(heroCore.id);
			Debug.Log("remove id:"+heroCore.id);
			EnemyTeam.RemoveTeammate(removeMsg.id);
			PlayerCore.Instance.RemoveData(removeMsg.id);
			if(EnemyTeam.teamList.Count <= 0)
			{
				this.OnOneBattleOver();
				return;
			}
		}		
	}
	
	public virtual void PlayerDead()
	{
		OnTimeSlow();
		Messenger.Invoke(StageChannel.Get(StageMsg.fail));
		Messenger.Invoke(StageChannel.Get(StageMsg.close_pause));	
		SoundManager.Instance.PlayerNullMusic ();
	}
	
	public virtual void OnTimeSlow()
	{
		// Plays at 0.3 speed until OnResetTime puts it back to 1.0 after the 0.4 delay given to
		// TimerAction.
		Time.timeScale = 0.3f;		
		TimerAction.Instance.DoAction (0.4f, OnResetTime);
	}
	
	public virtual void OnQuitGame()
	{
		mExitStatus = ExitStatus.Force;
		PlayerCore.Instance.RemoveAllView();
		PlayerCore.Instance.Clear();
	}
	
	public virtual void OnResetTime()
	{
		Time.timeScale = 1.0f;		
	}
}
