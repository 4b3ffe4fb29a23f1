/*
 * Runs hero assist skills in battle. Init maps each hero whose helper hero is owned to that hero's
 * assist skill, reading a test roster in test mode and network data otherwise. OnStart binds each
 * skill to its hero's avatar and enables the feature. Use, called with a hero id, may trigger the
 * fire attack and starts an assist skill when the level, cooldown and one-skill-at-a-time rules
 * allow. Update then advances the skill on a shared timer until it ends, and Reset clears it;
 * OnEnd and ClearData tear the state down.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.equip;
using game.module.question;

/// <summary>
/// 战斗怒气助手
/// </summary>
public class BattleHelper : SingletonUnity<BattleHelper>
{
    /// <summary>
    /// 时间
    /// </summary>
    private float time;
    /// <summary>
    /// 当前技能
    /// </summary>
    private SkillBase Current;
    /// <summary>
    /// 是否在运行
    /// </summary>
    private bool isRun;
    /// <summary>
    /// Gate for Update and Use. OnStart sets it and OnEnd clears it.
    /// </summary>
    private bool isUse;
    /// <summary>
    /// Hero of the last Use call. Its avatar's sequence is resumed when the skill ends or the
    /// helper is cleared.
    /// </summary>
    private HeroCore currentHero;
    /// <summary>
    /// Seconds of enabled time that must pass after a skill start or Reset before Use can start
    /// another skill. It is reloaded from config in OnStart and after each start.
    /// </summary>
    float cooltime = 10;
    /// <summary>
    /// Keyed by the template id of the hero that owns the assist skill.
    /// </summary>
    Dictionary<int, SkillInfo> helpDic = new Dictionary<int, SkillInfo>();
    /// <summary>
    /// Keyed by the helper hero's model id and read back through GetHero.
    /// </summary>
    Dictionary<int, HeroCore> helpHeroDic = new Dictionary<int, HeroCore>();

    public string currentIcon = string.Empty;

    public void Init()
    {
        // Only helpDic is cleared here. helpHeroDic relies on ClearData or OnEnd having run, and a
        // repeated id in it is logged rather than added.
        helpDic.Clear();
        if (SingletonUnity<GameManager>.Instance.isTestHelp)
        {
            List<THerodata> myHeroData = SingletonUnity<TSkillScene>.Instance.heroInfoList;
            for (int i = 0; i < myHeroData.Count; i++)
            {
                HeroModel Model = CTable<int, HeroModel, HeroList>.Find(myHeroData[i].id);

                // A hero qualifies only when its helper hero (helpid) is in the same roster and it
                // has a nonzero assist skill whose record has a name.
                if (isExist(Model.helpid) == true)
                {
                    if (Model.helpskill != 0)
                    {
                        SkillDataBase data = CTable<string, SkillDataBase, SkillObjectList>.Find(Model.helpskill.ToString());
                        if (data.name != string.Empty)
                        {
                            SkillInfo info = new SkillInfo(data);
                            helpDic.Add(Model.id, info);

                            for(int j = 0; j < myHeroData.Count; j++)
                            {
                                if(myHeroData[j].id == Model.helpid)
                                {
                                    THerodata temp = myHeroData[j];
                                    

                                    // In test mode, the helper is built from the roster data
                                    // instead of being fetched from PlayerCore.
                                    HeroCore hero = new HeroCore(
                                        temp.id,
                                        temp.level,
                                        temp.star,
                                        temp.quality,
                                        1000,
                                        1000,
                                        null, null
                                        );

                                    hero.mFavorLevel = temp.mFavorLevel;

                                    AddHelpHero(hero);                                   
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Test mode enables the feature immediately. In the normal branch, OnStart must be
            // called separately.
            OnStart();
        }
        else
        {
            //判断那些帮助英雄已经证明可以使用
            List<game.module.equip.HeroInfo> heroList = NetData.mHeroInfoList;
            for (int i = 0; i < heroList.Count; i++)
            {
                HeroModel Model = CTable<int, HeroModel, HeroList>.Find(heroList[i].template_id);
                // Looks up whether the player owns this hero's helper hero.
                game.module.equip.HeroInfo heroInfo = NetData.mHeroInfoList.Find((game.module.equip.HeroInfo A) =>
                {
                    if (A.template_id == Model.helpid)
                    {
                        return true;
                    }

                    return false;
                }
                    );

                if (heroInfo != null)
                {
                    if (Model.helpskill != 0)
                    {
                        // The HeroCore is taken from PlayerCore by the helper's template id.
                        HeroCore hero = Singleton<PlayerCore>.Instance.FindHeroCore(Model.helpid);
                        SkillDataBase data = CTable<string, SkillDataBase, SkillObjectList>.Find(Model.helpskill.ToString());
                        if (data.name != string.Empty)
                        {
                            SkillInfo info = new SkillInfo(data);
                            helpDic.Add(Model.id, info);
                            AddHelpHero(hero);
                        }
                    }
                }
            }
        }
    }

    void AddHelpHero(HeroCore _hero)
    {
        // On a duplicate id, the first hero is kept and an error is logged instead of throwing.
        if (!helpHeroDic.ContainsKey(_hero.heroModel.id))
        {
            helpHeroDic.Add(_hero.heroModel.id, _hero);
        }
        else
        {
            Debug.LogError("Exist hero id: "+_hero.heroModel.id);
        }
    }

    public HeroCore GetHero(int heroId)
    {
        if (helpHeroDic.ContainsKey(heroId))
        {
            return helpHeroDic[heroId];
        }
        return null;
    }

    public void OnStart()
    {
        foreach (KeyValuePair<int, SkillInfo> item in helpDic)
        {
            // Binds each skill to the avatar of the hero that owns it. Skills whose hero has no
            // avatar keep their previous Sender.
            AvatarBase sender = Singleton<PlayerCore>.Instance.Find(item.Key);
            if (sender != null)
            {
                item.Value.Sender = sender;
            }
        }
        cooltime = Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.public_cooltime);

        isUse = true;
    }


    public void ClearData()
    {
        // Same teardown as OnEnd, except isUse stays set, so Update and Use keep running with
        // empty tables.
        if (currentHero != null && currentHero.avatar != null)
        {
            currentHero.avatar.squence.Run();
        }
        Current = null;
        helpDic.Clear();
        helpHeroDic.Clear();
    }

    public void OnEnd()
    {
        if (currentHero != null && currentHero.avatar != null)
        {
            currentHero.avatar.squence.Run();
        }

        isUse = false;
        Current = null;
        helpDic.Clear();
        helpHeroDic.Clear();

    }

    bool isExist(int id)
    {
        if (SingletonUnity<GameManager>.Instance.isTestHelp)
        {
            List<THerodata> myHeroData = SingletonUnity<TSkillScene>.Instance.heroInfoList;
            for (int i = 0; i < myHeroData.Count; i++)
            {
                if (myHeroData[i].id == id)
                {
                    return true;
                }
            }
        }
        else
        {
            List<game.module.equip.HeroInfo> heroList = NetData.mHeroInfoList;
            for (int i = 0; i < heroList.Count; i++)
            {
                if (heroList[i].template_id == id)
                {
                    return true;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// 每帧刷新
    /// </summary>
    void Update()
    {
        // The timer runs only while assists are enabled; it measures time since the last Reset or
        // assist start, which cooldown and skill progress use.
        if (!isUse)
            return;

        time += Time.deltaTime;

        if (Current != null)
        {
            // The skill ends after its start delay plus its total time, measured from its start.
            if (time > (Current.totaltime + Current.startskilltime))
            {
                // Ending a skill zeroes the timer, so the cooldown counts from the skill's end.
                Reset();
            }
            else
            {
                // Current.Update receives the seconds since the skill started.
                Current.Update(time);             
            }
        }
    }

    public void Reset()
    {
        // The hero's action sequence is resumed only when no control buff holds it.
        if (currentHero != null && currentHero.avatar != null && !Singleton<BuffManager>.Instance.GetControlBuff(currentHero.id))
        {
            currentHero.avatar.squence.Run();
        }
        time = 0;
        Current = null;
    }
    /// <summary>
    /// 使用情报助理
    /// </summary>
    /// <param name="heroid"></param>
    /// <returns></returns>
    public bool Use(int heroid) {
        if (!isUse)
            return false;

		bool ret = false;
        currentHero = Singleton<PlayerCore>.Instance.FindHero(heroid);

        if (currentHero == null)
            return ret;
        // The fire attack is rolled on every call that passes the two checks above. It runs before
        // the level, busy and cooldown checks below, using the configured probability.
        float fireProbe = Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.assisted_parameter_probability);

        float firing = Random.value;
        Debug.Log("**********************************" + firing + "**********************************************************" + fireProbe);
        if (firing < fireProbe)
        {
            OnFire(currentHero);
        } 

        if (!SingletonUnity<GameManager>.Instance.isTestHelp)
        {
            // Without player data, the level defaults to 1 for the unlock check.
            int playerLevel = 1;
            if (NetData.mPlayerData != null)
            {
                playerLevel = NetData.mPlayerData.mLevel;
            }

            //开启帮助功能等级判断
            if (playerLevel < (Singleton<OtherCore>.Instance.GetInt(OtherRatioType.heroAssist_lock)))
            {
                return ret;
            }
        }

        // Only one assist skill runs at a time.
        if (Current != null)
        {
            return false;
        }

        // Example: with cooltime 10, a call 8 seconds after the last Reset returns false, while a
        // call 10.5 seconds after succeeds if the hero has a skill.
        if (time <= cooltime)
        {
            return ret;
        }

        if (helpDic.ContainsKey(currentHero.heroModel.id))
        {
            AvatarBase avatar = currentHero.avatar;
            
            LikingModel model = CTable<int, LikingModel, LikingList>.Find(currentHero.mFavorLevel);
            model.probability = 1.0f;
            // Probability is set to 1 just above and Random.value never exceeds 1, so the skill
            // starts whenever the avatar exists. Because && binds before ||, test mode starts it
            // even with no avatar.
            if (avatar != null && Random.value <= model.probability || SingletonUnity<GameManager>.Instance.isTestHelp)
            {
                helpDic[currentHero.heroModel.id].Sender = avatar;
                Current = helpDic[currentHero.heroModel.id];
                HeroModel tempHeroModel=CTable<int,HeroModel,HeroList>.Find(currentHero.heroModel.helpid);
                // Icon name of the helper hero with a _help suffix, kept in a public field.
                currentIcon=tempHeroModel.icon+"_help";
                // The timer restarts at the skill's start, so Update measures the skill from zero.
                time = 0;
                Current.OnStart(time);
                UIManager.mInstance.AddOpen(HudType.LikingPanel, PanelCloseType.None);
                cooltime = Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.public_cooltime); 
                ret = true;
            }
        }
		return ret;
    }
    //火烧逻辑
    public void OnFire(HeroCore  _heroCore)
    {
        // Without player data, the level defaults to 3, which passes the level-2 gate.
        int playerLevel = 3;
        if (NetData.mPlayerData != null)
        {
            playerLevel = NetData.mPlayerData.mLevel;
        }
        if (playerLevel < 2)
        {
            return ;
        }
        //获取场上友军人数
        if (Singleton<SearchManager>.Instance.GetHero(AvatarType.PLAYER).Count <= 1)
        {
            return ;
        }
        //self
        AvatarBase avatar = _heroCore.avatar;
        if (avatar!=null)
        {
            //友军人数
            List<AvatarBase> playerList = Singleton<SearchManager>.Instance.Get(AvatarType.PLAYER);
          
            // The enemy is the avatar's current target, and its HeroCore supplies the defender for
            // the damage formula.
            if (avatar.tranTarget!=null)
            {
                //敌方Id
                int enemyId = avatar.tranTarget.GetComponent<AvatarBase>().id;

                HeroCore enemyHero = Singleton<PlayerCore>.Instance.FindHero(enemyId);
                if (enemyHero != null && enemyHero.avatar != null)
                {
                    Singleton<ModuleGuideManager>.Instance.IsSpecialGuild(101);
                    // Every friendly avatar deals fire damage to that one enemy, each using a copy
                    // of its own attributes. Each hero produces one effect and one show_fire
                    // message.
                    for (int i = 0; i < playerList.Count; i++)
                    {
                        HeroCore _hero = Singleton<PlayerCore>.Instance.FindHero(playerList[i].id);
                        DamageData damageData = new DamageData();
                        damageData.heroID = _hero.id;
                        damageData.attribute = DictionaryHelper.Copy(_hero.attribute);
                        damageData.avatarType = enemyHero.avatarType;
                        damageData.tableID = _hero.mTemplate_id;

                        float damage = DamageTools.FireDamage(enemyHero, damageData);

                        Vector3 position = _hero.avatar.tran.position;

                        AllFire dao = Singleton<ModelManager>.Instance.Create<AllFire>(800, position);
                        // The effect is created at the hero's position, then its init position is
                        // raised to the hero's height plus 0.5.
                        position.y = _hero.avatar.height + 0.5f;
                        // The damage is passed negated.
                        dao.Init(enemyHero, -damage, position);
                        Messenger.Invoke(StageChannel.Get(StageMsg.show_fire));
                    }
                }
                
            }
        }
    

    }

}
