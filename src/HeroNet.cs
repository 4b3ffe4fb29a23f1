/*
 * Carries hero, equipment, fumo, rune and skill requests to the server and applies the server's
 * answers to local hero state. Init subscribes Send methods to Messenger channels named after
 * ClientNetEvent values; each one forwards its message to NetWorkManager. Server messages arrive
 * through MessageDispatcher and update the shared NetData.mHeroInfoList entries, resync the
 * matching HeroCore through PlayerCore, and keep mOldHeroInfo holding the previous values so
 * listeners can compare old and new. Most handlers then play a sound, broadcast a Messenger event,
 * or pass the message on to FuMoCore or HeroMsgCore. Per-hero handlers find their entry by
 * template_id in the list that S2CListHero and S2CAddHero fill.
 */
using UnityEngine;
using game.module.equip;
using Newtonsoft.Json;
using System;
using game.module.question;

public class HeroNet : Singleton<HeroNet>, INet
{

    public void Init()
    {
        // Each listener is keyed by the ClientNetEvent name as a string; callers send by invoking
        // Messenger with that same string and a message object.
        Messenger<C2SHechengEquip>.AddListener(ClientNetEvent.C2SHechengEquip.ToString(), SendC2SHechengEquip);
        Messenger<C2SListHero>.AddListener(ClientNetEvent.C2SListHero.ToString(), SendC2SListHero);
        Messenger<C2SPutUpEquip>.AddListener(ClientNetEvent.C2SPutUpEquip.ToString(), SendC2SPutUpEquip);
        Messenger<C2SHeroAdvance>.AddListener(ClientNetEvent.C2SHeroAdvance.ToString(), SendC2SHeroAdvance);
        Messenger<C2SHeroEvolution>.AddListener(ClientNetEvent.C2SHeroEvolution.ToString(), SendC2SHeroEvolution);
        Messenger<C2SFuMo>.AddListener(ClientNetEvent.C2SFuMo.ToString(), SendC2SFuMo);
        Messenger<C2SFumoAuto>.AddListener(ClientNetEvent.C2SFumoAuto.ToString(), SendC2SFumoAuto);
        Messenger<C2SHechengHero>.AddListener(ClientNetEvent.C2SHechengHero.ToString(), SendC2SHechengHero);
        Messenger<C2SUpgradeHeroSkill>.AddListener(ClientNetEvent.C2SUpgradeHeroSkill.ToString(), SendC2SUpgradeHeroSkill);
        Messenger<C2SHeroSkillPointCd>.AddListener(ClientNetEvent.C2SHeroSkillPointCd.ToString(), SendC2SHeroSkillPointCd);
        Messenger<C2SBuySkillPoint>.AddListener(ClientNetEvent.C2SBuySkillPoint.ToString(), SendC2SBuySkillPoint);
        
        //rune
        Messenger<C2SUnlockRune>.AddListener(ClientNetEvent.C2SUnlockRune.ToString(), SendC2SUnlockRune);
        Messenger<C2SPutupRune>.AddListener(ClientNetEvent.C2SPutupRune.ToString(), SendC2SPutupRune);
        Messenger<C2SRuneCombineRate>.AddListener(ClientNetEvent.C2SRuneCombineRate.ToString(), SendC2SRuneCombineRate);
        Messenger<C2SRuneCombie>.AddListener(ClientNetEvent.C2SRuneCombie.ToString(), SendC2SRuneCombie);

        // Server handlers are keyed by ServerNetEvent value and receive the message as object, so
        // each one casts it back to its type.
        MessageDispatcher.AddEvent(ServerNetEvent.S2CHechengEquip, this.ReceiveS2CHechengEquip);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CListHero, this.ReceiveS2CListHero);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CPutUpEquip, this.ReceiveS2CPutUpEquip);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CHeroAdvance, this.ReceiveS2CHeroAdvance);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CHeroEvolution, this.ReceiveS2CHeroEvolution);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CFuMo, this.ReceiveS2CFuMo);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CFumoAuto, this.ReceiveS2CFumoAuto);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CAddHero, this.ReceiveS2CAddHero);
        MessageDispatcher.AddEvent(ServerNetEvent.PushHeroPropChange, this.ReceivePushHeroPropChange);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CHechengHero, this.ReceiveS2CHechengHero);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CUpgradeHeroSkill, this.ReceiveS2CUpgradeHeroSkill);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CHeroSkillPointCd, this.ReceiveS2CHeroSkillPointCd);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CBuySkillPoint, this.ReceiveS2CBuySkillPoint);
    }

    void SendC2SHechengEquip(C2SHechengEquip msg)
    {
        NetWorkManager.SendMessage<C2SHechengEquip>(msg, ClientNetEvent.C2SHechengEquip);
    }

    void SendC2SListHero(C2SListHero msg)
    {
        NetWorkManager.SendMessage<C2SListHero>(msg, ClientNetEvent.C2SListHero);
    }

    void SendC2SPutUpEquip(C2SPutUpEquip msg)
    {
        NetWorkManager.SendMessage<C2SPutUpEquip>(msg, ClientNetEvent.C2SPutUpEquip);
    }

    void SendC2SHeroAdvance(C2SHeroAdvance msg)
    {
        NetWorkManager.SendMessage<C2SHeroAdvance>(msg, ClientNetEvent.C2SHeroAdvance);
    }

    void SendC2SHeroEvolution(C2SHeroEvolution msg)
    {
        NetWorkManager.SendMessage<C2SHeroEvolution>(msg, ClientNetEvent.C2SHeroEvolution);
    }

    void SendC2SFuMo(C2SFuMo msg)
    {
        NetWorkManager.SendMessage<C2SFuMo>(msg, ClientNetEvent.C2SFuMo);
    }

    void SendC2SFumoAuto(C2SFumoAuto msg)
    {
        NetWorkManager.SendMessage<C2SFumoAuto>(msg, ClientNetEvent.C2SFumoAuto);
    }

    void SendC2SHechengHero(C2SHechengHero msg)
    {
        NetWorkManager.SendMessage<C2SHechengHero>(msg, ClientNetEvent.C2SHechengHero);
    }

    void SendC2SUpgradeHeroSkill(C2SUpgradeHeroSkill msg)
    {
        NetWorkManager.SendMessage<C2SUpgradeHeroSkill>(msg, ClientNetEvent.C2SUpgradeHeroSkill);
    }

    void SendC2SHeroSkillPointCd(C2SHeroSkillPointCd msg)
    {
        NetWorkManager.SendMessage<C2SHeroSkillPointCd>(msg, ClientNetEvent.C2SHeroSkillPointCd);
    }

    void SendC2SBuySkillPoint(C2SBuySkillPoint msg)
    {
        NetWorkManager.SendMessage<C2SBuySkillPoint>(msg, ClientNetEvent.C2SBuySkillPoint);
    }


    void SendC2SUnlockRune(C2SUnlockRune msg)
    {
        // The type argument is inferred from msg here; the call is the same SendMessage used with
        // an explicit type above.
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SUnlockRune);
    }

    void SendC2SPutupRune(C2SPutupRune msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SPutupRune);
    }

    void SendC2SRuneCombineRate(C2SRuneCombineRate msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SRuneCombineRate);
    }

    void SendC2SRuneCombie(C2SRuneCombie msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SRuneCombie);
    }

    private void ReceiveS2CAddHero(object obj)
    {
        S2CAddHero msg = obj as S2CAddHero;
        game.module.equip.HeroInfo heroInfo = msg.hero_info;

        // The Contains check keeps an entry from being added twice; only a new entry triggers the
        // core update, the HeroMemberChanged broadcast and the award panel.
        if (!NetData.mHeroInfoList.Contains(heroInfo))
        {
            NetData.mHeroInfoList.Add(heroInfo);
            HeroCore core=Singleton<PlayerCore>.Instance.UpdateHeroNetData(heroInfo);
            // The snapshot starts as a copy of the new data; later property pushes overwrite it
            // field by field with the values they replace.
            core.mOldHeroInfo = GameAssistManager.CloneHeroInfo(heroInfo);
            Messenger.Invoke(MainChannel.Get("HeroMemberChanged"));

            // The award panel is pushed only while TimeTurntablePanel is not open.
            if (!UIManager.mInstance.Exist(HudType.TimeTurntablePanel))
            {
                AwardHeroPanel.Instance.Push(core.heroModel.id);
            }
        }
    }

    private void ReceiveS2CUnlockRune(object obj)
    {
        Debug.Log("jieshou");
    }

    private void ReceivePushHeroPropChange(object obj)
    {
        PushHeroPropChange msg = obj as PushHeroPropChange;

        // Every entry whose template_id matches is updated. For each one, the old value is copied
        // into mOldHeroInfo before the pushed value overwrites it.
        for (int i = 0; i < NetData.mHeroInfoList.Count; i++)
        {
            game.module.equip.HeroInfo hero = NetData.mHeroInfoList[i];

            if (hero.template_id != msg.template_id)
                continue;
            HeroCore core = Singleton<PlayerCore>.Instance.FindHeroCore(msg.template_id);
            switch (msg.prop_type)
            {
                case HeroPropertyType.EXP:

                    Debug.Log("S2C==>id:" + core.mProtoId + "   [new]level:" + msg.level +
                        ",level_exp:" + msg.level_exp + "   [old]level:" + hero.level + ",level_exp:" + hero.level_exp);

                    // The old values must be saved before the assignments below. With a hero at
                    // level 10 and a push of level 12, mOldHeroInfo.level becomes 10 and
                    // hero.level becomes 12; in the reverse order both would read 12.
                    core.mOldHeroInfo.level = hero.level;
                    core.mOldHeroInfo.level_exp = hero.level_exp;

                    hero.level = msg.level;
                    hero.level_exp = msg.level_exp;


                    break;
                // QUALITY maps msg.quality onto advance_grade, and STAR below maps msg.star onto
                // evolution_grade.
                case HeroPropertyType.QUALITY:

                    core.mOldHeroInfo.advance_grade = hero.advance_grade;

                    hero.advance_grade = msg.quality;

                    break;
                case HeroPropertyType.STAR:

                    core.mOldHeroInfo.evolution_grade = hero.evolution_grade;

                    hero.evolution_grade = msg.star;
                    break;
                case HeroPropertyType.FAVOR:

                    core.mOldHeroInfo.favor_level = hero.favor_level;
                    core.mOldHeroInfo.favor_level_exp = hero.favor_level_exp;

                    hero.favor_level = msg.favor_level;
                    hero.favor_level_exp = msg.favor_level_exp;
                    break;
            }

            // The core is resynced after any prop_type, including one that matches no case and
            // leaves the hero unchanged.
            core.InitNetData(hero);
        }

        // HeroPropertyChanged is broadcast with the raw message even when no hero matched the
        // template id.
        Messenger<PushHeroPropChange>.Invoke(MainChannel.Get("HeroPropertyChanged"), msg);
    }

    //合成装备
    private void ReceiveS2CHechengEquip(object obj)
    {
        S2CHechengEquip msg = obj as S2CHechengEquip;

        // Listeners of HeChengSucceed get the message before FuMoCore processes it.
        Messenger<S2CHechengEquip>.Invoke(HeroChannel.Get("HeChengSucceed"), msg);

        Singleton<FuMoCore>.Instance.ReceiveS2CHechengEquip(msg);
    }

    //获取所有英雄数据
    private void ReceiveS2CListHero(object obj)
    {
        S2CListHero msg = obj as S2CListHero;

        // Each hero's core is updated and given its baseline snapshot before the list is replaced.
        foreach (game.module.equip.HeroInfo hero in msg.hero_info)
        {
            HeroCore core = Singleton<PlayerCore>.Instance.UpdateHeroNetData(hero);
            core.mOldHeroInfo = GameAssistManager.CloneHeroInfo(hero);
        }

        // This replaces the list object itself, not its contents.
        NetData.mHeroInfoList = msg.hero_info;
    }

    //穿上装备
    private void ReceiveS2CPutUpEquip(object obj)
    {
        S2CPutUpEquip msg = obj as S2CPutUpEquip;

        // The sound plays after the hero data and cores are already updated.
        HeroStateChanged(msg.hero_info);

        SoundManager.Instance.Play((int)SoundItemId.EquipDecideOn);
    }

    //英雄进阶
    private void ReceiveS2CHeroAdvance(object obj)
    {
        SoundManager.Instance.Play((int)SoundItemId.HeroAdvance);


        S2CHeroAdvance msg = obj as S2CHeroAdvance;

        HeroCore core = Singleton<PlayerCore>.Instance.FindHeroCore(msg.hero_info.template_id);

        // The snapshot takes the core's current skill levels before HeroStateChanged copies the
        // server's levels and calls UpdateHeroNetData, so the old levels stay available for
        // comparison.
        core.mOldHeroInfo.skill_level.Clear();
        core.mOldHeroInfo.skill_level.AddRange(core.mHeroInfo.skill_level);

        HeroStateChanged(msg.hero_info);

       
        // Unlike HeroEvolution below, this broadcast carries the server message.
        Messenger<S2CHeroAdvance>.Invoke(HeroChannel.Get("HeroAdvance"), msg);
    }

    //英雄进化
    private void ReceiveS2CHeroEvolution(object obj)
    {

        SoundManager.Instance.Play((int)SoundItemId.HeroEvolution);

        S2CHeroEvolution msg = obj as S2CHeroEvolution;

        HeroStateChanged(msg.hero_info);

        Messenger.Invoke(HeroChannel.Get("HeroEvolution"));
    }

    //符魔
    private void ReceiveS2CFuMo(object obj)
    {
        game.module.equip.S2CFuMo msgPro = obj as game.module.equip.S2CFuMo;
        // The hero is matched on hero_tpl_id from the message, and its equipment slot on position.
        game.module.equip.HeroInfo heroInfo = NetData.mHeroInfoList.Find(delegate(game.module.equip.HeroInfo A)
        {
            if (A.template_id == msgPro.hero_tpl_id)
            {
                return true;
            }
            else
            {
                return false;
            }
        });
        game.module.equip.HeroEquipInfo heroEquipInfo = heroInfo.equip_info.Find(delegate(game.module.equip.HeroEquipInfo A)
        {
            // When equip_info is null, the predicate rejects every slot, so Find returns null and
            // the guard below skips the writes; FuMoCore still receives the message.
            if (msgPro.equip_info != null && A.position == msgPro.equip_info.position)
            {
                return true;
            }
            else
            {
                return false;
            }
        });
        if (msgPro.equip_info != null)
        {
            heroEquipInfo.fumo_grade = msgPro.equip_info.fumo_grade;
            heroEquipInfo.fumo_progress = msgPro.equip_info.fumo_progress;

        }

        // FuMoCore runs after the local equipment values have been updated.
        Singleton<FuMoCore>.instance.ReceiveS2CFuMo(msgPro);
    }

    //自动符魔
    private void ReceiveS2CFumoAuto(object obj)
    {
        game.module.equip.S2CFumoAuto msgPro = obj as game.module.equip.S2CFumoAuto;
        game.module.equip.HeroInfo heroInfo = NetData.mHeroInfoList.Find(delegate(game.module.equip.HeroInfo A)
        {
            if (A.template_id == msgPro.hero_tpl_id)
            {
                return true;
            }
            else
            {
                return false;
            }
        });
        game.module.equip.HeroEquipInfo heroEquipInfo = heroInfo.equip_info.Find(delegate(game.module.equip.HeroEquipInfo A)
        {
            if (A.position == msgPro.equip_info.position)
            {
                return true;
            }
            else
            {
                return false;
            }
        });
        heroEquipInfo.fumo_grade = msgPro.equip_info.fumo_grade;
        heroEquipInfo.fumo_progress = msgPro.equip_info.fumo_progress;

        // At the top grade, progress is pinned to mEnchantingMaxTop instead of the server value;
        // with a maxLevel of 10, a reply at grade 10 stores mEnchantingMaxTop as progress.
        if (msgPro.equip_info.fumo_grade == Singleton<FuMoCore>.Instance.maxLevel) {
            heroEquipInfo.fumo_progress = Singleton<FuMoCore>.Instance.mEnchantingMaxTop;
        }
       
        Singleton<FuMoCore>.instance.ReceiveS2CFumoAuto(msgPro);
    }

    //合成英雄
    private void ReceiveS2CHechengHero(object obj)
    {
        S2CHechengHero msg = obj as S2CHechengHero;
    }

    //英雄升级技能
    private void ReceiveS2CUpgradeHeroSkill(object obj)
    {
        S2CUpgradeHeroSkill msg = obj as S2CUpgradeHeroSkill;
        HeroCore core = Singleton<PlayerCore>.Instance.FindHeroCore(msg.hero_template_id);

        // When no core matches the template id, the skill update is skipped, but the sound and the
        // HeroMsgCore handoff still run.
        if (core != null)
        {
            core.UpdateSkillByIndex(msg.skill_index, msg.skill_level);
        }

        SoundManager.Instance.Play((int)SoundItemId.UpgradeHeroSkill);

        Singleton<HeroMsgCore>.Instance.ReceiveS2CUpgradeHeroSkill(msg);
    }

    //技能点CD
    private void ReceiveS2CHeroSkillPointCd(object obj)
    {
        S2CHeroSkillPointCd msg = obj as S2CHeroSkillPointCd;
        // Skill-point cooldown and purchase replies change no local hero data here; HeroMsgCore
        // handles them.
        Singleton<HeroMsgCore>.Instance.ReceiveS2CHeroSkillPointCd(msg);
    }

    //购买技能点
    private void ReceiveS2CBuySkillPoint(object obj)
    {
        S2CBuySkillPoint msg = obj as S2CBuySkillPoint;
        Singleton<HeroMsgCore>.Instance.ReceiveS2CBuySkillPoint(msg);
    }

    /// <summary>
    /// 更新英雄数据
    /// </summary>
    void HeroStateChanged(game.module.equip.HeroInfo info)
    {
        // A null hero_info skips both the update and the HeroEquipsChanged broadcast.
        if (info != null)
        {
            game.module.equip.HeroInfo heroInfo = NetData.mHeroInfoList.Find(delegate(game.module.equip.HeroInfo A)
            {
                if (A.template_id == info.template_id)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            });

            // Level, experience, evolution and advance grades, equipment and skill levels are
            // copied into the existing entry; favor fields are left as they were.
            heroInfo.level = info.level;
            heroInfo.level_exp = info.level_exp;
            heroInfo.evolution_grade = info.evolution_grade;
            heroInfo.advance_grade = info.advance_grade;
            // The lists are cleared and refilled, so the entry keeps its own list objects and
            // holds no reference to the message's lists.
            heroInfo.equip_info.Clear();
            heroInfo.equip_info.AddRange(info.equip_info);
            heroInfo.skill_level.Clear();
            heroInfo.skill_level.AddRange(info.skill_level);

            Singleton<PlayerCore>.instance.UpdateHeroNetData(heroInfo);
            // Put-on-equipment, advance and evolution replies all end here, so HeroEquipsChanged
            // fires for each of them with the hero's template id.
            Messenger<int>.Invoke(MainChannel.Get("HeroEquipsChanged"), info.template_id);
        }
    }
}
