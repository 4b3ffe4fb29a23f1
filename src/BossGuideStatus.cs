/*
 * Runs a scripted boss tutorial fight on a single route point, set up like the boss battle but
 * initializing the guide core and playing music 203. Loading monsters enlarges the first one and
 * schedules two dialogues, at 3.5 and 30. Each dialogue sets Time.timeScale to 0, and its end
 * callback sets it back to 1. Player death clears the players and, after a delay of 1, plays a
 * dialogue whose end forces the loss flow.
 */
using UnityEngine;

public class BossGuideStatus : BattleBaseStatus
{
	public BossGuideStatus()
	{
		Init ();	
	}
	
	// 进入Back
	public override void OnWait()
	{
		ApplicationHelper.LoadLevel("BattleBossGuide");
	}

	public override void OnExit()
	{
		base.OnExit();
		Singleton<GameStatus>.Instance.Go(PartType.Lobby);
	}
	
	// 加载战斗场景
	public override void OnEnterStage()
	{	
		base.OnEnterStage();
		
		EnterInit();
		
		wayInfo = Singleton<BattleCore>.Instance.GetWay();
		
		MaxBattle = 1;
		currentId = 1;
		WayInfoMsg wayMsg = new WayInfoMsg();
		wayMsg.MaxBattle = MaxBattle;
		wayMsg.CurrentId = currentId;
		Messenger<WayInfoMsg>.Invoke(StageChannel.Get(StageMsg.set_way_info), wayMsg);
		PrePoint = wayInfo.NextPoint();
		LoadPlayer();

        SoundManager.Instance.PlayMusic(203);
	}

	// 进入初始化
	public override void EnterInit()
	{
		Singleton<BattleGuideCore>.Instance.Init();
	}

	public override void LoadPlayer()
	{
		PlayerTeam.Init(PrePoint, Singleton<BattleCore>.Instance.GetPlayer(PrePoint,PlayerTeam));
	}

	public override void LoadMonster()
	{
		EnemyTeam.Init(PrePoint, Singleton<BattleCore>.Instance.GetMonster(PrePoint,EnemyTeam));
		// Needs monsterList to hold at least one monster once EnemyTeam is loaded.
		Singleton<BattleCore>.Instance.monsterList[0].avatar.tran.localScale = Vector3.one * 1.2f;
        SingletonUnity<TimerAction>.Instance.DoAction(3.5f, OnTalk);
		SingletonUnity<TimerAction>.Instance.DoAction(30, OnBossBigSkillTalk);
	}

	public override void OnTalk()
	{
		base.OnTalk();
		// Time stays frozen until OnTalkOverAKLs runs, which also opens the guide mask.
		Time.timeScale = 0;
		Singleton<TalkManager>.Instance.OnTalk(OnTalkOverAKLs, 901001);
	}

	void OnTalkOverAKLs()
	{
        Time.timeScale = 1;
        UIManager.mInstance.AddOpen(HudType.GuideMask, PanelCloseType.None);
	}

    public void OnTalkOver()
	{
        Time.timeScale = 1;
	}

	void OnBossFirstSkillTalk()
	{
		Time.timeScale = 0;
        Singleton<TalkManager>.Instance.OnTalk(OnTalkOver, 901009);
	}

	public void OnBossBigSkillTalk()
	{
        Time.timeScale = 0;
        Singleton<TalkManager>.Instance.OnTalk(OnTalkOver, 901008);
	}
	
	public void OnOnlyHeroTalk()
	{
		Time.timeScale = 0;
		Singleton<TalkManager>.Instance.OnTalk(OnGetHero, 901010);
	}

	void OnGetHero()
	{
		// Binds the failure update and broadcasts fail and pause_time, so the tutorial ends as a
		// loss.
		BindUpdate (FightFaliUpdate);
		
		Time.timeScale = 1;
		Singleton<PlayerCore>.Instance.RemoveAllView();
		Messenger.Invoke(StageChannel.Get(StageMsg.fail));
		Messenger.Invoke(StageChannel.Get(StageMsg.pause_time));
	}

	/// <summary>
	/// Lacks override, so calls made through a base-typed reference do not reach it.
	/// </summary>
	public void OnFightWin()
	{
        BindUpdate(FightWinUpdate);	
        Singleton<GameStatus>.Instance.OnExit();
	}

	public override void PlayerDead()
	{
		OnTimeSlow();
		Singleton<PlayerCore>.Instance.Clear();
		SoundManager.Instance.PlayerNullMusic();
		SingletonUnity<TimerAction>.Instance.DoAction(1, OnOnlyHeroTalk);
	}

	public override void OnFightFali()
	{
        // A defeat only sends C2SNewGuideAdvance when mGuildID is 0.
        if (NetData.mPlayerData.mGuildID == 0)
        {
            game.module.question.C2SNewGuideAdvance request = new game.module.question.C2SNewGuideAdvance();
            Messenger<game.module.question.C2SNewGuideAdvance>.Invoke(ClientNetEvent.C2SNewGuideAdvance.ToString(), request);
        }
        
	}
}
