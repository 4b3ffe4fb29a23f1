/*
 * Defines the numeric result codes that requests and responses carry, as a protobuf-net contract
 * enum that any message field of this type serializes by number. Each member pairs a ProtoEnum
 * attribute with a C# constant, and the attribute's Name and Value repeat the member's own name
 * and number. Values are grouped by prefix into blocks that mostly start at a multiple of one
 * hundred. Zero is RET_OK, values 1 to 13 sit apart from the prefixed blocks, and the higher
 * blocks start at 101. The type holds no state and no logic, so its only contract is the set of
 * numbers both ends agree on.
 */
namespace lion.netty4.proto
{
  /// <summary>
  /// The contract Name pins the schema name to RetCode regardless of the C# type name, so renaming
  /// the type would not change what protobuf-net reports for it. The underlying type is int, which
  /// is what protobuf-net writes as a varint: 0 through 127 take one byte on the wire and 128
  /// through 16383 take two, so every member here costs at most two bytes. For example, 101 fits in
  /// one byte, while 3119 needs two.
  /// </summary>
  [ProtoBuf.ProtoContract(Name=@"RetCode")]
  public enum RetCode
  {
    
    /// <summary>
    /// RET_OK is the only member equal to zero. That makes it the value of default(RetCode), so a
    /// RetCode local or field that is never assigned in C# reads as RET_OK.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"RET_OK", Value=0)]
    RET_OK = 0,
    
    /// <summary>
    /// Values 1 through 9 have no feature prefix. They form one run even though 6 through 9 are
    /// declared at the very end of the enum. An explicit number does not depend on where its member
    /// is declared, so moving lines around changes no value.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"BAD_REQUEST_PROTO", Value=1)]
    BAD_REQUEST_PROTO = 1,
    
    /// <summary>
    /// In every entry the attribute Value equals the member's constant, so the number written to
    /// the wire is the same as the number held in memory. Changing either one without the other
    /// would break that match. Changing both would make older peers read a different member for the
    /// same number.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"SERVICE_NOT_FOUND", Value=2)]
    SERVICE_NOT_FOUND = 2,
    
    [ProtoBuf.ProtoEnum(Name=@"METHOD_NOT_FOUND", Value=3)]
    METHOD_NOT_FOUND = 3,
    
    /// <summary>
    /// RPC_ERROR (4) and RPC_FAILED (5) are separate numbers. Code that switches on RetCode must
    /// name both to treat them alike.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"RPC_ERROR", Value=4)]
    RPC_ERROR = 4,
    
    [ProtoBuf.ProtoEnum(Name=@"RPC_FAILED", Value=5)]
    RPC_FAILED = 5,
    
    /// <summary>
    /// The unprefixed run jumps from 9 to 10 and ends at 13, and nothing between 14 and 100 is
    /// assigned. A value in that gap has no named member, and casting it to RetCode still succeeds
    /// in C#.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"LOGIN_SERVER_NOT_OPEN", Value=10)]
    LOGIN_SERVER_NOT_OPEN = 10,
    
    [ProtoBuf.ProtoEnum(Name=@"LOGIN_INVALID_SERVER_ID", Value=11)]
    LOGIN_INVALID_SERVER_ID = 11,
    
    [ProtoBuf.ProtoEnum(Name=@"LOGIN_ILLEAGLE_REQUEST", Value=12)]
    LOGIN_ILLEAGLE_REQUEST = 12,
    
    /// <summary>
    /// MESSAGE_TOO_FREQUENT (13) is the highest value in the unprefixed run. It is distinct from
    /// CHAT_TOO_FREQUENT (901) and PVP_SYNC_POS_FREQUENT (3001), so each of the three can be told
    /// apart by number.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"MESSAGE_TOO_FREQUENT", Value=13)]
    MESSAGE_TOO_FREQUENT = 13,
    
    /// <summary>
    /// The block starting at 101 runs without gaps through 125. Its members carry several prefixes
    /// (REGIST_, LOGIN_, PLAYER_, USER_, CHANGE_, HEAD_FRAME_, BUY_, PAYMENT_ and others), so the
    /// value range, not the prefix, is what groups them.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"REGIST_NAME_DUPLICATE", Value=101)]
    REGIST_NAME_DUPLICATE = 101,
    
    [ProtoBuf.ProtoEnum(Name=@"REGIST_ALREADY_IN", Value=102)]
    REGIST_ALREADY_IN = 102,
    
    /// <summary>
    /// LOGIN_NAME_NOT_EXIST (103) and LOGIN_VALIDATE_FAIL (104) share the LOGIN_ prefix with
    /// LOGIN_SERVER_NOT_OPEN (10) through LOGIN_ILLEAGLE_REQUEST (12). The prefix alone therefore
    /// does not tell which numeric range a LOGIN_ member falls in.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"LOGIN_NAME_NOT_EXIST", Value=103)]
    LOGIN_NAME_NOT_EXIST = 103,
    
    [ProtoBuf.ProtoEnum(Name=@"LOGIN_VALIDATE_FAIL", Value=104)]
    LOGIN_VALIDATE_FAIL = 104,
    
    /// <summary>
    /// NO_PLAYER_INFO (105) and BOX_NO_PLAYER_INFO (401) are distinct values, so a caller that
    /// wants to handle both must test for each.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"NO_PLAYER_INFO", Value=105)]
    NO_PLAYER_INFO = 105,
    
    [ProtoBuf.ProtoEnum(Name=@"INVALID_SESSION_ID", Value=106)]
    INVALID_SESSION_ID = 106,
    
    [ProtoBuf.ProtoEnum(Name=@"PLAYER_ALREADY_LOGIN", Value=107)]
    PLAYER_ALREADY_LOGIN = 107,
    
    [ProtoBuf.ProtoEnum(Name=@"CREATE_CHARACTER_ONLY_ONE", Value=108)]
    CREATE_CHARACTER_ONLY_ONE = 108,
    
    [ProtoBuf.ProtoEnum(Name=@"ICON_INVALID", Value=109)]
    ICON_INVALID = 109,
    
    [ProtoBuf.ProtoEnum(Name=@"NAME_INVALID", Value=110)]
    NAME_INVALID = 110,
    
    [ProtoBuf.ProtoEnum(Name=@"USER_ACCESS_TOKEN_INVALID", Value=111)]
    USER_ACCESS_TOKEN_INVALID = 111,
    
    [ProtoBuf.ProtoEnum(Name=@"USER_CHANGE_NAME_ALREADY_EXIST", Value=112)]
    USER_CHANGE_NAME_ALREADY_EXIST = 112,
    
    [ProtoBuf.ProtoEnum(Name=@"CALSARIA_LOGIN_NETWORK_ERROR", Value=113)]
    CALSARIA_LOGIN_NETWORK_ERROR = 113,
    
    /// <summary>
    /// CHANGE_NAME_DIAMOND_NOT_ENOUGH (114) is one of several members with DIAMOND in the name
    /// spread over different blocks, such as DIAMOND_NOT_ENOUGH (121), BOX_NOT_ENOUGH_DIAMOND (406)
    /// and FUMO_DIAMOND_NOT_ENOUGH (808). Each has its own number.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"CHANGE_NAME_DIAMOND_NOT_ENOUGH", Value=114)]
    CHANGE_NAME_DIAMOND_NOT_ENOUGH = 114,
    
    [ProtoBuf.ProtoEnum(Name=@"CHANGE_HEAD_FRAME_ID_INVALID", Value=115)]
    CHANGE_HEAD_FRAME_ID_INVALID = 115,
    
    [ProtoBuf.ProtoEnum(Name=@"HEAD_FRAME_COMBINE_EXIST", Value=116)]
    HEAD_FRAME_COMBINE_EXIST = 116,
    
    [ProtoBuf.ProtoEnum(Name=@"HEAD_FRAME_FRAGMENT_COMBINE_NOT_ENOUGH", Value=117)]
    HEAD_FRAME_FRAGMENT_COMBINE_NOT_ENOUGH = 117,
    
    [ProtoBuf.ProtoEnum(Name=@"CHANGE_HEAD_FRAME_VIP_LOW", Value=118)]
    CHANGE_HEAD_FRAME_VIP_LOW = 118,
    
    [ProtoBuf.ProtoEnum(Name=@"BUY_STRENGTH_COUNT_MUCH", Value=119)]
    BUY_STRENGTH_COUNT_MUCH = 119,
    
    [ProtoBuf.ProtoEnum(Name=@"BUY_COIN_COUNT_MUCH", Value=120)]
    BUY_COIN_COUNT_MUCH = 120,
    
    [ProtoBuf.ProtoEnum(Name=@"DIAMOND_NOT_ENOUGH", Value=121)]
    DIAMOND_NOT_ENOUGH = 121,
    
    [ProtoBuf.ProtoEnum(Name=@"CHARACTER_BAN", Value=122)]
    CHARACTER_BAN = 122,
    
    [ProtoBuf.ProtoEnum(Name=@"HEAD_FRAME_NOT_EXIST", Value=123)]
    HEAD_FRAME_NOT_EXIST = 123,
    
    [ProtoBuf.ProtoEnum(Name=@"PLAYER_NOT_ONLINE", Value=124)]
    PLAYER_NOT_ONLINE = 124,
    
    /// <summary>
    /// PAYMENT_ALREADY_CHENG_ZHANG_JI_JIN (125) is the highest value in the block that starts at
    /// 101. It sits in that block even though PAYMENT_ERROR has its own block at 2301, another case
    /// where prefix and range differ.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"PAYMENT_ALREADY_CHENG_ZHANG_JI_JIN", Value=125)]
    PAYMENT_ALREADY_CHENG_ZHANG_JI_JIN = 125,
    
    /// <summary>
    /// MATCH_CATEGORY_NOT_EXIST (201) is the only member whose value lies between 200 and 299. It
    /// is followed by the single-member block at 301.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"MATCH_CATEGORY_NOT_EXIST", Value=201)]
    MATCH_CATEGORY_NOT_EXIST = 201,
    
    /// <summary>
    /// GAME_DOWNLINE_ROOM_DISMISS (301) is the only member whose value lies between 300 and 399.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"GAME_DOWNLINE_ROOM_DISMISS", Value=301)]
    GAME_DOWNLINE_ROOM_DISMISS = 301,
    
    /// <summary>
    /// The BOX_ block runs without gaps from 401 to 409. Integer division by 100 gives 4 for every
    /// member of it, for example 409 / 100 = 4.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"BOX_NO_PLAYER_INFO", Value=401)]
    BOX_NO_PLAYER_INFO = 401,
    
    [ProtoBuf.ProtoEnum(Name=@"BOX_IN_CD", Value=402)]
    BOX_IN_CD = 402,
    
    [ProtoBuf.ProtoEnum(Name=@"BOX_REACH_TODAY_MAX", Value=403)]
    BOX_REACH_TODAY_MAX = 403,
    
    [ProtoBuf.ProtoEnum(Name=@"BOX_WRONG_KEY_TYPE", Value=404)]
    BOX_WRONG_KEY_TYPE = 404,
    
    [ProtoBuf.ProtoEnum(Name=@"BOX_NOT_ENOUGH_COINS", Value=405)]
    BOX_NOT_ENOUGH_COINS = 405,
    
    [ProtoBuf.ProtoEnum(Name=@"BOX_NOT_ENOUGH_DIAMOND", Value=406)]
    BOX_NOT_ENOUGH_DIAMOND = 406,
    
    [ProtoBuf.ProtoEnum(Name=@"BOX_NOT_ENOUGH_KEY", Value=407)]
    BOX_NOT_ENOUGH_KEY = 407,
    
    [ProtoBuf.ProtoEnum(Name=@"BOX_NOT_ENOUGH_VIP_LEVEL", Value=408)]
    BOX_NOT_ENOUGH_VIP_LEVEL = 408,
    
    [ProtoBuf.ProtoEnum(Name=@"BOX_FUTURE_HERO_CHANGED", Value=409)]
    BOX_FUTURE_HERO_CHANGED = 409,
    
    /// <summary>
    /// The ITEM_ block holds only 501 and 502.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"ITEM_COUNT_NOT_ENOUGH", Value=501)]
    ITEM_COUNT_NOT_ENOUGH = 501,
    
    [ProtoBuf.ProtoEnum(Name=@"ITEM_NOT_EXIST", Value=502)]
    ITEM_NOT_EXIST = 502,
    
    /// <summary>
    /// The block starting at 601 runs without gaps through 622 and mixes the HECHENG_, EQUIP_ and
    /// HERO_ prefixes. HERO_HECHENG_ALREADY_EXIST (613) and HERO_HECHENG_NOT_ENOUGH_FRAGMENT (614)
    /// carry both HERO_ and HECHENG_ in their names.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"HECHENG_ITEM_NOT_ENOUGH", Value=601)]
    HECHENG_ITEM_NOT_ENOUGH = 601,
    
    [ProtoBuf.ProtoEnum(Name=@"HECHENG_GOLD_NOT_ENOUGH", Value=602)]
    HECHENG_GOLD_NOT_ENOUGH = 602,
    
    [ProtoBuf.ProtoEnum(Name=@"HECHENG_ITEM_INVALID", Value=603)]
    HECHENG_ITEM_INVALID = 603,
    
    /// <summary>
    /// EQUIP_INVALID_POSITION (604) through EQUIP_NOT_ENOUGH_EQUIPMENT (606) share the 600 block
    /// with HECHENG_ entries. EQUIP_LEVEL_LOW (608) is split from them by HERO_NOT_EXIST (607).
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"EQUIP_INVALID_POSITION", Value=604)]
    EQUIP_INVALID_POSITION = 604,
    
    [ProtoBuf.ProtoEnum(Name=@"EQUIP_ALREADY_EXIST", Value=605)]
    EQUIP_ALREADY_EXIST = 605,
    
    [ProtoBuf.ProtoEnum(Name=@"EQUIP_NOT_ENOUGH_EQUIPMENT", Value=606)]
    EQUIP_NOT_ENOUGH_EQUIPMENT = 606,
    
    /// <summary>
    /// HERO_NOT_EXIST (607) is distinct from FUMO_HERO_NOT_EXIST (802), TOWER_HERO_NOT_EXIST
    /// (1504), SECRET_HERO_NOT_EXIST (1602), PVP_HERO_NOT_EXIST (3006) and CRAFT_HERO_NOT_EXIST
    /// (3102). Each feature block carries its own number for a similarly named case.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"HERO_NOT_EXIST", Value=607)]
    HERO_NOT_EXIST = 607,
    
    [ProtoBuf.ProtoEnum(Name=@"EQUIP_LEVEL_LOW", Value=608)]
    EQUIP_LEVEL_LOW = 608,
    
    [ProtoBuf.ProtoEnum(Name=@"HERO_EVOLUTION_MAX_GRADE", Value=609)]
    HERO_EVOLUTION_MAX_GRADE = 609,
    
    [ProtoBuf.ProtoEnum(Name=@"HERO_EVOLUTION_NOT_ENOUGH_COINS", Value=610)]
    HERO_EVOLUTION_NOT_ENOUGH_COINS = 610,
    
    [ProtoBuf.ProtoEnum(Name=@"HERO_EVOLUTION_NOT_ENOUGH_FRAGMENT", Value=611)]
    HERO_EVOLUTION_NOT_ENOUGH_FRAGMENT = 611,
    
    [ProtoBuf.ProtoEnum(Name=@"HERO_ADVANCE_NOT_ENOUGH_FRAGMENT", Value=612)]
    HERO_ADVANCE_NOT_ENOUGH_FRAGMENT = 612,
    
    [ProtoBuf.ProtoEnum(Name=@"HERO_HECHENG_ALREADY_EXIST", Value=613)]
    HERO_HECHENG_ALREADY_EXIST = 613,
    
    [ProtoBuf.ProtoEnum(Name=@"HERO_HECHENG_NOT_ENOUGH_FRAGMENT", Value=614)]
    HERO_HECHENG_NOT_ENOUGH_FRAGMENT = 614,
    
    [ProtoBuf.ProtoEnum(Name=@"HERO_SKILL_UPGRADE_HERO_NOT_EXIST", Value=615)]
    HERO_SKILL_UPGRADE_HERO_NOT_EXIST = 615,
    
    [ProtoBuf.ProtoEnum(Name=@"HERO_SKILL_UPGRADE_SKILL_INDEX_ERROR", Value=616)]
    HERO_SKILL_UPGRADE_SKILL_INDEX_ERROR = 616,
    
    [ProtoBuf.ProtoEnum(Name=@"HERO_SKILL_UPGRADE_LEVEL_MAX", Value=617)]
    HERO_SKILL_UPGRADE_LEVEL_MAX = 617,
    
    [ProtoBuf.ProtoEnum(Name=@"HERO_SKILL_UPGRADE_MONEY_NOT_ENOUGH", Value=618)]
    HERO_SKILL_UPGRADE_MONEY_NOT_ENOUGH = 618,
    
    [ProtoBuf.ProtoEnum(Name=@"HERO_SKILL_UPGRADE_POINT_NOT_ENOUGH", Value=619)]
    HERO_SKILL_UPGRADE_POINT_NOT_ENOUGH = 619,
    
    /// <summary>
    /// HERO_SKILL_NOT_ZERO (620) through HERO_SKILL_COUNT_NOT_BUY (622) end the 600 block at 622.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"HERO_SKILL_NOT_ZERO", Value=620)]
    HERO_SKILL_NOT_ZERO = 620,
    
    [ProtoBuf.ProtoEnum(Name=@"HERO_SKILL_NOT_ENOUGH_DIAMOND", Value=621)]
    HERO_SKILL_NOT_ENOUGH_DIAMOND = 621,
    
    [ProtoBuf.ProtoEnum(Name=@"HERO_SKILL_COUNT_NOT_BUY", Value=622)]
    HERO_SKILL_COUNT_NOT_BUY = 622,
    
    /// <summary>
    /// The TASK_ block runs from 701 to 707.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"TASK_REQUEST_PARAM_ERROR", Value=701)]
    TASK_REQUEST_PARAM_ERROR = 701,
    
    /// <summary>
    /// TASK_GET_AWARD_SUCC (702) is nonzero, so a check that compares only against RET_OK groups it
    /// with the other nonzero members. The same holds for MAIL_GET_ATTACH_SUCC (1103).
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"TASK_GET_AWARD_SUCC", Value=702)]
    TASK_GET_AWARD_SUCC = 702,
    
    [ProtoBuf.ProtoEnum(Name=@"TASK_GET_AWARD_FAIL", Value=703)]
    TASK_GET_AWARD_FAIL = 703,
    
    [ProtoBuf.ProtoEnum(Name=@"TASK_GET_AWARD_BOX_LOCK", Value=704)]
    TASK_GET_AWARD_BOX_LOCK = 704,
    
    [ProtoBuf.ProtoEnum(Name=@"TASK_FUNCTION_LOCK", Value=705)]
    TASK_FUNCTION_LOCK = 705,
    
    [ProtoBuf.ProtoEnum(Name=@"TASK_AWARD_GETTED", Value=706)]
    TASK_AWARD_GETTED = 706,
    
    [ProtoBuf.ProtoEnum(Name=@"TASK_NOT_FINISH", Value=707)]
    TASK_NOT_FINISH = 707,
    
    /// <summary>
    /// The FUMO_ block runs without gaps from 801 to 810.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"FUMO_PLEASE_SELECT_ITEM", Value=801)]
    FUMO_PLEASE_SELECT_ITEM = 801,
    
    [ProtoBuf.ProtoEnum(Name=@"FUMO_HERO_NOT_EXIST", Value=802)]
    FUMO_HERO_NOT_EXIST = 802,
    
    [ProtoBuf.ProtoEnum(Name=@"FUMO_EQUIP_NOT_EXIST", Value=803)]
    FUMO_EQUIP_NOT_EXIST = 803,
    
    [ProtoBuf.ProtoEnum(Name=@"FUMO_LEVEL_MAX", Value=804)]
    FUMO_LEVEL_MAX = 804,
    
    [ProtoBuf.ProtoEnum(Name=@"FUMO_ITEM_IS_NOT_EQUIPMENT", Value=805)]
    FUMO_ITEM_IS_NOT_EQUIPMENT = 805,
    
    [ProtoBuf.ProtoEnum(Name=@"FUMO_ITEM_NOT_ENOUGH", Value=806)]
    FUMO_ITEM_NOT_ENOUGH = 806,
    
    [ProtoBuf.ProtoEnum(Name=@"FUMO_COINS_NOT_ENOUGH", Value=807)]
    FUMO_COINS_NOT_ENOUGH = 807,
    
    [ProtoBuf.ProtoEnum(Name=@"FUMO_DIAMOND_NOT_ENOUGH", Value=808)]
    FUMO_DIAMOND_NOT_ENOUGH = 808,
    
    [ProtoBuf.ProtoEnum(Name=@"FUMO_PLAYER_LEVEL_LOW", Value=809)]
    FUMO_PLAYER_LEVEL_LOW = 809,
    
    /// <summary>
    /// FUMO_VIP_4 (810) is the highest value in the FUMO_ block. The digit in its name is part of
    /// the identifier and is unrelated to the member's number.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"FUMO_VIP_4", Value=810)]
    FUMO_VIP_4 = 810,
    
    /// <summary>
    /// The CHAT_ block runs without gaps from 901 to 906.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"CHAT_TOO_FREQUENT", Value=901)]
    CHAT_TOO_FREQUENT = 901,
    
    [ProtoBuf.ProtoEnum(Name=@"CHAT_TARGET_PLAYER_NOT_EXIST", Value=902)]
    CHAT_TARGET_PLAYER_NOT_EXIST = 902,
    
    [ProtoBuf.ProtoEnum(Name=@"CHAT_HAS_BAD_WORD", Value=903)]
    CHAT_HAS_BAD_WORD = 903,
    
    [ProtoBuf.ProtoEnum(Name=@"CHAT_MSG_TOO_LONG", Value=904)]
    CHAT_MSG_TOO_LONG = 904,
    
    [ProtoBuf.ProtoEnum(Name=@"CHAT_DIAMOND_LACK", Value=905)]
    CHAT_DIAMOND_LACK = 905,
    
    [ProtoBuf.ProtoEnum(Name=@"CHAT_TARGET_NOT_EXIST", Value=906)]
    CHAT_TARGET_NOT_EXIST = 906,
    
    /// <summary>
    /// STAGE_CHAPTER_NOT_OPEN through STAGE_LIMIT_AWARD_GET use 1001 to 1007. The other STAGE_
    /// members use 1301 to 1319, so the STAGE_ prefix spans two separate blocks with other features
    /// between them.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"STAGE_CHAPTER_NOT_OPEN", Value=1001)]
    STAGE_CHAPTER_NOT_OPEN = 1001,
    
    [ProtoBuf.ProtoEnum(Name=@"STAGE_BOX_NOT_ENOUGH_STAR", Value=1002)]
    STAGE_BOX_NOT_ENOUGH_STAR = 1002,
    
    [ProtoBuf.ProtoEnum(Name=@"STAGE_BOX_ALREADY_OPEN", Value=1003)]
    STAGE_BOX_ALREADY_OPEN = 1003,
    
    [ProtoBuf.ProtoEnum(Name=@"STAGE_BOX_INDEX_WRONG", Value=1004)]
    STAGE_BOX_INDEX_WRONG = 1004,
    
    [ProtoBuf.ProtoEnum(Name=@"STAGE_LIMIT_AWARD_NOT_FINISH", Value=1005)]
    STAGE_LIMIT_AWARD_NOT_FINISH = 1005,
    
    [ProtoBuf.ProtoEnum(Name=@"STAGE_LIMIT_AWARD_NON", Value=1006)]
    STAGE_LIMIT_AWARD_NON = 1006,
    
    [ProtoBuf.ProtoEnum(Name=@"STAGE_LIMIT_AWARD_GET", Value=1007)]
    STAGE_LIMIT_AWARD_GET = 1007,
    
    /// <summary>
    /// The MAIL_ block runs without gaps from 1101 to 1106.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"MAIL_PARAM_ERROR", Value=1101)]
    MAIL_PARAM_ERROR = 1101,
    
    [ProtoBuf.ProtoEnum(Name=@"MAIL_GET_ATTACH_BOX_LACK", Value=1102)]
    MAIL_GET_ATTACH_BOX_LACK = 1102,
    
    /// <summary>
    /// MAIL_GET_ATTACH_SUCC (1103) sits between two failure-named members, MAIL_GET_ATTACH_BOX_LACK
    /// (1102) and MAIL_GET_ATTACH_FAIL (1104). Its position in the range says nothing about whether
    /// it means success.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"MAIL_GET_ATTACH_SUCC", Value=1103)]
    MAIL_GET_ATTACH_SUCC = 1103,
    
    [ProtoBuf.ProtoEnum(Name=@"MAIL_GET_ATTACH_FAIL", Value=1104)]
    MAIL_GET_ATTACH_FAIL = 1104,
    
    [ProtoBuf.ProtoEnum(Name=@"MAIL_FUNCTION_LOCK", Value=1105)]
    MAIL_FUNCTION_LOCK = 1105,
    
    [ProtoBuf.ProtoEnum(Name=@"MAIL_HAS_ATTACH", Value=1106)]
    MAIL_HAS_ATTACH = 1106,
    
    /// <summary>
    /// The RANK_ block holds 1201 to 1203.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"RANK_WRONG_RANK_TYPE", Value=1201)]
    RANK_WRONG_RANK_TYPE = 1201,
    
    [ProtoBuf.ProtoEnum(Name=@"RANK_PLAYER_NOT_EXIST", Value=1202)]
    RANK_PLAYER_NOT_EXIST = 1202,
    
    [ProtoBuf.ProtoEnum(Name=@"RANK_REACH_MAX_PAGE", Value=1203)]
    RANK_REACH_MAX_PAGE = 1203,
    
    /// <summary>
    /// The second STAGE_ block runs without gaps from 1301 to 1319. STAGE_SWEEP_ members are spread
    /// through it rather than kept together, for example 1307 to 1311 and then 1315 to 1316.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"STAGE_NOT_OPEN", Value=1301)]
    STAGE_NOT_OPEN = 1301,
    
    [ProtoBuf.ProtoEnum(Name=@"STAGE_REACH_ATTACK_UPLIMIT", Value=1302)]
    STAGE_REACH_ATTACK_UPLIMIT = 1302,
    
    [ProtoBuf.ProtoEnum(Name=@"STAGE_NOT_ENOUGH_STRENGTH", Value=1303)]
    STAGE_NOT_ENOUGH_STRENGTH = 1303,
    
    [ProtoBuf.ProtoEnum(Name=@"STAGE_HERO_INVALID", Value=1304)]
    STAGE_HERO_INVALID = 1304,
    
    [ProtoBuf.ProtoEnum(Name=@"STAGE_MESSAGE_ERROR", Value=1305)]
    STAGE_MESSAGE_ERROR = 1305,
    
    [ProtoBuf.ProtoEnum(Name=@"STAGE_INVALID_STAR_COUNT", Value=1306)]
    STAGE_INVALID_STAR_COUNT = 1306,
    
    [ProtoBuf.ProtoEnum(Name=@"STAGE_SWEEP_COUNT_TOO_MUCH", Value=1307)]
    STAGE_SWEEP_COUNT_TOO_MUCH = 1307,
    
    [ProtoBuf.ProtoEnum(Name=@"STAGE_SWEEP_TICKET_NOT_ENOUGH", Value=1308)]
    STAGE_SWEEP_TICKET_NOT_ENOUGH = 1308,
    
    [ProtoBuf.ProtoEnum(Name=@"STAGE_SWEEP_REACH_ATTACK_UPLIMIT", Value=1309)]
    STAGE_SWEEP_REACH_ATTACK_UPLIMIT = 1309,
    
    [ProtoBuf.ProtoEnum(Name=@"STAGE_SWEEP_INVALID_STAGE_ID", Value=1310)]
    STAGE_SWEEP_INVALID_STAGE_ID = 1310,
    
    [ProtoBuf.ProtoEnum(Name=@"STAGE_SWEEP_NOT_3_STAR", Value=1311)]
    STAGE_SWEEP_NOT_3_STAR = 1311,
    
    [ProtoBuf.ProtoEnum(Name=@"STAGE_LEVEL_NOT_ENOUGH", Value=1312)]
    STAGE_LEVEL_NOT_ENOUGH = 1312,
    
    [ProtoBuf.ProtoEnum(Name=@"STAGE_WRONG_STAGE_TYPE", Value=1313)]
    STAGE_WRONG_STAGE_TYPE = 1313,
    
    [ProtoBuf.ProtoEnum(Name=@"STAGE_NOT_IN_STAGE", Value=1314)]
    STAGE_NOT_IN_STAGE = 1314,
    
    [ProtoBuf.ProtoEnum(Name=@"STAGE_SWEEP_VIP_LOW", Value=1315)]
    STAGE_SWEEP_VIP_LOW = 1315,
    
    [ProtoBuf.ProtoEnum(Name=@"STAGE_SWEEP_CONTINUOUS_VIP_LOW", Value=1316)]
    STAGE_SWEEP_CONTINUOUS_VIP_LOW = 1316,
    
    /// <summary>
    /// STAGE_RESET_NOT_NEED (1317) through STAGE_RESET_COUNT_UPLIMIT (1319) close the second STAGE_
    /// block at 1319.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"STAGE_RESET_NOT_NEED", Value=1317)]
    STAGE_RESET_NOT_NEED = 1317,
    
    [ProtoBuf.ProtoEnum(Name=@"STAGE_RESET_PARAM_ERROR", Value=1318)]
    STAGE_RESET_PARAM_ERROR = 1318,
    
    [ProtoBuf.ProtoEnum(Name=@"STAGE_RESET_COUNT_UPLIMIT", Value=1319)]
    STAGE_RESET_COUNT_UPLIMIT = 1319,
    
    /// <summary>
    /// The 1400 range is split by tens instead of by hundreds. SIGN_ uses 1401 to 1404,
    /// ONLINE_AWARD_ uses 1411 to 1413 and KEY_ uses 1421 to 1426, so dividing by 100 gives 14 for
    /// all three.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"SIGN_PARAM_ERROR", Value=1401)]
    SIGN_PARAM_ERROR = 1401,
    
    [ProtoBuf.ProtoEnum(Name=@"SIGN_NO_DAY", Value=1402)]
    SIGN_NO_DAY = 1402,
    
    [ProtoBuf.ProtoEnum(Name=@"SIGN_ONLY_GET_DAY_AWARD", Value=1403)]
    SIGN_ONLY_GET_DAY_AWARD = 1403,
    
    [ProtoBuf.ProtoEnum(Name=@"SIGN_AWARD_ALREADY_GET", Value=1404)]
    SIGN_AWARD_ALREADY_GET = 1404,
    
    /// <summary>
    /// The ONLINE_AWARD_ sub-block starts at 1411. That leaves 1405 to 1410 unassigned after the
    /// SIGN_ entries.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"ONLINE_AWARD_PARAM_ERROR", Value=1411)]
    ONLINE_AWARD_PARAM_ERROR = 1411,
    
    [ProtoBuf.ProtoEnum(Name=@"ONLINE_AWARD_AWARD_GET", Value=1412)]
    ONLINE_AWARD_AWARD_GET = 1412,
    
    [ProtoBuf.ProtoEnum(Name=@"ONLINE_AWARD_TIME_LACK", Value=1413)]
    ONLINE_AWARD_TIME_LACK = 1413,
    
    /// <summary>
    /// The KEY_ sub-block starts at 1421 and ends at 1426 with KEY_USED_ONE.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"KEY_PARAM_ERROR", Value=1421)]
    KEY_PARAM_ERROR = 1421,
    
    [ProtoBuf.ProtoEnum(Name=@"KEY_ALREADY_USE", Value=1422)]
    KEY_ALREADY_USE = 1422,
    
    [ProtoBuf.ProtoEnum(Name=@"KEY_NOT_EXIST", Value=1423)]
    KEY_NOT_EXIST = 1423,
    
    [ProtoBuf.ProtoEnum(Name=@"KEY_PAST_DUE", Value=1424)]
    KEY_PAST_DUE = 1424,
    
    [ProtoBuf.ProtoEnum(Name=@"KEY_NOT_GET", Value=1425)]
    KEY_NOT_GET = 1425,
    
    [ProtoBuf.ProtoEnum(Name=@"KEY_USED_ONE", Value=1426)]
    KEY_USED_ONE = 1426,
    
    /// <summary>
    /// The TOWER_ block runs without gaps from 1501 to 1508.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"TOWER_PLAYER_LEVEL_LOW", Value=1501)]
    TOWER_PLAYER_LEVEL_LOW = 1501,
    
    [ProtoBuf.ProtoEnum(Name=@"TOWER_COULD_NOT_RESET", Value=1502)]
    TOWER_COULD_NOT_RESET = 1502,
    
    [ProtoBuf.ProtoEnum(Name=@"TOWER_HERO_LEVEL_LOW", Value=1503)]
    TOWER_HERO_LEVEL_LOW = 1503,
    
    [ProtoBuf.ProtoEnum(Name=@"TOWER_HERO_NOT_EXIST", Value=1504)]
    TOWER_HERO_NOT_EXIST = 1504,
    
    [ProtoBuf.ProtoEnum(Name=@"TOWER_PLAYER_ALREADY_IN", Value=1505)]
    TOWER_PLAYER_ALREADY_IN = 1505,
    
    [ProtoBuf.ProtoEnum(Name=@"TOWER_PLAYER_NOT_IN", Value=1506)]
    TOWER_PLAYER_NOT_IN = 1506,
    
    [ProtoBuf.ProtoEnum(Name=@"TOWER_NOT_GET_BOX", Value=1507)]
    TOWER_NOT_GET_BOX = 1507,
    
    [ProtoBuf.ProtoEnum(Name=@"TOWER_ALREADY_GET_BOX", Value=1508)]
    TOWER_ALREADY_GET_BOX = 1508,
    
    /// <summary>
    /// The SECRET_ block runs without gaps from 1601 to 1619. It is one of the larger blocks, with
    /// nineteen members.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"SECRET_PARAM_ERROR", Value=1601)]
    SECRET_PARAM_ERROR = 1601,
    
    [ProtoBuf.ProtoEnum(Name=@"SECRET_HERO_NOT_EXIST", Value=1602)]
    SECRET_HERO_NOT_EXIST = 1602,
    
    [ProtoBuf.ProtoEnum(Name=@"SECRET_HERO_IN_FORMATION", Value=1603)]
    SECRET_HERO_IN_FORMATION = 1603,
    
    [ProtoBuf.ProtoEnum(Name=@"SECRET_HERO_NOT_IN_FORMATION", Value=1604)]
    SECRET_HERO_NOT_IN_FORMATION = 1604,
    
    [ProtoBuf.ProtoEnum(Name=@"SECRET_NPC_NOT_EXIST", Value=1605)]
    SECRET_NPC_NOT_EXIST = 1605,
    
    [ProtoBuf.ProtoEnum(Name=@"SECRET_COPY_NOT_PASS", Value=1606)]
    SECRET_COPY_NOT_PASS = 1606,
    
    [ProtoBuf.ProtoEnum(Name=@"SECRET_STRENGTH_LACK", Value=1607)]
    SECRET_STRENGTH_LACK = 1607,
    
    [ProtoBuf.ProtoEnum(Name=@"SECRET_POINT_NOT_LOCK", Value=1608)]
    SECRET_POINT_NOT_LOCK = 1608,
    
    [ProtoBuf.ProtoEnum(Name=@"SECRET_CAN_NOT_CHANGE_POINT", Value=1609)]
    SECRET_CAN_NOT_CHANGE_POINT = 1609,
    
    [ProtoBuf.ProtoEnum(Name=@"SECRET_CAN_NOT_OVER_FORMAT_CNT", Value=1610)]
    SECRET_CAN_NOT_OVER_FORMAT_CNT = 1610,
    
    [ProtoBuf.ProtoEnum(Name=@"SECRET_HERO_DIED", Value=1611)]
    SECRET_HERO_DIED = 1611,
    
    [ProtoBuf.ProtoEnum(Name=@"SECRET_DIAMOND_COIN_LACK", Value=1612)]
    SECRET_DIAMOND_COIN_LACK = 1612,
    
    [ProtoBuf.ProtoEnum(Name=@"SECRET_CANT_NOT_REPEAT", Value=1613)]
    SECRET_CANT_NOT_REPEAT = 1613,
    
    [ProtoBuf.ProtoEnum(Name=@"SECRET_OVER_HERO_MAX_CNT", Value=1614)]
    SECRET_OVER_HERO_MAX_CNT = 1614,
    
    [ProtoBuf.ProtoEnum(Name=@"SECRET_MUST_FIRST", Value=1615)]
    SECRET_MUST_FIRST = 1615,
    
    [ProtoBuf.ProtoEnum(Name=@"SECRET_NOT_CALSARIA_LOGIN", Value=1616)]
    SECRET_NOT_CALSARIA_LOGIN = 1616,
    
    [ProtoBuf.ProtoEnum(Name=@"SECRET_IN_BATTLE", Value=1617)]
    SECRET_IN_BATTLE = 1617,
    
    [ProtoBuf.ProtoEnum(Name=@"SECRET_NOT_IN_BATTLE", Value=1618)]
    SECRET_NOT_IN_BATTLE = 1618,
    
    [ProtoBuf.ProtoEnum(Name=@"SECRET_HAS_AWARD_NOT_GET", Value=1619)]
    SECRET_HAS_AWARD_NOT_GET = 1619,
    
    /// <summary>
    /// The ASSIST_ block runs without gaps from 1701 to 1708.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"ASSIST_PARAM_ERROR", Value=1701)]
    ASSIST_PARAM_ERROR = 1701,
    
    [ProtoBuf.ProtoEnum(Name=@"ASSIST_NO_HERO", Value=1702)]
    ASSIST_NO_HERO = 1702,
    
    [ProtoBuf.ProtoEnum(Name=@"ASSIST_OVER_MAX_FAVOR_LEV", Value=1703)]
    ASSIST_OVER_MAX_FAVOR_LEV = 1703,
    
    [ProtoBuf.ProtoEnum(Name=@"ASSIST_NOT_EXIST", Value=1704)]
    ASSIST_NOT_EXIST = 1704,
    
    [ProtoBuf.ProtoEnum(Name=@"ASSIST_UN_LOCK", Value=1705)]
    ASSIST_UN_LOCK = 1705,
    
    [ProtoBuf.ProtoEnum(Name=@"ASSIST_NO_ITEM", Value=1706)]
    ASSIST_NO_ITEM = 1706,
    
    [ProtoBuf.ProtoEnum(Name=@"ASSIST_UP_FAVOR_EXP_ERROR", Value=1707)]
    ASSIST_UP_FAVOR_EXP_ERROR = 1707,
    
    [ProtoBuf.ProtoEnum(Name=@"ASSIST_ITEM_LACK", Value=1708)]
    ASSIST_ITEM_LACK = 1708,
    
    /// <summary>
    /// The STORE_ block runs without gaps from 1801 to 1807.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"STORE_PARAM_ERROR", Value=1801)]
    STORE_PARAM_ERROR = 1801,
    
    [ProtoBuf.ProtoEnum(Name=@"STORE_ALREADY_BUY", Value=1802)]
    STORE_ALREADY_BUY = 1802,
    
    [ProtoBuf.ProtoEnum(Name=@"STORE_MONEY_LACK", Value=1803)]
    STORE_MONEY_LACK = 1803,
    
    [ProtoBuf.ProtoEnum(Name=@"STORE_STORE_IS_CLOSE", Value=1804)]
    STORE_STORE_IS_CLOSE = 1804,
    
    [ProtoBuf.ProtoEnum(Name=@"STORE_REFRESH_CNT_LACK", Value=1805)]
    STORE_REFRESH_CNT_LACK = 1805,
    
    [ProtoBuf.ProtoEnum(Name=@"STORE_NOT_CALSARIA_LOGIN", Value=1806)]
    STORE_NOT_CALSARIA_LOGIN = 1806,
    
    [ProtoBuf.ProtoEnum(Name=@"STORE_LEVEL_LACK", Value=1807)]
    STORE_LEVEL_LACK = 1807,
    
    /// <summary>
    /// The ARENA_ block runs without gaps from 1901 to 1909.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"ARENA_NOT_OPEN", Value=1901)]
    ARENA_NOT_OPEN = 1901,
    
    [ProtoBuf.ProtoEnum(Name=@"ARENA_PARAM_ERROR", Value=1902)]
    ARENA_PARAM_ERROR = 1902,
    
    [ProtoBuf.ProtoEnum(Name=@"ARENA_HERO_ID_INVALID", Value=1903)]
    ARENA_HERO_ID_INVALID = 1903,
    
    [ProtoBuf.ProtoEnum(Name=@"ARENA_NOT_NEED_RESET_CD", Value=1904)]
    ARENA_NOT_NEED_RESET_CD = 1904,
    
    [ProtoBuf.ProtoEnum(Name=@"ARENA_NOT_NEED_RESET_ATTACK_COUNT", Value=1905)]
    ARENA_NOT_NEED_RESET_ATTACK_COUNT = 1905,
    
    [ProtoBuf.ProtoEnum(Name=@"ARENA_REVENGE_DIAMOND_NOT_ENOUGH", Value=1906)]
    ARENA_REVENGE_DIAMOND_NOT_ENOUGH = 1906,
    
    [ProtoBuf.ProtoEnum(Name=@"ARENA_PLAYER_IN_BATTLE", Value=1907)]
    ARENA_PLAYER_IN_BATTLE = 1907,
    
    [ProtoBuf.ProtoEnum(Name=@"ARENA_ATTACK_COUNT_USEUP", Value=1908)]
    ARENA_ATTACK_COUNT_USEUP = 1908,
    
    [ProtoBuf.ProtoEnum(Name=@"ARENA_ATTACK_IN_CD", Value=1909)]
    ARENA_ATTACK_IN_CD = 1909,
    
    /// <summary>
    /// The PAY_ block holds 2001 to 2003. It is numerically separate from PAYMENT_ERROR (2301) and
    /// PAYMENT_ALREADY_CHENG_ZHANG_JI_JIN (125).
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"PAY_CALSARIA_GET_BALANCE_ERROR", Value=2001)]
    PAY_CALSARIA_GET_BALANCE_ERROR = 2001,
    
    [ProtoBuf.ProtoEnum(Name=@"PAY_CALSARIA_EXECUTE_PAYMENT_ERROR", Value=2002)]
    PAY_CALSARIA_EXECUTE_PAYMENT_ERROR = 2002,
    
    [ProtoBuf.ProtoEnum(Name=@"PAY_CALSARIA_NETWORK_TIMEOUT", Value=2003)]
    PAY_CALSARIA_NETWORK_TIMEOUT = 2003,
    
    /// <summary>
    /// The GUILD_ block runs without gaps from 2101 to 2142, giving forty-two members, the most of
    /// any block. All of its values need two varint bytes.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"GUILD_MONEY_LACK", Value=2101)]
    GUILD_MONEY_LACK = 2101,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_NAME_ILLEGAL", Value=2102)]
    GUILD_NAME_ILLEGAL = 2102,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_APPLY_CNT_LACK", Value=2103)]
    GUILD_APPLY_CNT_LACK = 2103,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_APPLY_SENDED", Value=2104)]
    GUILD_APPLY_SENDED = 2104,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_PLAYER_ALREADY_JOIN_OTHRE", Value=2105)]
    GUILD_PLAYER_ALREADY_JOIN_OTHRE = 2105,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_LEVEL_LACK", Value=2106)]
    GUILD_LEVEL_LACK = 2106,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_NOT_EXIST", Value=2107)]
    GUILD_NOT_EXIST = 2107,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_CAN_NOT_JOIN", Value=2108)]
    GUILD_CAN_NOT_JOIN = 2108,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_PLAYER_HAVE_NO_RIGHT", Value=2109)]
    GUILD_PLAYER_HAVE_NO_RIGHT = 2109,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_TIME_NOT_ARRIVE", Value=2110)]
    GUILD_TIME_NOT_ARRIVE = 2110,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_RENT_HERO_SITE_LACK", Value=2111)]
    GUILD_RENT_HERO_SITE_LACK = 2111,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_HERO_RENTED", Value=2112)]
    GUILD_HERO_RENTED = 2112,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_HERO_LEVEL_TOO_HIGH", Value=2113)]
    GUILD_HERO_LEVEL_TOO_HIGH = 2113,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_PARAM_ERROR", Value=2114)]
    GUILD_PARAM_ERROR = 2114,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_IS_NOT_MEMBER", Value=2115)]
    GUILD_IS_NOT_MEMBER = 2115,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_ALREADY_HAS", Value=2116)]
    GUILD_ALREADY_HAS = 2116,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_NO_ICON", Value=2117)]
    GUILD_NO_ICON = 2117,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_NO_APPLY_LOG", Value=2118)]
    GUILD_NO_APPLY_LOG = 2118,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_NO_COMMON", Value=2119)]
    GUILD_NO_COMMON = 2119,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_LEVEL_TOO_LOW", Value=2120)]
    GUILD_LEVEL_TOO_LOW = 2120,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_WORSHIP_CNT_LACK", Value=2121)]
    GUILD_WORSHIP_CNT_LACK = 2121,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_ELDER_CNT_LIMIT", Value=2122)]
    GUILD_ELDER_CNT_LIMIT = 2122,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_HAS_NO", Value=2123)]
    GUILD_HAS_NO = 2123,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_NO_HERO", Value=2124)]
    GUILD_NO_HERO = 2124,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_NO_HIRE_HERO", Value=2125)]
    GUILD_NO_HIRE_HERO = 2125,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_ALREADY_APPLY", Value=2126)]
    GUILD_ALREADY_APPLY = 2126,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_NOT_CALSARIA_LOGIN", Value=2127)]
    GUILD_NOT_CALSARIA_LOGIN = 2127,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_CAN_NOT_WORSHIP_SELF", Value=2128)]
    GUILD_CAN_NOT_WORSHIP_SELF = 2128,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_CAN_NOT_OPERATE_LEADER", Value=2129)]
    GUILD_CAN_NOT_OPERATE_LEADER = 2129,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_RENT_CNT_LIMIT", Value=2130)]
    GUILD_RENT_CNT_LIMIT = 2130,
    
    /// <summary>
    /// GUILD_NAME_USED (2131) and GUILD_NAME_ILLEGAL (2102) are separate codes for name checks
    /// within the same block. Both are distinct from NAME_INVALID (110).
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"GUILD_NAME_USED", Value=2131)]
    GUILD_NAME_USED = 2131,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_ICON_FRAME_HAVE_NO", Value=2132)]
    GUILD_ICON_FRAME_HAVE_NO = 2132,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_TITLE_CNT_SPILL", Value=2133)]
    GUILD_TITLE_CNT_SPILL = 2133,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_CONTENT_CNT_SPILL", Value=2134)]
    GUILD_CONTENT_CNT_SPILL = 2134,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_SEND_MAIL_CNT_LACK", Value=2135)]
    GUILD_SEND_MAIL_CNT_LACK = 2135,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_NAME_NOT_CHANGE", Value=2136)]
    GUILD_NAME_NOT_CHANGE = 2136,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_REMARK_TOO_LANG", Value=2137)]
    GUILD_REMARK_TOO_LANG = 2137,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_REMARK_HAS_BAD_WORD", Value=2138)]
    GUILD_REMARK_HAS_BAD_WORD = 2138,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_NAME_TOO_LANG", Value=2139)]
    GUILD_NAME_TOO_LANG = 2139,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_MAIL_TITLE_HAS_BAD_WORD", Value=2140)]
    GUILD_MAIL_TITLE_HAS_BAD_WORD = 2140,
    
    [ProtoBuf.ProtoEnum(Name=@"GUILD_MAIL_CONTENT_HAS_BAD_WORD", Value=2141)]
    GUILD_MAIL_CONTENT_HAS_BAD_WORD = 2141,
    
    /// <summary>
    /// GUILD_CAN_NOT_JOIN_FOREVER (2142) is the highest GUILD_ value. It is distinct from
    /// GUILD_CAN_NOT_JOIN (2108).
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"GUILD_CAN_NOT_JOIN_FOREVER", Value=2142)]
    GUILD_CAN_NOT_JOIN_FOREVER = 2142,
    
    /// <summary>
    /// The BOSS_ block runs without gaps from 2201 to 2209.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"BOSS_PARAM_ERROR", Value=2201)]
    BOSS_PARAM_ERROR = 2201,
    
    [ProtoBuf.ProtoEnum(Name=@"BOSS_POINT_LOCK", Value=2202)]
    BOSS_POINT_LOCK = 2202,
    
    [ProtoBuf.ProtoEnum(Name=@"BOSS_STRENGTH_LACK", Value=2203)]
    BOSS_STRENGTH_LACK = 2203,
    
    [ProtoBuf.ProtoEnum(Name=@"BOSS_CHALLEN_LACK", Value=2204)]
    BOSS_CHALLEN_LACK = 2204,
    
    [ProtoBuf.ProtoEnum(Name=@"BOSS_CANOT_USE_SWEEP", Value=2205)]
    BOSS_CANOT_USE_SWEEP = 2205,
    
    [ProtoBuf.ProtoEnum(Name=@"BOSS_NOT_OPEN", Value=2206)]
    BOSS_NOT_OPEN = 2206,
    
    [ProtoBuf.ProtoEnum(Name=@"BOSS_SWEEP_COUPON_LACK", Value=2207)]
    BOSS_SWEEP_COUPON_LACK = 2207,
    
    [ProtoBuf.ProtoEnum(Name=@"BOSS_IN_BATTLE", Value=2208)]
    BOSS_IN_BATTLE = 2208,
    
    [ProtoBuf.ProtoEnum(Name=@"BOSS_NOT_IN_BATTLE", Value=2209)]
    BOSS_NOT_IN_BATTLE = 2209,
    
    /// <summary>
    /// PAYMENT_ERROR (2301) is the only member whose value lies between 2300 and 2399.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"PAYMENT_ERROR", Value=2301)]
    PAYMENT_ERROR = 2301,
    
    /// <summary>
    /// SETTING_PARAM_ERROR (2401) is the only member whose value lies between 2400 and 2499. Like
    /// the other *_PARAM_ERROR members, it is a number of its own rather than a shared code.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"SETTING_PARAM_ERROR", Value=2401)]
    SETTING_PARAM_ERROR = 2401,
    
    /// <summary>
    /// The INVITE_ block runs without gaps from 2501 to 2506.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"INVITE_ERROR_PARAM", Value=2501)]
    INVITE_ERROR_PARAM = 2501,
    
    [ProtoBuf.ProtoEnum(Name=@"INVITE_ALREADY_GET_AWARD", Value=2502)]
    INVITE_ALREADY_GET_AWARD = 2502,
    
    [ProtoBuf.ProtoEnum(Name=@"INVITE_CNT_LACK", Value=2503)]
    INVITE_CNT_LACK = 2503,
    
    [ProtoBuf.ProtoEnum(Name=@"INVITE_CANNOT_CONVERT_SELF", Value=2504)]
    INVITE_CANNOT_CONVERT_SELF = 2504,
    
    [ProtoBuf.ProtoEnum(Name=@"INVITE_NOT_EXIST", Value=2505)]
    INVITE_NOT_EXIST = 2505,
    
    [ProtoBuf.ProtoEnum(Name=@"INVITE_LEVEL_LIMIT", Value=2506)]
    INVITE_LEVEL_LIMIT = 2506,
    
    /// <summary>
    /// The ACTIVITY_ block runs without gaps from 2601 to 2617. The ACTIVITY_ANSWER_ entries from
    /// 2607 to 2612 sit inside it.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"ACTIVITY_PARAM_ERROR", Value=2601)]
    ACTIVITY_PARAM_ERROR = 2601,
    
    [ProtoBuf.ProtoEnum(Name=@"ACTIVITY_TIME_END", Value=2602)]
    ACTIVITY_TIME_END = 2602,
    
    [ProtoBuf.ProtoEnum(Name=@"ACTIVITY_INVALID", Value=2603)]
    ACTIVITY_INVALID = 2603,
    
    [ProtoBuf.ProtoEnum(Name=@"ACTIVITY_LEVEL_LACK", Value=2604)]
    ACTIVITY_LEVEL_LACK = 2604,
    
    [ProtoBuf.ProtoEnum(Name=@"ACTIVITY_MINE_COUNT_LACK", Value=2605)]
    ACTIVITY_MINE_COUNT_LACK = 2605,
    
    [ProtoBuf.ProtoEnum(Name=@"ACTIVITY_MINE_NO_COUNT_AWARD", Value=2606)]
    ACTIVITY_MINE_NO_COUNT_AWARD = 2606,
    
    [ProtoBuf.ProtoEnum(Name=@"ACTIVITY_ANSWER_FINISH", Value=2607)]
    ACTIVITY_ANSWER_FINISH = 2607,
    
    [ProtoBuf.ProtoEnum(Name=@"ACTIVITY_ANSWER_NO_AWARD", Value=2608)]
    ACTIVITY_ANSWER_NO_AWARD = 2608,
    
    [ProtoBuf.ProtoEnum(Name=@"ACTIVITY_ANSWER_NO", Value=2609)]
    ACTIVITY_ANSWER_NO = 2609,
    
    [ProtoBuf.ProtoEnum(Name=@"ACTIVITY_ANSWER_WRONG", Value=2610)]
    ACTIVITY_ANSWER_WRONG = 2610,
    
    [ProtoBuf.ProtoEnum(Name=@"ACTIVITY_ANSWER_NOT_FINISH", Value=2611)]
    ACTIVITY_ANSWER_NOT_FINISH = 2611,
    
    [ProtoBuf.ProtoEnum(Name=@"ACTIVITY_ANSWER_CAN_NOT_GET_TOTAL_AWARD", Value=2612)]
    ACTIVITY_ANSWER_CAN_NOT_GET_TOTAL_AWARD = 2612,
    
    [ProtoBuf.ProtoEnum(Name=@"ACTIVITY_AWARD_ALREADY_GET", Value=2613)]
    ACTIVITY_AWARD_ALREADY_GET = 2613,
    
    [ProtoBuf.ProtoEnum(Name=@"ACTIVITY_AWARD_CONDITION_NOT_REACH", Value=2614)]
    ACTIVITY_AWARD_CONDITION_NOT_REACH = 2614,
    
    [ProtoBuf.ProtoEnum(Name=@"ACTIVITY_NO_AWARD", Value=2615)]
    ACTIVITY_NO_AWARD = 2615,
    
    [ProtoBuf.ProtoEnum(Name=@"ACTIVITY_DIAMOND_LACK", Value=2616)]
    ACTIVITY_DIAMOND_LACK = 2616,
    
    [ProtoBuf.ProtoEnum(Name=@"ACTIVITY_TIME_INVALID", Value=2617)]
    ACTIVITY_TIME_INVALID = 2617,
    
    /// <summary>
    /// The block starting at 2701 runs without gaps through 2715 and holds the friend-related
    /// entries, including FREIND_IS_ALREADY (2706). A search on the exact text FRIEND_ does not
    /// match that member's name.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"FRIEND_NAME_EMPTY", Value=2701)]
    FRIEND_NAME_EMPTY = 2701,
    
    [ProtoBuf.ProtoEnum(Name=@"FRIEND_PLAYER_NO", Value=2702)]
    FRIEND_PLAYER_NO = 2702,
    
    [ProtoBuf.ProtoEnum(Name=@"FRIEND_NOT_EXIST", Value=2703)]
    FRIEND_NOT_EXIST = 2703,
    
    [ProtoBuf.ProtoEnum(Name=@"FRIEND_PARAM_ERROR", Value=2704)]
    FRIEND_PARAM_ERROR = 2704,
    
    [ProtoBuf.ProtoEnum(Name=@"FRIEND_GIFTED_STRENGTH", Value=2705)]
    FRIEND_GIFTED_STRENGTH = 2705,
    
    [ProtoBuf.ProtoEnum(Name=@"FREIND_IS_ALREADY", Value=2706)]
    FREIND_IS_ALREADY = 2706,
    
    [ProtoBuf.ProtoEnum(Name=@"FRIEND_NO_STRENGTH_GET", Value=2707)]
    FRIEND_NO_STRENGTH_GET = 2707,
    
    [ProtoBuf.ProtoEnum(Name=@"FRIEND_GET_STRENGTH_LIMIT", Value=2708)]
    FRIEND_GET_STRENGTH_LIMIT = 2708,
    
    [ProtoBuf.ProtoEnum(Name=@"FRIEND_APPLY_PAST_DUE", Value=2709)]
    FRIEND_APPLY_PAST_DUE = 2709,
    
    [ProtoBuf.ProtoEnum(Name=@"FRIEND_IN_BLACKLIST", Value=2710)]
    FRIEND_IN_BLACKLIST = 2710,
    
    [ProtoBuf.ProtoEnum(Name=@"FRIEND_APPLY_ALREADY_SEND", Value=2711)]
    FRIEND_APPLY_ALREADY_SEND = 2711,
    
    [ProtoBuf.ProtoEnum(Name=@"FRIEND_BLACK_PAST_DUE", Value=2712)]
    FRIEND_BLACK_PAST_DUE = 2712,
    
    [ProtoBuf.ProtoEnum(Name=@"FRIEND_ADD_CAN_NOT_SELF", Value=2713)]
    FRIEND_ADD_CAN_NOT_SELF = 2713,
    
    [ProtoBuf.ProtoEnum(Name=@"FRIEND_SELF_CNT_MAX", Value=2714)]
    FRIEND_SELF_CNT_MAX = 2714,
    
    [ProtoBuf.ProtoEnum(Name=@"FRIEND_OTHER_CNT_MAX", Value=2715)]
    FRIEND_OTHER_CNT_MAX = 2715,
    
    /// <summary>
    /// The INVADE_ block holds 2801 to 2803.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"INVADE_PARAM_ERROR", Value=2801)]
    INVADE_PARAM_ERROR = 2801,
    
    [ProtoBuf.ProtoEnum(Name=@"INVADE_LEVEL_TOO_LOW", Value=2802)]
    INVADE_LEVEL_TOO_LOW = 2802,
    
    [ProtoBuf.ProtoEnum(Name=@"INVADE_COUNT_MAX", Value=2803)]
    INVADE_COUNT_MAX = 2803,
    
    /// <summary>
    /// The block starting at 2901 runs without gaps through 2912 and holds the RUNE_ entries.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"RUNE_PARAM_ERROR", Value=2901)]
    RUNE_PARAM_ERROR = 2901,
    
    [ProtoBuf.ProtoEnum(Name=@"RUNE_ALEARDY_UNLOCK", Value=2902)]
    RUNE_ALEARDY_UNLOCK = 2902,
    
    [ProtoBuf.ProtoEnum(Name=@"RUNE_UNLOCK_VIP_LOW", Value=2903)]
    RUNE_UNLOCK_VIP_LOW = 2903,
    
    [ProtoBuf.ProtoEnum(Name=@"RUNE_POSITION_ALREADY_OPEN", Value=2904)]
    RUNE_POSITION_ALREADY_OPEN = 2904,
    
    [ProtoBuf.ProtoEnum(Name=@"RUNE_POSITION_NOT_OPEN", Value=2905)]
    RUNE_POSITION_NOT_OPEN = 2905,
    
    [ProtoBuf.ProtoEnum(Name=@"RUNE_POSITION_ALREADY_EXIST", Value=2906)]
    RUNE_POSITION_ALREADY_EXIST = 2906,
    
    /// <summary>
    /// INSUFFICIENT_COINS (2907) has no feature prefix but sits inside the RUNE_ range, since 2907
    /// / 100 = 29. It is distinct from BOX_NOT_ENOUGH_COINS (405), HERO_EVOLUTION_NOT_ENOUGH_COINS
    /// (610) and FUMO_COINS_NOT_ENOUGH (807).
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"INSUFFICIENT_COINS", Value=2907)]
    INSUFFICIENT_COINS = 2907,
    
    [ProtoBuf.ProtoEnum(Name=@"RUNE_TYPE_INVALID", Value=2908)]
    RUNE_TYPE_INVALID = 2908,
    
    [ProtoBuf.ProtoEnum(Name=@"RUNE_COMBINE_QUALITY_ERROR", Value=2909)]
    RUNE_COMBINE_QUALITY_ERROR = 2909,
    
    [ProtoBuf.ProtoEnum(Name=@"RUNE_COMBINE_BLESS_ERROR", Value=2910)]
    RUNE_COMBINE_BLESS_ERROR = 2910,
    
    [ProtoBuf.ProtoEnum(Name=@"RUNE_COMBINE_RUNE_ERROR", Value=2911)]
    RUNE_COMBINE_RUNE_ERROR = 2911,
    
    [ProtoBuf.ProtoEnum(Name=@"RUNE_COMBINE_COUNT_ERROR", Value=2912)]
    RUNE_COMBINE_COUNT_ERROR = 2912,
    
    /// <summary>
    /// The PVP_ block runs without gaps from 3001 to 3021.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"PVP_SYNC_POS_FREQUENT", Value=3001)]
    PVP_SYNC_POS_FREQUENT = 3001,
    
    [ProtoBuf.ProtoEnum(Name=@"PVP_SYNC_POS_DISTANCE_RRROR", Value=3002)]
    PVP_SYNC_POS_DISTANCE_RRROR = 3002,
    
    [ProtoBuf.ProtoEnum(Name=@"PVP_PLAYER_STATUS_ERROR", Value=3003)]
    PVP_PLAYER_STATUS_ERROR = 3003,
    
    [ProtoBuf.ProtoEnum(Name=@"PVP_BATTLE_NOT_EXIST", Value=3004)]
    PVP_BATTLE_NOT_EXIST = 3004,
    
    [ProtoBuf.ProtoEnum(Name=@"PVP_PLAYER_NOT_EXIST", Value=3005)]
    PVP_PLAYER_NOT_EXIST = 3005,
    
    [ProtoBuf.ProtoEnum(Name=@"PVP_HERO_NOT_EXIST", Value=3006)]
    PVP_HERO_NOT_EXIST = 3006,
    
    [ProtoBuf.ProtoEnum(Name=@"PVP_PLAYER_ALREADY_START_BATTLE", Value=3007)]
    PVP_PLAYER_ALREADY_START_BATTLE = 3007,
    
    /// <summary>
    /// PVP_PLAYER_STATUS_ERROR (3003) and PVP_PLAYER_STATE_ERROR (3008) are two different members
    /// with two different numbers.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"PVP_PLAYER_STATE_ERROR", Value=3008)]
    PVP_PLAYER_STATE_ERROR = 3008,
    
    [ProtoBuf.ProtoEnum(Name=@"PVP_LEVEL_LOW", Value=3009)]
    PVP_LEVEL_LOW = 3009,
    
    [ProtoBuf.ProtoEnum(Name=@"PVP_TEAM_NOT_EXIST", Value=3010)]
    PVP_TEAM_NOT_EXIST = 3010,
    
    [ProtoBuf.ProtoEnum(Name=@"PVP_TEAM_NOT_LEADER", Value=3011)]
    PVP_TEAM_NOT_LEADER = 3011,
    
    [ProtoBuf.ProtoEnum(Name=@"PVP_TEAM_MEMBER_MAX", Value=3012)]
    PVP_TEAM_MEMBER_MAX = 3012,
    
    [ProtoBuf.ProtoEnum(Name=@"PVP_TEAM_NOT_IN", Value=3013)]
    PVP_TEAM_NOT_IN = 3013,
    
    [ProtoBuf.ProtoEnum(Name=@"PVP_KICK_TARGET_NOT_EXIST", Value=3014)]
    PVP_KICK_TARGET_NOT_EXIST = 3014,
    
    [ProtoBuf.ProtoEnum(Name=@"PVP_TEAM_IS_MATCHING", Value=3015)]
    PVP_TEAM_IS_MATCHING = 3015,
    
    [ProtoBuf.ProtoEnum(Name=@"PVP_ROOM_NOT_EXIST", Value=3016)]
    PVP_ROOM_NOT_EXIST = 3016,
    
    [ProtoBuf.ProtoEnum(Name=@"PVP_ROOM_HERO_NOT_EXIST", Value=3017)]
    PVP_ROOM_HERO_NOT_EXIST = 3017,
    
    [ProtoBuf.ProtoEnum(Name=@"PVP_ROOM_HERO_ALREADY_SELECTED", Value=3018)]
    PVP_ROOM_HERO_ALREADY_SELECTED = 3018,
    
    [ProtoBuf.ProtoEnum(Name=@"PVP_ROOM_COUND_NOT_CHANGE_HERO", Value=3019)]
    PVP_ROOM_COUND_NOT_CHANGE_HERO = 3019,
    
    [ProtoBuf.ProtoEnum(Name=@"PVP_QUIT_PUNISH", Value=3020)]
    PVP_QUIT_PUNISH = 3020,
    
    [ProtoBuf.ProtoEnum(Name=@"PVP_TEAM_INVITE_NOT_EXIST", Value=3021)]
    PVP_TEAM_INVITE_NOT_EXIST = 3021,
    
    /// <summary>
    /// The CRAFT_ block runs without gaps from 3101 to 3119, and 3119 is the largest value in the
    /// enum. Like every value here, it still fits in two varint bytes.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"CRAFT_PLAYER_STATUS_ERROR", Value=3101)]
    CRAFT_PLAYER_STATUS_ERROR = 3101,
    
    [ProtoBuf.ProtoEnum(Name=@"CRAFT_HERO_NOT_EXIST", Value=3102)]
    CRAFT_HERO_NOT_EXIST = 3102,
    
    [ProtoBuf.ProtoEnum(Name=@"CRAFT_BATTLE_NOT_EXIST", Value=3103)]
    CRAFT_BATTLE_NOT_EXIST = 3103,
    
    [ProtoBuf.ProtoEnum(Name=@"CRAFT_PLAYER_NOT_EXIST", Value=3104)]
    CRAFT_PLAYER_NOT_EXIST = 3104,
    
    [ProtoBuf.ProtoEnum(Name=@"CRAFT_PLAYER_ALREADY_IN_BATTLE", Value=3105)]
    CRAFT_PLAYER_ALREADY_IN_BATTLE = 3105,
    
    [ProtoBuf.ProtoEnum(Name=@"CRAFT_LEVEL_LOW", Value=3106)]
    CRAFT_LEVEL_LOW = 3106,
    
    [ProtoBuf.ProtoEnum(Name=@"CRAFT_QUIT_PUNISH", Value=3107)]
    CRAFT_QUIT_PUNISH = 3107,
    
    [ProtoBuf.ProtoEnum(Name=@"CRAFT_HERO_COUNT_LOW", Value=3108)]
    CRAFT_HERO_COUNT_LOW = 3108,
    
    [ProtoBuf.ProtoEnum(Name=@"CRAFT_SELECT_HERO_NOT_ALLOW", Value=3109)]
    CRAFT_SELECT_HERO_NOT_ALLOW = 3109,
    
    [ProtoBuf.ProtoEnum(Name=@"CRAFT_SELECT_HERO_FINISH", Value=3110)]
    CRAFT_SELECT_HERO_FINISH = 3110,
    
    [ProtoBuf.ProtoEnum(Name=@"CRAFT_SELECT_HERO_NONE", Value=3111)]
    CRAFT_SELECT_HERO_NONE = 3111,
    
    [ProtoBuf.ProtoEnum(Name=@"CRAFT_SELECT_HERO_INVALID", Value=3112)]
    CRAFT_SELECT_HERO_INVALID = 3112,
    
    [ProtoBuf.ProtoEnum(Name=@"CRAFT_INVITE_PLAYER_OFFLINE", Value=3113)]
    CRAFT_INVITE_PLAYER_OFFLINE = 3113,
    
    [ProtoBuf.ProtoEnum(Name=@"CRAFT_INVITE_PLAYER_LEVEL_LOW", Value=3114)]
    CRAFT_INVITE_PLAYER_LEVEL_LOW = 3114,
    
    [ProtoBuf.ProtoEnum(Name=@"CRAFT_INVITE_PLAYER_LEVEL_DIFF", Value=3115)]
    CRAFT_INVITE_PLAYER_LEVEL_DIFF = 3115,
    
    [ProtoBuf.ProtoEnum(Name=@"CRAFT_INVITE_PLAYER_BATTLE_CD", Value=3116)]
    CRAFT_INVITE_PLAYER_BATTLE_CD = 3116,
    
    [ProtoBuf.ProtoEnum(Name=@"CRAFT_INVITE_PLAYER_BATTLE_PUNISH", Value=3117)]
    CRAFT_INVITE_PLAYER_BATTLE_PUNISH = 3117,
    
    [ProtoBuf.ProtoEnum(Name=@"CRAFT_PARSE_INVITE_PLAYER_OFFLINE", Value=3118)]
    CRAFT_PARSE_INVITE_PLAYER_OFFLINE = 3118,
    
    /// <summary>
    /// CRAFT_PARSE_INVITE_PLAYER_OFFLINE_NOT_EXIST (3119) is the last member of the CRAFT_ block.
    /// Every member from here down is one of the low unprefixed values.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"CRAFT_PARSE_INVITE_PLAYER_OFFLINE_NOT_EXIST", Value=3119)]
    CRAFT_PARSE_INVITE_PLAYER_OFFLINE_NOT_EXIST = 3119,
    
    /// <summary>
    /// INVALID_REQUEST_PROTO takes 6, filling the gap after RPC_FAILED (5). Enum.GetValues lists
    /// members by value, not by declaration order, so it places these four between 5 and 10.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"INVALID_REQUEST_PROTO", Value=6)]
    INVALID_REQUEST_PROTO = 6,
    
    /// <summary>
    /// BAD_RESPONSE_PROTO (7) is distinct from BAD_REQUEST_PROTO (1) and INVALID_REQUEST_PROTO (6).
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"BAD_RESPONSE_PROTO", Value=7)]
    BAD_RESPONSE_PROTO = 7,
    
    /// <summary>
    /// UNKNOWN_HOST takes 8, one of the four low values declared after the feature blocks.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"UNKNOWN_HOST", Value=8)]
    UNKNOWN_HOST = 8,
    
    /// <summary>
    /// IO_ERROR (9) is the last declared member and has no trailing comma, so a member added after
    /// it needs a comma here. With 6 through 9 placed, the unprefixed run covers 0 through 13
    /// without gaps.
    /// </summary>
    [ProtoBuf.ProtoEnum(Name=@"IO_ERROR", Value=9)]
    IO_ERROR = 9
  }
  
}
