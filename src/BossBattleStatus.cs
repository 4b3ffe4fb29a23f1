/// <summary>
/// Runs a one-fight boss battle: entering the stage initializes the boss core and gets the route.
/// It then broadcasts one battle out of one, takes the route's next point and loads the player team
/// there, where monsters also load. The boss core is told the result: true on a win, false on a
/// loss or timeout, and false with -1 on quit. A win or loss then binds its frame update, and
/// exiting returns to the lobby.
/// </summary>
public class BossBattleStatus : BattleBaseStatus
{
	public BossBattleStatus()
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
		// PrePoint must be set before LoadPlayer reads it.
		PrePoint = wayInfo.NextPoint();
		LoadPlayer();
	}

	// 进入初始化
	public override void EnterInit()
	{
		Singleton<BossBattleCore>.Instance.Init();
	}

	public override void LoadPlayer()
	{
		PlayerTeam.Init(PrePoint, Singleton<BattleCore>.Instance.GetPlayer(PrePoint,PlayerTeam));
	}

	public override void LoadMonster()
	{
		EnemyTeam.Init(PrePoint, Singleton<BattleCore>.Instance.GetMonster(PrePoint,EnemyTeam));
	}

	public override void OnFightWin()
	{
		base.OnFightWin();
		Singleton<BossBattleCore>.Instance.SendEndBattle(true, 0);
		BindUpdate (FightWinUpdate);
	}

	public override void OnFightFali()
	{
		base.OnFightFali();
		Singleton<BossBattleCore>.Instance.SendEndBattle(false, 0);
		BindUpdate (FightFaliUpdate);
	}

	public override void OnTimeOut()
	{
		base.OnTimeOut();
		OnFightFali();
	}

	public override void OnQuitGame()
	{
		base.OnQuitGame();
		Singleton<BossBattleCore>.Instance.SendEndBattle(false, -1);
	}
}
