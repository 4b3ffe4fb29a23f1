/// <summary>
/// Maps client request names to integer codes, and every member sets its value explicitly, so the
/// order of declaration means nothing. Codes are grouped in numeric ranges, such as 10xxx for login
/// and player, 12xxx and 13xxx for social and guild, 20xxx for heroes and runes, 31xxx to 36xxx for
/// stages, tower, arena, invasion, PVP and craft, and 80xxx for the store. All values shown are
/// distinct. C# accepts a repeated value without error, and the two names would then compare equal,
/// so a new member needs a number that is not already taken.
/// </summary>
public enum ClientNetEvent
{
    /// <summary>
    /// GM
    /// </summary>
    C2SGmCmd = 101,
    /// <summary>
    /// This is declared ahead of 10005 yet is larger than it, because the list is not sorted by
    /// value, so check a new code by searching for the number.
    /// </summary>
    C2SMainNewMsg = 10701,
    C2SServerList = 10005,
    C2SProtoVersion = 10007, //引擎版本检查
    RegistRequest = 10011,
    C2SLogin = 10013,
    C2SLoginValidate = 10015,
    C2SSelectServer = 10019,
    C2SCalsariaLogin = 10021, //calsaria login
    C2SCalsariaGuestBind = 10023, //calsaria bind
    /// <summary>
    /// 10119 is declared among the 100xx login codes, but by value it belongs with the 101xx
    /// character codes.
    /// </summary>
    C2SDownlineReconnect = 10119, //garena重连
    C2SBritevoLogin = 10025, //四富吧tel登录
    C2SAnnouncement = 10027, //请求系统公告
    C2SQQLogin = 10029, //QQ登录
    C2SZyLogin = 10031, //游戏大厅账号无缝对接登录
    C2SGuestLogin = 10033, //游客登录
    C2SGuestBind = 10035, //游客绑定
    C2SWeixinLogin = 10037, //微信登录
    C2SCharacterList = 10101,
    C2SCreateCharacter = 10103,
    C2SEnterGame = 10105,
    C2SChangeIcon = 10109,
    C2SChangeName = 10111,
    C2SChangeHeadFrame = 10121,
    C2SCombineFrame = 10123,
    C2SBuyStrength = 10127,
    C2SBuyCoin = 10129,
    C2SListHeadFrame = 10137, //请求头像框列表
    /// <summary>
    /// 10115, 10133 and 10131 are declared out of numeric order, and 10107, 10113, 10117 and 10135
    /// are still free within the 101xx group.
    /// </summary>
    C2SNewGuideAdvance = 10115,
    C2SSaveGuideNovice = 10133,
    C2SSaveGuideSubStep = 10131,
    C2SOpenBoxPanel = 10201,
    C2SBoxKnock = 10203,
    C2SBoxFutureKnock = 10205,
    C2SListBagItems = 10301,
    C2SSellItem = 10303,
    C2SUseItem = 10305,
    C2SChat = 10401,
    C2SChatView = 10405,
    C2SViewPlayerDetail = 10407,
    C2SRank = 10501,
    C2SPlayerDetail = 10503,
    C2SFriendList = 12001,
    C2SFriendAdd = 12003,
    C2SFriendApplyList = 12005,
    C2SFriendBlacklist = 12007,
    C2SFriendSel = 12009,
    C2SFriendRemove = 12011, //删除好友
    C2SFriendGiftStrength = 12013,
    C2SFriendGetStrength = 12015,
    C2SFriendApplyDeal = 12017,
    C2SFriendBlackRemove = 12019, //移出黑名单
    C2SSearchPlayer = 12029, //搜索玩家
    C2SGuildList = 13001,
    C2SGuildFind = 13003,
    C2SGuildCreate = 13005,
    C2SGuildChooseIcon = 13007,
    C2SGuildsView = 13009,
    C2SGuildApply = 13011,
    C2SGuildApplyApproval = 13013, //公会申请批准
    C2SGuildQuit = 13015, //退出公会
    C2SGuildLog = 13017, //公会日志
    C2SGuildChangeLimitLev = 13019, //改变加入公会等级限制
    C2SGuildChangeRemark = 13021, //改变公会公告
    C2SGuildWorship = 13023,
    C2SGuildChangeRank = 13025, //改变职务
    C2SGuildKick = 13027, //踢人
    C2SGuildOperateHero = 13029, //操作英雄 更换 或 放置
    C2SGuildHeroList = 13031, //查看英雄列表
    C2SGuildChangeMail = 13033, //修改邮件发送时间
    C2SGuildHireHero = 13035, //请求雇佣英雄
    C2SGuildIconList = 13037, //请求公会旗帜列表
    C2SGuildChangeName = 13039, //修改公会名称
    C2SGuildChangeIconFrame = 13041, //修改公会旗帜和图标框
    C2SGuildSendMail = 13043, //发送全公会邮件
    C2SSettingUpdate = 15003, //设置界面
    
    /// <summary>
    /// The hero codes run from 20001 to 20023, but C2SFuMo and C2SFumoAuto (20011 and 20013) are
    /// declared further down, after the task codes.
    /// </summary>
    C2SHechengEquip = 20001,
    C2SListHero = 20003,
    C2SPutUpEquip = 20005,
    C2SHeroAdvance = 20007,
    C2SHeroEvolution = 20009,
    C2SHechengHero = 20017,
    C2SUpgradeHeroSkill = 20019, //将英雄技能点分给可升级的技能
    C2SHeroSkillPointCd = 20021, //技能点CD处理过期
    C2SBuySkillPoint = 20023, //购买技能点
    /// <summary>
    /// 70001 is the only 7xxxx code, even though it is declared inside the hero block.
    /// </summary>
    C2SAssistUpFavor = 70001,
    
    /// <summary>
    /// This is declared before 20101 although it is larger, and the rune codes span 20101 to 20107.
    /// </summary>
    C2SUnlockRune= 20103, //解锁符文位置
    C2SPutupRune= 20101, //符文装备协议
    C2SRuneCombineRate = 20105,//符文合成
    C2SRuneCombie = 20107,//符文合成协议
    
    C2SListTask = 30001,
    C2SGetAward = 30005,
    /// <summary>
    /// The task codes in this enum skip 30003.
    /// </summary>
    C2SReadNewTaskMsg = 30007, //修正新任务tips显示

    C2SFuMo = 20011,
    C2SFumoAuto = 20013,
    C2SMapList = 31001,
    C2SOpenStageBox = 31003,
    C2SStartStageBattle = 31005,
    C2SEndStage = 31007,
    C2SSweepStage = 31009,
    C2SResetStage = 31013, //重置关卡
    C2SStageLimitReward = 31015, //限制奖励(关卡条件产生的奖励)

    C2SOpenTower = 32001,
    C2SStartBattleTower = 32003,
    C2SEndBattleTower = 32005,
    C2SResetTower = 32007, //重置通天塔
    C2SOpenTowerBox = 32009, //一键开箱子

    C2SViewArenaPanel = 33001,
    C2SArenaChangeTeam = 33003,
    C2SArenaResetCd = 33005,
    C2SArenaBuyAttackCount = 33007,
    C2SArenaRecord = 33009,
    C2SArenaStartBattle = 33011,
    C2SArenaEndBattle = 33013,
    C2SArenaChangeEnemy = 33015,
    C2SArenaViewRank = 33017,
    C2SArenaBattleReport = 33019,

    C2SListMail = 40001,
    C2SGetAttach = 40003,
    C2SReadNewMailMsg = 40005, //修正新邮件提示
    C2SDelMail = 40009, //删除邮件

    C2SListSecret = 60001,
    C2SSecretHero = 60003,
    C2SSecretUsedHero = 60005,
    C2SSecretWar = 60007,
    C2SSecretWarEnd = 60009,
    C2SSecretRandomAward = 60011,
    C2SSecretNpcResurrect = 60015,
    C2SSecretFormation = 60017,
    /// <summary>
    /// The invasion codes 34001 to 34005 are declared after the 600xx group rather than between
    /// arena 33xxx and PVP 35xxx.
    /// </summary>
    C2SStartEnemyInvade = 34001,
    C2SEndEnemyInvade = 34003,
    C2SViewEnemyInvade = 34005,
    
    C2SPvpViewPanel = 35001,
    C2SCreatePvpTeam = 35003,
    C2SDismissPvpTeam = 35005,
    C2SJoinPvpTeam = 35007,
    C2SLeavePvpTeam = 35009,
    C2SPvpTeamKick = 35013,
    C2SPvpMatch = 35015,
    C2SPvpMatchCancel = 35017,
    C2SPvpSelectHero = 35021,
    C2SPvpConfirmHero = 35023,
    C2SChatPvp = 35027,
    
    C2SListStore = 80001,
    C2SListQuartermaster = 80003,
    C2SStoreBuyItem = 80005,
    C2SRefreshStore = 80007,
    C2SStoreCd = 80009,
    C2SBuyItem = 80011,

	C2SCalsariaGetBalance = 10801, //Garena充值
    C2SCalsariaSaveTopupTransaction = 10803, //Garena保存流水,
	C2SIosVerify = 10805, //IOS充值
    C2SZyGetOrderId = 10811, //获取订单号
    /// <summary>
    /// The only even code here: RechargePanel keys the error channel by it, and that channel is
    /// raised with the reply's code, C2SZyGetOrderId + 1 (ServerNetEvent.S2CZyGetOrderId).
    /// </summary>
    S2CZyGetOrderId = 10812,

    /// <summary>
    /// 10125 belongs by value with the 101xx codes, whatever its place here.
    /// </summary>
    C2SNotificationCd = 10125, //本地推送CD协议

    C2SListSign = 50001,
    C2SSignIn = 50003,
    C2SGetSignAward = 50005,
    C2SListOnlineAward = 50011,
    C2SOnlineTime = 50013,
    C2SGetOnlineAward = 50015,
    C2SKeyConvert = 50021,
    C2SInviteList = 50031,
    C2SInviteConvert = 50033,
    C2SInviteGetAward = 50035,
    /// <summary>
    /// The boss codes 14001 to 14005 are declared after the 500xx sign-in and invite codes.
    /// </summary>
    C2SListBossLog = 14001,
    C2SBossPointChoose = 14003,
    C2SBossWarEnd = 14005,
    C2SActivityList = 16001, //请求活动列表，进入运营活动面板时
    C2SActivityLevelGoGetAward = 16003, //同服等级领取奖励
    C2SActivityMineExcavate = 16005, //挖矿
    C2SActivityAnswer = 16007, //回答问题
    C2SActivityAnswerGetTotalAward = 16009, //领取全部答题的奖励
    C2SActivityGetAward = 16013, //领取活动奖励
    C2SActivityCancelTip = 16019, //领取活动奖励

    /// <summary>
    /// The PVP battle codes from 35051 share the 35xxx range with the room codes at 35001 to 35027,
    /// so a new 35xxx code must avoid both.
    /// </summary>
    C2SJoinPvp = 35051,//请求开始PVP战斗
    C2SReadyStart = 35057,//客户端开始战斗

    C2SSyncPosition = 35101,//同步战斗数据。核心数据：xyz , 方向 , 速度 , 置位朝向
    C2SChangeSpeed = 35105,//改变速度
    C2SPvpChase = 35109,//追击归位
    C2SPvpSwitchState = 35113,//切换状态
    C2SPvpPropChange = 35117,//属性改变对象：自己/全体英雄
    C2SHeroReborn = 35121,//英雄重生
    C2SSkillEffect = 35129,

    C2SPVPTeamInviteFriend = 35135,

    /// <summary>
    /// The craft codes span 36001 to 36053 across two groups, and gaps such as 36003 are unused
    /// here.
    /// </summary>
    C2SCraftJoin = 36001,
    C2SCraftReady = 36005,
    C2SCraftSwitchStatus = 36011,
    C2SCraftSkillEffect = 36015,
    C2SCraftPropChange = 36019,

    C2SCraftViewPanel = 36023,
    C2SBeginMatch = 36025,
    C2SCraftSelectHero = 36029,
    C2SCraftCancelMatch = 36035,
    C2SCraftSelectHeroConfirm = 36037,
    C2SCraftRecord = 36043,
    C2SCraftInvite = 36045,
    C2SCraftParseInvite = 36049,
    C2SCraftRank = 36053,
}
