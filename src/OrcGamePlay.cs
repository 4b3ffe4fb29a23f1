/*
 * Sets up and runs one battle. start reads the chapter and stage rows, spawns the scene, path,
 * heroes and monsters, and aims the camera at the lead hero. It spreads dropped equipment counts
 * over the monsters and binds the hero set and monster set into livingObjs under keys 0 and 1.
 * winCheck later counts the living members of each set and starts the loss or win coroutine, which
 * play audio and open UI after short waits. genereateHeroBean turns a hero's table row and core
 * data into combat stats; start and propertyInit both call it. Subclasses can override the virtual
 * setup, update and state hooks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OrcGamePlay
{
      /// <summary>
      /// Given in the constructor; start writes the spawned sets, paths, models and masterGo here,
      /// and winCheck and cameraNear read them back.
      /// </summary>
      protected OrcBattleManager _battleManager;

      public OrcGamePlay(OrcBattleManager pBattleMng)
     {
           _battleManager = pBattleMng;
     }

    /// <summary>
    /// Indexed by hero quality (0 to 12) in genereateHeroBean; the entry is added to level - 1
    /// before it is multiplied by a per-level growth value.
    /// </summary>
    public static int[] qualityFeedback = new int[]{0,
        2,
        6,
        12,
        20,
        30,
        42,
        56,
        72,
        80,
        100,
        122,
        146
    };
    /// <summary>
    /// Side 0 (heroes) is tested first, so if both sides are empty in the same check the battle
    /// counts as lost. battleStatus is set to END before the coroutine starts.
    /// </summary>
    public virtual void winCheck()
    {
       HashSet<GameObject> myGos = _battleManager.livingObjs.Get(0);
       HashSet<GameObject> monsterGos = _battleManager.livingObjs.Get(1);
       if(getSetCount( myGos) == 0)
       {
           _battleManager.battleStatus = BattleStatus.END;
           _battleManager.StartCoroutine(battleLoose());
       }else if(getSetCount(monsterGos) == 0)
       {
           _battleManager.battleStatus = BattleStatus.END;
           _battleManager.StartCoroutine(battleWin(myGos));
       }
       
    }

    public virtual void update()
    {

    }

    /// <summary>
    /// Stops the music and plays a sound, then waits two seconds before the loss panel opens.
    /// </summary>
    protected IEnumerator battleLoose(){
        OrcAudioManager.Instance.CloseMusic();
        OrcAudioManager.Instance.Play(10005);
 
            yield return new WaitForSeconds(2);
          
            SingletonUnity<OrcUiManager>.Instance.uiLoose();
       
    }
    /// <summary>
    /// After one second, each hero that is not null and not in LiveStateDie has its skills disabled
    /// and moves to LiveStateWin; dead heroes keep their state. The camera then closes in, and the
    /// win panel opens two seconds later.
    /// </summary>
    protected IEnumerator battleWin(HashSet<GameObject> myGos)
    {
        yield return new WaitForSeconds(1);
       foreach(GameObject aObj in myGos)
       {
           if (aObj == null)
           {
               continue;
           }
           VisibleObjectState aState = aObj.GetComponent<VoStatusControll>().voState;
           if (!(aState is LiveStateDie))
           {
            aObj.GetComponent<VoStatusControll>().diableSkills();
            aObj.GetComponent<VoStatusControll>().voState.transferState(new LiveStateWin(aObj));
           }
           

       }
        OrcAudioManager.Instance.CloseMusic();
        OrcAudioManager.Instance.Play(10004);
        cameraNear();
        yield return new WaitForSeconds(2);
        SingletonUnity<OrcUiManager>.Instance.uiWin();
    }

    /// <summary>
    /// Does nothing if the main camera has no follow component. It re-targets masterGo and swings
    /// the view 70 degrees more when the chapter id is not 0 or this is a WheelGamePlay.
    /// </summary>
    void cameraNear() 
    {
       MouseFollow_ForRPG_CSharp fool = Camera.main.gameObject.GetComponent<MouseFollow_ForRPG_CSharp>();
        if (fool != null)
        {
            fool.target = _battleManager.masterGo;
            if (SingletonUnity<OrcBattleManager>.Instance.orcChapterModel.id !=0 || this is WheelGamePlay)
            {
                fool.RotateAngle = fool.RotateAngle + 70;
            }
            fool.distance = 4;  //移动到玩家身前
            fool.ViewAngle = 8;
            fool.SlowNear = false;
           
        }
    }
    

    /// <summary>
    /// 统计set中没有死亡的应用数量
    /// </summary>
    /// <param name="goSet"></param>
    /// <returns></returns>
    public int getSetCount(HashSet<GameObject> goSet)
    {
        // Null entries (destroyed objects) and objects in LiveStateDie are skipped; a null or
        // empty set gives 0.
        int ret = 0;
        if(goSet != null && goSet.Count >0)
        {
            foreach (GameObject aGo in goSet)
            {
                if (aGo == null)
                {
                    continue;
                }
                if(aGo.GetComponent<VoStatusControll>().voState is LiveStateDie)
                {
                    continue;
                }
                ret++;
            }
        }
        return ret;
    }

  




	/// <summary>
	/// Order matters here. masterGo must be chosen before any initStatus call, because initStatus
	/// compares each object with masterGo to pick its starting state. Heroes are therefore all
	/// spawned first and their states set in a second loop.
	/// </summary>
	public virtual void start(int gamePlayId){
		int stageId = SingletonUnity<LongExistManager>.Instance.getStageId();
        OrcChapterModel chapterModel = CTable<int, OrcChapterModel, OrcChapterList>.Find(stageId);
        _battleManager.orcChapterModel = chapterModel;
        _battleManager.camera_set = chapterModel.camera_set;

        OrcStageModel stageModel = CTable<int, OrcStageModel, OrcStageList>.Find(gamePlayId);
        _battleManager.orcStageModel = stageModel;
        //加载场景
        UnityEngine.Object sceneO = Resources.Load(chapterModel.scene);
        GameObject sceneInstanceGo = UnityEngine.Object.Instantiate(sceneO) as GameObject;
        // The lookup result is not used later in this method.
        Transform followTrans = sceneInstanceGo.transform.Find("follow_camera");

        UnityEngine.Object wayPathO = Resources.Load(chapterModel.way_path);
        GameObject pathInstanceGo = (GameObject)UnityEngine.Object.Instantiate(wayPathO, Vector3.zero, Quaternion.identity);

        // The path nodes come from the iTweenPath on the spawned path object; the object itself
        // stays in the scene.
        _battleManager.pathVec3 = pathInstanceGo.GetComponent<iTweenPath>().nodes;
        _battleManager.wayPath = "path";
        _battleManager.uiSkillList = new List<HeroAndSkill>();
        _battleManager.enemyUiSkills = new List<HeroAndSkill>();
        //怪物
        string monsterStr = chapterModel.monster;
        // The monster list is a '-' separated string of MonsterModel ids. Its order decides spawn
        // positions (matched by index to chapterModel.position) and which monster is last.
        string[] monsterIds = monsterStr.Split('-');
        //计算掉落装备数量
        int droppedEquipNum = 0;
        
        // Only items with template_id of 1100 or more count, and their count fields are summed.
        if (Singleton<WorldCore>.Instance.CurrentRewardItemList.Count > 0)
        {
            foreach (game.module.question.ProtoItemInfoRaw itemInfo in Singleton<WorldCore>.Instance.CurrentRewardItemList)
            {
                if (itemInfo.template_id < 1100)//非装备
                {
                    continue;
                }
                droppedEquipNum += itemInfo.count;
            }
        }
        //将装备放置到怪物身上
        int monsterNum = monsterIds.Length;
        // The monsters are cut into thirds, and one index is drawn in each third. Unity's int
        // Random.Range excludes the upper bound and returns min when min equals max. For 6
        // monsters: putIndex1 is 0 or 1, putIndex2 is 2 or 3, putIndex3 is 4. For 1 monster, every
        // index is 0.
        int minIndex = 0;
        int space1 = monsterNum / 3;
        int space2 = monsterNum / 3;
        int space3 = (monsterNum * 2) / 3;
        int space4 = (monsterNum * 2) / 3;
        int space5 = monsterNum - 1;
        int putIndex1 = Random.Range(minIndex, space1);
        int putIndex2 = Random.Range(space2, space3);
        int putIndex3 = Random.Range(space4, space5);
        // Trace for 7 dropped items: num1 = 4 (goes to the last monster) and num11 = 3. num2 is
        // drawn from 0..1; if it is 1, num11 becomes 2 and num3 is drawn from 0..1. If num3 is 1,
        // lastNum is 1. The parts always sum back to droppedEquipNum.
        int num1 = droppedEquipNum % 2 == 0 ? droppedEquipNum / 2 : droppedEquipNum / 2 + 1;//掉落装备数量的一半用来掉落最后一个怪物
        int num11 = droppedEquipNum - num1;//剩下的一半
        int num2 = Random.Range(0, (num11 / 2 + 1));//剩下一半随机分配的数量
        num11 -= num2;
        int num3 = Random.Range(0, (num11 / 2 + 1));
        //剩下的再分配到第三个怪物身上
        int lastNum = num11 - num3;

        //初始化玩家
        List<int> heroIds = SingletonUnity<LongExistManager>.Instance.getHeroIds();
        HashSet<GameObject> myGos = new HashSet<GameObject>();
		// The set is bound before it is filled, so livingObjs holds the same set instance that the
		// loop below adds to.
		_battleManager.livingObjs.Bind(0,myGos);
        GameObject masterGo = null;
        // The hero with the shortest attack distance becomes masterGo.
        float minAttackDistance = float.MaxValue;

        // Heroes get uuids 1..n; the monster loop continues from n + 1, so uuids are unique across
        // both sides.
        int uuid = 1;
        foreach (int aId in heroIds)
        {
            // born_position is "x_z". Each hero lands at a random point within ±2 of it on both
            // axes at height 0; the second value is used as the z coordinate.
            string[] posStrs = chapterModel.born_position.Split('_');
            float createOffset = 2;
            float x = float.Parse(posStrs[0], System.Globalization.CultureInfo.InvariantCulture);
            float y = float.Parse(posStrs[1], System.Globalization.CultureInfo.InvariantCulture);
            float randomAdjustX = Random.Range(-createOffset, createOffset) + x;
            float randomAdjustY = Random.Range(-createOffset, createOffset) + y;
            OrcHeroModel heroModel = CTable<int, OrcHeroModel, OrcHeroList>.Find(aId);
           
            UnityEngine.Object aHeroO = Resources.Load(heroModel.model);
            GameObject aHeroInstanceGo = UnityEngine.Object.Instantiate(aHeroO, new Vector3(randomAdjustX, 0, randomAdjustY), Quaternion.identity) as GameObject;
            aHeroInstanceGo.tag = "race_my";
            VoStatusControll voStatusControl = aHeroInstanceGo.AddComponent<VoStatusControll>();
            voStatusControl.OwnPlayerId = NetData.mPlayerData.mID;
            voStatusControl.heroModel = heroModel;
            voStatusControl.raceType = 0;
            voStatusControl.uuid = uuid++;
            voStatusControl.skillIndex = 0;
            //技能序列赋值
            initSkillOrder(heroModel, voStatusControl);
            
            // The comparison is strict, so on equal attack distances the earlier hero in heroIds
            // keeps the lead.
            if (heroModel.attack_distance < minAttackDistance)
            {
                minAttackDistance = heroModel.attack_distance;
                masterGo = aHeroInstanceGo;
            }
            HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(aId);
            voStatusControl.heroCore = heroCore;

            // Starting hp and sp come from the computed bean, not from the table row.
            OrcHeroBean heroBean = genereateHeroBean(heroModel,heroCore);
            voStatusControl.heroBean = heroBean;
            voStatusControl.myHp = heroBean.hp;
            voStatusControl.mySp = heroBean.init_sp;
            
            SingletonUnity<OrcBattleManager>.Instance.myBaseInfoList.Add(new HeroSimpleInfoBean(voStatusControl.uuid, aId, heroCore.mLevel, heroCore.mQuality, heroCore.mStar));
            myGos.Add(aHeroInstanceGo);
        }
        _battleManager.masterGo = masterGo;

        //视像机
        string[] cameraSets = chapterModel.camera_set.Split('_');
        // AddComponent is used here, while cameraNear only looks the component up, so start must
        // run before a win can move the camera.
        MouseFollow_ForRPG_CSharp fool = Camera.main.gameObject.AddComponent<MouseFollow_ForRPG_CSharp>();
        fool.target = _battleManager.masterGo;
        fool.ZoomSpeed = float.Parse(cameraSets[0], System.Globalization.CultureInfo.InvariantCulture);
        fool.MovingSpeed = float.Parse(cameraSets[1], System.Globalization.CultureInfo.InvariantCulture);
        fool.RotateSpeed = float.Parse(cameraSets[2], System.Globalization.CultureInfo.InvariantCulture);
        fool.RotateAngle = float.Parse(cameraSets[3], System.Globalization.CultureInfo.InvariantCulture);
        fool.distance = float.Parse(cameraSets[4], System.Globalization.CultureInfo.InvariantCulture);
        fool.ViewAngle = float.Parse(cameraSets[5], System.Globalization.CultureInfo.InvariantCulture);
        fool.shakeIntensity = float.Parse(cameraSets[6], System.Globalization.CultureInfo.InvariantCulture);
        fool.count = float.Parse(cameraSets[7], System.Globalization.CultureInfo.InvariantCulture);

        foreach (GameObject aMyGo in myGos)
        {
            initStatus(aMyGo);
        }

        HashSet<GameObject> monsterGos = new HashSet<GameObject>();
        _battleManager.livingObjs.Bind(1, monsterGos);
        // Positions are '|' separated "x_z" pairs matched by index to monsterIds, so the position
        // list needs at least as many entries as there are monsters.
        string[] monsterPositions = chapterModel.position.Split(new string[] { "|" }, System.StringSplitOptions.None);
        float worldHp = 0;
        for (int i = 0; i < monsterIds.Length;i++)
        {
            string monsterIDStr = monsterIds[i];
            int monsterId = int.Parse(monsterIDStr);
            MonsterModel monsterModel = CTable<int, MonsterModel, MonsterList>.Find(monsterId);
            OrcHeroModel heroModel = CTable<int, OrcHeroModel, OrcHeroList>.Find(monsterModel.hero);
            string[] posStrs = monsterPositions[i].Split('_');
            float x = float.Parse(posStrs[0], System.Globalization.CultureInfo.InvariantCulture);
            float z = float.Parse(posStrs[1], System.Globalization.CultureInfo.InvariantCulture);
            // Pulls a monster back along z by up to 3.5 as its attack range shrinks. Attack
            // distance 3 gives 3.5 × (1 − 0.5) = 1.75, distance 6 gives 0, and a range above 6
            // pushes it forward.
            z -= 3.5f * (1f - (heroModel.attack_distance/6f));
            // Overwritten on every pass, so after the loop it holds the adjusted z of the last
            // monster; the minimap in scene 102 uses that value.
            worldHp = z;
            UnityEngine.Object aMonsterO = Resources.Load(heroModel.model);
            GameObject aMonsterInstanceGo = UnityEngine.Object.Instantiate(aMonsterO, new Vector3(x, 0, z), Quaternion.identity) as GameObject;
            //精英脚下加特效
            if (monsterModel.halo == 1)
            {
                GameObject eliteEffect = UnityEngine.Object.Instantiate(Resources.Load("Fx/Common_EliteRing"), Vector3.zero, Quaternion.identity) as GameObject;
                // Parented and zeroed locally, so the ring follows the monster.
                eliteEffect.transform.parent = aMonsterInstanceGo.transform;
                eliteEffect.transform.localPosition = Vector3.zero;
            }
            aMonsterInstanceGo.tag = "race_enemy";
            VoStatusControll voStatusControl = aMonsterInstanceGo.AddComponent<VoStatusControll>();
            voStatusControl.heroModel = heroModel;
            voStatusControl.monsterModel = monsterModel;
            voStatusControl.raceType = 1;
            voStatusControl.uuid = uuid++;
            voStatusControl.skillIndex = 0;
            //技能序列赋值
            initSkillOrder(heroModel, voStatusControl);
            // Drop counts add up, so a monster chosen for several slots, or the last monster,
            // carries every count that falls on it.
            if(i == putIndex1 && num2 > 0)
            {
                voStatusControl.dropCount += num2;
            }
            if(i == putIndex2 && num3 > 0)
            {
                voStatusControl.dropCount += num3;
            }
            if(i == putIndex3 && lastNum > 0)
            {
                voStatusControl.dropCount += lastNum;
            }
            if(i == (monsterIds.Length - 1))
            {
                voStatusControl.dropCount += num1;
            }
            // initStatus runs before hp is set, and hp comes from getMaxHp rather than a bean;
            // monsters start with 0 sp.
            initStatus(aMonsterInstanceGo);
            voStatusControl.myHp = voStatusControl.getMaxHp();
            voStatusControl.mySp = 0;
            SingletonUnity<OrcBattleManager>.Instance.enemyBaseInfoList.Add(new HeroSimpleInfoBean(voStatusControl.uuid, monsterModel.hero, monsterModel.lv, monsterModel.quality, monsterModel.star));
            monsterGos.Add(aMonsterInstanceGo);
        }

        SingletonUnity<OrcUiManager>.Instance.battle();
        // A stage flag of 1 forces auto fight.
        if (stageModel.is_auto_skill == 1)
        {
            SingletonUnity<PanelBattleScript>.Instance.forceAutoFight();
        }
        //背景音乐
        int bgmId = Random.Range(400, 402);
        OrcAudioManager.Instance.PlayMusic(bgmId);
        //开始战斗
        if(_battleManager.battleStatus == BattleStatus.NOTSTART )
        {
            _battleManager.battleStatus = BattleStatus.PROGRESS;
        }
        //面板处理
        if(SingletonUnity<LongExistManager>.Instance.getSceneId() == 102)//时空副本
        {
            SingletonUnity<PanelBattleScript>.Instance.initMinimapVos(worldHp);
        }else if (SingletonUnity<LongExistManager>.Instance.getSceneId() == 103)//怪物入侵
        {
            SingletonUnity<PanelBattleScript>.Instance.initEnemyInvadeMinimap();
        }
    }


    /// <summary>
    /// Builds a stat bean for each selected hero and registers it with the battle manager, without
    /// spawning any objects.
    /// </summary>
    protected void propertyInit()
    {
        List<int> heroIds = SingletonUnity<LongExistManager>.Instance.getHeroIds();
        foreach (int aId in heroIds)
        {
            OrcHeroModel heroModel = CTable<int, OrcHeroModel, OrcHeroList>.Find(aId);
            HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(aId);
       
            OrcHeroBean bean = genereateHeroBean(heroModel,heroCore);
            SingletonUnity<OrcBattleManager>.Instance.addHero(bean);
        }
    }



        /// <summary>
        /// Static, so it works without a battle instance. Stats are built in layers: growth scaled
        /// by level and quality, then item and enchant bonuses, then derived combat stats, then
        /// rune multipliers, and finally a max-hp passive for quality 6 and up.
        /// </summary>
        public static OrcHeroBean genereateHeroBean(OrcHeroModel heroModel,HeroCore heroCore)
        {
            #region 计算英雄属性
            //英雄属性计算
            int heroStar = heroCore.mStar;
            int heroQuality = heroCore.mQuality;
            //power_growth
            string[] aStars = heroModel.power_growth.Split('-');
            // growth strings hold one '-' separated value per star, and star 1 reads index 0.
            float powerPerLevel = float.Parse(aStars[heroStar - 1], System.Globalization.CultureInfo.InvariantCulture);
            //qualityFeedback
            float power = powerPerLevel * (heroCore.mLevel - 1 + qualityFeedback[heroQuality]);
            //intelligence_growth
            string[] astars = heroModel.intelligence_growth.Split('-');
            float intelligencePerLevel = float.Parse(astars[heroStar - 1], System.Globalization.CultureInfo.InvariantCulture);
            //qualityFeedback
            float intelligence = intelligencePerLevel * (heroCore.mLevel - 1 + qualityFeedback[heroQuality]);
            //agile_growth
            string[] aastars = heroModel.agile_growth.Split('-');
            float agilePerLevel = float.Parse(aastars[heroStar - 1], System.Globalization.CultureInfo.InvariantCulture);
            //qualityFeedback
            float agile = agilePerLevel * (heroCore.mLevel - 1 + qualityFeedback[heroQuality]);
            //装备属性增加hero total
            //装备
              
            int power_equip = 0;
            int agile_equip = 0;
            int intelligence_equip = 0;
            int last_blood = 0;
            int last_healAddon = 0;
            int hp_equip = 0;
            float hp_recovery = 0;
            float en_recovery = 0;
            float attack_equip = 0;
            float magic_equip = 0;
            float armor_Equip = 0;
            float resistance_equip = 0;
            float physicalcrit_equip = 0;
            int attack_speed = 0;
            int init_sp = 0;
            int anti_debuff = 0;
            int reduce_debuff = 0;

            int arPenetrate = 0;//穿透增加

            // The equipment id list depends on quality. Each equipped slot's position (counting
            // from 1) selects an id from it.
            string equipIDsStr = getEquipIdStr(heroModel,heroQuality);
            string[] eIds = equipIDsStr.Split('-');


            //玩家英雄界面数据与英雄对象的装备数据不一样
            List<game.module.equip.HeroEquipInfo> equipInfo = null;
            // Two sources are handled. If mHeroInfo is present, its equip_info is used directly.
            // Otherwise mEquip is turned into the same HeroEquipInfo shape with position and
            // enchant level, so one loop can sum both.
            if (heroCore.mHeroInfo == null)
            {
                if (heroCore.mEquip != null)
                {
                    equipInfo = new List<game.module.equip.HeroEquipInfo>();
                    foreach (EquipData equipData in heroCore.mEquip)
                    {
                        game.module.equip.HeroEquipInfo info = new game.module.equip.HeroEquipInfo();
                        info.position = equipData.mPosition;
                        info.fumo_grade = equipData.mEnchantingLevel;
                        equipInfo.Add(info);
                    }
                }
            }
            else
            {
            equipInfo = heroCore.mHeroInfo.equip_info;
            }
            if(equipInfo != null && equipInfo.Count >0)
            {
                foreach(game.module.equip.HeroEquipInfo eInfo in equipInfo)
                {
                    int position = eInfo.position;
                    int fumoGrade = eInfo.fumo_grade;
                    int aEId = int.Parse(eIds[position - 1]);

                    OrcItemModel itemModel = CTable<int, OrcItemModel, OrcItemList>.Find(aEId);
                    power_equip += itemModel.power;
                    agile_equip += itemModel.agile;
                    intelligence_equip += itemModel.intelligence;
                    hp_equip += itemModel.hp;
                    attack_equip += itemModel.attack;
                    magic_equip += itemModel.magic;
                    armor_Equip += itemModel.armor;
                    resistance_equip += itemModel.resistance;
                    physicalcrit_equip += itemModel.physicalcrit;
                    hp_recovery += itemModel.hpRecovery;
                    en_recovery += itemModel.enRecovery;
                    last_blood += itemModel.blood;
                    last_healAddon += itemModel.treatment;
                    arPenetrate += itemModel.arPenetration;
				
				    // Enchant bonuses come from a separate table keyed by the same item id, and
				    // most fields are scaled by the enchant grade.
				    if(fumoGrade > 0)
                    {
                        OrcFumoModel fumoItemModel = CTable<int, OrcFumoModel, OrcFumoList>.Find(aEId);
                        power_equip += fumoItemModel.power * fumoGrade;
                        agile_equip += fumoItemModel.agile * fumoGrade;
                        intelligence_equip += fumoItemModel.intelligence * fumoGrade;
                        hp_equip += fumoItemModel.hp * fumoGrade;
                        attack_equip += fumoItemModel.attack * fumoGrade;
                        magic_equip += fumoItemModel.magic * fumoGrade;
                        armor_Equip += fumoItemModel.armor * fumoGrade;
                        resistance_equip += fumoItemModel.resistance * fumoGrade;
                        physicalcrit_equip += fumoItemModel.physicalcrit * fumoGrade;
                        hp_recovery += fumoItemModel.hpRecovery * fumoGrade;
                        en_recovery += fumoItemModel.enRecovery * fumoGrade;
                        last_blood += fumoItemModel.blood * fumoGrade;
                        last_healAddon += fumoItemModel.treatment;
                        arPenetrate += fumoItemModel.arPenetration;
                    }
				
                }
            }
          
                    
            //英雄属性与装备相加，总atk和magic，英雄有更高的float，所以全部转换成float
            //hero total
            power += power_equip;
            agile += agile_equip;
            intelligence += intelligence_equip;
            // The int cast truncates before item hp is added; 20 hp per point of power.
            int hp = (int)(heroModel.hp + power * 20 );

            float mainAttribute = 0f;
            // Hero type 1, 2 or 3 selects power, intelligence or agility as the attack stat; any
            // other type adds nothing.
            if (heroModel.type == 1)
            {
                mainAttribute = power;
            }
            else if (heroModel.type == 2)
            {
                mainAttribute = intelligence;
            }
            else if (heroModel.type == 3)
            {
                mainAttribute = agile;
            }
        //最终属性
            hp += hp_equip;
                   
            float attack = heroModel.attack + mainAttribute + agile * 0.4f + attack_equip;
            float magic = heroModel.magic + 2.4f * intelligence + magic_equip;            
            
            float armor = heroModel.armor + 0.3f * power + 0.15f * agile + armor_Equip;
            float resistance = heroModel.resistance + 0.2f * intelligence + resistance_equip;
            float physicalCrit = heroModel.physicalcrit + 0.4f * agile + power * 0.05f + physicalcrit_equip;
            // Uses magic after item bonuses but before rune multipliers.
            float magicCrit = 0.4f * agile + magic * 0.05f;
                     
            float hpRecovery = hp_recovery;
            float enRecovery = en_recovery ;
			int blood = last_blood;
    		int hurt_reduce_equip = 0;
            int healAddon = last_healAddon;
            #endregion
            #region 计算符文属性
            foreach (KeyValuePair<int, int> aPair in heroCore.mRuneAttributes)
            {
                int key = aPair.Key;
                int value = aPair.Value;
                // Rune values are per mille: a value of 150 gives ×1.15, so 1000 hp becomes 1150.
                // Blood, treatment, attack speed, init sp and the debuff values are added as raw
                // values instead.
                float per = (1000 + value) / 1000f;
                switch ((AttributeType)key)
                {
                    case AttributeType.Hp:
                        hp = (int)(hp * per);
                        break;
                    case AttributeType.Attack:
                        attack *= per;
                        break;
                    case AttributeType.Magic:
                        magic *= per;
                        break;
                    case AttributeType.Armor:
                        armor *= per;
                        break;
                    case AttributeType.Resistance:
                        resistance *= per;
                        break;
                    case AttributeType.Physicalcrit:
                        physicalCrit *= per;
                        break;
                    case AttributeType.Magiccrit:
                        magicCrit *= per;
                        break;
                    case AttributeType.Hp_recovery:
                        hpRecovery *= per;
                        break;
                    case AttributeType.En_recovery:
                        enRecovery *= per;
                        break;
                     case AttributeType.Blood:
                        blood += value;
                        break;
                    case AttributeType.Treatment:
                        healAddon += value;
                        break;
                    case AttributeType.attack_speed:
                        attack_speed += value;
                        break;
                    case AttributeType.hurt_reduce:
                        // This is an assignment, not an addition, so if several hurt_reduce
                        // entries appear the last one wins.
                        hurt_reduce_equip = value;
                        break;
                    case AttributeType.init_sp:
                        init_sp += (int)((value / 1000f) * 1000);
                        break;
                    case AttributeType.anti_debuff:
                        anti_debuff += value;
                        break;
                    case AttributeType.reduce_debuff:
                        reduce_debuff += value;
                        break;
                }
            }
            #endregion     
            
            #region 计算被动技能增加属性
            //计算被动技能增加属性
            //type == 4 最大生命
            if (heroCore != null && heroQuality >= 6)
            {
                //传奇技能等级
                int legendSkillLevel = heroCore.skillList[4].level;

                string[] passiveSkillIds = heroModel.passive_skill.Split('-');
                foreach (string aPSId in passiveSkillIds)
                {
                    int psId = int.Parse(aPSId);
                    OrcPassiveSkillModel passivieSkillModel = CTable<int, OrcPassiveSkillModel, OrcPassiveSkillList>.Find(psId);
                    int psType = passivieSkillModel.type;
                    switch (psType)
                    {
                        case 4:
                            // Example: init 0.1, level 3, per-level 0.05 gives addon 0.2. A
                            // percent skill turns 1000 hp into 1200; otherwise 0.2 is added and
                            // lost by the int cast.
                            float addon = passivieSkillModel.init_value + (legendSkillLevel - 1) * passivieSkillModel.level_value;
                            if (passivieSkillModel.is_percent > 0)
                            {
                                hp = (int)(hp * (1 + addon));
                            }
                            else
                            {
                                hp = (int)(hp + addon);
                            }
                            break;
                        default:
                            break;
                    }
                }
            } 
          #endregion

            OrcHeroBean bean = new OrcHeroBean();
            bean.heroId = heroCore.mProtoId;
            bean.hp = hp;
            bean.attack = attack;
            bean.magic = magic;
            bean.armor = armor;
            bean.magicResistance = resistance;
            bean.physicalCrit = physicalCrit;
            bean.magiccrit = magicCrit;
            // Recovery values are truncated to int when stored.
            bean.hpRecovery = (int)hpRecovery;
            bean.enRecovery = (int)enRecovery;
            bean.blood = blood;
            bean.healAddon = healAddon;
            bean.attack_speed = attack_speed;
            bean.hurt_reduce = hurt_reduce_equip;
            bean.init_sp = init_sp;
            bean.anti_debuff = anti_debuff;
            bean.reduce_debuff = reduce_debuff;
            bean.level = heroCore.mLevel;
            bean.arPenetrate = arPenetrate;

            Debug.Log("hero attack info:id=" + bean.heroId + "hp=" + bean.hp + ";attack=" + bean.attack
                + ";magic=" + bean.magic + ";armor=" + bean.armor + ";magicResistance=" + bean.magicResistance
                + ";physicalCrit=" + bean.physicalCrit + ";magicCrit=" + magicCrit + ";hpRecovery=" + hpRecovery
                + ";enRecovery=" + enRecovery + ";lastBlood=" + blood + ";lastHealAddon=" + healAddon + ";attackSpeed="
                + attack_speed + ";hurtReduce=" + hurt_reduce_equip + ";init_sp=" + init_sp + ";level=" + heroCore.mLevel
                + ";anti_debuff=" + anti_debuff + ";reduce_debuff=" + reduce_debuff
                );

            return bean;
        }

        /// <summary>
        /// Quality 0 to 11 maps to equip_quality1 to 12; any other quality returns an empty string.
        /// </summary>
        public static string getEquipIdStr(OrcHeroModel heroModel,int heroQuality)
        {
            switch (heroQuality)
            {
                case 0:
                    return heroModel.equip_quality1;
                case 1:
                    return heroModel.equip_quality2;
                case 2:
                    return heroModel.equip_quality3;
                case 3:
                    return heroModel.equip_quality4;
                case 4:
                    return heroModel.equip_quality5;
                case 5:
                    return heroModel.equip_quality6;
                case 6:
                    return heroModel.equip_quality7;
                case 7:
                    return heroModel.equip_quality8;
                case 8:
                    return heroModel.equip_quality9;
                case 9:
                    return heroModel.equip_quality10;
                case 10:
                    return heroModel.equip_quality11;
                case 11:
                    return heroModel.equip_quality12;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// masterGo is read from the OrcBattleManager singleton. The lead object walks the path,
        /// monsters (raceType 1) start idle and other heroes follow the lead. Any other raceType
        /// keeps whatever state it already had.
        /// </summary>
        protected virtual void initStatus(GameObject aGo)
        {
            VoStatusControll vs = aGo.GetComponent<VoStatusControll>();

            if (aGo == SingletonUnity<OrcBattleManager>.Instance.masterGo)
            {
              vs.voState = new LiveStatePathing(aGo);
            }
            else
            {
                if (vs.raceType == 1)
                {
                    vs.voState = new LiveStateIdle(aGo);
                }
                else if (vs.raceType == 0)
                {
                    vs.voState = new LiveStateFollow(aGo, SingletonUnity<OrcBattleManager>.Instance.masterGo);
                }
            }

        }

        protected virtual void showTip(string toShowTxt)
        {
            GameObject panelBattle = SingletonUnity<OrcUiManager>.Instance.getPanelBattle();

            // The label needs UILabel, TweenScale and TweenAlpha on the same object. Both tweens
            // are enabled and rewound so the effect replays each time a tip is shown.
            GameObject enemyTip = panelBattle.transform.FindChild("AnchorCenterTop/enemy_tip").gameObject;
            enemyTip.SetActive(true);
            enemyTip.GetComponent<UILabel>().text = toShowTxt;
						
            enemyTip.GetComponent<TweenScale>().enabled = true;
            enemyTip.GetComponent<TweenScale>().ResetToBeginning();

            enemyTip.GetComponent<TweenAlpha>().enabled = true;
            enemyTip.GetComponent<TweenAlpha>().ResetToBeginning();
        }



        /// <summary>
        /// The one-time opening skills come first, then the loop. Example: "1-2" and "3-1-2" give
        /// [1,2,3,1,2] with initSkillCount 2, so later code can tell where the loop starts.
        /// </summary>
        public static void initSkillOrder(OrcHeroModel heroModel,VoStatusControll statusControll)
                {
                    string[] initSkills = heroModel.init_skill_order.Split('-');
                    string[] loopSkills = heroModel.loop_skill_order.Split('-');
                    statusControll.initSkillCount = initSkills.Length;
                    List<int> sIndexList = new List<int>();
                    foreach (string sIndex in initSkills)
                    {
                        sIndexList.Add(int.Parse(sIndex));
                    }
                    foreach (string sIndex in loopSkills)
                    {
                        sIndexList.Add(int.Parse(sIndex));
                    }
                    statusControll.skillOrders = sIndexList;
                }

        /// <summary>
        /// Lines up the non-lead heroes behind adjustTargetPosition along pathTowardVec3, closest
        /// range first. Follower i sits 1.3 × (i + 1) back and 1.8 to the side, and the side
        /// alternates: i = 0 turns +90°, i = 1 turns −90°.
        /// </summary>
        protected void initMyGoPosition(HashSet<GameObject> myGos,GameObject masterGo,Vector3 adjustTargetPosition,Vector3 pathTowardVec3)
        {
            List<GameObject> followGos = new List<GameObject>();
            foreach(GameObject aGo in myGos)
            {
                if(aGo == masterGo)
                {
                    continue;
                }
                followGos.Add(aGo);
            }
            // Ascending attack distance, so the shortest-range follower stands nearest the lead.
            followGos.Sort(delegate (GameObject go1, GameObject go2)
            {
                VoStatusControll vo1 = go1.GetComponent<VoStatusControll>();
                VoStatusControll vo2 = go2.GetComponent<VoStatusControll>();
                return vo1.getAttackDistance().CompareTo(vo2.getAttackDistance());
            });

		
            for (int i = 0; i < followGos.Count; i++)
            {
                GameObject tempGo = followGos[i];
                Vector3 toMasterVec = pathTowardVec3.normalized * 1.3f * (i + 1);
                Vector3 toSideVec = Quaternion.Euler(new Vector3(0, (i + 1) % 2 == 0 ? -90 : 90, 0)) *
                    pathTowardVec3.normalized * 1.8f;
                Vector3 adjustWithVecPosition = adjustTargetPosition - toMasterVec + toSideVec;
                tempGo.transform.position = adjustWithVecPosition;
            }
			
            // The lead is placed last, on the target point itself.
            masterGo.transform.position = adjustTargetPosition;
        }
}
