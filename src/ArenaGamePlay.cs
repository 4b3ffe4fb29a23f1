/*
 * Sets up an arena battle from a stage table row. It builds the map and path, spawns the player's
 * heroes and the enemy roster, configures the follow camera, then opens the battle UI. start looks
 * up the row by gamePlayId and writes the shared battle state into _battleManager: camera_set,
 * orcStageModel, pathVec3, wayPath, the UI skill lists, livingObjs sides 0 and 1, and masterGo. It
 * also appends entries to the OrcBattleManager singleton's base-info lists. Heroes come from
 * LongExistManager's hero ids and enemies from its EnemyList, and both sides draw uuids from one
 * counter. The status moves to PROGRESS only after all units are spawned.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ArenaGamePlay : OrcGamePlay {
    public ArenaGamePlay(OrcBattleManager pBattleMng)
        : base(pBattleMng) {

    }

    public override void start(int gamePlayId) {
        OrcStageModel orcSceneModel = CTable<int, OrcStageModel, OrcStageList>.Find(gamePlayId);

        _battleManager.camera_set = orcSceneModel.camera_set;
        _battleManager.orcStageModel = orcSceneModel;

        UnityEngine.Object mapRes = Resources.Load(orcSceneModel.map_name);
        GameObject o = GameObject.Instantiate(mapRes) as GameObject;
        // A child named follow_camera, when the map has one, is moved under the main camera with
        // its rotation reset and zero local position, so it moves with the view. Maps without it
        // skip this.
        Transform oToChild = o.transform.Find("follow_camera");
        if (oToChild != null) {
            oToChild.rotation = Quaternion.Euler(Vector3.zero);
            oToChild.transform.parent = Camera.main.transform;
            oToChild.localPosition = Vector3.zero;
        }


        // Only the path's node list is kept. Nodes 0 and 1 are read later to give the formation
        // its direction, so the path needs at least two nodes.
        UnityEngine.Object wayRes = Resources.Load(orcSceneModel.way_path);
        GameObject way_go = (GameObject)GameObject.Instantiate(wayRes, Vector3.zero, Quaternion.identity);
        iTweenPath path = way_go.GetComponent<iTweenPath>();
        _battleManager.pathVec3 = path.nodes;
        _battleManager.wayPath = "path";

        // Both skill lists are replaced on every start, which drops entries left from an earlier
        // battle.
        _battleManager.uiSkillList = new List<HeroAndSkill>();
        _battleManager.enemyUiSkills = new List<HeroAndSkill>();

        List<int> ids = SingletonUnity<LongExistManager>.Instance.getHeroIds();

        HashSet<GameObject> hs = new HashSet<GameObject>();
        _battleManager.livingObjs.Bind(0, hs);

        GameObject master = null;
        // Starts at the largest float, so the hero with the shortest attack_distance becomes
        // master. With no heroes, master stays null, and that null reaches the formation,
        // masterGo and the camera target.
        float attack_distance_temp = float.MaxValue;

        // One counter serves both sides: heroes take 1..n and enemies continue from n+1, so each
        // uuid in a battle is distinct.
        int uuid_index = 1;

        // born_position is "x_z" parsed with invariant-culture decimals. For example, "3.5_-10"
        // gives x 3.5 and z -10.
        string[] myBornPosition = orcSceneModel.born_position.Split('_');
        float myBorn_x = float.Parse(myBornPosition[0], System.Globalization.CultureInfo.InvariantCulture);
        float myBorn_y = float.Parse(myBornPosition[1], System.Globalization.CultureInfo.InvariantCulture);

        for (int i = 0; i < ids.Count; i++) {
            int id = ids[i];
            OrcHeroModel orcHeroModel = CTable<int, OrcHeroModel, OrcHeroList>.Find(id);
            UnityEngine.Object res = Resources.Load(orcHeroModel.model);
            // Heroes spawn at the origin, and initMyGoPosition moves them once the loop has chosen
            // master.
            GameObject go = GameObject.Instantiate(res, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

            go.tag = "race_my";
            VoStatusControll voStatusControll = go.AddComponent<VoStatusControll>();

            voStatusControll.OwnPlayerId = NetData.mPlayerData.mID;

            voStatusControll.heroModel = orcHeroModel;
            voStatusControll.raceType = 0;
            voStatusControll.uuid = uuid_index++;
            voStatusControll.skillIndex = 0;
            initSkillOrder(orcHeroModel, voStatusControll);

            // Strict less-than keeps the earlier hero on a tie. For example, distances 5, 3, 3
            // make the second hero master.
            if (orcHeroModel.attack_distance < attack_distance_temp) {
                attack_distance_temp = orcHeroModel.attack_distance;
                master = go;
            }


            HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(id);


            voStatusControll.heroCore = heroCore;
            OrcHeroBean heroBean = OrcGamePlay.genereateHeroBean(orcHeroModel, heroCore);
            voStatusControll.heroBean = heroBean;

            voStatusControll.myHp = heroBean.hp;
            voStatusControll.mySp = heroBean.init_sp;

            // myBaseInfoList is appended to here, not cleared. FindHeroCore must return a core for
            // every id, or the field reads on heroCore fail.
            SingletonUnity<OrcBattleManager>.Instance.myBaseInfoList.Add(new HeroSimpleInfoBean(voStatusControll.uuid, id, heroCore.mLevel, heroCore.mQuality, heroCore.mStar));

            hs.Add(go);
        }


        //根据master出生点调整master位置
        initMyGoPosition(hs, master, new Vector3(myBorn_x, 0f, myBorn_y), (_battleManager.pathVec3[1] - _battleManager.pathVec3[0]));

        // masterGo is assigned after initMyGoPosition has placed the group around the born point,
        // facing along pathVec3[1] minus pathVec3[0]. The camera below then targets it.
        _battleManager.masterGo = master;


        // camera_set holds eight underscore-separated numbers, read by index 0..7 in the order
        // below. A string with fewer fields throws at the first missing index. A new follow
        // component is added to the main camera on each start.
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

        // Heroes are initialised only after all of them exist and the camera is set up. Enemies,
        // by contrast, are initialised one at a time inside their loop.
        foreach (GameObject go in hs) {
            initStatus(go);
        }


        //init monster
        HashSet<GameObject> hsMonster = new HashSet<GameObject>();
        _battleManager.livingObjs.Bind(1, hsMonster);

        // EnemyList is sorted in place, so the shared list keeps this order afterwards. The sort
        // key is the table hero's attack_distance, looked up by the monster row's hero id when
        // monsterModel.id > 0 and by mProtoId otherwise. Shortest range comes first.
        List<HeroCore> enemyList = SingletonUnity<LongExistManager>.Instance.EnemyList;
        enemyList.Sort(delegate(HeroCore hero1, HeroCore hero2) {
            OrcHeroModel orcHeroModel1 = CTable<int, OrcHeroModel, OrcHeroList>.Find(hero1.monsterModel.id > 0 ? hero1.monsterModel.hero : hero1.mProtoId);
            OrcHeroModel orcHeroModel2 = CTable<int, OrcHeroModel, OrcHeroList>.Find(hero2.monsterModel.id > 0 ? hero2.monsterModel.hero : hero2.mProtoId);
            return orcHeroModel1.attack_distance.CompareTo(orcHeroModel2.attack_distance);
        });

        // Positions are "|"-separated "x_z" pairs assigned in sorted order. For example, "a|b"
        // puts the shortest-range enemy at a. There must be at least as many pairs as enemies.
        string[] enemyPosition = orcSceneModel.enemy_position.Split(new string[] { "|" }, StringSplitOptions.None);
        int enemyPosIndex = 0;
        foreach (HeroCore heroCore in enemyList) {
            //"8.5_-65.3"
            string enemyPositionStr = enemyPosition[enemyPosIndex];
            string[] enemyPos = enemyPositionStr.Split(new char[] { '_' });
            float enemyPos_x = float.Parse(enemyPos[0], System.Globalization.CultureInfo.InvariantCulture);
            float enemyPos_y = float.Parse(enemyPos[1], System.Globalization.CultureInfo.InvariantCulture);

            OrcHeroModel orcHeroModel = CTable<int, OrcHeroModel, OrcHeroList>.Find(heroCore.monsterModel.id > 0 ? heroCore.monsterModel.hero : heroCore.mProtoId);

            OrcHeroBean heroBean = new OrcHeroBean();
            MonsterModel monsterModel = new MonsterModel();

            // A monster id of zero marks an enemy hero, whose stats come from genereateHeroBean.
            // Otherwise the monster row is looked up, and heroBean stays a new empty OrcHeroBean.
            int monsterId = heroCore.monsterModel.id;
            if (monsterId == 0) {

                heroBean = genereateHeroBean(orcHeroModel, heroCore);
            } else {
                monsterModel = CTable<int, MonsterModel, MonsterList>.Find(monsterId);

            }


            UnityEngine.Object res = Resources.Load(orcHeroModel.model);
            GameObject go = GameObject.Instantiate(res, new Vector3(enemyPos_x, 0f, enemyPos_y), Quaternion.identity) as GameObject;


            go.tag = "race_enemy";
            VoStatusControll voStatusControll = go.AddComponent<VoStatusControll>();

            voStatusControll.heroModel = orcHeroModel;
            voStatusControll.heroBean = heroBean;


            voStatusControll.heroCore = heroCore;

            voStatusControll.monsterModel = monsterModel;

            // raceType 1 and the race_enemy tag mark the enemy side. OwnPlayerId is left unset for
            // enemies.
            voStatusControll.raceType = 1;
            voStatusControll.uuid = uuid_index++;
            voStatusControll.skillIndex = 0;

            initSkillOrder(orcHeroModel, voStatusControll);
            initStatus(go);

            // HP comes from the monster row for monsters and from the generated bean for heroes.
            // SP always comes from heroBean, which for a monster is the blank bean.
            voStatusControll.myHp = monsterModel.id > 0 ? monsterModel.hp : heroBean.hp;
            voStatusControll.mySp = heroBean.init_sp;


            int heroId = heroCore.monsterModel.id > 0 ? heroCore.monsterModel.hero : heroCore.mProtoId;
            SingletonUnity<OrcBattleManager>.Instance.enemyBaseInfoList.Add(new HeroSimpleInfoBean(voStatusControll.uuid, heroId, heroCore.mLevel, heroCore.mQuality, heroCore.mStar));

            hsMonster.Add(go);
            enemyPosIndex++;
        }

        SingletonUnity<OrcUiManager>.Instance.battle();

        // When a stage row has is_auto_skill equal to 1, auto fighting is forced once the battle
        // UI is open.
        if (orcSceneModel.is_auto_skill == 1) {
            SingletonUnity<PanelBattleScript>.Instance.forceAutoFight();
        }

        OrcAudioManager.Instance.PlayMusic(400);

        // Moves to PROGRESS only from NOTSTART, so any other state set earlier is left alone.
        if (_battleManager.battleStatus == BattleStatus.NOTSTART) {
            _battleManager.battleStatus = BattleStatus.PROGRESS;
        }
    }

}
