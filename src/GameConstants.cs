// 常量类
public class GameConstants {
	/*
	 * 类常量
	 */
	public const string RACE_MY = "race_my";
	/// <summary>
	/// Two race names as strings; the living types below are separate integer codes, 0 and 1.
	/// </summary>
	public const string RACE_ENEMY = "race_enemy";
	
	public const int LIVING_TYPE_MY = 0;
	public const int LIVING_TYPE_ENEMY = 1;
	
	public const int HERO_ARROW = 7;
	
	public const int HERO_POS3_MATE1 = 6;
	
	public const int MASTER_ID = 1;
	
	// 眩晕特效
	public const string FX_YUN = "Fx/Common_Debuff_Stun_01";
	// 获得金币
	public const string FX_UI_COIN_LITTLE = "Fx/UI/UI_Coin_Little";
	/// <summary>
	/// The FX_ values are resource paths of the kind these files pass to Resources.Load.
	/// </summary>
	public const string FX_UI_COIN_MUCH = "Fx/UI/UI_Coin_Much";
	// 回复生命
	public const string FX_ADD_HP = "Fx/Common_Heal_Green_01";
	// 震动大地
	public const string FX_SHAKE_GROUND = "Fx/Mon_A9shimo_80092_Attack2_01";
	
	public const string FX_ELITE_HALO = "Fx/Common_EliteRing";
	
	public const string UI_FLOATING_TIP_PANEL = "orc/ui/orcFloatTips";
	public const string FX_BattleTipFont = "orc/ui/BattleTipFont";
	
	public const string FX_HERO_SHOW= "Fx/Atemisi_20011_Attack1_01";
	
	// 释放技能增加的怒气值
	public const int SP_ATTACK_ADD = 85;
	// 释放大招增加的怒气值
	public const int SP_CAST_BIG = 1000;
	// 死亡增加的怒气值
	public const int SP_DIE_ADD = 300;
	
	// 属性类型 1 物攻 2法攻 3物防 4法防
	public const int PROP_TYPE_ATTACK= 1;
	public const int PROP_TYPE_MAGIC = 2;
	public const int PROP_TYPE_ARMOR = 3;
	public const int PROP_TYPE_RESISTANCE = 4;
	/// <summary>
	/// Adds a fifth property type after the four listed in the comment above.
	/// </summary>
	public const int PROP_TYPE_physicalcrit = 5;

	public const float SPEED_UP_RATE = 1.6f;

    public const int TOWER_HERO_HP_MAX = 1000; // 血色城堡伙伴最大HP

    /// <summary>
    /// Play type codes run from 101 to 108, each one distinct, so a single int selects the mode.
    /// </summary>
    public const int PLAY_TYPE_BOSS = 101;
    public const int PLAY_TYPE_STAGE = 102;
    public const int PLAY_TYPE_WHEEL = 103;
    public const int PLAY_TYPE_Arena = 104;
    public const int PLAY_TYPE_TOWER = 105;
    public const int PLAY_TYPE_NEW_GUIDE = 106;
    public const int PLAY_TYPE_NEW_MULTI_PVP = 107;
    public const int PLAY_TYPE_CRAFT_PVP = 108;
    /// <summary>
    /// A float 1000 for divisions that must stay floating point: 500 / ONE_THOUSAND is 0.5 rather
    /// than the integer 0.
    /// </summary>
    public const float ONE_THOUSAND = 1000f; // 1000
    public const int NORMAL_SKILL_INDEX = 0;

    /// <summary>
    /// Limits in seconds, going by their names: 600 is ten minutes and 180 is three.
    /// </summary>
    public const int PVP_MAX_SECONDS = 600;
    public const int CRAFT_MAX_SECONDS = 180;
}
