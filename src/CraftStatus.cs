/*
 * Runs the craft battle mode as one part of the game state machine. OnWait closes every panel,
 * records the craft scene id, shows the PVP loading panel and loads the "MultiPvp" level. OnEnter
 * then swaps the PvpManager on the GameControll object for a CraftManager, spawns and places both
 * teams from the stored match info, sets up the camera and, after one fixed update, reports that
 * loading is finished. A PushCraftStart message from the server starts the fight through
 * beginBattle. Battle state sits on the CraftManager singleton: livingObjs, heroDataMap keyed by
 * uuid, MySide, EnemyPlayerId and masterGo.
 */
using game.module.battle;
using game.module.question;
using System.Collections.Generic;
using UnityEngine;


public class CraftStatus:PartBase<CraftSceneType>
{
    public override void OnWait()
    {
        base.OnWait();

        UIManager.mInstance.CloseAll();
        SingletonUnity<LongExistManager>.Instance.setSceneId(ConstGame.CRAFT_ID);
        PvpLoadingPanel loadingPanel = UIManager.mInstance.Open<PvpLoadingPanel>(HudType.PvpLoadingPanel);
        Application.LoadLevel("MultiPvp");
    }

    public override void OnEnter()
    {
        base.OnEnter();

        GameObject GameControll = GameObject.Find("GameControll");
        // Object.Destroy only takes effect at the end of the frame, so for the rest of this frame
        // GameControll carries both PvpManager and CraftManager.
        Object.Destroy(GameControll.GetComponent<PvpManager>());
        // CraftManager is attached before loadPlayers, which fills livingObjs, heroDataMap and the
        // side fields on SingletonUnity<CraftManager>.Instance. The ready message and beginBattle
        // read them later.
        GameControll.AddComponent<CraftManager>();
        loadPlayers();

        // This listener is removed again in OnExit. Until the push arrives, BattleStatus stays
        // NOTSTART.
        Messenger<PushCraftStart>.AddListener(ServerNetEvent.PushCraftStart.ToString(), ReceivePushCraftStart);
        SingletonUnity<CraftManager>.Instance.BattleStatus = BattleStatus.NOTSTART;

        SoundManager.Instance.PlayMusic(203);

        //延迟发送准备消息
        SingletonUnity<CraftManager>.Instance.StartCoroutine(delaySendReadyMsg(0.1f));
       // beginBattle later fetches CraftUiMain from HudType.CraftMainPanel, so that panel has to
       // be opened here first.
       UIManager.mInstance.Open(HudType.CraftMainPanel, HudType.TipsPanel);
    }

    /// <summary>
    /// Yields a single WaitForFixedUpdate and then sends, so the ready message goes out one physics
    /// step after OnEnter rather than during it.
    /// </summary>
    private System.Collections.IEnumerator delaySendReadyMsg(float delayTime)
    {
        yield return new WaitForFixedUpdate();
        sendReadyMsg();
    }

    /// <summary>
    /// loadPlayers arranges that key 0 of livingObjs holds the local player's heroes, so only the
    /// local team is reported to the server.
    /// </summary>
    private void sendReadyMsg()
    {
        //发消息开始准备
        HashSet<GameObject> myGos = SingletonUnity<CraftManager>.Instance.livingObjs.Get(0);
        Singleton<CraftNet>.Instance.sendCraftLoadingFinish(myGos);
    }

    public override void OnExit()
    {
        // Once the listener is removed, a PushCraftStart that arrives after exit no longer reaches
        // beginBattle. Leaving this part then always goes on to the lobby.
        Messenger<PushCraftStart>.RemoveListener(ServerNetEvent.PushCraftStart.ToString(), ReceivePushCraftStart);
        base.OnExit();
        Singleton<GameStatus>.Instance.Go(PartType.Lobby);
    }

    public void ReceivePushCraftStart(PushCraftStart msg)
    {
        // Uses close type Hidden for the loading panel, then starts the battle.
        UIManager.mInstance.Close(HudType.LoadingPanel, PanelCloseType.Hidden);
        beginBattle();
    }

    private void initCamera()
    {
    }

    private static void OnClearLoadingPanelHandler()
    {
        UIManager.mInstance.Close(HudType.PvpLoadingPanel, PanelCloseType.Hidden);
    }

    private void loadPlayers()
    {
        // Stage row 108 of the Orc stage table supplies the scene-specific data here: the waypoint
        // path prefab, both spawn points and the camera settings string.
        OrcStageModel orcStageModel = CTable<int, OrcStageModel, OrcStageList>.Find(108);
        Object waywaypath = Resources.Load(orcStageModel.way_path);

        GameObject wayPath = Object.Instantiate(waywaypath, Vector3.zero, Quaternion.identity) as GameObject;
        // Only the first two path nodes are used. Their difference gives each team's facing
        // direction, so the path needs at least two nodes.
        List<Vector3> waypoints = wayPath.GetComponent<iTweenPath>().nodes;

        PushCraftMatchStatus craftMatchInfo = Singleton<SecretCore>.Instance.craftMatchInfo;

        // New collections are created on each entry, so these maps hold no heroes from an earlier
        // match.
        SingletonUnity<CraftManager>.Instance.livingObjs = new Map<int, HashSet<GameObject>>();
        HashSet<GameObject> myGos = new HashSet<GameObject>();
        HashSet<GameObject> enemyGos = new HashSet<GameObject>();
        SingletonUnity<CraftManager>.Instance.livingObjs.Bind(0, myGos);
        SingletonUnity<CraftManager>.Instance.livingObjs.Bind(1, enemyGos);

        SingletonUnity<CraftManager>.Instance.heroDataMap = new Map<int, CraftStatusController>();
        SingletonUnity<CraftManager>.Instance.uiSkillList = new List<HeroAndSkill>();

        // match_player[0] plays the LEFT side and match_player[1] the RIGHT. If the local player
        // is not entry 0, the race keys swap so that key 0 of livingObjs still receives the local
        // player's heroes, and the enemy id is taken from entry 0.
        int ownRace = 0;
        int enemyRace = 1;

        SingletonUnity<CraftManager>.Instance.MySide = PVP_SIDE.LEFT;
        SingletonUnity<CraftManager>.Instance.EnemyPlayerId = craftMatchInfo.match_player[1].player_id;
        if (craftMatchInfo.match_player[0].player_id != NetData.mPlayerData.mID)
        {
            ownRace = 1;
            enemyRace = 0;
            SingletonUnity<CraftManager>.Instance.MySide = PVP_SIDE.RIGHT;
            SingletonUnity<CraftManager>.Instance.EnemyPlayerId = craftMatchInfo.match_player[0].player_id;

        }

        GameObject masterGo = null;
        GameObject leftShortestEnymyGo = null;
        GameObject rightShortestEnymyGo = null;

        // Because disA starts at 8, only a hero with attack_distance below 8 can become a team's
        // anchor. The smallest distance wins and ties go to the earlier hero. With none below 8
        // the anchor stays null. Example: distances 9, 3, 3 pick the second hero.
        float disA = 8;

        // counter runs across both teams and gives each hero its uuid. With three heroes a side,
        // the left team gets 1 to 3 and the right team 4 to 6.
        int counter = 1;
        // born_position and enemy_position are "X_Z" strings. "_"[0] is the char '_', and the
        // invariant culture expects '.' as the decimal separator. Spawn height is fixed at 0.
        string[] myPos = orcStageModel.born_position.Split("_"[0]);
        float myPosX = float.Parse(myPos[0], System.Globalization.CultureInfo.InvariantCulture);
        float myPosZ = float.Parse(myPos[1], System.Globalization.CultureInfo.InvariantCulture);

        foreach (IOHeroSimpleInfo theHeroInfo in craftMatchInfo.match_player[0].heros)
        {
            int templateId = theHeroInfo.template_id;
            OrcHeroModel hero = CTable<int, OrcHeroModel, OrcHeroList>.Find(templateId);
            Object hahaha = Resources.Load(hero.model);

            GameObject heroModel = Object.Instantiate(hahaha, Vector3.zero, Quaternion.identity) as GameObject;


            // --更新友方最近攻击距离
            if (hero.attack_distance < disA)
            {
                disA = hero.attack_distance;
                leftShortestEnymyGo = heroModel;
            }

            //初始化英雄
            initPlayer(craftMatchInfo.match_player[0].player_id, theHeroInfo, heroModel, ownRace, counter++, PVP_SIDE.LEFT);

        }

        // Reset so the right team picks its own anchor, independent of the left team's distances.
        disA = 8;

        string[] enyPos = orcStageModel.enemy_position.Split("_"[0]);
        float enyPosX = float.Parse(enyPos[0], System.Globalization.CultureInfo.InvariantCulture);
        float enyPosZ = float.Parse(enyPos[1], System.Globalization.CultureInfo.InvariantCulture);
        foreach (IOHeroSimpleInfo theHeroInfo in craftMatchInfo.match_player[1].heros)
        {
            int templateId = theHeroInfo.template_id;
            OrcHeroModel hero = CTable<int, OrcHeroModel, OrcHeroList>.Find(templateId);
            Object hahaha = Resources.Load(hero.model);

            GameObject heroModel = Object.Instantiate(hahaha, Vector3.zero, Quaternion.identity) as GameObject;

            initPlayer(craftMatchInfo.match_player[1].player_id, theHeroInfo, heroModel, enemyRace, counter++, PVP_SIDE.RIGHT);

            if (hero.attack_distance < disA)
            {
                disA = hero.attack_distance;
                rightShortestEnymyGo = heroModel;
            }
        }


        // Because key 0 always holds the local heroes, the ternaries resolve to the left team
        // (match_player[0]) in this call and to the right team in the next, whichever side is
        // local. Each team is laid out around its own spawn point, facing along the path from its
        // own end.
        initMyGoPosition(SingletonUnity<CraftManager>.Instance.MySide == PVP_SIDE.LEFT ? myGos : enemyGos, leftShortestEnymyGo, new Vector3(myPosX, 0, myPosZ), waypoints[1]-waypoints[0]);

        initMyGoPosition(SingletonUnity<CraftManager>.Instance.MySide == PVP_SIDE.RIGHT ? myGos : enemyGos, rightShortestEnymyGo, new Vector3(enyPosX, 0, enyPosZ), waypoints[0] - waypoints[1]);

        // masterGo is the local side's anchor and becomes the camera target. It is null when no
        // local hero has attack_distance below 8.
        if (SingletonUnity<CraftManager>.Instance.MySide == PVP_SIDE.LEFT)
            masterGo = leftShortestEnymyGo;
        else
            masterGo = rightShortestEnymyGo;

        SingletonUnity<CraftManager>.Instance.masterGo = masterGo;


        //调摄像机相关参数
        string cameraSet = orcStageModel.camera_set;
        // camera_set needs at least eight '_'-separated numbers, read in order as zoom speed,
        // moving speed, rotate speed, rotate angle, distance, view angle, shake intensity and
        // count. A shorter string throws when indexed.
        string[] camArgs = cameraSet.Split("_"[0]);

        MouseFollow_ForRPG_CSharp camera_scripts = Camera.main.gameObject.AddComponent<MouseFollow_ForRPG_CSharp>();
        camera_scripts.target = SingletonUnity<CraftManager>.Instance.masterGo = masterGo;
        camera_scripts.ZoomSpeed = float.Parse(camArgs[0], System.Globalization.CultureInfo.InvariantCulture);
        camera_scripts.MovingSpeed = float.Parse(camArgs[1], System.Globalization.CultureInfo.InvariantCulture);
        camera_scripts.RotateSpeed = float.Parse(camArgs[2], System.Globalization.CultureInfo.InvariantCulture);
        camera_scripts.RotateAngle = float.Parse(camArgs[3], System.Globalization.CultureInfo.InvariantCulture);
        camera_scripts.distance = float.Parse(camArgs[4], System.Globalization.CultureInfo.InvariantCulture);
        camera_scripts.ViewAngle = float.Parse(camArgs[5], System.Globalization.CultureInfo.InvariantCulture);
        camera_scripts.shakeIntensity = float.Parse(camArgs[6], System.Globalization.CultureInfo.InvariantCulture);
        camera_scripts.count = float.Parse(camArgs[7], System.Globalization.CultureInfo.InvariantCulture);



    }


    /// <summary>
    /// Attaches a CraftStatusController to the spawned model and fills it from the hero table row,
    /// a HeroCore built from the network info, and the bean derived from both. Hp and sp start at
    /// the bean's hp and init_sp, and the state starts idle. The hero is then registered under its
    /// race key in livingObjs and under uuid in heroDataMap.
    /// </summary>
    private void initPlayer(int player_id, IOHeroSimpleInfo heroSimpleInfo, GameObject heroGo, int theRace, int uuid, PVP_SIDE aSide)
    {
        CraftStatusController controller = heroGo.AddComponent<CraftStatusController>();

        int templateId = heroSimpleInfo.template_id;
        HeroCore heroCore = initHeroCore(heroSimpleInfo);
        OrcHeroModel model = CTable<int, OrcHeroModel, OrcHeroList>.Find(templateId);
        OrcHeroBean bean = OrcGamePlay.genereateHeroBean(model, heroCore);

        controller.heroModel = model;
        controller.heroBean = bean;
        controller.heroCore = heroCore;
        controller.voState = new CraftStateIdle(heroGo);
        controller.PlayerId = player_id;
        controller.raceType = theRace;
        controller.myHp = bean.hp;
        controller.mySp = bean.init_sp;
        controller.uuid = uuid;

        OrcGamePlay.initSkillOrder(model, controller);

        SingletonUnity<CraftManager>.Instance.livingObjs.Get(theRace).Add(heroGo);
        SingletonUnity<CraftManager>.Instance.heroDataMap.Bind(uuid, controller);
    }

    /// <summary>
    /// Builds the HeroCore from the network stats, then rebuilds mRuneAttributes. Each rune's item
    /// row has a '-'-separated function string; GetAttributeAddition turns each piece into an
    /// attribute type and value, and values of the same type are summed. Example: two pieces giving
    /// type 3 with 10 and 15 leave mRuneAttributes[3] at 25.
    /// </summary>
    private HeroCore initHeroCore(IOHeroSimpleInfo heroNetInfo)
    {
        HeroCore core
        = new HeroCore(heroNetInfo.template_id,
            heroNetInfo.level,
            heroNetInfo.star_count,
            heroNetInfo.advance_grade,
            -1,
            -1,
            heroNetInfo.equip_info,
            heroNetInfo.skill_level,
            false,
            false);

        // Cleared first so that only this hero's current runes are counted.
        core.mRuneAttributes.Clear();
        if (heroNetInfo.rune_info.Count > 0)
        {
            ItemsModel model;
            int attributeType = 0;
            int attributeValue = 0;
            for (int i = 0; i < heroNetInfo.rune_info.Count; i++)
            {
                model = CTable<int, ItemsModel, ItemsList>.Find(heroNetInfo.rune_info[i]);
                string functionStr = model.function;
                string[] functionArray = functionStr.Split('-');
                for (int j = 0; j < functionArray.Length; j++)
                {
                    core.GetAttributeAddition(model, functionArray[j], out attributeValue, out attributeType);
                    if (core.mRuneAttributes.ContainsKey(attributeType))
                    {
                        core.mRuneAttributes[attributeType] += attributeValue;
                    }
                    else
                    {
                        core.mRuneAttributes.Add(attributeType, attributeValue);
                    }
                }
            }
        }
        return core;
    }

    /// <summary>
    /// Initialises the UI and switches the battle to PROGRESS. It then collects the uuid of every
    /// enemy hero (key 1) and sends each local hero a chase order carrying that whole list, before
    /// the UI battle start. With no enemies the list goes out empty.
    /// </summary>
    private void beginBattle()
    {
        //开始攻击
        CraftUiMain ui = UIManager.mInstance.GetTarget<CraftUiMain>(HudType.CraftMainPanel);
        ui.Init();
        SingletonUnity<CraftManager>.Instance.BattleStatus = BattleStatus.PROGRESS;
        HashSet<GameObject> myGos = SingletonUnity<CraftManager>.Instance.livingObjs.Get(0);
        HashSet<GameObject> enemyGos = SingletonUnity<CraftManager>.Instance.livingObjs.Get(1);
        List<int> nums = new List<int>();
        foreach (GameObject go in enemyGos)
        {
            nums.Add(go.GetComponent<VoStatusControll>().uuid);
        }

        foreach (GameObject go in myGos)
        {
            Singleton<CraftNet>.Instance.sendSwitchStatus(go, PVP_STATE.PVP_STATE_CHASE, nums, 0, true, 0);
        }

        ui.startBattle();

    }


    //初始化我方自己的位置
    protected void initMyGoPosition(HashSet<GameObject> myGos, GameObject masterGo, Vector3 adjustTargetPosition, Vector3 pathTowardVec3)
    {
        // The anchor is skipped here and placed last, on the exact spawn point. When the anchor is
        // null, every hero counts as "other" and none stands on the spawn point.
        List<GameObject> otherGos = new List<GameObject>();

        foreach (GameObject aGo in myGos)
        {
            if (aGo == masterGo)
                continue;
            otherGos.Add(aGo);
        }

        // Sorted by ascending attack distance, so shorter-range heroes take the ranks nearest the
        // anchor.
        otherGos.Sort((GameObject go1, GameObject go2) =>
        {
           
            VoStatusControll sc1 = go1.GetComponent<VoStatusControll>();
            VoStatusControll sc2 = go2.GetComponent<VoStatusControll>();
            return sc1.getAttackDistance().CompareTo(sc2.getAttackDistance());
        });

        
        for (int i = 0; i < otherGos.Count; ++i)
        {
            GameObject otherHero = otherGos[i];

            //调整其他英雄位置
            Vector3 offsetX = pathTowardVec3.normalized * 1.3f * (i + 1); //偏移量
            // Hero i stands 1.3*(i+1) units behind the anchor along the path direction and 1.8
            // units to one side, the side alternating with parity. i=0 and i=2 share a side at 1.3
            // and 3.9 units back; i=1 is on the other side at 2.6 units back.
            Vector3 offsetZ = Quaternion.Euler(new Vector3(0, ((i+1) % 2) == 0 ? -90 : 90, 0)) * pathTowardVec3.normalized * 1.8f;

            Vector3 newPosition = adjustTargetPosition - offsetX + offsetZ;

            otherHero.transform.position = newPosition;
        }

        //调整主角闪现位置
        if (masterGo != null)
            masterGo.transform.position = adjustTargetPosition;
    }
}
