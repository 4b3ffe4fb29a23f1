/*
 * Answers VIP questions from the VIP table (CTable<int, VIPModel, VIPList>) and the player's VIP
 * level in NetData.mPlayerData. Unlock queries scan the table's list in stored order and return
 * the id of the first row whose column is set, or 0 when no row has it set. Limit and price
 * queries read the row for the current VIP level. Price columns are strings that GetList expands
 * into one price per purchase, and GetCurValue picks the price for a given purchase number.
 * Expanded lists and the highest VIP level are cached in static fields shared by all callers.
 */
using System.Collections.Generic;
using UnityEngine;

public class VipCore : Singleton<VipCore>
{

    /// <summary>
    /// 0 means the value has not been computed yet; see MaxVip.
    /// </summary>
    private static int _vipMaxLevel = 0; //最大等级
    /// <summary>
    /// Maps each raw price string to its expanded list. Entries are never removed, and the cached
    /// lists themselves are handed out to callers.
    /// </summary>
    private static Dictionary<string, List<int>> _ListDic = new Dictionary<string, List<int>>();

    public VIPModel Get(int level)
    {
        VIPModel model = CTable<int, VIPModel, VIPList>.Find(level);
        return model;
    }

    //重置次数
    public int SkyTowerResetAddCout
    {
        get
        {
            // A linear scan for the row whose id matches the player's VIP level. If no row
            // matches, the result is 0.
            List<VIPModel> list = CTable<int, VIPModel, VIPList>.list;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].id == NetData.mPlayerData.mVipLevel)
                    return list[i].tower;
            }
            return 0;
        }
    }

    //开启宝箱
    public int ChestOpenLevel
    {
        get
        {
            List<VIPModel> list = CTable<int, VIPModel, VIPList>.list;
            for (int i = 0, len = list.Count; i < len; i++)
            {
                VIPModel v = list[i];
                // Takes the first row in list order with a nonzero chest value. That is the lowest
                // VIP level only if the rows are stored in ascending id order.
                if (v.chest != 0)
                    return v.id;
            }
            return 0;
        }
    }



    public int SkillLimit
    {
        get
        {
            List<VIPModel> list = CTable<int, VIPModel, VIPList>.list;
            for (int i = 0, len = list.Count; i < len; i++)
            {
                VIPModel v = list[i];
                // The same first-match scan, applied to sk_limit.
                if (v.sk_limit != 0)
                    return v.id;
            }
            return 0;
        }
    }

    public int SkPointsUnlock
    {
        get
        {
            List<VIPModel> list = CTable<int, VIPModel, VIPList>.list;
            for (int i = 0, len = list.Count; i < len; i++)
            {
                VIPModel v = list[i];
                // The same first-match scan, applied to sk_points.
                if (v.sk_points != 0)
                    return v.id;
            }
            return 0;
        }
    }

    public int Skilld
    {
        get
        {
            List<VIPModel> list = CTable<int, VIPModel, VIPList>.list;
            for (int i = 0, len = list.Count; i < len; i++)
            {
                VIPModel v = list[i];
                // Here any skill_d other than the empty string counts as set.
                if (v.skill_d != string.Empty)
                    return v.id;
            }
            return 0;
        }
    }

    //获取购买技能点的花费列表
    public List<int> BuySkillPointCostList()
    {
        List<int> lis = new List<int>();
        VIPModel v = CTable<int, VIPModel, VIPList>.Find(NetData.mPlayerData.mVipLevel);
        string s = v.skill_d;
        // Both "0" and empty mean no purchases and give an empty list. GetList, by contrast,
        // returns [0] for these strings.
        if (s == "0" || s == string.Empty)
            return lis;

        List<string> content = CFTools.GetList(s);
        for (int i = 0; i < content.Count; i++)
        {
            // Each entry is read as price|count, and the price is repeated count times: entries
            // 10|2 and 20|3 give [10, 10, 20, 20, 20]. Unlike GetList, this builds a new list on
            // every call.
            List<int> chs = CFTools.AddIntList(content[i], '|');
            for (int j = 0; j < chs[1]; j++)
            {
                lis.Add(chs[0]);
            }
        }
        return lis;
    }

    public static int GetEnergyBuyLimitNumber
    {
        // The purchase cap comes straight from the sp column of the current VIP row.
        get { return CTable<int, VIPModel, VIPList>.Find(NetData.mPlayerData.mVipLevel).sp; }
    }

    //获取购买体力的花费价格
    public static int GetBuyEnergyMoney(int curBuyNumber)
    {
        VIPModel v = CTable<int, VIPModel, VIPList>.Find(NetData.mPlayerData.mVipLevel);
        // curBuyNumber is 1-based; GetCurValue clamps values below 1 and values past the end of
        // the list.
        int price = GetCurValue(v.sp_money, curBuyNumber);
        return price;
    }

    //获取聚宝盆可以购买的次数
    public static int GetMoneyTreeLimitNumber
    {
        get
        {
            // Read from the coin column of the current VIP row.
            return CTable<int, VIPModel, VIPList>.Find(NetData.mPlayerData.mVipLevel).coin;
        }
    }

    //获取聚宝盆价格
    public static int GetMoneyTreeBuyMoney(int curBuyNumber)
    {
        VIPModel v = CTable<int, VIPModel, VIPList>.Find(NetData.mPlayerData.mVipLevel);
        // coin_money is expanded and indexed the same way as sp_money.
        int price = GetCurValue(v.coin_money, curBuyNumber);
        return price;
    }

    #region 扫荡

    public static int GetOpenSweepingLimitLv
    {
        get
        {
            List<VIPModel> list = CTable<int, VIPModel, VIPList>.list;
            for (int i = 0, len = list.Count; i < len; i++)
            {
                VIPModel v = list[i];
                // Returns the id of the first row with a nonzero sweeping value, or 0.
                if (v.sweeping != 0)
                    return v.id;
            }
            return 0;
        }
    }
    public static int GetBuysweepingLimitLv
    {
        get
        {
            List<VIPModel> list = CTable<int, VIPModel, VIPList>.list;
            for (int i = 0, len = list.Count; i < len; i++)
            {
                VIPModel v = list[i];
                if (v.buysweeping != 0)
                    return v.id;
            }
            return 0;
        }
    }

    public static int GetSweepingContinuousLimitLv
    {
        get
        {
            List<VIPModel> list = CTable<int, VIPModel, VIPList>.list;
            for (int i = 0, len = list.Count; i < len; i++)
            {
                VIPModel v = list[i];
                if (v.continuous != 0)
                    return v.id;
            }
            return 0;
        }
    }

    #endregion

    #region 精英副本

    //获取精英副本可重置次数

    public static int GetEliteResetLimitNumber
    {
        get
        {
            // Read from the reset column of the current VIP row.
            return CTable<int, VIPModel, VIPList>.Find(NetData.mPlayerData.mVipLevel).reset;
        }
    }

    //获取精英副本价格

    public static int GetEliteResetResetMoney(int curBuyNumber)
    {
        VIPModel v = CTable<int, VIPModel, VIPList>.Find(NetData.mPlayerData.mVipLevel);
        int price = GetCurValue(v.reset_money, curBuyNumber);
        return price;
    }

    #endregion

    #region 商店

    public static int ShopVarietyRefreshLimit
    {
        get
        {
            List<VIPModel> list = CTable<int, VIPModel, VIPList>.list;
            for (int i = 0, len = list.Count; i < len; i++)
            {
                VIPModel v = list[i];
                // A row unlocks refreshing once its price string is non-empty, including the
                // string "0".
                if (v.shop != string.Empty)
                    return v.id;
            }
            return 0;
        }
    }


    public static int ShopSeniorRefreshLimit
    {
        get
        {
            List<VIPModel> list = CTable<int, VIPModel, VIPList>.list;
            for (int i = 0, len = list.Count; i < len; i++)
            {
                VIPModel v = list[i];
                if (v.shop_senior != string.Empty)
                    return v.id;
            }
            return 0;
        }
    }

    public static int ShopQuartermasterRefreshLimit
    {
        get
        {
            List<VIPModel> list = CTable<int, VIPModel, VIPList>.list;
            for (int i = 0, len = list.Count; i < len; i++)
            {
                VIPModel v = list[i];
                if (v.shop_quartermaster != string.Empty)
                    return v.id;
            }
            return 0;
        }
    }


    public static int GetShopRefreshMoney(int curNumber)
    {
        VIPModel v = CTable<int, VIPModel, VIPList>.Find(NetData.mPlayerData.mVipLevel);
        int price = GetCurValue(v.shop, curNumber);
        return price;
    }

    public static int GetShopSeniorRefreshMoney(int curNumber)
    {
        VIPModel v = CTable<int, VIPModel, VIPList>.Find(NetData.mPlayerData.mVipLevel);
        int price = GetCurValue(v.shop_senior, curNumber);
        return price;
    }

    public static int GetShopQuartermasterRefreshMoney(int curNumber)
    {
        VIPModel v = CTable<int, VIPModel, VIPList>.Find(NetData.mPlayerData.mVipLevel);
        int price = GetCurValue(v.shop_quartermaster, curNumber);
        return price;
    }
    //获取任意商店可刷新的次数
    public static int GetShopRefreshCount
    {
        get
        {
            // Counts the expanded price list, one entry per allowed refresh. An empty or "0"
            // string still gives 1, because GetList returns [0] for it.
            return GetList(CTable<int, VIPModel, VIPList>.Find(NetData.mPlayerData.mVipLevel).shop).Count;
        }
    }

    //获取高级商店可刷新的i次数
    public static int GetShopSeniorRefreshCount
    {
        get
        {
            return GetList(CTable<int, VIPModel, VIPList>.Find(NetData.mPlayerData.mVipLevel).shop_senior).Count;
        }
    }

    public static int GetShopQuartermasterRefreshCount
    {
        get
        {
            return GetList(CTable<int, VIPModel, VIPList>.Find(NetData.mPlayerData.mVipLevel).shop_quartermaster).Count;
        }
    }
    private static int GetCurValue(string content, int number)
    {
        // A purchase number below 1 is treated as the first. A number past the end reuses the last
        // price: with [10, 10, 20], number 0 gives 10, and both 3 and 5 give 20. An empty or "0"
        // string gives [0], so the price is 0.
        number = number <= 0 ? 1 : number;
        List<int> vlist = GetList(content);
        if (number > vlist.Count)
        {
            return vlist[vlist.Count - 1];
        }
        return vlist[number - 1];
    }
    #endregion

    public static List<int> GetList(string content)
    {
        // null is normalized first, so it follows the empty-string path and can serve as a
        // dictionary key.
        content = content == null ? string.Empty : content;
        if (_ListDic.ContainsKey(content))
        {
            // Returns the cached instance itself, so a caller that modifies the list changes it
            // for every later caller with the same string.
            return _ListDic[content];
        }
        List<int> list = new List<int>();
        // These two strings get a new [0] on each call and are never cached.
        if (content == "0" || content == string.Empty)
        {
            list.Add(0);
            return list;
        }
        List<string> slist = CFTools.GetList(content);
        for (int i = 0; i < slist.Count; i++)
        {
            // Same price|count expansion as BuySkillPointCostList, but the result is stored in the
            // cache.
            List<int> ints = CFTools.AddIntList(slist[i], '|');
            for (int j = 0; j < ints[1]; j++)
            {
                list.Add(ints[0]);
            }
        }
        _ListDic.Add(content, list);
        return _ListDic[content];
    }

    /// 获得vip表中最大的等级
    public static int MaxVip
    {
        get
        {
            // 0 marks the value as not yet computed. If every id is 0 or below, the scan repeats
            // on each read and returns 0. Otherwise the maximum is found once and then returned on
            // every later read.
            if (_vipMaxLevel == 0)
            {
                for (int i = 0; i < CTable<int, VIPModel, VIPList>.list.Count; i++)
                {
                    if (CTable<int, VIPModel, VIPList>.list[i].id > _vipMaxLevel)
                    {
                        _vipMaxLevel = CTable<int, VIPModel, VIPList>.list[i].id;
                    }
                }
            }
            return _vipMaxLevel;
        }
    }
}
