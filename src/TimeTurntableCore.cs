/*
 * Keeps the client-side state of the summon turntables. An open-panel message fills one BallData
 * per turntable type and refreshes the main-menu badge count. A summon or preview-summon message
 * splits the rewarded items into plain results and soul stones. The soul stones are then redeemed
 * one at a time with use-item requests, each reply chaining the next, until the stone list is
 * empty. At that point a ShowCallResult event is raised, and the UI reads the accumulated results
 * through GetCallResultDataList.
 */
using System.Collections.Generic;
using UnityEngine;
using game.module.question;

public class TimeTurntableCore : Singleton<TimeTurntableCore>
{
    /// <summary>
    /// Hero template id from the most recent use-item reply, overwritten for each reward item in
    /// that reply.
    /// </summary>
    public int heroid;
    /// <summary>
    /// One entry per turntable type, created lazily by SetBallData, so the list never holds two
    /// entries of the same type.
    /// </summary>
    List<BallData> _BallDataList = new List<BallData>();
    /// <summary>
    /// Results shown after a summon: non-stone items first, then rewards and heroes from soul-stone
    /// redemption. It is cleared at the start of each summon reply.
    /// </summary>
    List<CallResultData> _CallResultDataList = new List<CallResultData>();
    /// <summary>
    /// Soul stone template ids still waiting to be redeemed, consumed from the end of the list.
    /// </summary>
    List<int> _heroStoneList = new List<int>();
    
    static Callback hy;
    
    #region 事件处理
    /// <summary>
    /// 接收打开界面协议
    /// </summary>
    /// <param name="msg"></param>
    public void ReceiveS2COpenBoxPanel(S2COpenBoxPanel msg)
    {
        // Each call updates or creates that type's entry, and `ballData` is reassigned each time,
        // so only the Purple entry remains referenced for the future-hero assignment below.
        BallData ballData = SetBallData(TurntableType.Green,msg.normal_elapse_time,msg.today_free_normal_count);
        ballData = SetBallData(TurntableType.Blue, msg.gold_elapse_time, msg.today_free_gold_count);
        ballData = SetBallData(TurntableType.Purple, msg.special_elapse_time, msg.today_free_special_count);

        ballData.mFutureHeroId = msg.future_hero_id;

        // Runs after all three entries are updated, so the badge count uses fresh free counts and
        // times.
        ResetFreeCountHandler();
        Messenger.Invoke(TimeTurntableChannel.Get("UpdateData"));
    }

    /// <summary>
    /// 接收召唤协议
    /// </summary>
    /// <param name="msg"></param>
    public void ReceiveS2CBoxKnock(S2CBoxKnock msg)
    {
        Debug.Log("======================>ReceiveS2CBoxKnock<======================");
        // Clears and refills both the result list and the stone list, then redemption starts or
        // the results are shown straight away.
        ChangeCallItemDataList(msg.item_info);
        HeroStoneToHeroHandler();
    }

    /// <summary>
    /// 接收预览召唤协议
    /// </summary>
    /// <param name="msg"></param>
    public void ReceiveS2CBoxFutureKnock(S2CBoxFutureKnock msg)
    {
        Debug.Log("======================>ReceiveS2CBoxFutureKnock<======================");
        // When the server reports a changed future hero, nothing is granted here. Confirming the
        // alert re-requests the panel so the preview data is reloaded.
        if (msg.hero_changed)            //未来的英雄有变化
        {
            SystemTipsManager.Instance.Alert(Locallanguage.Get("sy_chest13"),
                () => { 
                    C2SOpenBoxPanel C2SOpenBoxPanel = new C2SOpenBoxPanel();
                    Messenger<C2SOpenBoxPanel>.Invoke(ClientNetEvent.C2SOpenBoxPanel.ToString(), C2SOpenBoxPanel);
                });
        }
        else
        {
            // Must run before AddRange, because ChangeCallItemDataList clears _heroStoneList.
            // Stones listed separately in hero_stone_id would otherwise be lost.
            ChangeCallItemDataList(msg.item_info);
            _heroStoneList.AddRange(msg.hero_stone_id);
            HeroStoneToHeroHandler();
        }
    }
    #endregion
    #region 功能函数
    /// <summary>
    /// Counts the turntables with a free summon ready and pushes that count to the main-menu badge.
    /// Only Green and Blue are considered; Purple never adds to the count.
    /// </summary>
    void ResetFreeCountHandler()
    {
        int count = 0;
        for (int i = 0; i < _BallDataList.Count; i++)
        {
            BallData balldata =  _BallDataList[i];
            if (balldata.mTurntableType == TurntableType.Green)
            {
                // Green is also capped by the daily total. For example, with a total of 5 and 5
                // already used, no free summon is counted whatever the time.
                if (balldata.mTodayFreeCount < balldata.FreeTotalCount)
                {
                    // Ready if none has been used today, or if the elapsed time has reached the
                    // interval. For example, 600 >= 600 seconds counts.
                    if (balldata.mTodayFreeCount == 0 || balldata.mElapseTime >= balldata.FreeTimeInterval)
                    {
                        count += 1;
                    }
                }
            }
            else if(balldata.mTurntableType == TurntableType.Blue)
            {
                // Blue has no daily cap check here; only the first-use or interval rule applies.
                if (balldata.mTodayFreeCount == 0 || balldata.mElapseTime >= balldata.FreeTimeInterval)
                {
                    count += 1;
                }
            }
        }

        GameAssistManager.SetMainTipsCount(MainModuleType.TimeTurntable, PartType.TimeTurntable, count, true);
    }

    /// <summary>
    /// 得到指定转盘数据
    /// </summary>
    /// <param name="turntableType">转盘类型</param>
    /// <returns></returns>
    public BallData GetBallData(TurntableType turntableType)
    {
        // Linear search over at most one entry per type. It returns null until an open-panel
        // message has created that type.
        for (int i = 0; i < _BallDataList.Count; i++)
        {
            if (_BallDataList[i].mTurntableType == turntableType)
            {
                return _BallDataList[i];
            }
        }
        return null;
    }

    public List<CallResultData> GetCallResultDataList
    {
        get{

            return _CallResultDataList;
        }
    }

    /// <summary>
    /// Upsert: an existing entry keeps its cached interval and future heroes, and only the time and
    /// count are overwritten.
    /// </summary>
    BallData SetBallData(TurntableType turntableType, int elapseTime, int freeCount)
    {
        BallData data = GetBallData(turntableType);
        if (data == null)
        {
            data = new BallData(turntableType);
            _BallDataList.Add(data);
        }
        data.mElapseTime = elapseTime;
        data.mTodayFreeCount = freeCount;
        return data;
    }

    /// <summary>
    /// 得到奖励物品,整理数据
    /// </summary>
    /// <param name="list"></param>
    void ChangeCallItemDataList(List<BoxItemInfo> list)
    {
        // Cancels the pending summon-failure timer, since a reply has now arrived.
        Singleton<TimerInterval>.Instance.Clear("OnCallFailHandler");
        _heroStoneList.Clear();
        _CallResultDataList.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            // Items whose table type is 11 are soul stones. Only the template id is queued, one
            // entry per item record, and the record's count is not used.
            if (CTable<int, ItemsModel, ItemsList>.Find(list[i].template_id).type == 11)                  //灵魂石
            {
                _heroStoneList.Add(list[i].template_id);
            }
            else
            {
                CallResultData callResultData = new CallResultData(list[i].template_id, list[i].count, false);
                _CallResultDataList.Add(callResultData);
            }
        }
    }

    /// <summary>
    /// 兑换灵魂石
    /// </summary>
    void HeroStoneToHeroHandler()
    {
        // Terminal case of the redemption chain: with no stones left, the results collected so far
        // are shown.
        if (_heroStoneList.Count <= 0)
        {
            Debug.Log("没有灵魂石,显示奖励结果！数量:" + _CallResultDataList.Count);
            Messenger.Invoke(TimeTurntableChannel.Get("ShowCallResult"));
            
        }
        else
        {
            // Removing before adding keeps one registration per request; the handler also
            // unregisters itself when the reply arrives.
            MessageDispatcher.RemoveEvent(ServerNetEvent.S2CUseItem, new Callback<object>(ReceiveS2CUseItemHandler));
            MessageDispatcher.AddEvent(ServerNetEvent.S2CUseItem, new Callback<object>(ReceiveS2CUseItemHandler));
            C2SUseItem C2SUseItem = new C2SUseItem();
            C2SUseItem.item_count = 1;
            // Redeems the last queued stone, one unit per request, and pops it right after
            // sending.
            C2SUseItem.item_id = _heroStoneList[_heroStoneList.Count - 1];
            Messenger<C2SUseItem>.Invoke(ClientNetEvent.C2SUseItem.ToString(), C2SUseItem);
            Debug.Log("C2SUseItem,item_id:" + C2SUseItem.item_id);
            _heroStoneList.RemoveAt(_heroStoneList.Count - 1);
        }
    }

    /// <summary>
    /// Handles one soul-stone redemption reply: it appends the rewards or the hero, then either
    /// redeems the next stone or shows the results.
    /// </summary>
    void ReceiveS2CUseItemHandler(object obj)
    {
        MessageDispatcher.RemoveEvent(ServerNetEvent.S2CUseItem, new Callback<object>(ReceiveS2CUseItemHandler));
        S2CUseItem msg = obj as S2CUseItem;
        for (int i = 0; i < msg.reward_item.Count; i++)
        {
            CallResultData callResultData = new CallResultData(msg.reward_item[i].template_id, msg.reward_item[i].count, false);
            heroid = msg.hero_template_id;
            _CallResultDataList.Add(callResultData);
        }

        Debug.Log("Step:2-->ReceiveS2CUseItem,reward_item:" + msg.reward_item.Count + ",heroId:" + msg.hero_template_id);
        // A hero entry is added only when the reply carries no reward items and a non-zero hero
        // template id.
        if (msg.reward_item.Count <= 0)
        {
            if (msg.hero_template_id != 0)            //如果是英雄
            {
                CallResultData callResultData = new CallResultData(msg.hero_template_id, 1, true);
                // With more than two results, the hero is placed at a random index from 0 to
                // Count-1. For example, with 3 results the index is 0, 1 or 2, so it lands before
                // an existing entry rather than at the end.
                if (_CallResultDataList.Count > 2)
                {
                    System.Random rd = new System.Random();
                    int index = rd.Next(0, _CallResultDataList.Count);
                    _CallResultDataList.Insert(index, callResultData);
                }
                else
                {
                    _CallResultDataList.Add(callResultData);
                }
            }
        }
        else
        {
            
        }
        Debug.Log("heroStone,num：" + msg.reward_item.Count + ",heroId:" + msg.hero_template_id);
        // Recursion through HeroStoneToHeroHandler continues until _heroStoneList is empty, one
        // server round trip per stone.
        if (_heroStoneList.Count <= 0)
        {
            Debug.Log("兑换完毕,显示奖励结果！数量:" + _CallResultDataList.Count);
            Messenger.Invoke(TimeTurntableChannel.Get("ShowCallResult"));
        }
        else
        {
            Debug.Log("继续兑换灵魂石！");
            HeroStoneToHeroHandler();
        }
    }
    #endregion
}

/// <summary>
/// 召唤转盘数据
/// </summary>
public class BallData
{
    /// <summary>
    /// -1 means not yet computed. Purple never replaces it, so Purple recomputes on every read and
    /// still returns -1.
    /// </summary>
    int _FreeTimeInterval = -1;

    public TurntableType mTurntableType;
    /// <summary>
    /// 同日免费次数
    /// </summary>
    public int mTodayFreeCount;

    /// <summary>
    /// 剩余时间（秒）
    /// </summary>
    public int mElapseTime;

    /// <summary>
    /// Filled only on the Purple entry, from the open-panel message.
    /// </summary>
    public List<int> mFutureHeroId = new List<int>();

    public BallData(TurntableType turntableType)
    {
        this.mTurntableType = turntableType;
    }

    /// <summary>
    /// 总免费次数
    /// </summary>
    public int FreeTotalCount
    {
        // Daily free-summon cap read from configuration, or -1 for any other type.
        get{

            if (mTurntableType == TurntableType.Green)
            {
                return Singleton<OtherCore>.Instance.GetInt(OtherRatioType.timeTurnTable_green_call_free_times);
            }
            else if (mTurntableType == TurntableType.Blue)
            {
                return Singleton<OtherCore>.Instance.GetInt(OtherRatioType.timeTurnTable_blue_call_free_times);
            }
            return -1;
        }
    }

    /// <summary>
    /// 免费时间间隔（秒）
    /// </summary>
    public int FreeTimeInterval
    {
        get
        {
            if (_FreeTimeInterval == -1)
            {
                if (mTurntableType == TurntableType.Green)
                {
                    // Green's configured value is multiplied by 60 and Blue's below by 3600 to get
                    // seconds. For example, a Green value of 10 gives 600 seconds and a Blue value
                    // of 2 gives 7200.
                    _FreeTimeInterval = Singleton<OtherCore>.Instance.GetInt(OtherRatioType.timeTurnTable_green_call_free_times_reset) * 60;
                }
                else if (mTurntableType == TurntableType.Blue)
                {
                    _FreeTimeInterval = Singleton<OtherCore>.Instance.GetInt(OtherRatioType.timeTurnTable_blue_call_free_times_reset) * 3600;
                }
            }
            return _FreeTimeInterval;
        }
    }

    /// <summary>
    /// 剩余免费时间
    /// </summary>
    public int RemineTime
    { 
        get{

            // Interval minus mElapseTime. For example, 600 - 450 = 150 seconds left. Once the
            // interval has passed, the value goes to zero or below.
            return FreeTimeInterval - mElapseTime;
        }
    }
}
/// <summary>
/// 召唤结果奖励
/// </summary>
public class CallResultData
{
    public int mTemplateId;
    public int mCount;
    public bool mIsHero;
    /// <summary>
    /// mIsHero is true only for the hero entry built from a use-item reply; item rewards pass
    /// false.
    /// </summary>
    public CallResultData(int templateId, int count,bool isHero)
    {
        mTemplateId = templateId;
        mCount = count;
        mIsHero = isHero;
    }
}
