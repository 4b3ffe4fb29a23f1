/*
 * Applies a DetectModel attribute change to each hero in the caster's SearchList, attaches the
 * buff from the same string to the DamageData, and plays the detect effect on the target. State 0
 * uses the caster's current skill level; any other state takes its stats from the helper named by
 * help_id. Without a current sequence entry the call returns false at that target, keeping changes
 * already made to earlier targets.
 */
using System;
using UnityEngine;

public class DetectBuffMediator : SkillTemplateMediator
{
    private DetectBuffModel damageInfo;

    public DetectBuffMediator()
    {
    }

    public override bool DoAction(string msg, AvatarBase _avatar)
    {
        this.damageInfo = new DetectBuffModel(msg);
        if (_avatar.SearchList.Count <= 0)
        {
            return false;
        }
        for (int i = 0; i < _avatar.SearchList.Count; i++)
        {
            HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(_avatar.SearchList[i]);
            if (heroCore != null)
            {
                UnityEngine.Debug.Log("______________________________hero Id:" + heroCore.id);
                if (heroCore.avatar != null)
                {
                    int num = _avatar.id;
                    Transform tran = heroCore.avatar.tran;
                    if (this.damageInfo.detect.state == 0)
                    {
                        if (_avatar.squence.Current != null)
                        {
                            this.damageInfo.detect.skillLevel = _avatar.squence.Current.level;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else if (_avatar.squence.Current != null)
                    {
                        // The source switches to the helper; when the helper doesn't exist, the
                        // lookup below fails too and only the effect plays.
                        num = _avatar.help_id;
                        HeroCore heroCore2 = Singleton<PlayerCore>.Instance.FindHero(_avatar.help_id);
                        if (heroCore2 != null)
                        {
                            this.damageInfo.detect.skillLevel = heroCore2.mLevel;
                        }
                    }
                    else
                    {
                        return false;
                    }
                    HeroCore heroCore3 = Singleton<PlayerCore>.Instance.FindHero(num);
                    if (heroCore3 != null)
                    {
                        DamageData damageData = new DamageData();
                        // enemyCount is the number of targets in this cast, and the sending id
                        // stays the caster even when the helper supplies the stats.
                        damageData.SetData(heroCore3, this.damageInfo.detect, _avatar.id, _avatar.SearchList.Count);
                        damageData.buffModel = this.damageInfo.buff;
                        heroCore.ChangeAttribute(damageData);
                    }
                    // Plays even when no source hero was found.
                    Singleton<FXmanager>.Instance.Play(this.damageInfo.detect.fxModel, tran);
                }
            }
        }
        return true;
    }
}
