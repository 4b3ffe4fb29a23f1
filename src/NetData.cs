/*
 * Holds the client's shared session state and turns config tables into id-keyed lookups. NetData
 * exposes static fields that other code reads and writes directly: login details, the current
 * PlayerData, and the hero and task lists. PlayerData keeps the player's live values plus a
 * snapshot, mOld, taken the first time it is read. It also derives the level, experience and
 * energy caps from the Exp table. Each *CTable.Init fetches its named table from DataLoader,
 * stores the rows in list and indexes them by id in table, so table holds nothing for that model
 * until Init has run.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.question;
using game.module.equip;
using game.module.task;
using game.module.user;

/// <summary>
/// Every field is static, so all callers share one copy and an assignment replaces it for everyone.
/// mPlayerData has no initializer and stays null until assigned, and PlayerData.Clone and VipCore
/// read it. Using mHeroCore produces a compiler warning because of its Obsolete attribute.
/// </summary>
public class NetData
{
    public static string LoginIPAddress = "192.168.0.33";
    public static int LoginPort = 8650;
    public static int GamePort = 8653;
    public static bool Online = true;
    /// <summary>
    /// Created during type initialization, so a LoginInfo object exists before any login code fills
    /// in its fields.
    /// </summary>
    public static LoginInfo mLoginInfo = new LoginInfo();
    /// <summary>
    /// 当前的玩家数据
    /// </summary>
    public static PlayerData mPlayerData;
    /// <summary>
    /// 拥有的英雄列表
    /// </summary>
    public static List<HeroInfo> mHeroInfoList = new List<HeroInfo>();
	/// <summary>
	/// 弃用的旧英雄数据
	/// </summary>
	[System.Obsolete("弃用的旧英雄数据")]
	public static Dictionary<int, HeroCore> mHeroCore;
    /// <summary>
    /// 当前任务信息
    /// </summary>
    public static List<TaskInfo> mTaskInfoList = new List<TaskInfo>();
}

/// <summary>
/// Plain data holder with no logic; callers set every field directly.
/// </summary>
public class LoginInfo
{
    /// <summary>游戏服User id</summary>
    public int uid;
    /// <summary>游戏服Session id</summary>
    public long session_id;

    /// <summary>
    /// A reference field with no initializer, so it is null until a caller assigns it.
    /// </summary>
    public S2CServerList.ServerInfoBean curGameServerInfo;
    public int account_id;

    public bool isGuest;

    /// <summary>
    /// Starts as an empty string, so it is not null unless a caller assigns null.
    /// </summary>
    public string tmpName = string.Empty;
}
/// <summary>
/// 玩家数据
/// </summary>
public class PlayerData
{
	#region 数据

	/// <summary>
	/// Backing field for mOld. While it is null, the next read of mOld takes a fresh snapshot.
	/// </summary>
	private PlayerData _mOld;
    public int mID;
    public int mHeadFrame;
    /// <summary>
    /// Default icon key, kept unless a caller assigns another.
    /// </summary>
    public string mIcon = "CHead_Ageliusi";
    public string mPrefab;                  //玩家的预制体

    public string mName;                    //玩家名称
    public int mLevel;                      //玩家等级
    public int mExp;                        //玩家经验
    public int mVipLevel;                   //VIP等级
    public int mVipExp;                     //VIP经验
    public int mVipExp_Max;

    public int mUnionID;                    //公会ID
    public string mUnionName;               //公会名称

    public int mGold;                       //游戏币
    public int mDiamond;                    //钻石
    public int mCoinSky;                    //TK币
    public int mCoinCourage;                //勇武令
    public int mCoinJustice;                //正义币
    public int mGuildID;                    //公会ID
    public int mEnergy;                      //光能
    public int mBuyStrengthCount;           //买体力的次数
    public int mBuyCoinCount;               //买币的购买次数
	/// <summary>
	/// Unlike list_Bags and itemMap below, this list has no initializer and stays null until
	/// assigned.
	/// </summary>
	public List<int> mFighters_Normal;      //上阵的英雄ID序列
    public List<ProtoItemInfo> list_Bags = new List<ProtoItemInfo>();
    /// <summary>
    /// Clone copies neither this map nor list_Bags, so a snapshot carries no bag contents.
    /// </summary>
    public Dictionary<int, ProtoItemInfo> itemMap = new Dictionary<int, ProtoItemInfo>();

    /// <summary>
    /// Clone passes this list reference along, so the snapshot and the live player share one list
    /// and an edit shows up in both.
    /// </summary>
    public List<int> SpecialGuildList = new List<int>();
    public int new_guide_sub_step = 0;

    public int is_recharge;
    #endregion

    #region 接口
    /// <summary>
    /// The first read calls Clone, which copies from NetData.mPlayerData at that moment. Later
    /// reads return the same object until something assigns a new one. Assigning null makes the
    /// next read take a fresh snapshot.
    /// </summary>
    public PlayerData mOld
    {
        get { return _mOld ?? (_mOld = Clone()); }
        set { _mOld = value; }
    }

    public int mLevel_Max
    {
        // Returns the id of the last row in the Exp table's list. This is the highest level only
        // if the rows are stored in ascending id order. An empty list gives index -1, and the List
        // indexer then throws ArgumentOutOfRangeException.
        get { return CTable<int, ExpModel, ExpList>.list[CTable<int, ExpModel, ExpList>.list.Count - 1].id; }
    }

    public int mExp_Max
    {
        get
        {
            // Experience needed at the current level. A row whose exp is 0 falls back one level
            // down: if level 50 has exp 0 and level 49 has 1200, the result is 1200.
            int max = CTable<int, ExpModel, ExpList>.Find(mLevel).exp;
            if (max == 0)
            {
                max = CTable<int, ExpModel, ExpList>.Find(mLevel - 1).exp;
            }
            return max;
        }
    }

	public int mEnergy_Max
	{
		// Read from the limit column of the current level's Exp row, so the cap changes whenever
		// mLevel changes.
		get { return CTable<int, ExpModel, ExpList>.Find(mLevel).limit; }   
	}
	#endregion

	/// <summary>
	/// 重置存档
	/// </summary>
	public void ResetLvExp()
    {
        // Reading mOld here creates the snapshot if none exists yet. Only level and experience are
        // then overwritten; every other snapshot field keeps the value it had when the snapshot
        // was taken.
        mOld.mLevel = mLevel;
        mOld.mExp = mExp;
        Debug.Log("===>重置保存的经验和等级================================================");
    }

    public PlayerData Clone()
    {
        // Copies from NetData.mPlayerData rather than from the instance it is called on, so
        // NetData.mPlayerData must be non-null. mID, mVipExp_Max, mFighters_Normal, list_Bags and
        // itemMap are not copied and keep their defaults in the new object.
        return new PlayerData() { mCoinCourage = NetData.mPlayerData.mCoinCourage, mCoinJustice = NetData.mPlayerData.mCoinJustice, mCoinSky = NetData.mPlayerData.mCoinSky, mEnergy = NetData.mPlayerData.mEnergy, mExp = NetData.mPlayerData.mExp, mGold = NetData.mPlayerData.mGold, mGuildID = NetData.mPlayerData.mGuildID, mIcon = NetData.mPlayerData.mIcon, mHeadFrame = NetData.mPlayerData.mHeadFrame, mLevel = NetData.mPlayerData.mLevel, mDiamond = NetData.mPlayerData.mDiamond, mName = NetData.mPlayerData.mName, mPrefab = NetData.mPlayerData.mPrefab, mUnionID = NetData.mPlayerData.mUnionID, mUnionName = NetData.mPlayerData.mUnionName, mVipExp = NetData.mPlayerData.mVipExp, mVipLevel = NetData.mPlayerData.mVipLevel, mBuyStrengthCount = NetData.mPlayerData.mBuyStrengthCount, mBuyCoinCount = NetData.mPlayerData.mBuyCoinCount,is_recharge = NetData.mPlayerData.is_recharge, SpecialGuildList = NetData.mPlayerData.SpecialGuildList,new_guide_sub_step = NetData.mPlayerData.new_guide_sub_step};

    }


}





/// <summary>
/// A serializable container whose inherited list holds the Award rows. Each *List class below plays
/// the same role for its own table.
/// </summary>
[System.Serializable]
public class AwardList : AssetList<AwardModel>
{
}

/// <summary>
/// An id-indexed view of the Award rows, built once by Init.
/// </summary>
public class AwardCTable : CTable<int, AwardModel, AwardList>
{
    public static void Init()
    {
        TableName = "Award";
        // The as cast yields null if DataLoader returns some other type, and reading .list on that
        // null throws NullReferenceException.
        list = (DataLoader.Instance.GetTable(TableName) as AwardList).list;
        for (int i = 0; i < list.Count; i++)
        {
            // Duplicate ids are logged and skipped. The first row with a given id wins in table,
            // while list still keeps every row, duplicates included. table is not cleared here, so
            // a second call to Init finds every id already present.
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("AwardCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}


[System.Serializable]
public class BaseHeadCircleList : AssetList<BaseHeadCircleModel>
{
}

/// <summary>
/// Same load as AwardCTable.Init, applied to the BaseHeadCircle rows.
/// </summary>
public class BaseHeadCircleCTable : CTable<int, BaseHeadCircleModel, BaseHeadCircleList>
{
    public static void Init()
    {
        TableName = "BaseHeadCircle";
        list = (DataLoader.Instance.GetTable(TableName) as BaseHeadCircleList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("BaseHeadCircleCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}


[System.Serializable]
public class BattleMonsterList : AssetList<BattleMonsterModel>
{
}

/// <summary>
/// Loads the BattleMonster rows. A repeated id logs an error naming this class and keeps the
/// earlier row.
/// </summary>
public class BattleMonsterCTable : CTable<int, BattleMonsterModel, BattleMonsterList>
{
    public static void Init()
    {
        TableName = "BattleMonster";
        list = (DataLoader.Instance.GetTable(TableName) as BattleMonsterList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("BattleMonsterCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}


[System.Serializable]
public class BattleRatioList : AssetList<BattleRatioModel>
{
}

/// <summary>
/// Indexes the BattleRatio rows by id the same way.
/// </summary>
public class BattleRatioCTable : CTable<int, BattleRatioModel, BattleRatioList>
{
    public static void Init()
    {
        TableName = "BattleRatio";
        list = (DataLoader.Instance.GetTable(TableName) as BattleRatioList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("BattleRatioCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}


[System.Serializable]
public class BattleSettingList : AssetList<BattleSettingModel>
{
}

/// <summary>
/// Indexes the BattleSetting rows by id, with first-wins handling of duplicates.
/// </summary>
public class BattleSettingCTable : CTable<int, BattleSettingModel, BattleSettingList>
{
    public static void Init()
    {
        TableName = "BattleSetting";
        list = (DataLoader.Instance.GetTable(TableName) as BattleSettingList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("BattleSettingCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}


[System.Serializable]
public class BoneList : AssetList<BoneModel>
{
}

/// <summary>
/// Indexes the Bone rows; list keeps any duplicate rows that table drops.
/// </summary>
public class BoneCTable : CTable<int, BoneModel, BoneList>
{
    public static void Init()
    {
        TableName = "Bone";
        list = (DataLoader.Instance.GetTable(TableName) as BoneList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("BoneCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}


[System.Serializable]
public class CombatBuffList : AssetList<CombatBuffModel>
{
}

/// <summary>
/// Indexes the CombatBuff rows by id.
/// </summary>
public class CombatBuffCTable : CTable<int, CombatBuffModel, CombatBuffList>
{
    public static void Init()
    {
        TableName = "CombatBuff";
        list = (DataLoader.Instance.GetTable(TableName) as CombatBuffList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("CombatBuffCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}


[System.Serializable]
public class CompetitiveListList : AssetList<CompetitiveListModel>
{
}

/// <summary>
/// Indexes the CompetitiveList rows by id.
/// </summary>
public class CompetitiveListCTable : CTable<int, CompetitiveListModel, CompetitiveListList>
{
    public static void Init()
    {
        TableName = "CompetitiveList";
        list = (DataLoader.Instance.GetTable(TableName) as CompetitiveListList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("CompetitiveListCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}


[System.Serializable]
public class CompetitiveRewardList : AssetList<CompetitiveRewardModel>
{
}

/// <summary>
/// Indexes the CompetitiveReward rows by id.
/// </summary>
public class CompetitiveRewardCTable : CTable<int, CompetitiveRewardModel, CompetitiveRewardList>
{
    public static void Init()
    {
        TableName = "CompetitiveReward";
        list = (DataLoader.Instance.GetTable(TableName) as CompetitiveRewardList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("CompetitiveRewardCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}


[System.Serializable]
public class DialogList : AssetList<DialogModel>
{
}

/// <summary>
/// Indexes the Dialog rows by id.
/// </summary>
public class DialogCTable : CTable<int, DialogModel, DialogList>
{
    public static void Init()
    {
        TableName = "Dialog";
        list = (DataLoader.Instance.GetTable(TableName) as DialogList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("DialogCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}


[System.Serializable]
public class EffectList : AssetList<EffectModel>
{
}

/// <summary>
/// Indexes the Effect rows by id.
/// </summary>
public class EffectCTable : CTable<int, EffectModel, EffectList>
{
    public static void Init()
    {
        TableName = "Effect";
        list = (DataLoader.Instance.GetTable(TableName) as EffectList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("EffectCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}


[System.Serializable]
public class EnchantList : AssetList<EnchantModel>
{
}

/// <summary>
/// Indexes the Enchant rows by id.
/// </summary>
public class EnchantCTable : CTable<int, EnchantModel, EnchantList>
{
    public static void Init()
    {
        TableName = "Enchant";
        list = (DataLoader.Instance.GetTable(TableName) as EnchantList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("EnchantCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}


[System.Serializable]
public class EnchantqualityList : AssetList<EnchantqualityModel>
{
}

/// <summary>
/// Indexes the Enchantquality rows by id.
/// </summary>
public class EnchantqualityCTable : CTable<int, EnchantqualityModel, EnchantqualityList>
{
    public static void Init()
    {
        TableName = "Enchantquality";
        list = (DataLoader.Instance.GetTable(TableName) as EnchantqualityList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("EnchantqualityCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}


[System.Serializable]
public class EnemyInvadeBattleList : AssetList<EnemyInvadeBattleModel>
{
}

/// <summary>
/// Indexes the EnemyInvadeBattle rows by id; the same duplicate and re-Init behavior applies.
/// </summary>
public class EnemyInvadeBattleCTable : CTable<int, EnemyInvadeBattleModel, EnemyInvadeBattleList>
{
    public static void Init()
    {
        TableName = "EnemyInvadeBattle";
        list = (DataLoader.Instance.GetTable(TableName) as EnemyInvadeBattleList).list;
        for (int i = 0; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("EnemyInvadeBattleCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}


/// <summary>
/// A serializable row container for EnemyInvadeGuideModel rows.
/// </summary>
[System.Serializable]
public class EnemyInvadeGuideList : AssetList<EnemyInvadeGuideModel>
{
}
