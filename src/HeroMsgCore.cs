/*
 * Holds the hero skill point state the server reports and keeps a local countdown running while
 * points are below the cap. The two Send methods post empty requests through Messenger under a
 * ClientNetEvent name. The Receive handlers copy the reply's fields into the public counters, then
 * broadcast on HeroChannel so listeners can refresh. The upgrade and cooldown replies also
 * register a TimerInterval callback that raises Sum_point_time on each tick. The callback removes
 * itself once Skill_point reaches FullSkillPoint.
 */
using System.Collections.Generic;
using UnityEngine;
using game.module.equip;
using game.module.question;

/// <summary>
/// HeroMsgCore.cs
/// Des:英雄信息处理类
/// </summary>

public class HeroMsgCore : Singleton<HeroMsgCore>
{
    /// <summary>
    /// 技能点
    /// </summary>
    public int Skill_point;
    /// <summary>
    /// 满技能点剩余恢复时间
    /// </summary>
    public int Sum_point_time;
    /// <summary>
    /// 今日已购买技能点次数
    /// </summary>
    public int Today_buy_count;
    /// <summary>
    /// 当前选中英雄Id
    /// </summary>
    public int curSelectedHeroId = 0;
    /// <summary>
    /// 旧英雄装备信息
    /// </summary>
    public EquipData OldSelectedEquipData = null;

    /// <summary>
    /// 英雄的装备信息
    /// </summary>
    public List<int> poslist = new List<int>();

    /// <summary>
    /// 请求技能点
    /// </summary>
    public void SendSkillRequest()
    {
        C2SHeroSkillPointCd msg = new C2SHeroSkillPointCd();
        Messenger<C2SHeroSkillPointCd>.Invoke(ClientNetEvent.C2SHeroSkillPointCd.ToString(), msg);
    }

    /// <summary>
    /// 请求购买技能点
    /// </summary>
    public void SendC2SBuySkillPoint()
    {
        C2SBuySkillPoint msg = new C2SBuySkillPoint();
        Messenger<C2SBuySkillPoint>.Invoke(ClientNetEvent.C2SBuySkillPoint.ToString(), msg);
    }

    /// <summary>
    /// 响应技能升级
    /// </summary>
    /// <param name="msg"></param>
    public void ReceiveS2CUpgradeHeroSkill(S2CUpgradeHeroSkill msg)
    {
        // An upgrade reply carries only the new point total, so the timer is re-armed in case
        // spending dropped points below the cap.
        Skill_point = msg.skill_point;
        StartTimerIntervalSkillCdUpdateHandler();
        Messenger<S2CUpgradeHeroSkill>.Invoke(HeroChannel.Get("UpgradeHeroSkill"), msg);
    }

    /// <summary>
    /// 响应英雄技能倒计时
    /// </summary>
    /// <param name="msg"></param>
    public void ReceiveS2CHeroSkillPointCd(S2CHeroSkillPointCd msg)
    {
        Skill_point = msg.skill_point;
        Sum_point_time = msg.sum_point_time;
        Today_buy_count = msg.today_buy_count;
        StartTimerIntervalSkillCdUpdateHandler();
        Messenger.Invoke(HeroChannel.Get("UpdateSkillPoint"));
    }

    /// <summary>
    /// 响应英雄购买
    /// </summary>
    /// <param name="msg"></param>
    public void ReceiveS2CBuySkillPoint(S2CBuySkillPoint msg)
    {
        Skill_point = msg.skill_point;
        Sum_point_time = msg.sum_point_time;
        Today_buy_count = msg.today_buy_count;
        // The cost is read at the freshly updated Today_buy_count, so after a second purchase
        // (count 2) list[2] is reported. This reply does not start the countdown.
        List<int> list = Singleton<VipCore>.Instance.BuySkillPointCostList();
        Singleton<TalkingDatamanager>.Instance.BuyItem("技能点" + Skill_point.ToString(), 1, list[Today_buy_count], 1001);
        Messenger.Invoke(HeroChannel.Get("UpdateSkillPoint"));
    }

    /// <summary>
    /// 开始倒计时
    /// </summary>
    private void StartTimerIntervalSkillCdUpdateHandler()
    {
        //计时器倒计时
        if (!Singleton<TimerInterval>.Instance.Exist("OnTimerIntervalSkillCdUpdateHandler", OnTimerIntervalSkillCdUpdateHandler))
        {
            // The Exist check under the same key keeps repeated replies from registering a second
            // ticking handler.
            Singleton<TimerInterval>.Instance.Add("OnTimerIntervalSkillCdUpdateHandler", OnTimerIntervalSkillCdUpdateHandler, 1, 0, 0);
        }
    }

    private void OnTimerIntervalSkillCdUpdateHandler()
    {
        // Checked on every tick; clearing by key stops the callbacks until
        // StartTimerIntervalSkillCdUpdateHandler registers them again.
        if (Singleton<HeroMsgCore>.Instance.Skill_point >= Singleton<HeroMsgCore>.Instance.FullSkillPoint)
        {
            Singleton<TimerInterval>.Instance.Clear("OnTimerIntervalSkillCdUpdateHandler");
            Debug.Log("技能点最大值，清除倒计时！");
            return;
        }
        Singleton<HeroMsgCore>.Instance.Sum_point_time++;
        Debug.Log("倒计时:" + Singleton<HeroMsgCore>.Instance.Sum_point_time);
    }

    /// <summary>
    /// 技能点上限
    /// </summary>
    public int FullSkillPoint
    {
        get
        {
            // Example: with SkillLimit 4, a VIP level of 3 gives a cap of 10 and a VIP level of 4
            // or more gives 20.
            return (NetData.mPlayerData.mVipLevel < Singleton<VipCore>.Instance.SkillLimit) ? 10 : 20;
        }
    }
}
