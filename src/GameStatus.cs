/*
 * Keeps the game's current screen as one IPart chosen from a PartType table, and forwards
 * lifecycle calls to it. The constructor binds one part instance per PartType. Some classes serve
 * several types through separate instances, such as HeroTavernStatus for HeroTavern and WorldTree,
 * and GodsWarStatus for the four GodsWar types. Go and TaskGo switch parts, push the switch onto
 * the BacktrackManager stack and call OnWait; several parts call OnEnter from their own OnWait.
 * CurrentPart is static and shared by the forwarding methods, so OnWait, OnExit, Update, Goto,
 * SetParams and DoAction need a part chosen first.
 */
using UnityEngine;

public class GameStatus : Singleton<GameStatus>,IPart
{
    public PartType Status;

    /// <summary>
    /// Set by OnExit to the part being left. Because it is static, the previous PartType stays
    /// readable after the switch.
    /// </summary>
    public static PartType BeforType;

    public Map<PartType, IPart> dicPart = new Map<PartType, IPart>();



    public GameStatus()
    {
        dicPart.Bind(PartType.Login,new LoginStatus());
        dicPart.Bind(PartType.Logo, new LogoStatus());
        dicPart.Bind(PartType.Lobby, new LobbyStatus());
        dicPart.Bind(PartType.Stage, new StageStatus());
        dicPart.Bind(PartType.Secret, new SecretStatus());
        dicPart.Bind(PartType.Tower, new TowerStatus());
        dicPart.Bind(PartType.TowerMap, new TowerMapStatus());
        dicPart.Bind(PartType.Mailbox, new MailBoxStatus());
        dicPart.Bind(PartType.SecretMap, new SecretMapStatus());
        dicPart.Bind(PartType.TimeTurntable, new TimeTurntableStatus());
        dicPart.Bind(PartType.Shop, new ShopNormalStatus());
        dicPart.Bind(PartType.Quartermaster, new ShopQuartermasterStatus());
        dicPart.Bind(PartType.HeroMsg, new HeroMsgStatus());
        dicPart.Bind(PartType.HeroTavern, new HeroTavernStatus());
        dicPart.Bind(PartType.WorldTree, new HeroTavernStatus());
        dicPart.Bind(PartType.Bag, new BagStatus());
        dicPart.Bind(PartType.WorldMap, new WorldMapStatus());
        dicPart.Bind(PartType.StageMap, new StageMapStatus());
        dicPart.Bind(PartType.BattleSummary, new BattleSummaryStatus());
        dicPart.Bind(PartType.SweepResult, new SweepResultStatus());
        dicPart.Bind(PartType.MoneyTree, new MoneyTreeStatus());
        dicPart.Bind(PartType.PvpEntrances, new ArenaStatus());
        dicPart.Bind(PartType.BossGuide, new BossGuideStatus());
        dicPart.Bind(PartType.Rank, new RankStatus());
        dicPart.Bind(PartType.MoneyExp, new BossMapStatus());
        dicPart.Bind(PartType.Home, new HomeStatus());
        dicPart.Bind(PartType.Compose, new ComposeStatus());
        dicPart.Bind(PartType.BossBattle, new BossBattleStatus());
        dicPart.Bind(PartType.ArenaBattle, new ArenaBattleStatus());
        dicPart.Bind(PartType.Award, new AwardStatus());
        dicPart.Bind(PartType.Recharge, new RechargeStatus());
        dicPart.Bind(PartType.FirstRecharge, new FirstRecharge());
        dicPart.Bind(PartType.Society, new SocietyStatus());
        dicPart.Bind(PartType.Task, new TaskStatus());
        dicPart.Bind(PartType.TiLi, new TiLiStatus());
        dicPart.Bind(PartType.HeroAssist, new HeroAssistStatus());
        dicPart.Bind(PartType.Setting, new OptionStatus());
        dicPart.Bind(PartType.Enhance, new AlchemyStatus());
        dicPart.Bind(PartType.RuneFusion, new RuneFusionStatus());
        dicPart.Bind(PartType.OperationalActivityGrenaral, new OperationalActivityGrenaralStatus());
        dicPart.Bind(PartType.OperationalActivityAnswer, new OperationalActivityAnswerStatus());
        dicPart.Bind(PartType.ArenaReplayBattle, new RePlayStatus());
        dicPart.Bind(PartType.PvpRoom, new PvpRoomStatus());
        dicPart.Bind(PartType.PvpScene, new PvpSceneStatus());
        dicPart.Bind(PartType.TSkillPart, new TSkillStatus());
        dicPart.Bind(PartType.Friends, new FriendsStatus());
        dicPart.Bind(PartType.CraftScene, new CraftStatus());
        dicPart.Bind(PartType.Pvp, new PvpEntrancesStatus());

        dicPart.Bind(PartType.GodsWar, new GodsWarStatus());
        dicPart.Bind(PartType.GodsWarChoseHero, new GodsWarStatus());
        dicPart.Bind(PartType.GodsWarBattleResult, new GodsWarStatus());
        dicPart.Bind(PartType.GodsWarRank, new GodsWarStatus());
    }

    public static IPart CurrentPart = null;

    public void Init()
    {
        // Keeps running when the app loses focus, disables screen dimming (-1 is Unity's
        // SleepTimeout.NeverSleep) and caps rendering at 30 frames per second, all before the
        // config tables load.
        Application.runInBackground = true;
        Screen.sleepTimeout = -1;
        Application.targetFrameRate = 30;

        LanguageCTable.Init();
        ItemsCTable.Init();
        TaskCTable.Init();
        ExpCTable.Init();
        EnchantCTable.Init();
        EnchantqualityCTable.Init();
        EquipInformationCTable.Init();
        WorldCTable.Init();
        MapCTable.Init();
        StageCTable.Init();
        MapPlusCTable.Init();
        MonsterCTable.Init();
        BattleRatioCTable.Init();
        BattleMonsterCTable.Init();
        HudResCTable.Init();
        BattleSettingCTable.Init();
        HeroCTable.Init();
        SkillCTable.Init();
        SkillActionTable.Init();
        SceneResCTable.Init();
        EffectCTable.Init();
        SoundResCTable.Init();
        ModelCTable.Init();
        BoneCTable.Init();
        RenderCTable.Init();
        RandomSurnamesCTable.Init();
        RandomNameCTable.Init();
        RandomName.Init();
        MailCTable.Init();
        SecretMapCTable.Init();
        SecretSoldierCTable.Init();
        SecretCTable.Init();
        CompetitiveRewardCTable.Init();
        GuildIconCTable.Init();
        RobotCTable.Init();
        CompetitiveListCTable.Init();
        TowerCTable.Init();
        OthersCTable.Init();
        AwardCTable.Init();
        SystemModuleCTable.Init();
        VIPCTable.Init();
        RechargeCTable.Init();
        SignCTable.Init();
        OnlineAwardCTable.Init();
        HeChengCTable.Init();
        laboratoryStageCTable.Init();
        laboratoryTotalCTable.Init();
        ImmunityCTable.Init();
        GuideCTable.Init();
        DialogCTable.Init();
        LikingCTable.Init();
        ModuleGuideCTable.Init();
        TaskModuleMapCTable.Init();

        PlayerHeadFrameCTable.Init();
        LocalNotificationCTable.Init();
        InviteCTable.Init();
        ResDependCTable.Init();
        BaseHeadCircleCTable.Init();

        CombatBuffCTable.Init();

        OrcMapCTable.Init();
        OrcChapterCTable.Init();
        OrcHeroCTable.Init();
        OrcItemCTable.Init();
        OrcFumoCTable.Init();
        OrcBossCTable.Init();
        OrcSkillCTable.Init();
        OrcStageCTable.Init();
        WheelStageCTable.Init();
        
        OrcPassiveSkillCTable.Init();
        OrcNewGuideCTable.Init();
        OrcNewGuideChatCTable.Init();
        HeadFrameCTable.Init();
        RuneCombineCTable.Init();
        EnemyInvadeCTable.Init();
        EnemyInvadeBattleCTable.Init();
        EnemyInvadeGuideCTable.Init();
        PvpScoreCTable.Init();
        PvpRewardCTable.Init();
    }

    /// <summary>
    /// Status and CurrentPart change before the module check. For a module that is not open, the
    /// new part is still recorded, but nothing is pushed to the backtrack stack and OnWait is not
    /// called. Otherwise, non-empty args reach the part through SetParams before OnWait. For
    /// example, Go(PartType.HeroMsg, heroInfo, heroCore) lets HeroMsgStatus show that hero on
    /// entry. An unbound type is skipped after the stack push.
    /// </summary>
    public void Go(PartType partType, params object[] args)
    {   
        this.Status = partType;
        CurrentPart = dicPart.Get(partType);
        Debug.Log("[GameStatus => Go()]==>PartType:"+partType);

        //功能开启
        if (!GameAssistManager.GetModuleCanOpen(partType))
        {
            return;
        }

        Singleton<BacktrackManager>.Instance.AddStack(partType, args);
        if (CurrentPart != null)
        {
            if (args.Length > 0)
            {
                CurrentPart.SetParams(args);
            }
            CurrentPart.OnWait();
        }
    }

    /// <summary>
    /// TaskGo differs from Go in several ways. The stack push happens before the open check, with
    /// the int array as a single element, and CurrentPart only changes when the module is open.
    /// Args go through Goto rather than SetParams. Tab menus are cleared before entry and, after
    /// OnWait, told to auto-jump to the labels that CFTools.AddIntList parses from jumpLabel.
    /// </summary>
    public void TaskGo(PartType partType,string jumpLabel,params int[] args)
    {
        this.Status = partType;
        Singleton<BacktrackManager>.Instance.AddStack(partType,new object[] { args });
        if (!GameAssistManager.GetModuleCanOpen(partType))
        {
            return ;
        }
        CurrentPart = dicPart.Get(partType);
        if (CurrentPart != null)
        {
            Singleton<TabMenuManager>.Instance.ClearAll();
            if (args.Length > 0)
            {
                CurrentPart.Goto(args);
            }
            CurrentPart.OnWait();

            Singleton<TabMenuManager>.Instance.ActiveAutoJump(partType,CFTools.AddIntList(jumpLabel) );
        }
    }

    /// <summary>
    /// Enters a part at once with OnWait then OnEnter, skipping the open check, the backtrack stack
    /// and parameters. The type must be bound, because CurrentPart is used without a null check.
    /// </summary>
    public void GoNoWait(PartType partType)
    {
        this.Status = partType;
        CurrentPart = dicPart.Get(partType);
        CurrentPart.OnWait();
        CurrentPart.OnEnter();
    }

    public void OnWait()
    {
        UIManager.mInstance.Open(HudType.LoadingPanel);
        CurrentPart.OnWait();
    }

    public void OnEnter()
    {
        if (CurrentPart!=null)
        {
            CurrentPart.OnEnter();
        }
    }

    public void OnExit()
    {
        // Saved before the current part exits, so BeforType still names the part being left after
        // Go picks the next one.
        BeforType = this.Status;
        CurrentPart.OnExit();
    }


    public override void ClearSingletion()
    {
        
    }

    /// <summary>
    /// Of the forwarding methods, only Clear and OnEnter check for a null CurrentPart.
    /// </summary>
    public void Clear()
    {
        if (CurrentPart!=null)
        {
            CurrentPart.Clear();
        }        
    }

    public void Update()
    {
        CurrentPart.Update();
    }

    public void Goto(params int[] args)
    {
        CurrentPart.Goto(args);
    }

    public void SetParams(params object[] args)
    {
        CurrentPart.SetParams(args);
    }

    public void DoAction(object actionObj)
    {
        CurrentPart.DoAction(actionObj);
    }
}
