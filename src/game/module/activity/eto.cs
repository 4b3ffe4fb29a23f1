/*
 * Enums grouped by namespace: activity kinds; battle and PvP values; chat, client, hero, rank and
 * property types; and an Xcode project tree enum. Every protobuf-net member has a ProtoEnum
 * attribute whose Name and Value repeat its C# name and number. Each ProtoContract name matches
 * its type name. In protocol buffers an enum is encoded by its number, not its name. Renumbering a
 * member therefore changes how data that was already encoded is read back. None of the protobuf
 * enums defines 0, so default(T) of any of them matches no named member.
 */
namespace game.module.activity {
	/// <summary>
	/// Values run from 1 to 14 with no gaps. If an attribute's Value ever differs from the C#
	/// number, the serializer and the code would see different numbers for the same member.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ACTIVITY_TYPE")]
	public enum ACTIVITY_TYPE
	{
			
		[global::ProtoBuf.ProtoEnum(Name=@"ACTIVITY_TYPE_RECHARGE", Value=1)]
		ACTIVITY_TYPE_RECHARGE = 1,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ACTIVITY_TYPE_CONSUME", Value=2)]
		ACTIVITY_TYPE_CONSUME = 2,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ACTIVITY_TYPE_LOGIN", Value=3)]
		ACTIVITY_TYPE_LOGIN = 3,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ACTIVITY_TYPE_ANSWER", Value=4)]
		ACTIVITY_TYPE_ANSWER = 4,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ACTIVITY_TYPE_LEVEL", Value=5)]
		ACTIVITY_TYPE_LEVEL = 5,
			
		/// <summary>
		///   双倍
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"ACTIVITY_TYPE_DOUBLE", Value=6)]
		ACTIVITY_TYPE_DOUBLE = 6,
			
		/// <summary>
		///   矿场
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"ACTIVITY_TYPE_MINE", Value=7)]
		ACTIVITY_TYPE_MINE = 7,
			
		/// <summary>
		///   折扣
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"ACTIVITY_TYPE_SALE", Value=8)]
		ACTIVITY_TYPE_SALE = 8,
			
		/// <summary>
		///   开服竞赛1
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"ACTIVITY_TYPE_KAI_FU_JING_SAI1", Value=9)]
		ACTIVITY_TYPE_KAI_FU_JING_SAI1 = 9,
			
		/// <summary>
		///   开服竞赛2
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"ACTIVITY_TYPE_KAI_FU_JING_SAI2", Value=10)]
		ACTIVITY_TYPE_KAI_FU_JING_SAI2 = 10,
			
		/// <summary>
		///   成长基金
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"ACTIVITY_TYPE_CHENG_ZHANG_JI_JIN", Value=11)]
		ACTIVITY_TYPE_CHENG_ZHANG_JI_JIN = 11,
			
		/// <summary>
		///   全民福利
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"ACTIVITY_TYPE_QUAN_MIN_FU_LI", Value=12)]
		ACTIVITY_TYPE_QUAN_MIN_FU_LI = 12,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ACTIVITY_TYPE_VIP_LIBAO", Value=13)]
		ACTIVITY_TYPE_VIP_LIBAO = 13,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ACTIVITY_TYPE_SALE_DAILY_ACTIVE", Value=14)]
		ACTIVITY_TYPE_SALE_DAILY_ACTIVE = 14
	}
	
}
namespace game.module.battle {
	/// <summary>
	/// Has two values, 1 and 2. An unset field holds default(ENEMY_TYPE), which is 0 and matches
	/// neither, so a switch on this type needs a default branch.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ENEMY_TYPE")]
	public enum ENEMY_TYPE
	{
			
		[global::ProtoBuf.ProtoEnum(Name=@"ENEMY_TYPE_PLAYER", Value=1)]
		ENEMY_TYPE_PLAYER = 1,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ENEMY_TYPE_ROBOT", Value=2)]
		ENEMY_TYPE_ROBOT = 2
	}
	
	/// <summary>
	/// Has two values, PASSIVE at 1 and ACTION at 2. As with ENEMY_TYPE, 0 names nothing.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"PVP_BUFF_TYPE")]
	public enum PVP_BUFF_TYPE
	{
			
		[global::ProtoBuf.ProtoEnum(Name=@"PASSIVE", Value=1)]
		PASSIVE = 1,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ACTION", Value=2)]
		ACTION = 2
	}
	
	/// <summary>
	/// Values rise from FIRST_BLOOD at 1 to ACE at 12 in the order listed. The Name strings keep
	/// each member's exact casing, such as Killing_Spree. Enum.Parse is case-sensitive by default,
	/// so any lookup by name must match these spellings exactly.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"PVP_KILL_SOUND_EFFECT")]
	public enum PVP_KILL_SOUND_EFFECT
	{
			
		[global::ProtoBuf.ProtoEnum(Name=@"FIRST_BLOOD", Value=1)]
		FIRST_BLOOD = 1,
			
		[global::ProtoBuf.ProtoEnum(Name=@"DOUBLE_KILL", Value=2)]
		DOUBLE_KILL = 2,
			
		[global::ProtoBuf.ProtoEnum(Name=@"TRIBLE_KILL", Value=3)]
		TRIBLE_KILL = 3,
			
		[global::ProtoBuf.ProtoEnum(Name=@"Killing_Spree", Value=4)]
		Killing_Spree = 4,
			
		[global::ProtoBuf.ProtoEnum(Name=@"Dominating", Value=5)]
		Dominating = 5,
			
		[global::ProtoBuf.ProtoEnum(Name=@"Mega_Kill", Value=6)]
		Mega_Kill = 6,
			
		[global::ProtoBuf.ProtoEnum(Name=@"Unstoppedable", Value=7)]
		Unstoppedable = 7,
			
		[global::ProtoBuf.ProtoEnum(Name=@"Wicked_Sic", Value=8)]
		Wicked_Sic = 8,
			
		[global::ProtoBuf.ProtoEnum(Name=@"Monster_Kill", Value=9)]
		Monster_Kill = 9,
			
		[global::ProtoBuf.ProtoEnum(Name=@"God_Like", Value=10)]
		God_Like = 10,
			
		[global::ProtoBuf.ProtoEnum(Name=@"Holy_Shit", Value=11)]
		Holy_Shit = 11,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ACE", Value=12)]
		ACE = 12
	}
	
	/// <summary>
	/// Three properties, from HP at 1 to SPEED at 3.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"PVP_PROPERTIES")]
	public enum PVP_PROPERTIES
	{
			
		[global::ProtoBuf.ProtoEnum(Name=@"PVP_PROP_HP", Value=1)]
		PVP_PROP_HP = 1,
			
		[global::ProtoBuf.ProtoEnum(Name=@"PVP_PROP_SP", Value=2)]
		PVP_PROP_SP = 2,
			
		[global::ProtoBuf.ProtoEnum(Name=@"PVP_PROP_SPEED", Value=3)]
		PVP_PROP_SPEED = 3
	}
	
	/// <summary>
	/// IDLE is 3 and PREPARE_ATTACK is 1. default(PVP_STATE) is 0, not IDLE, so a state that was
	/// never assigned is not treated as idle.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"PVP_STATE")]
	public enum PVP_STATE
	{
			
		[global::ProtoBuf.ProtoEnum(Name=@"PVP_STATE_PREPARE_ATTACK", Value=1)]
		PVP_STATE_PREPARE_ATTACK = 1,
			
		[global::ProtoBuf.ProtoEnum(Name=@"PVP_STATE_CAST_SKILL", Value=2)]
		PVP_STATE_CAST_SKILL = 2,
			
		[global::ProtoBuf.ProtoEnum(Name=@"PVP_STATE_IDLE", Value=3)]
		PVP_STATE_IDLE = 3,
			
		[global::ProtoBuf.ProtoEnum(Name=@"PVP_STATE_DIE", Value=4)]
		PVP_STATE_DIE = 4,
			
		[global::ProtoBuf.ProtoEnum(Name=@"PVP_STATE_CHASE", Value=5)]
		PVP_STATE_CHASE = 5
	}
	
	/// <summary>
	/// The contract name StageType is mixed case, while its members use the STAGE_TYPE_ prefix.
	/// Values run from 1 to 3.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"StageType")]
	public enum StageType
	{
			
		[global::ProtoBuf.ProtoEnum(Name=@"STAGE_TYPE_NORMAL", Value=1)]
		STAGE_TYPE_NORMAL = 1,
			
		[global::ProtoBuf.ProtoEnum(Name=@"STAGE_TYPE_ELITE", Value=2)]
		STAGE_TYPE_ELITE = 2,
			
		[global::ProtoBuf.ProtoEnum(Name=@"STAGE_TYPE_GROUP", Value=3)]
		STAGE_TYPE_GROUP = 3
	}
	
}
namespace game.module.question {
	/// <summary>
	/// ChatType and the enums after it live in game.module.question. Code that uses them needs that
	/// namespace, not game.module.battle.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ChatType")]
	public enum ChatType
	{
			
		[global::ProtoBuf.ProtoEnum(Name=@"PUBLIC", Value=1)]
		PUBLIC = 1,
			
		[global::ProtoBuf.ProtoEnum(Name=@"PRIVATE", Value=2)]
		PRIVATE = 2,
			
		[global::ProtoBuf.ProtoEnum(Name=@"GUILD", Value=3)]
		GUILD = 3
	}
	
	/// <summary>
	/// Two client kinds, IOS at 1 and ANDROID at 2.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ClientType")]
	public enum ClientType
	{
			
		[global::ProtoBuf.ProtoEnum(Name=@"IOS", Value=1)]
		IOS = 1,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ANDROID", Value=2)]
		ANDROID = 2
	}
	
	/// <summary>
	/// Four hero properties, numbered 1 to 4.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"HeroPropertyType")]
	public enum HeroPropertyType
	{
			
		[global::ProtoBuf.ProtoEnum(Name=@"EXP", Value=1)]
		EXP = 1,
			
		[global::ProtoBuf.ProtoEnum(Name=@"STAR", Value=2)]
		STAR = 2,
			
		[global::ProtoBuf.ProtoEnum(Name=@"QUALITY", Value=3)]
		QUALITY = 3,
			
		[global::ProtoBuf.ProtoEnum(Name=@"FAVOR", Value=4)]
		FAVOR = 4
	}
	
	/// <summary>
	/// Six rank kinds, numbered 1 to 6.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"IORankType")]
	public enum IORankType
	{
			
		[global::ProtoBuf.ProtoEnum(Name=@"RANK_PLAYER_LEVEL", Value=1)]
		RANK_PLAYER_LEVEL = 1,
			
		[global::ProtoBuf.ProtoEnum(Name=@"RANK_ARENA_WIN", Value=2)]
		RANK_ARENA_WIN = 2,
			
		[global::ProtoBuf.ProtoEnum(Name=@"RANK_BATTLE_FORCE", Value=3)]
		RANK_BATTLE_FORCE = 3,
			
		[global::ProtoBuf.ProtoEnum(Name=@"RANK_HERO_COUNT", Value=4)]
		RANK_HERO_COUNT = 4,
			
		[global::ProtoBuf.ProtoEnum(Name=@"RANK_HERO_STARS", Value=5)]
		RANK_HERO_STARS = 5,
			
		[global::ProtoBuf.ProtoEnum(Name=@"RANK_ARENA_POSITION", Value=6)]
		RANK_ARENA_POSITION = 6
	}
	
	/// <summary>
	/// This PropertyType is distinct from the global propertyType enum, because C# names are
	/// case-sensitive. Its values run from 1 to 12.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"PropertyType")]
	public enum PropertyType
	{
			
		[global::ProtoBuf.ProtoEnum(Name=@"COINS", Value=1)]
		COINS = 1,
			
		[global::ProtoBuf.ProtoEnum(Name=@"DIAMONDS", Value=2)]
		DIAMONDS = 2,
			
		[global::ProtoBuf.ProtoEnum(Name=@"LEVEL", Value=3)]
		LEVEL = 3,
			
		[global::ProtoBuf.ProtoEnum(Name=@"STRENGTH", Value=4)]
		STRENGTH = 4,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ICON", Value=5)]
		ICON = 5,
			
		/// <summary>
		///   level == 1 ? 0 : levelExp
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"LEVEL_EXP", Value=6)]
		LEVEL_EXP = 6,
			
		[global::ProtoBuf.ProtoEnum(Name=@"VIP_LEV", Value=7)]
		VIP_LEV = 7,
			
		[global::ProtoBuf.ProtoEnum(Name=@"VIP_EXP", Value=8)]
		VIP_EXP = 8,
			
		[global::ProtoBuf.ProtoEnum(Name=@"SKY_COIN", Value=9)]
		SKY_COIN = 9,
			
		[global::ProtoBuf.ProtoEnum(Name=@"COURAGE_COIN", Value=10)]
		COURAGE_COIN = 10,
			
		[global::ProtoBuf.ProtoEnum(Name=@"JUSTICE_COIN", Value=11)]
		JUSTICE_COIN = 11,
			
		[global::ProtoBuf.ProtoEnum(Name=@"GUILD_ID", Value=12)]
		GUILD_ID = 12
	}
	
}


namespace UnityEditor.XCodeEditor
{
    /// <summary>
    /// Has no protobuf attributes. Only ABSOLUTE is set explicitly, to 0, and the others count up
    /// from there: GROUP is 1, BUILT_PRODUCTS_DIR 2, DEVELOPER_DIR 3, SDKROOT 4 and SOURCE_ROOT 5.
    /// Inserting a member in the middle shifts every later value by one.
    /// </summary>
    public enum TreeEnum
    {
        ABSOLUTE    = 0,
        GROUP,
        BUILT_PRODUCTS_DIR,
        DEVELOPER_DIR,
        SDKROOT,
        SOURCE_ROOT
    }
}
