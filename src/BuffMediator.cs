/*
 * Turns a buff description into BuffData records and hands them to BuffManager for each target
 * that DamageTools.IsHitBuff accepts. The string overload parses an SBuffModel, may replace its
 * duration through SetHelpTime, then loops over the avatar's SearchList; the DamageData overload
 * serves one target chosen by the caller. Each record carries a hit probability and two DamageData
 * built from the buff's detectModel and detectShield. A missed series-1 buff sets buffBreak on the
 * caster's current sequence entry, and later string calls for that entry return false before
 * building anything.
 */
using System;
using UnityEngine;

public class BuffMediator : SkillTemplateMediator
{
    /// <summary>
    /// A struct, so each assignment to BuffData.buffInfo takes a copy; a later change such as
    /// SetHelpTime's totalTime only reaches records built after it.
    /// </summary>
    private SBuffModel buffInfo;

    private AvatarBase avatar;

    public BuffMediator()
    {
    }

    public bool DoAction(DamageData _damageData, HeroCore _heroCore)
    {
        this.buffInfo = _damageData.buffModel;
        if (_heroCore != null)
        {
            BuffData data = new BuffData();
            data.avatarId = _damageData.heroID;
            data.buffInfo = this.buffInfo;
            DamageData _enemyDamage = new DamageData();
            // _heroCore is the target; the caster is looked up by the id in the incoming
            // DamageData, and nothing is added when that id has no hero.
            HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(data.avatarId);
            if (heroCore != null)
            {
                // Chance grows with caster level: level 10, hitUpgradeProbobablity 0.02 and
                // hitFixProbability 0.5 give 10 * 0.02 + 0.5 = 0.7.
                data.probability = (float)(heroCore.mLevel * this.buffInfo.hitUpgradeProbobablity) + this.buffInfo.hitFixProbability;
                _enemyDamage.SetData(heroCore, this.buffInfo.detectModel, _heroCore.id, 0);
                data.damageData = _enemyDamage;
                DamageData _damageShield = new DamageData();
                // The shield data here is built from the target's own stats and names the caster
                // as sender.
                _damageShield.SetData(_heroCore, this.buffInfo.detectShield, _damageData.heroID, 0);
                data.damageShield = _damageShield;
                // The skill level for the hit test comes from the incoming DamageData, not from
                // the records built above.
                if (DamageTools.IsHitBuff(this.buffInfo, heroCore.id, _heroCore.id, _damageData.detectModel.skillLevel))
                {
                    SoundManager.Instance.Play(this.buffInfo.soundId);
                    Singleton<BuffManager>.Instance.AddBuff(_heroCore.id, data);
                }
            }
        }
        // Returns true whether or not a buff was added.
        return true;
    }

    public override bool DoAction(string msg, AvatarBase _avatar)
    {
        this.buffInfo = new SBuffModel(msg);
        this.avatar = _avatar;
        // Must run after avatar is set, because SetHelpTime reads it, and before the loop, so the
        // adjusted totalTime is copied into every record.
        this.SetHelpTime();
        if (_avatar.squence.Current != null && _avatar.squence.Current.buffBreak)
        {
            return false;
        }
        if (_avatar.SearchList.Count <= 0)
        {
            return false;
        }
        // The caster is looked up once; without a hero no target gets a buff, yet the call still
        // returns true.
        HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(this.avatar.id);
        for (int i = 0; i < _avatar.SearchList.Count; i++)
        {
            HeroCore heroCore2 = Singleton<PlayerCore>.Instance.FindHero(_avatar.SearchList[i]);
            if (heroCore2 != null && heroCore != null)
            {
                BuffData data = new BuffData();
                data.avatarId = _avatar.id;
                data.buffInfo = this.buffInfo;
                DamageData damageData = new DamageData();
                damageData.SetData(heroCore, this.buffInfo.detectModel, _avatar.id, 0);
                data.damageData = damageData;
                data.probability = (float)(heroCore.mLevel * this.buffInfo.hitUpgradeProbobablity) + this.buffInfo.hitFixProbability;
                DamageData damageShield = new DamageData();
                damageShield.SetData(heroCore, this.buffInfo.detectShield, _avatar.id, 0);
                data.damageShield = damageShield;
                // SetData has just set this skill level to the caster's current sequence entry
                // level, or 1 without an entry.
                if (DamageTools.IsHitBuff(this.buffInfo, _avatar.id, heroCore2.id, damageData.detectModel.skillLevel))
                {
                    SoundManager.Instance.Play(this.buffInfo.soundId);
                    Singleton<BuffManager>.Instance.AddBuff(_avatar.SearchList[i], data);
                }
                else if (this.buffInfo.series == 1 && _avatar.squence.Current != null)
                {
                    // Only flags the entry; the loop still tries the remaining targets of this
                    // call.
                    _avatar.squence.Current.buffBreak = true;
                }
            }
        }
        return true;
    }

    public void SetHelpTime()
    {
        // Help-type buffs only: when help_id resolves in BattleHelper and the caster exists, the
        // duration becomes the liking table's time for the caster's favor level; otherwise the
        // parsed totalTime stays.
        if (this.buffInfo.detectModel.state == 1)
        {
            HeroCore hero = SingletonUnity<BattleHelper>.Instance.GetHero(this.avatar.help_id);
            HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(this.avatar.id);
            if (hero != null && heroCore != null)
            {
                LikingModel likingModel = CTable<int, LikingModel, LikingList>.Find(heroCore.mFavorLevel);
                this.buffInfo.totalTime = likingModel.time;
            }
        }
    }
}
