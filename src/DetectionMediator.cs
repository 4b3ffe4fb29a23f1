/*
 * Applies a DetectModel to targets through HeroCore.ChangeAttribute, either parsed from a string
 * for each hero in an avatar's SearchList or supplied ready-made by the caller. In the string
 * path, state 0 uses the caster's own current skill and lets DamageTools.ChangeDamageData supply a
 * prepared DamageData instead, while any other state goes through DamageData.SetData's help
 * calculation. The parsed model stays in damageInfo, which the single-opponent overload reads for
 * its effect, so that overload depends on an earlier string call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DetectionMediator : SkillTemplateMediator
{
    private DetectModel damageInfo;

    /// <summary>
    /// Reset at the start of each string call and only ever set to true inside it, so once a
    /// substitute is found it stays chosen for the rest of that call.
    /// </summary>
    private bool isChange;

    public DetectionMediator()
    {
    }

    public override bool DoAction(string msg, AvatarBase _avatar)
    {
        this.damageInfo = new DetectModel(msg);
        this.isChange = false;
        DamageData data = null;
        if (_avatar == null)
        {
            return false;
        }
        if (_avatar.SearchList.Count > 0)
        {
            for (int i = 0; i < _avatar.SearchList.Count; i++)
            {
                HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(_avatar.SearchList[i]);
                if (heroCore != null)
                {
                    if (heroCore.avatar != null)
                    {
                        int num = _avatar.id;
                        Transform tran = heroCore.avatar.tran;
                        DamageData damageData = new DamageData();
                        // State 0 needs an entry on the caster's sequence; without one the call
                        // returns false here, after earlier targets were already changed.
                        if (this.damageInfo.state == 0)
                        {
                            if (_avatar.squence.Current != null)
                            {
                                HeroCore heroCore2 = Singleton<PlayerCore>.Instance.FindHero(_avatar.id);
                                // A non-null result replaces the DamageData built from the model;
                                // the entry's Priority is passed in.
                                data = DamageTools.ChangeDamageData(heroCore2, _avatar.squence.Current.Priority);
                                if (data != null)
                                {
                                    this.isChange = true;
                                }
                            }
                            if (_avatar.squence.Current != null)
                            {
                                this.damageInfo.skillLevel = _avatar.squence.Current.level;
                            }
                            else
                            {
                                return false;
                            }
                            HeroCore heroCore3 = Singleton<PlayerCore>.Instance.FindHero(num);
                            if (heroCore3 != null)
                            {
                                if (this.isChange)
                                {
                                    damageData = data;
                                }
                                else
                                {
                                    // enemyCount is the size of SearchList for this cast.
                                    damageData.SetData(heroCore3, this.damageInfo, _avatar.id, _avatar.SearchList.Count);
                                }
                                heroCore.ChangeAttribute(damageData);
                            }
                        }
                        else
                        {
                            HeroCore heroCore3 = Singleton<PlayerCore>.Instance.FindHero(num);
                            // num still holds the caster's id, so SetData looks for the helper
                            // through the caster's heroModel.helpid.
                            if (heroCore3 != null || this.damageInfo.helpAttributeType != AttributeType.None)
                            {
                                damageData.SetData(heroCore3, this.damageInfo, _avatar.id, _avatar.SearchList.Count);
                                if (this.damageInfo.isAttackHelp == 0)
                                {
                                    DamageTools.HelpChangeAtrribute(heroCore, damageData);
                                }
                                else
                                {
                                    // Overwrites the help attribute: with helpValue 120 the entry
                                    // becomes 120 whatever the caster's own value was.
                                    damageData.attribute[this.damageInfo.helpAttributeType] = damageData.helpValue;
                                    heroCore.ChangeAttribute(damageData);
                                }
                            }
                        }
                    }
                    // Runs for every found target (the fx only when it has an avatar), and also after a
                    // hero was skipped above.
                    if (heroCore.avatar != null)
                    {
                        Singleton<FXmanager>.Instance.Play(this.damageInfo.fxModel, heroCore.avatar.tran);
                    }
                    SoundManager.Instance.Play(this.damageInfo.soundId);
                }
            }
        }
        else
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Applies one prepared DamageData to each listed id that has a hero and an avatar, with that
    /// data's own effect and sound; other ids are skipped.
    /// </summary>
    public void DoAction(DamageData damageData, List<int> damageList)
    {
        for (int i = 0; i < damageList.Count; i++)
        {
            HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(damageList[i]);
            if (heroCore != null && heroCore.avatar != null)
            {
                heroCore.ChangeAttribute(damageData);
                Singleton<FXmanager>.Instance.Play(damageData.detectModel.fxModel, heroCore.avatar.tran);
                SoundManager.Instance.Play(damageData.detectModel.soundId);
            }
        }
    }

    /// <summary>
    /// The effect comes from damageInfo, the model of the last string call, while the sound comes
    /// from the passed data; before any string call damageInfo holds the struct's default value.
    /// </summary>
    public void DoAction(DamageData damageData, HeroCore opponentHero)
    {
        if (opponentHero != null && opponentHero.avatar != null)
        {
            opponentHero.ChangeAttribute(damageData);
            Singleton<FXmanager>.Instance.Play(this.damageInfo.fxModel, opponentHero.avatar.tran);
            SoundManager.Instance.Play(damageData.detectModel.soundId);
        }
    }

    /// <summary>
    /// Applies the model to the given hero itself with an explicit skill level and enemy count 0,
    /// and returns false in every case.
    /// </summary>
    public override bool DoAction(string msg, HeroCore hero, int skillLevel)
    {
        this.damageInfo = new DetectModel(msg);
        if (hero != null)
        {
            DamageData damageData = new DamageData();
            damageData.SetDataWithLevel(hero, this.damageInfo, 0, skillLevel);
            hero.ChangeAttribute(damageData);
        }
        return false;
    }
}
