/*
 * Runs the battle state for the secret-realm stage on top of the shared battle state. OnWait marks
 * the formation as in battle and loads the "Map11" level, with a callback that trims backtrack
 * history once loading finishes. OnEnterStage resets SecretCore data, sets up the scene at the
 * formation's current point, publishes how many battles the stage has and fixes the first point
 * before placing the player team. Win, fail and quit each report the stage result with the player
 * team's count and bind a per-frame update. OnExit returns the game to the secret map.
 */
using System;
using UnityEngine;

/// <summary>
/// 秘境关战斗状态
/// </summary>
public class SecretStatus : BattleBaseStatus
{
    /// <summary>
    /// 战斗状态
    /// </summary>
    public SecretStatus()
        : base()
    {
        Init();
    }

    /// <summary>
    /// 退出状态
    /// </summary>
    public override void OnExit()
    {
        base.OnExit();

        Singleton<GameStatus>.Instance.Go(PartType.SecretMap);
    }

    /// <summary>
    /// 开始等待状态
    /// </summary>
    public override void OnWait()
    {
        Singleton<SecretFormationCore>.Instance.isBattle = true;
        // The callback is registered before LoadLevel so it is in place when loading completes.
        Singleton<LoadHelper>.Instance.Add(OnLoadingCompletedHandler);
        ApplicationHelper.LoadLevel("Map11");
    }

    private void OnLoadingCompletedHandler()
    {
        Singleton<BacktrackManager>.Instance.ClearUpToPartType(PartType.SecretMap);
    }

    /// <summary>
    /// 初始关战斗
    /// </summary>
    public override void OnEnterStage()
    {
        base.OnEnterStage();

        EnterInit();//初始化怪物属性
        SingletonUnity<SecretScene>.Instance.InitBattle(Singleton<SecretFormationCore>.Instance.currentPoint);

        wayInfo = Singleton<BattleCore>.Instance.GetWay();

        // One battle per stage monster entry: three entries give MaxBattle 3, and the message
        // carries 1 of 3.
        MaxBattle = Singleton<SecretCore>.Instance.StageMonsterList.Count;
        currentId = 1;

        WayInfoMsg msg = new WayInfoMsg();
        msg.MaxBattle = MaxBattle;
        msg.CurrentId = currentId;

        Messenger<WayInfoMsg>.Invoke(StageChannel.Get(StageMsg.set_way_info), msg);

        // PrePoint must be set before LoadPlayer, which places the team at it.
        PrePoint = wayInfo.NextPoint();

        LoadPlayer();
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public override void EnterInit()
    {
        Singleton<SecretCore>.Instance.Init();
    }

    /// <summary>
    /// 初始化我方角色
    /// </summary>
    public override void LoadPlayer()
    {
        PlayerTeam.Init(PrePoint, Singleton<BattleCore>.Instance.GetPlayer(PrePoint, PlayerTeam));
    }

    /// <summary>
    /// 加载怪物
    /// </summary>
    public override void LoadMonster()
    {
        // The monster list goes into BattleCore first so that GetMonster can read it at PrePoint.
        Singleton<BattleCore>.Instance.SetMonster(Singleton<SecretCore>.Instance.LoadMonsterList());
        EnemyTeam.Init(PrePoint, Singleton<BattleCore>.Instance.GetMonster(PrePoint, EnemyTeam));
        SingletonUnity<SecretScene>.Instance.InitTowerMonster();
    }

    /// <summary>
    /// 战斗胜利
    /// </summary>
    public override void OnFightWin()
    {
        base.OnFightWin();
        Singleton<SecretCore>.Instance.EndStage(true, PlayerTeam.teamList.Count);
        BindUpdate(FightWinUpdate);
    }

    /// <summary>
    /// 战斗失败
    /// </summary>
    public override void OnFightFali()
    {
        base.OnFightFali();
        Singleton<SecretCore>.Instance.EndStage(false, PlayerTeam.teamList.Count);
        BindUpdate(FightFaliUpdate);
    }

    /// <summary>
    /// 战斗超时
    /// </summary>
    public override void OnTimeOut()
    {
        // The timeout is reported to SecretCore before the base handling runs.
        Singleton<SecretCore>.Instance.SendTimeOut();
        base.OnTimeOut();
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public override void OnQuitGame()
    {
        base.OnQuitGame();
        // Quitting is reported as a loss with an extra -1 argument, and it reuses the fail update.
        Singleton<SecretCore>.Instance.EndStage(false, PlayerTeam.teamList.Count, -1);
        BindUpdate(FightFaliUpdate);
    }
}
