/*
 * Shared enums and constants: UI operations, grid and skill states, kill streaks, panel load
 * modes, name strings, layer names, a localization key lookup per PartType, and preset colours.
 * The explicit enum numbers let values be stored or sent as ints and cast back, so renumbering
 * changes the meaning of values already stored.
 */
using UnityEngine;

//+1012  用于初始化调用UIManagerProc.cs里的函数
public enum UIOperation
{
    Open = 0,
    Maximize = 1,
    Constraint = 2,
    Close = 3,
    Display = 4,
}

//+1101 用于区分chip的类型
public enum ChipPropType
{
    SceneChip = 0,
    WearChip = 1,
    StillObj = 2
}

//05.17 交换英雄位置
public enum ExchangeCase
{
    Empty = 0,
    HaveOne = 1,
    HaveTwo = 2,
    Side = 3,
}

//05.17 区分背包和技能里的Item格子
public enum GridItemType
{
    Bag = 0,
    SkillBook = 1,
}

//05.17 区分技能满级和可升级
public enum SKillLvuType
{
    SKillLvuOK = 0,
    SKillMaxLevel = 1,
}

public enum GetDisplayType
{
    Add = 0,
    Open = 1,
}

//05.17 连续击杀特效
public enum ContinuousKilling
{
    /// <summary>
    /// Numbering starts at 1 with no 0 member, so a streak count can be cast directly, and casting
    /// 0 gives an unnamed value.
    /// </summary>
    OneKilling = 1,
    TwoKilling = 2,
    ThreeKilling = 3,
    FourKilling = 4,
    FiveKilling = 5,
}

//05.18 区分界面加载方式
public enum LoadingPanelType
{
    Normal = 0,
    Additive = 1,
}

//05.18 交换动作
public enum GridExchange
{
    OneToExOne = 0,
    OneToExTwo = 1,
    OneToSticky = 2,
    TwoToExOne = 3,
    TwoToExTwo = 4,
    TwoToSticky = 5,
}

public class CodeString
{
    /// <summary>
    /// 多语言配置文件名
    /// </summary>
    public const string PPLanguage = "PS_Language";
    /// <summary>
    /// const values are copied into the code that uses them at compile time, so changing one
    /// requires every user to be recompiled.
    /// </summary>
    public const string worldUi = "3dUI";
    public const string Main = "Main";
    public const string Login = "Login";
    public const string Battle = "Battle";
	public const string BattleLine = "BattleLine";
	public const string BattleOnce = "BattleOnce";
	public const string BattleBoss = "BattleBoss";
	public const string BattleBossGuide = "BattleBossGuide";
	public const string SecretMap = "Map11";
    public const string TimeTurntable = "TimeTurntable";
    public const string TowerMap = "TowerMap";
    public const string Tower30 = "Map30";
	public const string MapMultiPvp = "MultiPvp";
	public const string TowerBattleMap = "Map300";
    public const int Zero = 0;

    public const string FontNumberHeader = "sellavia";
    public const string Icon_Quality = "quality";
    public const string Icon_Item_Quality = "itemquality";
    public const string Icon_Gold = "gold";
    public const string Icon_Diamond = "diamond";
    //GM信息
    public const string GM_Info = "\n\nGM命令开启!\n增加物品命令：item 模板ID 数量\n增加英雄命令：hero 英雄ID\n删除英雄命令：removehero 英雄ID\n修改金币：coins 数量\n修改钻石：diamond 数量\n修改体力：strength 数量\n修改经验值：exp 数量\n修改VIP等级(充值)：recharge 数量\n英雄增加经验：heroExp 英雄ID 数量\n英雄改变星级：heroStar 英雄ID 数量\n英雄改变品质：heroQuality 英雄ID 数量\n修改游戏币：coin 类型 数量 \n类型:1(天空)、2(勇气)、3(正义) \n开启所有关卡：mapopen （注意：需要重新登录）\n英雄技能点：skillpoint 点数\n";

    //免疫
    public const string immunityFont = "at_005";

    /// <summary>
    /// 根据种类（如主城、日常、关卡等）分别返回其名字（字符串类型）
    /// </summary>
    /// <param name="_part"></param>
    /// <returns></returns>
	static public string GetLobbyName(PartType _part)
	{
		// Returns a localization key for each listed part.
		switch(_part)
		{
		case PartType.Home: return "ui_001";
		case PartType.WorldTree: return "ui_002";
		case PartType.TimeTurntable: return "ui_003";
		case PartType.Mailbox: return "ui_004";
		case PartType.SecretMap: return "ui_005";
		case PartType.MoneyExp: return "ui_006";
		case PartType.Pvp: return "ui_007";
		case PartType.Shop: return "ui_008";//兑换
        case PartType.Compose: return "ui_009";//合成
		case PartType.TowerMap: return "ui_010";//启示之塔
		case PartType.Society: return "ui_011";//社团	
		case PartType.Rank: return "ui_012";
		case PartType.Quartermaster: return "ui_013";
		}
		// Reached for every PartType without a case, so callers get string.Empty rather than an
		// exception.
		return string.Empty;
	}
}

public class LayerString
{
    /// <summary>
    /// These are static fields, not const or readonly, so any code can reassign them at runtime.
    /// </summary>
    public static string Default = "Default";
    public static string Particles = "Particels";
    public static string ThreeDUI = "3dUI";
    public static string UI = "UI";
    public static string BigSkill = "BigSkill";
}

public class BattleMapString
{
	/// <summary>
	/// The lock variant equals the open name with StrLock appended.
	/// </summary>
	public static string StageOpen = "map icon";

	public static string StageLock = "map icon lock";

	public static string StrLock = " lock";
}

public class ColorDefault
{
    //紫 CB2BFFFF
    public static Color c_immunity_purple = new Color(203/255f, 43/255f, 255/255f, 255/255f);

    /// <summary>
    /// Channels are byte values divided by 255f. The f suffix forces float division, since 223/255
    /// in integers would be 0; 223/255f is about 0.875.
    /// </summary>
    public static Color c_increase_top = new Color(223/255f, 135/255f, 255/255f, 255/255f);

    public static Color c_increase_bottom = new Color(203/255f, 43/255f, 255/255f, 255/255f);
    
    public static Color c_decrease_top = new Color(225/255f, 225/255f, 225/255f, 255/255f);

    public static Color c_decrease_bottom = new Color(119/255f, 119/255f, 119/255f, 255/255f);
    
    //橙 FFD686FF
    public static Color c_energy_top = new Color(255/255f, 214/255f, 134/255f, 255/255f);

    //大橙 FF811EFF
    public static Color c_energy_bottom = new Color(255/255f, 129/255f, 30/255f, 255/255f);

    //绿 EDFF76FF
    public static Color c_treatment_top = new Color(237/255f, 255/255f, 118/255f, 255/255f);

    //大绿 75d700FF
    public static Color c_treatment_bottom = new Color(117/255f, 215/255f, 0/255f, 255/255f);
    
    //橙色 FFCE80FF
    public static Color c_blood_top = new Color(255/255f, 206/255f, 128/255f, 255/255f);

    //血条(深橙)  FF3600FF
    public static Color c_blood_bottom = new Color(255/255f, 54/255f, 0f, 255/255f);
    
    //暴击 FFFD66FF
    public static Color c_crit_top = new Color(255/255f, 253/255f, 102/255f, 255/255f);

    //暴击 FF9C00FF
    public static Color c_crit_bottom = new Color(255/255f, 156/255f, 0f, 255/255f);

    //白天 顶部、底部
    public static Color c_day_top = new Color(255/255f, 255/255f, 255/255f, 255/255f);
    /// <summary>
    /// Day and night share identical bottom values, and their two tops are identical as well.
    /// </summary>
    public static Color c_day_bottom = new Color(242/255f, 228/255f, 136/255f, 255/255f);

    //夜间 顶部、底部
    public static Color c_night_top = new Color(255/255f, 255/255f, 255/255f, 255/255f);
    public static Color c_night_bottom = new Color(242/255f, 228/255f, 136/255f, 255/255f);

    /// <summary>
    /// All three colour channels are zero with full alpha, which gives opaque black.
    /// </summary>
    public static Color c_gray = new Color(0f, 0f, 0f, 255/255f);

    /// <summary>
    /// 1f is used directly for full channels, equal to 255/255f.
    /// </summary>
    public static Color c_coin_top = new Color(1f, 250/255f, 208/255f, 1f);
    public static Color c_coin_bottom = new Color(253/255f, 220/255f, 0f, 1f);

    //神秘岛用的蓝绿色
    public static Color c_Tower = new Color(83/255f, 123/255f, 163/255f, 1f);
}
