/*
 * Drives one secret-base battle and the enemy-invade mode on the client. It loads the stage's
 * monster waves and formation heroes, sends start, ready and end messages through Messenger, and
 * turns server replies into result panels. Init must run before LoadMonsterList, because it resets
 * the wave counter to -1 and fills StageMonsterList; each LoadMonsterList call then moves on by
 * one wave. EndStage and SendTimeOut both register OnShowBattleResultHandler on the
 * RefreshMapAward channel before sending the end message. That handler removes itself once it
 * shows the panel, and it reads and clears the award list held by SecretFormationCore. The
 * enemy-invade path keeps selected_hero and hard_level from SendStartBattle until the start reply
 * arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.battle;
using game.module.question;
using game.module.secret;

public class SecretCore : Singleton<SecretCore>
{
	public static int index = -1;

	public PushPvpStart pvpPlayerInfo { get; set; }
	public PushPvpEnd pushPvpEnd { get; set; }

    /// <summary>
    /// One inner list per wave, in the order LoadMonsterList hands them out; Init replaces the
    /// whole list from the stage model's battles.
    /// </summary>
    public List<List<HeroCore>> StageMonsterList = new List<List<HeroCore>>();

    public SecretModel CurrentStageModel;
    public List<ProtoItemInfoRaw> RewardList { get; set; }
    /// <summary>
    /// Heroes built from the current formation by Init; EndStage reads their Hp and Energy,
    /// SendTimeOut zeroes them, and the result panel lists them.
    /// </summary>
    public List<HeroCore> playerMemberList;

    public int monstercount = 0;

    public int heroCount = 0;

    /// <summary>
    /// Index of the wave last handed out by LoadMonsterList; -1 means none yet, so the next call
    /// returns wave 0.
    /// </summary>
    private int currentNumber = -1;

    bool _stageWin = false;

    /// <summary>
    /// Kept from the moment the end message is sent until the RefreshMapAward callback, which shows
    /// the panel with this result.
    /// </summary>
    BattleResultType _battleResultType;

    /// <summary>
    /// Hero ids sent with the last enemy-invade start; the start reply passes them on to
    /// LongExistManager.
    /// </summary>
    public List<int> selected_hero;

	public int m_nPvpMatchType = 0;

	public List<BeanPvpTeamPlayer> m_pPvpMember = new List<BeanPvpTeamPlayer>();
	public S2CPvpViewPanel PvpViewInfo;

    /// <summary>
    /// Difficulty sent as the start message's level, and stored as the stage id when the start
    /// reply arrives.
    /// </summary>
    public int hard_level;

    public int ChallengesNumber = 0;
	public PushCraftMatchStatus craftMatchInfo { get; set; }

	public MatchType m_pMatchType = MatchType.None;

    public SecretCore()
    {
        Debug.Log("Init Stage core");
    }

    public List<int> FreeWeekHeroList = new List<int>();

    public  int m_nWaitTime = 0;
    public float m_fCurTime = 0;

    public RechargeItem m_pRechargeitem;

    public bool m_isShowLvUp;

    /// <summary>
    /// Needs SecretFormationCore.CurSecretId and its formation list to be set first, since the
    /// stage model and the player heroes come from there.
    /// </summary>
    public void Init()
    {

		currentNumber = -1;

		CurrentStageModel = CTable<int, SecretModel, SecretList>.Find(Singleton<SecretFormationCore>.Instance.CurSecretId);

        StageMonsterList.Clear();

        StageMonsterList = Singleton<MonsterCore>.Instance.GetMonsters(CurrentStageModel.battles);

		playerMemberList = Singleton<SecretFormationCore>.Instance.GetFormationHeroList();
        Singleton<BattleCore>.Instance.SetPlayer(playerMemberList);
        //在此进行英雄资源的缓存
        Singleton<ResBuffLoader>.Instance.LoadBattleHeroCore(playerMemberList);
        // Preloads the wave that LoadMonsterList will return first, which is wave 0 right after
        // the counter reset.
        int number = currentNumber + 1;
        if (number >= StageMonsterList.Count)
        {
            number = StageMonsterList.Count;
        }
        Singleton<ResBuffLoader>.Instance.LoadBattleHeroCore(StageMonsterList[number]);

        SoundManager.Instance.PlayMusic(203);

    }

    /// <summary>
    /// 发送 战斗开始 协议
    /// </summary>
    public void SendStartBattle()
    {
        // Fills the message's selected_hero and the local selected_hero with the same defence hero
        // ids, so the start reply forwards exactly what was sent; the battle force is computed
        // from that same list.
        C2SStartEnemyInvade startBattle = new C2SStartEnemyInvade();
        selected_hero = new List<int>();

        for (int index = 0; index < Singleton<SelectHeroCore>.Instance.DefenceHeroListInfo.Count; index++)
        {
            startBattle.selected_hero.Add(Singleton<SelectHeroCore>.Instance.DefenceHeroListId[index]);
            selected_hero.Add(Singleton<SelectHeroCore>.Instance.DefenceHeroListId[index]);
        }

        // hard_level must be set before sending, because the reply reuses it as the stage id.
        startBattle.level = hard_level;
		startBattle.battle_force = DamageTools.GetFightValue (selected_hero);

        Messenger<C2SStartEnemyInvade>.Invoke(ClientNetEvent.C2SStartEnemyInvade.ToString(), startBattle);
    }
    /// <summary>
    /// 获取 剩余挑战次数 协议所需数据
    /// </summary>
    public void SendViewEnemyInvade()
    {
        C2SViewEnemyInvade viewEnemyInvade = new C2SViewEnemyInvade();
        Messenger<C2SViewEnemyInvade>.Invoke(ClientNetEvent.C2SViewEnemyInvade.ToString(), viewEnemyInvade);
    }

    /// <summary>
    /// Sends the starting hp, sp and speed-up as C2SReadyStart; nothing is stored locally.
    /// </summary>
    public void SendLoadPvpSceneReady(int myHp, int mySp, float speedUp)
    {
        C2SReadyStart msg = new C2SReadyStart ();
        msg.init_hp = myHp;
        msg.init_sp = mySp;
        msg.init_speed_up = speedUp;

        Messenger<C2SReadyStart>.Invoke (ClientNetEvent.C2SReadyStart.ToString (), msg);
    }
    /// <summary>
    /// 接收 剩余挑战次数 协议
    /// </summary>
    /// <param name="msg"></param>
    public void ReceiveS2CViewEnemyInvade(S2CViewEnemyInvade msg)
    {
        // Overwrites the stored count rather than adding to it, so the latest reply wins.
        ChallengesNumber = msg.left_attack_count;
    }

    /// <summary>
    /// 接收到开始战斗
    /// </summary>
    /// <param name="msg"></param>
    public void ReceiveS2CStartEnemyInvade(S2CStartEnemyInvade msg)
    {
        Debug.Log("receive S2CStartEnemyInvade");

        //战斗前所带英雄Id的中转
        SingletonUnity<LongExistManager>.Instance.setHeroIds(selected_hero);

        RewardList = msg.reward_items;
        UIManager.mInstance.CloseAll();
        Singleton<BacktrackManager>.Instance.AddStack(PartType.OrcBattleMap);
        ApplicationHelper.LoadLevel("dynamicLoad");

        // Scene and stage ids are set on LongExistManager after LoadLevel is called; hard_level
        // from SendStartBattle becomes the stage id.
        SingletonUnity<LongExistManager>.Instance.setSceneId(103); //赋值sceneId

        SingletonUnity<LongExistManager>.Instance.setStageId(hard_level); //赋值stageId
    }

    /// <summary>
    /// 战斗结束
    /// </summary>
    /// <param name="msg"></param>
    public void ReceiveS2CEndEnemyInvade(game.module.battle.S2CEndEnemyInvade msg)
    {
        Debug.Log("ReceiveS2CEndEnemyInvade!");

        // Server rewards become ItemStruct pairs of template id and count for the panel.
        List<ItemStruct> rewards = new List<ItemStruct>();
        foreach (ProtoItemInfoRaw item in msg.reward_items)
        {
            rewards.Add(new ItemStruct(item.template_id, item.count));
        }

        List<HeroCore> playerHerosInfo = new List<HeroCore>();
        for (int i = 0; i < Singleton<SelectHeroCore>.Instance.DefenceHeroListId.Count; i++)
        {
            int heroId = Singleton<SelectHeroCore>.Instance.DefenceHeroListId[i];

            // theHero is a clone used only for the result panel; a separate newHero, which carries
            // the end-of-battle hp and energy, is added to PlayerCore.heroDic.
            HeroCore theHero = Singleton<PlayerCore>.Instance.CloneHero(heroId);
            theHero.mProtoId = heroId;
            playerHerosInfo.Add(theHero);


            HeroCore newHero = new HeroCore();
            int newHeroHp = 0;
            int newHeroSp = 0;

            // Heroes with no entry in endHeroInfoMap keep hp and sp at 0. Hp is carried as a
            // per-mille of max hp using integer maths: hp 450 of maxHp 1200 gives 450000 / 1200 =
            // 375.
            if(SingletonUnity<LongExistManager>.Instance.endHeroInfoMap.ContainsKey(heroId))
            {
                newHeroHp = (SingletonUnity<LongExistManager>.Instance.endHeroInfoMap[heroId].hp * 1000) / SingletonUnity<LongExistManager>.Instance.endHeroInfoMap[heroId].maxHp;
                newHeroSp = SingletonUnity<LongExistManager>.Instance.endHeroInfoMap[heroId].sp;
            }

            // Scales the per-mille back to this hero's HpMax: 375 with HpMax 2000 gives 750.
            newHero.attribute[AttributeType.Hp] = (newHeroHp * theHero.attribute[AttributeType.HpMax])/1000f; //根据pass战斗获得的值结合英雄总血量算出英雄的当前血量  得到英雄当前血量
            newHero.attribute[AttributeType.Energy] = newHeroSp; //接收到的英雄当前怒气值
            newHero.mProtoId = heroId;
            Singleton<PlayerCore>.Instance.heroDic.Add(heroId, newHero);
        }

        // Rewards are shown only on a win; both outcomes return to the lobby through go2Lobby.
        if (msg.is_win)
        {
            //弹出胜利界面
            BattleResultPanel.Instance.Show(BattleType.SecretBase, BattleResultType.Win, playerHerosInfo, rewards, go2Lobby, -1);
        }
        else
        {
            //弹出失败界面
            BattleResultPanel.Instance.Show(BattleType.SecretBase, BattleResultType.Fail, playerHerosInfo, null, go2Lobby, -1);
        }
    }

    /// <summary>
    /// Switches to the lobby part, then asks Unity to unload assets that are no longer referenced.
    /// </summary>
    public void go2Lobby()
    {
        Singleton<GameStatus>.Instance.Go(PartType.Lobby);
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// 是否自动释放技能
    /// </summary>
    public bool IsAutoSkill()
    {
        return false;
    }

    //怪物波数计数
    public List<HeroCore> LoadMonsterList()
    {
        // Increments before reading, so after Init has reset the counter to -1 the first call
        // gives wave 0; each call uses up one wave.
        currentNumber++;
        return StageMonsterList[currentNumber];
    }



    /// <summary>
    /// Looks up the scene object named WayInfo on every call and returns its WayInfo component.
    /// </summary>
    public WayInfo GetWay()
    {
        GameObject obj = GameObject.Find("WayInfo");
        return obj.GetComponent<WayInfo>();
    }

    /// <summary>
    /// 弹出结算窗口
    /// </summary>
    /// <param name="isWin"></param>
    public void EndStage(bool isWin, int remainMemeberCount, int quitID = 0)
    {
        // Only a win reports survivors: on a loss the loop breaks at once and the message carries
        // an empty hero list. A living hero with npcIndex above 0 is reported as type 2 with its
        // npc number, and any other as type 1 with its proto id. Hp is sent as a rounded-up
        // percent and anger as floored energy; quitID is sent as is_interrupt.
        _stageWin = isWin;
        _battleResultType = isWin ? BattleResultType.Win : BattleResultType.Fail;

        HeroCore heroCore;
        SecretHero secretHero;
        List<SecretHero> secretHeroList = new List<SecretHero>();
        Debug.Log("===========================战斗结束英雄列表Start===========================");
        for (int i = 0; i < Singleton<SecretCore>.Instance.playerMemberList.Count; i++)
        {
            if (!_stageWin)
            {
                break;
            }
            heroCore = Singleton<SecretCore>.Instance.playerMemberList[i];
            Debug.Log("英雄id:" + heroCore.mProtoId + ",npc:" + heroCore.npcIndex + ",Hp:" + Mathf.FloorToInt(heroCore.attribute[AttributeType.Hp])
                + ",Energy" + Mathf.FloorToInt(heroCore.attribute[AttributeType.Energy]));
            // Heroes at 0 hp or below are left out, so the server only sees survivors.
            if (heroCore.attribute[AttributeType.Hp] <= 0)
            {
                continue;
            }

            secretHero = new SecretHero();

            if (heroCore.npcIndex > 0)
            {
                secretHero.hero_id = heroCore.npcIndex;
                secretHero.hero_type = 2;
            }
            else
            {
                secretHero.hero_type = 1;
                secretHero.hero_id = heroCore.mProtoId;
            }

            secretHero.HP = Singleton<SecretFormationCore>.Instance.GetHpRatio(heroCore);
            secretHero.anger = Mathf.FloorToInt(heroCore.attribute[AttributeType.Energy]);
            secretHeroList.Add(secretHero);
        }
        Debug.Log("战斗结束剩余英雄数量:" + secretHeroList.Count);
        Debug.Log("===========================战斗结束英雄列表End===========================");

        C2SSecretWarEnd msg = new C2SSecretWarEnd();
        msg.point_id = Singleton<SecretFormationCore>.Instance.CurSecretMapId;
        msg.copy_id = Singleton<SecretFormationCore>.Instance.CurSecretId;
        msg.result = _stageWin;
        msg.secretHero.AddRange(secretHeroList);
        msg.is_interrupt = quitID;

        // Registered before sending, so that the RefreshMapAward raised by the end reply is
        // caught; the handler removes itself after one call.
        Messenger.AddListener(SecretMapChannel.Get("RefreshMapAward"), OnShowBattleResultHandler);
        Messenger<C2SSecretWarEnd>.Invoke(ClientNetEvent.C2SSecretWarEnd.ToString(), msg);
    }
    /// <summary>
    /// Reports a timeout to the server as result true with no surviving heroes, while the local
    /// panel shows a tie; is_interrupt keeps the message's default value.
    /// </summary>
    public void SendTimeOut()
    {
        _battleResultType = BattleResultType.Tie;
        
        List<SecretHero> secretHeroList = new List<SecretHero>();

        C2SSecretWarEnd msg = new C2SSecretWarEnd();
        msg.point_id = Singleton<SecretFormationCore>.Instance.CurSecretMapId;
        msg.copy_id = Singleton<SecretFormationCore>.Instance.CurSecretId;
        msg.result = true;
        msg.secretHero.AddRange(secretHeroList);

        
        // Zeroes every player hero, so the result panel lists all of them at 0 hp.
        for (int i = 0; i < Singleton<SecretCore>.Instance.playerMemberList.Count; i++)
        {
            HeroCore heroCore = Singleton<SecretCore>.Instance.playerMemberList[i];
            heroCore.attribute[AttributeType.Hp] = 0;
            heroCore.attribute[AttributeType.Energy] = 0;
        }
        
        Messenger.AddListener(SecretMapChannel.Get("RefreshMapAward"), OnShowBattleResultHandler);
        Messenger<C2SSecretWarEnd>.Invoke(ClientNetEvent.C2SSecretWarEnd.ToString(), msg);
    }

    void OnShowBattleResultHandler()
    {
        // Removed first, so that later RefreshMapAward events, which ReceiveS2CSecretRandomAward
        // also raises, don't show the panel again.
        Messenger.RemoveListener(SecretMapChannel.Get("RefreshMapAward"), OnShowBattleResultHandler);

        // StageAwardList empties SecretFormationCore.SecretAwardList as it is read, so these
        // awards are shown once.
        BattleResultPanel.Instance.Show(BattleType.SecretBase, _battleResultType, GetHeroDataList(playerMemberList), StageAwardList, Singleton<GameStatus>.Instance.OnExit, -1);
    }

    /// <summary>
    /// Builds one HeroData per HeroCore, in the same order, carrying the id, the core itself and
    /// its current Hp.
    /// </summary>
    List<HeroData> GetHeroDataList(List<HeroCore> heroCoreList)
    {
        List<HeroData> heroDatas = new List<HeroData>();
        for (int i = 0; i < heroCoreList.Count; i++)
        {
            HeroData heroData = new HeroData();
            heroData.Id = heroCoreList[i].mProtoId;
            heroData.HeroCore = heroCoreList[i];
            heroData.Hp = heroCoreList[i].attribute[AttributeType.Hp];
            heroDatas.Add(heroData);
        }
        return heroDatas;
    }

    /// <summary>
    /// Reading this property clears the shared award list, so a second read returns an empty list.
    /// </summary>
    List<ItemStruct> StageAwardList
    {
        get
        {
            List<SecretAward> Stage = Singleton<SecretFormationCore>.Instance.SecretAwardList;
            List<ItemStruct> itemStructs = new List<ItemStruct>();
            for (int i = 0; i < Stage.Count; i++)
            {
                itemStructs.Add(new ItemStruct(Stage[i].award_id, Stage[i].award_cnt));
            }
            Singleton<SecretFormationCore>.Instance.SecretAwardList.Clear();
            return itemStructs;
        }
    }
}
