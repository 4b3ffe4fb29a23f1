/*
 * Keeps the laboratory boss rooms' server state and answers the room panel's questions about them.
 * ReceiveS2CListBossLog stores the full boss log, keeps the open entries in bossLogMsg, and loads
 * their table rows. It then sets currentBossId and sweepMaxNum from the last open entry. canSweep
 * and canBattle read the current boss, the selected point_id, sweep_cnt, the bag and energy before
 * goSweep or goBattle sends a request. ReceiveS2CBossPointChoose then either enters the battle
 * scene or adds the sweeps to the local counts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using game.module.boss;

/// <summary>
/// LaboratoryCore.cs
/// Des:密室Boss 数据处理
/// </summary>

public class LaboratoryCore : Singleton<LaboratoryCore>
{
    /// <summary>
    /// Read only by canBattle; battles are refused while it is false.
    /// </summary>
    public bool gateOpen;                                                                                                        //关卡开启
    /// <summary>
    /// Set from the last open room by setSweepInfo and used by every sweep and battle check.
    /// </summary>
    public int currentBossId;                                                                                                    //boss id
    /// <summary>
    /// The selected stage; stage table lookups, the advance lookup and the sweep request all use
    /// this value.
    /// </summary>
    public int point_id;                                                                                                         //关卡 id
    List<laboratoryStageModel> _allGateLvList = new List<laboratoryStageModel>();                                                //所有的关卡
    List<laboratoryTotalModel> _allActiveGateList = new List<laboratoryTotalModel>();                                            //所有的密室
    List<laboratoryStageModel> _openGateLvList = new List<laboratoryStageModel>();                                               //开启的关卡
    List<laboratoryTotalModel> _openActiveList = new List<laboratoryTotalModel>();                                               //开启已开启的密室
    public List<BossLogMsg> bossLogMsg = new List<BossLogMsg>();                                                                 //密室挑战信息
    public List<BossLogMsg> allBossMsg = new List<BossLogMsg>();                                                                 //密室挑战信息
    /// <summary>
    /// Sweeps requested at once; it scales both the item cost and the energy check.
    /// </summary>
    public int sweep_cnt = 1;                                                                                                    //扫荡次数
    /// <summary>
    /// Starts at 5 and is replaced by the table limit minus sweeps already used, once an open room
    /// exists.
    /// </summary>
    public int sweepMaxNum = 5;                                                                                                  //扫荡次数
    public List<int> defaultHeroList = new List<int>();                                                                          //默认英雄列表
    //边境Boss奖励
    public List<WarAward> bossAwards { get; set; }


    #region 客户端响应

    /// <summary>
    /// 持有的活动
    /// </summary>
    public void ReceiveS2CListBossLog(S2CListBossLog msg)
    {
        // Both lists are emptied first so a new log fully replaces the old one.
        bossLogMsg.Clear();
        allBossMsg.Clear();

        // allBossMsg keeps every room, open or not, while bossLogMsg receives only the open ones
        // in the next call.
        allBossMsg = msg.bossLogMsg;
        BossOpen(msg.bossLogMsg);
        // The open-room table rows must be rebuilt here, since TodayOpenStages reads them.
        TodayOpenList(bossLogMsg);
        // With no open room the sweep info keeps its old values.
        setSweepInfo();
        Messenger.Invoke(BossMapChannel.Get(BossMapMsg.OpenBossMapPanel));
    }

    /// <summary>
    /// Appends each open entry in server order to bossLogMsg, which the caller has just cleared.
    /// </summary>
    void BossOpen(List<BossLogMsg> bossList)
    {

        for (int i = 0; i < bossList.Count; i++)
        {
            if (bossList[i].is_open)
            {
                bossLogMsg.Add(bossList[i]);
            }
        }
    }

    void setSweepInfo()
    {
        if (bossLogMsg.Count == 0)
        {
            return;
        }
        // The last open room is taken as the current one. Example: table num 5 and channel_cnt 2
        // give sweepMaxNum 3.
        BossLogMsg msg = bossLogMsg[bossLogMsg.Count - 1];
        sweepMaxNum = CTable<int, laboratoryTotalModel, laboratoryTotalList>.Find(msg.boss_id).num - msg.channel_cnt;
        currentBossId = msg.boss_id;
    }

    /// <summary>
    /// Compares against the last open entry, the same room setSweepInfo picks.
    /// </summary>
    public bool IsTodayData(int bossId)
    {
        BossLogMsg msg = null;
        for (int i = bossLogMsg.Count - 1; i >= 0; i--)
        {
            if (bossLogMsg[i].is_open)
            {
                msg = bossLogMsg[i];
                break;
            }
        }
        if (bossId == msg.boss_id)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the last open room, or null when none is open.
    /// </summary>
    public BossLogMsg defaultBoss()
    {
        BossLogMsg msg = null;
        for (int i = bossLogMsg.Count - 1; i >= 0; i--)
        {
            if (bossLogMsg[i].is_open)
            {
                msg = bossLogMsg[i];
                break;
            }
        }

        return msg;
    }

    /// <summary>
    /// Searches every room, open or closed, for the point and returns its advance value, or 0 when
    /// no room lists it.
    /// </summary>
    public int getAdvanceById(int id)
    {
        for (int i = 0; i < allBossMsg.Count; i++)
        {
            List<PointMsg> pointList = allBossMsg[i].pointMsg;
            for (int j = 0; j < pointList.Count; j++)
            {
                if (pointList[j].point_id == id)
                {
                    return pointList[j].advance;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// True only for a boss found among the open entries.
    /// </summary>
    public bool isOpen(int bossId)
    {
        for (int i = 0; i < bossLogMsg.Count; i++)
        {
            if (bossId == bossLogMsg[i].boss_id && bossLogMsg[i].is_open)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Times already used for this boss, or 0 when it is not in the open list.
    /// </summary>
    private int bossCnt(int bossId)
    {
        for (int i = 0; i < bossLogMsg.Count; i++)
        {
            if (bossId == bossLogMsg[i].boss_id)
            {
                return bossLogMsg[i].channel_cnt;
            }
        }

        return 0;
    }

    /// <summary>
    /// Looks up the stage held in the point_id field among the open rooms and returns its advance
    /// value, or 0 when no open room lists it.
    /// </summary>
    private int advance(int pointId)
    {
        for (int i = 0; i < bossLogMsg.Count; i++)
        {
            for (int j = 0; j < bossLogMsg[i].pointMsg.Count; j++)
            {
                if (point_id == bossLogMsg[i].pointMsg[j].point_id)
                {
                    return bossLogMsg[i].pointMsg[j].advance;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Null when the boss is not among the open rooms, which SetDefaultHeroList checks before
    /// reading selected heroes.
    /// </summary>
    public BossLogMsg getMsgByBossId(int bossId)
    {
        for (int i = 0; i < bossLogMsg.Count; i++)
        {
            if (bossLogMsg[i].boss_id == bossId)
            {
                return bossLogMsg[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 点击密室报名
    /// </summary>
    public void ReceiveS2CBossPointChoose(S2CBossPointChoose msg)
    {
        // A zero sweepCnt answers a real battle: the chosen heroes, stage and awards are handed on
        // and the battle scene is loaded.
        if (msg.sweepCnt == 0)
        {
            List<int> heroLi = new List<int>();
            foreach (var item in Singleton<BossBattleCore>.Instance.playerlist)
            {
                heroLi.Add(item.mTemplate_id);
            }
            SingletonUnity<LongExistManager>.Instance.setHeroIds(heroLi);
            bossAwards = msg.warAward;
            SingletonUnity<LongExistManager>.Instance.setStageId(msg.point_id);
            Debug.Log("boss point_id=" + point_id);
            // The battle map is pushed on the back stack before the UI closes and the level loads.
            Singleton<BacktrackManager>.Instance.AddStack(PartType.OrcBattleMap);
            UIManager.mInstance.CloseAll();
            ApplicationHelper.LoadLevel("dynamicLoad");
            SingletonUnity<LongExistManager>.Instance.setSceneId(101);
        }
        else
        {
            // Every entry with the reply's boss id gets the sweep count added, and each match
            // raises a SweepOver event.
            for (int i = 0; i < bossLogMsg.Count; i++)
            {
                if (bossLogMsg[i].boss_id == msg.boss_id)
                {
                    // Counting the sweeps here, and the sweep limit after them, keeps canSweep,
                    // canBattle and the stepper in line with the server without a fresh list.
                    bossLogMsg[i].channel_cnt += msg.sweepCnt;
                    setSweepInfo();
                    Messenger<S2CBossPointChoose>.Invoke(BossMapChannel.Get(BossMapMsg.SweepOver), msg);
                }
            }
        }
    }

    /// <summary>
    /// 今天开放的密室
    /// </summary>
    /// <param name="bossList"></param>
    /// <returns></returns>
    List<laboratoryTotalModel> TodayOpenList(List<BossLogMsg> bossList)
    {
        // One table row per open room, in the same order as the open list.
        _openActiveList.Clear();
        for (int i = 0; i < bossList.Count; i++)
        {
            _openActiveList.Add(CTable<int, laboratoryTotalModel, laboratoryTotalList>.Find(bossList[i].boss_id));
        }
        return _openActiveList;
    }

    /// <summary>
    /// 今天开启的关卡
    /// </summary>
    /// <returns></returns>
    public List<laboratoryStageModel> TodayOpenStages()
    {
        // Null when no room is open; otherwise the stages of the last open room.
        if (_openActiveList.Count == 0)
        {
            return null;
        }
        _openGateLvList.Clear();
        laboratoryTotalModel model = _openActiveList[_openActiveList.Count - 1];

        // The room's stage field is a '|' separated id list; for example "301|302" yields two
        // stage rows.
        List<int> stageNum = CFTools.AddIntList(model.stage, '|');
        for (int i = 0; i < stageNum.Count; i++)
        {
            _openGateLvList.Add(CTable<int, laboratoryStageModel, laboratoryStageList>.Find(stageNum[i]));
        }
        return _openGateLvList;
    }

    /// <summary>
    /// Turns a '|' separated list of 1 to 7 into concatenated localized texts, skipping any other
    /// number. Example: "1|3" gives the texts for sy_boss_05 then sy_boss_07.
    /// </summary>
    public string NumToWeek(string str)
    {
        List<int> num = CFTools.AddIntList(str, '|');
        string typeStr = string.Empty;
        for (int i = 0; i < num.Count; i++)
        {
            switch (num[i])
            {
                case 1:
                    typeStr += Locallanguage.Get("sy_boss_05");
                    break;
                case 2:
                    typeStr += Locallanguage.Get("sy_boss_06");
                    break;
                case 3:
                    typeStr += Locallanguage.Get("sy_boss_07");
                    break;
                case 4:
                    typeStr += Locallanguage.Get("sy_boss_11");
                    break;
                case 5:
                    typeStr += Locallanguage.Get("sy_boss_12");
                    break;
                case 6:
                    typeStr += Locallanguage.Get("sy_boss_13");
                    break;
                case 7:
                    typeStr += Locallanguage.Get("sy_boss_14");
                    break;
            }
        }
        return typeStr;
    }

    /// <summary>
    /// 默认上阵英雄
    /// </summary>
    public void SetDefaultHeroList(int bossId)
    {
        // Cleared first, so an unknown or closed boss leaves no default heroes.
        defaultHeroList.Clear();
        if (getMsgByBossId(bossId) != null)
        {
            List<int> allTempId = new List<int>();
            for (int i = 0; i < NetData.mHeroInfoList.Count; i++)
            {
                allTempId.Add(NetData.mHeroInfoList[i].template_id);
            }
            // Keeps only the server's selected heroes the player still owns, matched by template
            // id, in the server's order.
            for (int i = 0; i < getMsgByBossId(bossId).sel_heros.Count; i++)
            {
                int id = getMsgByBossId(bossId).sel_heros[i];
                if (allTempId.Contains(id))
                {
                    defaultHeroList.Add(getMsgByBossId(bossId).sel_heros[i]);
                }
            }
        }
    }

    /// <summary>
    /// Each check must pass; the first failing one returns false.
    /// </summary>
    public bool canSweep()
    {
        if (!isOpen(currentBossId))
        {
            return false;
        }
        // Refuses once the used count reaches the table limit; for example num 5 and 5 used blocks
        // sweeping.
        if (bossCnt(currentBossId) >= CTable<int, laboratoryTotalModel, laboratoryTotalList>.Find(currentBossId).num)
        {
            return false;
        }
        // Needs the stage's sweep cost times sweep_cnt in item 11080001; a cost of 1 and sweep_cnt
        // 3 need 3 held.
        if (Singleton<ItemsCore>.Instance.GetItemCount(11080001) < CTable<int, laboratoryStageModel, laboratoryStageList>.Find(Singleton<LaboratoryCore>.Instance.point_id).sweep * Singleton<LaboratoryCore>.Instance.sweep_cnt)
        {
            return false;
        }
        // A stage advance value below 3 blocks sweeping.
        if (advance(sweep_cnt) < 3)
        {
            return false;
        }
        // VerifyStrength returns true when energy is short, so true here means refuse.
        if (VerifyStrength(sweep_cnt))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The reply comes back through ReceiveS2CBossPointChoose with a non-zero sweepCnt, which
    /// updates the counts.
    /// </summary>
    public void goSweep()
    {
        C2SBossPointChoose msg = new C2SBossPointChoose();
        msg.boss_id = currentBossId;
        msg.point_id = point_id;
        msg.sweepCnt = sweep_cnt;
        for (int i = 0; i < defaultHeroList.Count; i++)
        {
            msg.sel_heros.Add(defaultHeroList[i]);
        }
        Messenger<C2SBossPointChoose>.Invoke(ClientNetEvent.C2SBossPointChoose.ToString(), msg);
    }

    /// <summary>
    /// Unlike sweeping, a battle also needs gateOpen and energy for a single run, but no items or
    /// advance value.
    /// </summary>
    public bool canBattle()
    {
        if (!isOpen(currentBossId))
        {
            return false;
        }
        if (!gateOpen)
        {
            return false;
        }
        if (bossCnt(currentBossId) >= CTable<int, laboratoryTotalModel, laboratoryTotalList>.Find(currentBossId).num)
        {
            return false;
        }
        if (VerifyStrength(1))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Uses the current defaultHeroList, so SetDefaultHeroList should already have run for the
    /// chosen boss.
    /// </summary>
    public void goBattle()
    {
        Singleton<SelectHeroCore>.Instance.Battle_Handle = Singleton<BossBattleCore>.Instance.SendStartBattle;
        Singleton<SelectHeroCore>.Instance.Init(defaultHeroList, false, false);
        UIManager.mInstance.AddOpen(HudType.SelectHeroPanel, PanelCloseType.None);
    }

    /// <summary>
    /// 体力验证
    /// </summary>
    public bool VerifyStrength(int count)
    {
        // Returns true when energy is below winenergy times count. Example: winenergy 6 and count
        // 3 need 18, so 17 energy returns true.
        laboratoryStageModel model = CTable<int, laboratoryStageModel, laboratoryStageList>.Find(point_id);
        if (NetData.mPlayerData.mEnergy >= model.winenergy * count)
        {
            return false;
        }
        return true;
    }

    #endregion
}
