/*
 * Runs a hero's unlocked passive skills by dispatching each one's passiveType through passiveMap
 * to a handler. Every entry point stores the hero, its skill list and the skill being processed in
 * fields, the parameterless handlers read them from there, and Clear resets them afterwards, so
 * calls must not overlap. DoPassive filters by trigger type, DoPassiveInit applies only
 * AddProperty passives, and the hero-id overload reacts only to ChangeSkill.
 */
using System.Collections.Generic;
using UnityEngine;

public class PassiveSkillManager : Singleton<PassiveSkillManager> {
    /// <summary>
    /// Handler table indexed by PassiveType, filled once in the constructor.
    /// </summary>
    Map<PassiveType, ActionDelegate> passiveMap = new Map<PassiveType, ActionDelegate>();
    
    List<SkillInfo> mSkillList;
    SkillInfo curSkillInfo;
    HeroCore mHero;

    public PassiveSkillManager()
    {
        passiveMap.Bind(PassiveType.None, None);
        passiveMap.Bind(PassiveType.AddProperty, AddProperty);
        passiveMap.Bind(PassiveType.AddPropertyScript, AddPropertyScript);
        passiveMap.Bind(PassiveType.BattleProperty, BattleProperty);
        passiveMap.Bind(PassiveType.Buff, Buff);
        passiveMap.Bind(PassiveType.ChangeSkill, ChangeSkill);
        passiveMap.Bind(PassiveType.Script, Script);
    }

    /// <summary>
    /// Applies the passives with the given trigger to every hero returned by GetBatlleHero; does
    /// nothing if that list is null.
    /// </summary>
    public void DoPassive(OnPassiveType onpassiveType = OnPassiveType.OnMonsterOut)
    {
        List<HeroCore> heroList = Singleton<PlayerCore>.Instance.GetBatlleHero();
        if (heroList != null)
        {
            for (int i = 0; i < heroList.Count; i++)
            {
                DoPassive(heroList[i], onpassiveType);
            }
        }
    }

    public void DoPassive(int heroid, PassiveType passiveType, OnPassiveType onpassiveType = OnPassiveType.None)
    {
        HeroCore c = Singleton<PlayerCore>.Instance.FindHero(heroid);
        if (c != null)
        {
            // Only ChangeSkill requests do anything here; they run the hero's OnNormalSkill
            // passives.
            if (passiveType == PassiveType.ChangeSkill)
            {
                DoPassive(c, OnPassiveType.OnNormalSkill);
            }
        }
    }

    /// <summary>
    /// Ignores trigger types entirely: any unlocked passive whose passiveType is AddProperty runs
    /// its Detect events once.
    /// </summary>
    public void DoPassiveInit(HeroCore hero)//初始化增益
    {
        mSkillList = hero.skillList;
        mHero = hero;

        if (mSkillList != null && mHero != null)
        {
            for (int i = 0; i < mSkillList.Count; i++)
            {
                // Locked skills are never processed.
                if (mSkillList[i].isLock) continue;
                curSkillInfo = mSkillList[i];

                if (curSkillInfo.skillData.skillType == SkillType.PassiveSkill)
                {
                    if (curSkillInfo.skillData.passiveType == PassiveType.AddProperty)
                    {
                        AddProperty();
                    }
                }
            }
        }
        Clear();
    }

    public void DoPassive(HeroCore hero, OnPassiveType onpassiveType = OnPassiveType.None)
    {
        mSkillList = hero.skillList;
        mHero = hero;

        if (mSkillList != null && mHero != null)
        {
            for (int i = 0; i < mSkillList.Count; i++)
            {
                if (mSkillList[i].isLock) continue;
                curSkillInfo = mSkillList[i];

                if (curSkillInfo.skillData.skillType == SkillType.PassiveSkill && curSkillInfo.skillData.onpassiveType == onpassiveType)
                {
                    if (hero.avatar != null)
                    {
                        // The skill is set as the avatar's squence.Current for the duration of its
                        // handler and cleared straight after.
                        hero.avatar.squence.Current = curSkillInfo;
                    }
                    
                    passiveMap.Get(curSkillInfo.skillData.passiveType)();

                    if (hero.avatar != null)
                    {
                        hero.avatar.squence.Current = null;
                    }
                    
                    
                }
            }
        }
        Clear();
    }

    public void Clear()
    {
        curSkillInfo = null;
        mSkillList = null;
        mHero = null;
    }


    private void None()
    {
    }

    private void AddProperty()
    {
        curSkillInfo.DoInitAction();
    }

    private void AddPropertyScript()
    {
    }

    /// <summary>
    /// BattleProperty, Buff and Script all fire every event of the skill immediately.
    /// </summary>
    private void BattleProperty()
    {
        curSkillInfo.DoAllAction();
    }

    private void Buff()
    {
        curSkillInfo.DoAllAction();
    }

    /// <summary>
    /// Copies this passive's event list reference and level onto every skill whose numeric id
    /// equals changeSkillid; an id that fails to parse is compared as 0.
    /// </summary>
    private void ChangeSkill()
    {
        for (int i = 0; i < mSkillList.Count; i++)
        {
            int skillID = 0;
            int.TryParse(mSkillList[i].skillid, out skillID);
            if (curSkillInfo.skillData.changeSkillid == skillID)
            {
                mSkillList[i].skillData.eventList = curSkillInfo.skillData.eventList;
                mSkillList[i].level = curSkillInfo.level;
            }
        }
    }

    private void Script()
    {
        curSkillInfo.DoAllAction();
    }
}
