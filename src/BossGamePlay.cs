/*
 * Sets up a boss battle. start spawns the map, the path, the player's heroes around a born point,
 * the monsters listed in the boss row and the follow camera. update later sends the boss
 * health-bar setup, once. The row is found by LongExistManager's stage id, not by gamePlayId.
 * start fills the shared _battleManager state (livingObjs sides 0 and 1, masterGo, pathVec3) and
 * keeps the last spawned monster in _bossCtrl. update reads _bossCtrl, so start must run before
 * the first update.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using game.module.boss;


public class BossGamePlay : OrcGamePlay {
    /// <summary>
    /// Stays false until update has sent the health-bar message, which makes that send happen once
    /// per instance.
    /// </summary>
    private bool _isBossBloodInit;
    /// <summary>
    /// Controller of the last monster spawned in start; null until start has run.
    /// </summary>
    private VoStatusControll _bossCtrl;

    public BossGamePlay(OrcBattleManager pBattleManager)
        : base(pBattleManager) {
        _isBossBloodInit = false;
    }

    public override void start(int gamePlayId) {

        //客户端传入的是区域id
        int stageId = SingletonUnity<LongExistManager>.Instance.getStageId();
        OrcBossModel orcSceneModel = CTable<int, OrcBossModel, OrcBossList>.Find(stageId);

        _battleManager.camera_set = orcSceneModel.camera_set;

        UnityEngine.Object mapRes = Resources.Load(orcSceneModel.scene);
        GameObject o = GameObject.Instantiate(mapRes) as GameObject;
        Transform oToChild = o.transform.Find("follow_camera");
        if (oToChild != null) {
            oToChild.rotation = Quaternion.Euler(Vector3.zero);
            oToChild.transform.parent = Camera.main.transform;
            oToChild.localPosition = Vector3.zero;
        }

        UnityEngine.Object wayRes = Resources.Load(orcSceneModel.way_path);
        GameObject way_go = (GameObject)GameObject.Instantiate(wayRes, Vector3.zero, Quaternion.identity);
        iTweenPath path = way_go.GetComponent<iTweenPath>();
        // Only the path's node list is kept. Unlike the arena setup, no formation step uses it to
        // arrange the heroes here.
        _battleManager.pathVec3 = path.nodes;
        _battleManager.wayPath = "path";

        _battleManager.uiSkillList = new List<HeroAndSkill>();
        _battleManager.enemyUiSkills = new List<HeroAndSkill>();

        List<int> ids = SingletonUnity<LongExistManager>.Instance.getHeroIds();

        HashSet<GameObject> hsMe = new HashSet<GameObject>();
        _battleManager.livingObjs.Bind(0, hsMe);

        GameObject master = null;
        float attack_distance_temp = float.MaxValue;

        int uuid_index = 1;

        // Each hero spawns at the born point plus its own random offset of up to 2 on x and on z,
        // so positions differ between heroes and between runs. born_position is parsed again on
        // every pass, with the same result each time.
        for (int i = 0; i < ids.Count; i++) {
            int id = ids[i];

            string[] myBornPosition = orcSceneModel.born_position.Split('_');
            float myBorn_x = float.Parse(myBornPosition[0], System.Globalization.CultureInfo.InvariantCulture);
            float myBorn_y = float.Parse(myBornPosition[1], System.Globalization.CultureInfo.InvariantCulture);

            float modifyX = UnityEngine.Random.Range(-2f, 2f) + myBorn_x;
            float modifyY = UnityEngine.Random.Range(-2f, 2f) + myBorn_y;

            OrcHeroModel orcHeroModel = CTable<int, OrcHeroModel, OrcHeroList>.Find(id);
            UnityEngine.Object res = Resources.Load(orcHeroModel.model);
            GameObject go = GameObject.Instantiate(res, new Vector3(modifyX, 0f, modifyY), Quaternion.identity) as GameObject;

            go.tag = "race_my";
            VoStatusControll voStatusControll = go.AddComponent<VoStatusControll>();
            voStatusControll.OwnPlayerId = NetData.mPlayerData.mID;
            voStatusControll.heroModel = orcHeroModel;
            voStatusControll.raceType = 0;
            voStatusControll.uuid = uuid_index++;
            voStatusControll.skillIndex = 0;
            initSkillOrder(orcHeroModel, voStatusControll);

            // Same rule as the arena: the shortest attack_distance becomes master, with the first
            // hero winning a tie. With no heroes, master stays null.
            if (orcHeroModel.attack_distance < attack_distance_temp) {
                attack_distance_temp = orcHeroModel.attack_distance;
                master = go;
            }


            HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(id);

            voStatusControll.heroCore = heroCore;

            OrcHeroBean heroBean = genereateHeroBean(orcHeroModel, heroCore);
            voStatusControll.heroBean = heroBean;

            voStatusControll.myHp = heroBean.hp;
            voStatusControll.mySp = heroBean.init_sp;

            SingletonUnity<OrcBattleManager>.Instance.myBaseInfoList.Add(new HeroSimpleInfoBean(voStatusControll.uuid, id, heroCore.mLevel, heroCore.mQuality, heroCore.mStar));

            hsMe.Add(go);
        }

        _battleManager.masterGo = master;


        // camera_set's eight underscore-separated numbers go to the camera fields by index 0..7. A
        // string with fewer fields throws at the first missing index.
        string cameraSet = orcSceneModel.camera_set;
        //"8_25_180_-8_5_-45_8_5"
        string[] cameraSetSplit = cameraSet.Split('_');
        MouseFollow_ForRPG_CSharp mc = Camera.main.gameObject.AddComponent<MouseFollow_ForRPG_CSharp>();
        mc.target = _battleManager.masterGo;
        mc.ZoomSpeed = float.Parse(cameraSetSplit[0], System.Globalization.CultureInfo.InvariantCulture);
        mc.MovingSpeed = float.Parse(cameraSetSplit[1], System.Globalization.CultureInfo.InvariantCulture);
        mc.RotateSpeed = float.Parse(cameraSetSplit[2], System.Globalization.CultureInfo.InvariantCulture);
        mc.RotateAngle = float.Parse(cameraSetSplit[3], System.Globalization.CultureInfo.InvariantCulture);
        mc.distance = float.Parse(cameraSetSplit[4], System.Globalization.CultureInfo.InvariantCulture);
        mc.ViewAngle = float.Parse(cameraSetSplit[5], System.Globalization.CultureInfo.InvariantCulture);
        mc.shakeIntensity = float.Parse(cameraSetSplit[6], System.Globalization.CultureInfo.InvariantCulture);
        mc.count = float.Parse(cameraSetSplit[7], System.Globalization.CultureInfo.InvariantCulture);

        foreach (GameObject go in hsMe) {
            initStatus(go);
        }

        //掉落内容
        List<WarAward> bossAwards = Singleton<LaboratoryCore>.Instance.bossAwards;
        // cunt totals award_cnt over every award entry whose award_id is 1100 or more. For
        // example, entries (1001, 5), (1200, 2) and (1300, 3) give 5. A null or empty award list
        // gives 0.
        int cunt = 0;
        if (bossAwards != null && bossAwards.Count > 0) {
            foreach (WarAward aw in bossAwards) {
                foreach (AwardInfo aid in aw.awardInfo) {
                    if (aid.award_id < 1100) {
                        continue;
                    }

                    cunt += aid.award_cnt;

                }
            }
        }
        //monster

        HashSet<GameObject> hsMonster = new HashSet<GameObject>();
        _battleManager.livingObjs.Bind(1, hsMonster);

        // monster holds "-"-separated monster ids, and position holds "|"-separated "x_z" pairs
        // matched to them by index. position therefore needs at least as many entries as there are
        // ids.
        string monsterId = orcSceneModel.monster;
        string[] idStrSplit = monsterId.Split('-');
        string[] enemyPosition = orcSceneModel.position.Split(new string[] { "|" }, StringSplitOptions.None);
        float enemyPos_y = 0;
        for (int i = 0; i < idStrSplit.Length; i++) {
            string idStr = idStrSplit[i];

            int bossId = int.Parse(idStr);
            MonsterModel monsterModel = CTable<int, MonsterModel, MonsterList>.Find(bossId);

            OrcHeroModel orcHeroModel = CTable<int, OrcHeroModel, OrcHeroList>.Find(monsterModel.hero);

            string enemyPositionStr = enemyPosition[i];
            string[] enemyPos = enemyPositionStr.Split(new char[] { '_' });
            float enemyPos_x = float.Parse(enemyPos[0], System.Globalization.CultureInfo.InvariantCulture);
            enemyPos_y = float.Parse(enemyPos[1], System.Globalization.CultureInfo.InvariantCulture);

            UnityEngine.Object res = Resources.Load(orcHeroModel.model);
            GameObject go = GameObject.Instantiate(res, new Vector3(enemyPos_x, 0f, enemyPos_y), Quaternion.identity) as GameObject;
            // A monster row with halo 1 gets the elite ring effect attached as a child at the
            // monster's origin.
            if(monsterModel.halo == 1){
                GameObject fx =GameObject.Instantiate(Resources.Load("Fx/Common_EliteRing"), Vector3.zero, Quaternion.identity) as GameObject;
                fx.transform.parent = go.transform;
                fx.transform.localPosition = Vector3.zero;
            }
            


            go.tag = "race_enemy";
            VoStatusControll voStatusControll = go.AddComponent<VoStatusControll>();

            voStatusControll.heroModel = orcHeroModel;

            voStatusControll.monsterModel = monsterModel;

            voStatusControll.raceType = 1;
            voStatusControll.uuid = uuid_index++;
            voStatusControll.skillIndex = 0;

            // Every spawned monster gets the same total drop count.
            voStatusControll.dropCount = cunt;
            initSkillOrder(orcHeroModel, voStatusControll);
            initStatus(go);

            // HP starts at getMaxHp truncated to int, read after initStatus, and SP starts at 0.
            // Boss monsters are given no heroCore or heroBean here.
            voStatusControll.myHp = (int)voStatusControll.getMaxHp();
            voStatusControll.mySp = 0;

            hsMonster.Add(go);
            // Reassigned on each pass, so when several ids are listed, _bossCtrl ends up as the
            // last one.
            _bossCtrl = voStatusControll;

            // Base info for a monster comes from its row's hero, lv, quality and star, not from a
            // HeroCore.
            SingletonUnity<OrcBattleManager>.Instance.enemyBaseInfoList.Add(new HeroSimpleInfoBean(voStatusControll.uuid, monsterModel.hero, monsterModel.lv, monsterModel.quality, monsterModel.star));
        }

        SingletonUnity<OrcUiManager>.Instance.battle();

        OrcAudioManager.Instance.PlayMusic(204);

        if (_battleManager.battleStatus == BattleStatus.NOTSTART) {
            _battleManager.battleStatus = BattleStatus.PROGRESS;
        }

        // The boss health bar object is shown here, and its contents are filled in by the first
        // update.
        SingletonUnity<PanelBattleScript>.Instance.bossBloodGo.SetActive(true);
    }

    public override void update() {
        // The message carries the boss uuid, its blood_fragment count, its table hero id and its
        // max HP. initBossUi runs after the send, and the flag keeps both from repeating.
        if (!_isBossBloodInit) {
            InitBossBloodMsg initBossBloodMsg = new InitBossBloodMsg();
            initBossBloodMsg.id = _bossCtrl.uuid;
            initBossBloodMsg.count_blood = _bossCtrl.monsterModel.blood_fragment;
            initBossBloodMsg.tableId = _bossCtrl.monsterModel.hero;
            initBossBloodMsg.Hp = (int)_bossCtrl.getMaxHp();
            Messenger<InitBossBloodMsg>.Invoke(StageChannel.Get(StageMsg.init_boss_blood), initBossBloodMsg);
            _isBossBloodInit = true;

            SingletonUnity<PanelBattleScript>.Instance.initBossUi();
        }
    }
}
