using UnityEngine;

/// <summary>
/// Every member has an explicit wire code, so declaration order does not matter, but each code has
/// to match the server exactly. The server-to-client codes here are even numbers.
/// </summary>
public enum ServerNetEvent {

    //弃用
    S2CGmCmd = 102,//GM命令


    //服务器告诉客户端的消息, 从10000开始
    S2CDummy =10000,
    //10002保留
    S2CMainNewMsg = 10702, //推送客户端一些功能开启

    /// <summary>
    /// 推服务器通知
    /// </summary>
    PushServerNotification=10704,
   
    /// <summary>
    /// The login codes from 10006 up are declared after 10702, so values do not rise down the file.
    /// </summary>
    S2CServerList = 10006,
    S2CProtoVersion = 10008,
    RegistResponse = 10012,
    S2CLogin = 10014,
    //只会下发账户登录失败
    S2CLoginValidate = 10016,
    S2CPushTest = 10018,

    //修改头像
    S2CChangeIcon = 10110, //修改头像返回消息
    /// <summary>
    /// 10114 is declared before 10020 in this block.
    /// </summary>
    S2CPlayerKickOff = 10114, //单点登录, 停止心跳消息

    S2CSelectServer = 10020, // 下发选服消息
    S2CCalsariaLogin = 10022, // 马来语登录结果
    S2CCalsariaGuestBind = 10024,//马来绑定游客返回消息
    S2CDownlineReconnect = 10120, //比心游戏重新连接
    S2CBritevoLogin = 10026, // 泰国语登录结果
    S2CAnnouncement = 10028, //推送包括报错公告
    S2CQQLogin = 10030,
    S2CZyLogin = 10032,
    S2CGuestLogin = 10034,
    S2CGuestBind = 10036,
    S2CWeixinLogin = 10038,

    //进入游戏
    S2CCharacterList = 10102, //角色列表
    S2CCreateCharacter = 10104, //创建角色成功返回消息
    S2CEnterGame = 10106 , //进入游戏返回消息
    /// <summary>
    /// This member lacks the S2C or Push prefix but is still a server code.
    /// </summary>
    ProtoCharacterBaseInfo = 10108,
    
    S2CChangeName = 10112, //修改名字返回消息
    S2CChangeHeadFrame = 10122, //切换头像框返回
    S2CCombineFrame = 10124, //合成头像框
    S2CBuyStrength = 10128, //推送购买体力返回消息
    S2CBuyCoin = 10130, //购买金币返回消息

    S2CListHeadFrame = 10138, // 头像框列表S2CListHeadFrame

    /// <summary>
    /// The guide codes 10116 and 10118 sit after 10138.
    /// </summary>
    S2CNewGuideAdvance = 10116, //新手引导一步完成消息抽一下
    S2COpenGuide = 10118,
    S2CSaveGuideNovice = 10134, //玩家操作保存新手引导结果
    PushNoviceOpen = 10136, //推送功能开启

    //宝箱抽卡
    S2COpenBoxPanel = 10202,//开宝箱
    S2CBoxKnock = 10204,    //宝箱抽卡
    S2CBoxFutureKnock = 10206,    //宝箱抽卡
    PushKnockBoxHero = 10208,   //有稀有武将时推送 

    //道具
    S2CListBagItems = 10302,    //背包物品列表
    S2CSellItem = 10304,    //出售
    S2CUseItem = 10306,     //使用道具
    PushItemChange = 10308, //推送道具数量变化
    /// <summary>
    /// 10312 is declared before 10310.
    /// </summary>
    PushHeroPropChange = 10312, //推送武将属性变化
    PushPropertyChange = 10310, //推送属性变化

    //聊天
    S2CChat = 10402, //服务器返回聊天
    S2CChatPush = 10404, //聊天推送
    S2CChatView = 10406,//获取频道信息返回
    S2CViewPlayerDetail = 10408, //请求查看玩家阵容


    //排行
    S2CRank = 10502, // 获取排行信息
    S2CPlayerDetail = 10504, // 获取排行员详情


    //好友
    S2CFriendList = 12002,  //获取我的好友列表
    S2CFriendAdd = 12004,   //添加好友成功
    S2CFriendApplyList = 12006, //我的好友申请列表
    S2CFriendBlacklist = 12008, //我的黑名单
    S2CFriendSel = 12010,    //好友查询推荐列表
    S2CFriendRemove = 12012,    //删除好友返回
    S2CFriendGiftStrength = 12014,    //赠送体力
    S2CFriendGetStrength = 12016,    //领取体力
    S2CFriendApplyDeal = 12018, //好友申请处理
    S2CFriendBlackRemove = 12020, //移除黑名单信息
    S2CFriendNewMsg = 12028,//好友过来新消息
    S2CSearchPlayer = 12030,//查询好友
    PushFriendAdd = 12032,  //被加好友推送
    PushFriendApplyDeal = 12034,    //推送好友同意申请

    //公会
    S2CGuildList = 13002,      //公会列表
    S2CGuildFind = 13004,      //公会搜索
    S2CGuildCreate = 13006,    //创建公会
    S2CGuildChooseIcon = 13008,    //选择头像
    S2CGuildsView = 13010,     //查看他人公会信息
    S2CGuildApply = 13012,     //申请加入
    S2CGuildApplyApproval = 13014,   //处理申请
    S2CGuildQuit = 13016,     //自动或主动退出
    S2CGuildLog = 13018,     //公会日志
    S2CGuildChangeLimitLev = 13020,     //修改公会人数限制
    S2CGuildChangeRemark = 13022, //修改公会宣言
    S2CGuildWorship = 13024, //公会膜拜
    S2CGuildChangeRank = 13026, //修改公会职位
    S2CGuildKick = 13028, //公会踢人
    S2CGuildOperateHero = 13030, //捐赠、出售碎片
    S2CGuildHeroList = 13032, //公会雇佣武将列表
    S2CGuildChangeMail = 13034, //修改公会邮件
    S2CGuildHireHero = 13036, //公会雇佣武将
    S2CGuildIconList = 13038, //头像数据
    S2CGuildChangeName=13040,//公会名修改
    S2CGuildChangeIconFrame=13042,//头像框数据
    S2CGuildSendMail=13044,//公会群发邮件
    //设置
    S2CSettingList = 15002,   //S2CSettingList 获取设置列表
    S2CSettingUpdate = 15004, //S2CSettingUpdate 更新设置

    //武将
    S2CHechengEquip = 20002, //合成装备
    S2CListHero = 20004, //我的将星返回消息
    S2CPutUpEquip = 20006, //穿戴装备
    S2CHeroAdvance = 20008,  //武将升品
    S2CHeroEvolution = 20010,  //武将升星

    S2CHechengHero = 20018, // 合成英雄
    S2CUpgradeHeroSkill = 20020, //升级英雄技能
    S2CHeroSkillPointCd = 20022, //英雄技能点CD查询
    S2CBuySkillPoint = 20024,   //购买技能点
    /// <summary>
    /// 70002 falls in the hero block despite its far higher range.
    /// </summary>
    S2CAssistUpFavor = 70002, //升级关系表

    //符文
    S2CUnlockRune=20104,    //解锁符文
    S2CPutupRune=20102,    //装备符文
    S2CRuneCombineRate=20106,   //合成符文 显示几率
    S2CRuneCombie=20108,   //合成符文

    //任务
    S2CListTask = 30002,   //S2CListTask 获取任务列表
    S2CTaskCntTips = 30004, //S2CTaskCntTips 更新任务条件
    S2CGetAward = 30006, //S2CGetAward 领取奖励
    S2CReadNewTaskMsg = 30008, //S2CReadNewTaskMsg 读取新任务消息后下发
    PushNewTaskOpen = 30010, //PushNewTaskOpen 推送新任务开启

    /// <summary>
    /// The enchant codes 20012 to 20016 are declared in the task block.
    /// </summary>
    S2CFuMo = 20012, //S2CFuMo 武将附魔
    S2CFumoAuto = 20014, //S2CFumoAuto 自动附魔
    S2CAddHero = 20016, //获得英雄推送

    S2CMapList = 31002,   //拉取地图信息

    /// <summary>
    /// The existing comment repeats the one above, but the code is different.
    /// </summary>
    S2COpenStageBox = 31004,   //拉取地图信息
    S2CStartStageBattle= 31006,   //前端开始战斗
    
    S2CEndStage =31008, //战斗结算 
    S2CSweepStage=31010, //扫荡结算  
    S2CChapterOpen=31012,   //开启新的章节  
    S2CResetStage=31014,   //重置关卡  
    S2CStageLimitReward=31016,   //获取普通关卡限定奖励  

    //藏宝屋
    S2COpenTower = 32002, // 查看藏宝屋
    S2CStartBattleTower = 32004, // 开始进入藏宝屋战斗
    S2CEndBattleTower = 32006, // 打完藏宝屋战斗
    S2CResetTower = 32008, // 重置层数
    S2COpenTowerBox = 32010, // 打开箱子

    //竞技场
    S2CViewArenaPanel = 33002,  //查看竞技场主面板
    S2CArenaChangeTeam = 33004,  //竞技场调整编队 返回
    S2CArenaResetCd = 33006,  //竞技场刷新cd
    S2CArenaBuyAttackCount = 33008,   //竞技场购买挑战次数返回
    S2CArenaRecord = 33010,   //竞技场战报
    S2CArenaStartBattle = 33012,   //竞技场开始先叫战斗
    S2CArenaEndBattle = 33014,   //竞技场开始先叫战斗结束
    S2CArenaChangeEnemy = 33016,   //竞技场刷新敌人编队
    S2CArenaViewRank = 33018,   //竞技场查看排名
    S2CArenaBattleReport=33020,//竞技场战斗数据上报

    /// <summary>
    /// The code jumps from 33020 to 33024.
    /// </summary>
    PushArenaFail=33024,//竞技场玩家被打败

    //邮件
    S2CListMail = 40002, //邮件列表返回
    S2CGetAttach = 40004, //获取附件
    S2CReadNewMailMsg = 40006, //读取一封邮件返回
    S2CDelMail = 40010,  //收藏或者删除一封邮件
    

    //秘境
    S2CListSecret = 60002,    //列出秘境数据
    S2CSecretHero = 60004,    //选择武将
    S2CSecretUsedHero = 60006,    //已上阵将星
    S2CSecretWar = 60008,    //战斗开始
    S2CSecretWarEnd = 60010,    //战斗结束
    S2CSecretRandomAward = 60012,    //随机宝箱奖励
    S2CSecretNpcResurrect = 60016,    //购买NPC复活次数
    S2CSecretFormation=60018,//秘境布阵信息返回

    //侵略
    S2CStartEnemyInvade = 34002,    //开始敌人侵略
    S2CEndEnemyInvade = 34004,    //结束敌人侵略
    S2CViewEnemyInvade = 34006,    //侵略胜负场次

    //军团之战 35000-36000
    S2CPvpViewPanel = 35002, //军团主页
    S2CCreatePvpTeam = 35004, //创建队伍（邀请或者匹配
    S2CDismissPvpTeam = 35006, //解散队伍
    S2CJoinPvpTeam = 35008, //加入队伍(匹配前）
    S2CLeavePvpTeam = 35010, //离开队伍(匹配前）
    PushPvpTeam = 35012, //推送pvp队伍信息
    S2CPvpTeamKick = 35014, //将某人踢出队伍
    S2CPvpMatch = 35016, //开始匹配
    S2CPvpMatchCancel = 35018, //取消匹配
    PushPvpEnterRoom = 35020, //推送进入房间选将界面
    S2CPvpSelectHero = 35022, //PVP选将返回
    S2CPvpConfirmHero = 35024, //确认开始战斗
    PushPvpRoom = 35026, //推送pvp房间信息
    S2CChatPvp = 35028, //pvp聊天
    PushChatPvp=35030,//pvp聊天推送
    /// <summary>
    /// 35128 lies outside the 35002 to 35030 run above it but still within the stated 35000 to
    /// 36000 band.
    /// </summary>
    PushPvpEnd = 35128, //结算推送

    // 军团之战， 城门之战
    PushPvpKill = 35134, //杀人推送

    S2CPVPTeamInviteFriend = 35136,

    PushPVPTeamInviteFriend = 35138,

    //商店,军需官
    S2CListStore = 80002,   //获取商店信息
    S2CListQuartermaster = 80004,   //获取军需官商店信息
    S2CStoreBuyItem = 80006, //购买商品
    S2CRefreshStore = 80008, //刷新商店
    S2CStoreCd = 80010,  //商店刷新时间

    //充值
    S2CBuyItem = 80012, //购买钻石
    /// <summary>
    /// The 108xx recharge codes are declared after 80012.
    /// </summary>
    S2CCalsariaGetBalance = 10802, //领取马来元(庄点)
    S2CCalsariaSaveTopupTransaction = 10804, //下发马来元(庄点)订单ID->订单ID main
    //IOS Receipt参数->receipt Stirng
    S2CIosVerify = 10806, //下发IOS充值验证结果->响应0(验证成功) 1(验证失败)
    //首充结果推送->第一次首充返回1 其它均返回0
    PUSHFirstRechargeAward = 10808,
    //充值推送结果
    PushPaymentResult = 10810, //推送充值结果->推送 0（没有充值数据），1（充值成功），2（充值失败）
    S2CZyGetOrderId = 10812, //促游下发订单id
    PushIosVerify = 10814, //IOS充值结果推送->推送 0（没有充值数据），1（充值成功），2（充值失败）
    /////其他

    S2CNotificationCd = 10126, //推送服务器系统

    //签到
    S2CListSign = 50002, //签到面板数据返回
    S2CSignIn = 50004, //签到
    S2CGetSignAward = 50006, //领取签到七天奖励
    S2CListOnlineAward = 50012, //在线奖励列表
    S2COnlineTime = 50014, //在线时间不够
    S2CGetOnlineAward = 50016, //领取奖励
    S2CKeyConvert = 50022,     //激活码兑换奖励
    S2CInviteList = 50032,     //邀请码列表
    S2CInviteConvert = 50034,  //兑换遗留的邀请码兑换奖励
    S2CInviteGetAward = 50036,  //领取邀请码阶段性数量奖励
    
    //世界boss
    S2CListBossLog=14002,//boss战战报S2CListBossWarLog
    S2CBossPointChoose=14004,//添加boss据点
    S2CBossWarEnd=14006,//boss结束返回

    //运营活动
    S2CActivityList=16002,//运营活动列表
    S2CActivityLevelGoGetAward= 16004,//等级冲刺领取
    S2CActivityMineExcavate=16006,//挖矿活动
    S2CActivityAnswer=16008,//答题
    S2CActivityAnswerGetTotalAward=16010,//领取对应积分奖励
    PushActivityProgressUpdate=16012,//进度更新
    S2CActivityGetAward=16014,//领取对应奖励
    PushActivityStartTime=16016,//推送开始时间
    PushActivityUpdate=16018,//推送刷新整体开启信息
    S2CActivityCancelTip=16020,//取消新开启帮助提示

	/////////////////////////////////////////////////////
	//OrcServerNetEvent
	// 1/8/2016 战棋部分
	S2CJoinPvp = 35052, // 加入战棋
	/// <summary>
	/// These codes interleave with the 351xx Pvp codes above, so check the whole enum for clashes
	/// when adding one.
	/// </summary>
	PushJoinPvp = 35054, // 推送加入战棋
	PushPvpStart = 35056, // Client PVP 开始
	PushPvpSceneStart = 35060, // 推送战棋开始

	PushUpdatePlayerPosition = 35104, // 推送玩家移动

	PushSpeedChange = 35108, // 推送玩家移动速度发生改变

	PushPvpChase = 35112, // 推送战棋追击
	PushPvpSwitchState = 35116, // 推送战棋状态切换
	PushPvpPropChange = 35120, // 推送战棋玩家属性改变		

	PushHeroReborn = 35124, // 后端推送英雄重生（掉包）

	PushScoreChange = 35126, // 战棋分数变化
	PushAddBuff = 35132, // 推送增加BUFF信息

	// 2/2/2016 军师部分
	//战斗匹配结果推送
	PushCraftMatch = 36004, // 推送匹配信息
	PushCraftReady = 36008, // 战斗准备好了
	PushCraftStart = 36010, // 开始战斗
	PushCraftSwitchStatus = 36014,// 推送军师当前状态
	PushCraftAddBuff = 36018,// 推送增加Buff
	PushCraftPropChange = 36022,// 推送状态变化

	//显示军师界面
	S2CCraftViewPanel = 36024,
	//开始匹配
	S2CBeginMatch = 36026,
	//玩家匹配信息推送
	PushCraftMatchPlayer = 36028,
	//选将s
	S2CCraftSelectHero = 36030,
	//玩家选将信息推送
	PushCraftSelectHero = 36032,
	//推送玩家匹配信息
	PushCraftMatchStatus = 36034,
	//取消匹配
	S2CCraftCancelMatch = 36036,
	//玩家选将完成
	S2CCraftSelectHeroConfirm = 36038,
	//推送选将完成
	PushCraftSelectHeroConfirm = 36040,
	//推送战斗胜利信息
	PushCraftBattleFinish = 36042,
	//军师胜率统计
	S2CCraftRecord = 36044,
	//好友发起邀请
	S2CCraftInvite = 36046,
	//推送有好友邀请你对战
	PushCraftInvite = 36048,
	//应邀或拒绝邀请
	S2CCraftParseInvite = 36050,
	//发送好友应邀信息
	PushCraftParseInvite = 36052,
	//查看军师排名
	S2CCraftRank = 36054
}
