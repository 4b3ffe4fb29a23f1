/*
 * Runs a tower battle in the "Map300" scene. OnEnterStage initialises TowerCore, then sets up
 * TowerScene with the current stage model's id, announces a single battle and loads the player
 * team at the first way point. Results go to TowerMapCore. Win and loss each send an end-battle
 * report and bind the matching update. A timeout first sends its own timeout report. OnExit goes
 * to TowerMap and registers a handler that, once loading completes, clears the backtrack stack up
 * to TowerMap.
 */
using UnityEngine;
using ProtoBuf;

public class TowerStatus : BattleBaseStatus
{
    #region 覆写接口 万重塔战斗比较复杂，游戏总状态没有用，只是作为战斗的辅助状态存在
    public TowerStatus()
        : base()
    {
        base.Init();
    }

    public override void OnWait()
    {
        // The base OnWait is not called; only the scene load happens.
        ApplicationHelper.LoadLevel("Map300");
    }

    public override void OnExit()
    {
        base.OnExit();

        // The handler is added before Go(TowerMap), so it is queued before that switch begins.
        Singleton<LoadHelper>.Instance.Add(OnLoadingCompletedHandler);
        Singleton<GameStatus>.Instance.Go(PartType.TowerMap);
    }

    private void OnLoadingCompletedHandler()
    {
        Singleton<BacktrackManager>.Instance.ClearUpToPartType(PartType.TowerMap);
    }

    public override void OnEnterStage()
    {
        base.OnEnterStage();
        EnterInit();

        // This runs after EnterInit, so TowerCore is initialised before its CurrentStageModel id
        // is read.
        SingletonUnity<TowerScene>.Instance.Init(Singleton<TowerCore>.Instance.CurrentStageModel.id);

        wayInfo = Singleton<BattleCore>.Instance.GetWay();

        // Like TSkillStatus, the tower always has exactly one battle.
        MaxBattle = 1;
        currentId = 1;

        Messenger<WayInfoMsg>.Invoke(StageChannel.Get(StageMsg.set_way_info), new WayInfoMsg { MaxBattle = MaxBattle, CurrentId = currentId });
        PrePoint = wayInfo.NextPoint();

        LoadPlayer();
    }

    public override void EnterInit()
    {
        Singleton<TowerCore>.Instance.Init();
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

        Singleton<TowerMapCore>.Instance.SendEndBattle(true);
        this.BindUpdate(FightWinUpdate);
    }

    public override void OnFightFali()
    {
        base.OnFightFali();

        Singleton<TowerMapCore>.Instance.SendEndBattle(false);
        this.BindUpdate(FightFaliUpdate);
    }

    public override void OnTimeOut()
    {
        // The timeout report is sent before the base timeout handling runs.
        Singleton<TowerMapCore>.Instance.SendTimeOut();
        base.OnTimeOut();
    }

    public override void OnQuitGame()
    {
        base.OnQuitGame();

        // Quitting sends a loss with an extra -1 argument and then reuses the failure update.
        Singleton<TowerMapCore>.Instance.SendEndBattle(false, -1);
        this.BindUpdate(FightFaliUpdate);
    }

    #endregion 
}
