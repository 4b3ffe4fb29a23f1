/*
 * Runs a stage battle as a helper state alongside the overall game status. OnWait loads the
 * "BattleLine" scene. OnEnterStage prepares StageCore, sets the battle count from the stage's
 * monster list, broadcasts it, takes the first way point, loads the player team and starts
 * BattleHelper. A win may first play a story guide, then reports the result to StageCore and binds
 * the win update. Failure, timeout and quitting report a loss and bind the failure update. OnExit
 * shows a loading panel and returns to Lobby, and a load-completion handler then picks which
 * screen to reopen.
 */
using UnityEngine;
using ProtoBuf;

/// <summary>
/// 战斗状态
/// </summary>
public class StageStatus : BattleBaseStatus
{
    #region 覆写接口 关卡战斗比较复杂，游戏总状态没有用，只是作为战斗的辅助状态存在
    /// <summary>
    /// Init runs once, when the object is built, so every override below works on state that is
    /// already initialised.
    /// </summary>
    public StageStatus()
        : base()
    {
        base.Init();
    }

    public override void OnWait()
    {
        base.OnWait();
        ApplicationHelper.LoadLevel("BattleLine");
    }

    public override void OnExit()
    {
        base.OnExit();

        // The panel is opened with manual close, and both branches of OnLoadingCompletedHandler
        // close it.
        UIManager.mInstance.AddOpen(HudType.LoadingPanel, PanelCloseType.Manual);

        // The handler is added before Go(Lobby), so it is queued before the Lobby switch begins.
        Singleton<LoadHelper>.Instance.Add(OnLoadingCompletedHandler);
        Singleton<GameStatus>.Instance.Go(PartType.Lobby);
    }

    private void OnLoadingCompletedHandler()
    {
        // When the guild ID is negative, the backtrack modules are checked in a fixed order:
        // HeroMsg, then Enhance, then Compose. Only the first one with a status is handled. For
        // example, if both HeroMsg and Compose have one, only HeroMsg is cleared and Compose is
        // left alone. If none has a status, the code falls back to the stage map.
        if (NetData.mPlayerData.mGuildID < 0)
        {
            var stageInfo = Singleton<WorldCore>.Instance.GetStageInfo();
            var moduleStatus_human = Singleton<BacktrackManager>.Instance.GetModuleStatus(PartType.HeroMsg);
            var moduleStatus_enhance = Singleton<BacktrackManager>.Instance.GetModuleStatus(PartType.Enhance);
            var moduleStatus_compose = Singleton<BacktrackManager>.Instance.GetModuleStatus(PartType.Compose);

            if (moduleStatus_human != null)
            {
                Singleton<BacktrackManager>.Instance.ClearUpToPartType(PartType.HeroMsg);
                //人物信息
                Singleton<GameStatus>.Instance.Go(PartType.BattleSummary);
            }
            else if (moduleStatus_enhance != null)
            {
                Singleton<BacktrackManager>.Instance.ClearUpToPartType(PartType.Enhance);
                // Unlike the HeroMsg branch, Enhance and Compose also have their stored status set
                // to FurnaceType.Handbook before the switch.
                Singleton<BacktrackManager>.Instance.UpdateStatus(PartType.Enhance, FurnaceType.Handbook);
                //强化
                Singleton<GameStatus>.Instance.Go(PartType.BattleSummary);
            }
            else if (moduleStatus_compose != null)
            {
                Singleton<BacktrackManager>.Instance.ClearUpToPartType(PartType.Compose);

                Singleton<BacktrackManager>.Instance.UpdateStatus(PartType.Compose, FurnaceType.Handbook);
                //合装
                Singleton<GameStatus>.Instance.Go(PartType.BattleSummary);
            }
            else
            {
                // WorldMap is pushed onto the backtrack stack before going to StageMap, so backing
                // out of the stage map can reach it.
                Singleton<BacktrackManager>.Instance.AddStack(PartType.WorldMap);
                Singleton<GameStatus>.Instance.Go(PartType.StageMap);
            }


            UIManager.mInstance.Close(HudType.LoadingPanel, PanelCloseType.Hidden);
        }
        else
        {
            // On this path no screen switch follows; the flag is reset and the panel is closed.
            Singleton<WorldCore>.Instance.OpenNewChapter = false;
            UIManager.mInstance.Close(HudType.LoadingPanel, PanelCloseType.Hidden);
        }
    }

    public override void OnEnterStage()
    {
        base.OnEnterStage();
        EnterInit();

        wayInfo = Singleton<BattleCore>.Instance.GetWay();
        // The battle count equals the number of monster entries. With 3 entries, the message
        // reports MaxBattle 3 and CurrentId 1.
        MaxBattle = Singleton<StageCore>.Instance.StageMonsterList.Count;
        currentId = 1;

        Messenger<WayInfoMsg>.Invoke(StageChannel.Get(StageMsg.set_way_info), new WayInfoMsg { MaxBattle = MaxBattle, CurrentId = currentId });
        // PrePoint has to be set here, because LoadPlayer places the team at this point.
        PrePoint = wayInfo.NextPoint();

        LoadPlayer();

        // BattleHelper is initialised and started only after the player team exists.
        SingletonUnity<BattleHelper>.Instance.Init();
        SingletonUnity<BattleHelper>.Instance.OnStart();
    }

    public override void EnterInit()
    {
        Singleton<StageCore>.Instance.Init();
    }
    public override void LoadPlayer()
    {
        PlayerTeam.Init(PrePoint, Singleton<BattleCore>.Instance.GetPlayer(PrePoint, PlayerTeam));
    }

    public override void LoadMonster()
    {
        // The stage's monster list is handed to BattleCore first. The monsters for PrePoint are
        // then registered for drops before the enemy team is built from them.
        Singleton<BattleCore>.Instance.SetMonster(Singleton<StageCore>.Instance.LoadMonsterList());
        var monsterList = Singleton<BattleCore>.Instance.GetMonster(PrePoint, EnemyTeam);
        Singleton<StageCore>.Instance.InitDropMonster(monsterList);

        EnemyTeam.Init(PrePoint, monsterList);
    }

    public override void OnFightWin()
    {
        base.OnFightWin();

        // If the guide manager does not take over (returns false), the win is finished at once.
        // Otherwise FightStoryOver is passed to it as the callback.
        if (!Singleton<ModuleGuideManager>.Instance.OnStoryGuide(Singleton<GameStatus>.Instance.Status, FightStoryOver))
            FightStoryOver();
    }

    public virtual void FightStoryOver()
    {
        //关卡服务器
        Singleton<StageCore>.Instance.EndStage(PlayerTeam.teamList.Count, true);

        //关卡客户端
        this.BindUpdate(FightWinUpdate);
        // The stage result is reported before BattleHelper ends, and it includes the size of the
        // remaining player team.
        SingletonUnity<BattleHelper>.Instance.OnEnd();
    }

    public override void OnFightFali()
    {
        base.OnFightFali();

        //关卡服务器
        Singleton<StageCore>.Instance.EndStage(PlayerTeam.teamList.Count, false);

        //关卡客户端
        this.BindUpdate(FightFaliUpdate);
        SingletonUnity<BattleHelper>.Instance.OnEnd();
    }

    public override void OnTimeOut()
    {
        base.OnTimeOut();
        // A timeout is treated as a loss, so it reports the same result and binds the same update
        // as OnFightFali.
        OnFightFali();
    }

    public override void OnQuitGame()
    {
        // Quitting reports a loss with an extra -1 argument and reuses the failure update.
        base.OnQuitGame();

        //关卡服务器
        Singleton<StageCore>.Instance.EndStage(PlayerTeam.teamList.Count, false, -1);

        //关卡客户端
        this.BindUpdate(FightFaliUpdate);
        SingletonUnity<BattleHelper>.Instance.OnEnd();
    }
    #endregion 
}
