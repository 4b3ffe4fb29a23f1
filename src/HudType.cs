/// <summary>
/// Values are implicit, counted from None at 0: LogoPanel is 1 and TowerBottomUI is 2. Inserting a
/// member anywhere shifts the number of every member after it, so any stored or transmitted number
/// would then name a different panel. Appending after MessageCenterPanel keeps the existing
/// numbers. Compare members by name or enum value, never by a hard-coded integer.
/// </summary>
public enum HudType
{
    /// <summary>
    /// None is 0, so a HudType field that was never assigned names no panel.
    /// </summary>
    None,

    /// <summary>
    /// logo界面 packages/logopanel
    /// </summary>
    LogoPanel,

    /// <summary>
    /// 试炼塔底部UI
    /// </summary>
    TowerBottomUI,
    
    /// <summary>
    /// 奖励界面
    /// </summary>
    RewardPanel,
    
    /// <summary>
    /// 新手引导对话框
    /// </summary>
    Guide,
    
    /// <summary>
    /// 加载界面
    /// </summary>
    LoadingPanel,
    
    /// <summary>
    /// 聊天主界面
    /// </summary>
    ChatPanel,
    
    /// <summary>
    /// 角色创建界面
    /// </summary>
    CharacterPanel,
    
    /// <summary>
    /// 登陆界面
    /// </summary>
    LoginPanel,
    
    /// <summary>
    /// 网络请求阻断标识界面
    /// </summary>
    NetDelayPanel,
    
    /// <summary>
    /// 设置选项界面packages/optionpanel
    /// </summary>
    OptionPanel,
    
    /// <summary>
    /// 战斗界面
    /// </summary>
    BattlePanel,
    
    /// <summary>
    /// 通用提示界面
    /// </summary>
    TipsPanel,
    
    /// <summary>
    /// 伙伴选择界面
    /// </summary>
    SelectHeroPanel,
    
    /// <summary>
    /// 系统公告界面
    /// </summary>
    NoticePanel,
    
    /// <summary>
    /// 选择试炼塔界面
    /// </summary>
    SelectionTowerPanel,
    
    /// <summary>
    /// 试炼塔大地图界面
    /// </summary>
    TowerMapPanel,
    
    /// <summary>
    /// 好感度界面
    /// </summary>
    LikingPanel,
    
    /// <summary>
    /// 战斗数据界面 packages/battledetailspanel
    /// </summary>
    BattleDataPanel,
    
    /// <summary>
    /// 战斗结算界面Prefab_BattleSummaryPanel
    /// </summary>
    BattleResultPanel,
    
    /// <summary>
    /// 战斗信息界面
    /// </summary>
    BattleInfoPreviewPanel,
    
    /// <summary>
    /// 时空转盘界面
    /// </summary>
    TimeTurntablePanel,
    
    /// <summary>
    /// 易信界面
    /// </summary>
    HeroMsgPanel,
    
    /// <summary>
    /// 酒馆界面
    /// </summary>
    HeroTavernPanel,
    
    /// <summary>
    /// 来源界面
    /// </summary>
    HeroFragmentSourcePanel,
    
    /// <summary>
    /// 神秘商店界面
    /// </summary>
    SecretMainPanel,
    
    /// <summary>
    /// 神秘选择英雄界面
    /// </summary>
    SecretChoosePanel,

    /// <summary>
    /// 神秘商店编辑阵型界面
    /// </summary>
    SecretFormationPanel,

    /// <summary>
    /// 奖励列表页
    /// </summary>
    AwardListPanel,

    /// <summary>
    /// 邮件界面packages/mailpanel
    /// </summary>
    MailBoxPanel,

    /// <summary>
    /// 助战界面
    /// </summary>
    HeroAssistPanel,
    
    /// <summary>
    /// 背包界面
    /// </summary>
    BagPanel,
    
    /// <summary>
    /// 背包物品界面
    /// </summary>
    ItemFunctionPanel,
    
    /// <summary>
    /// 军备商店界面
    /// </summary>
    ShopQuartermasterPanel,
    
    /// <summary>
    /// 通用商店界面   packages/shopnormalpanel
    /// </summary>
    ShopNormalPanel,
    
    /// <summary>
    /// 世界地图界面
    /// </summary>
    WorldMapPanel,
    
    /// <summary>
    /// 关卡地图
    /// </summary>
    StageMapPanel,
    
    /// <summary>
    /// BOSS结算界面
    /// </summary>
    BattleSummaryPanel,
    
    /// <summary>
    /// GM指令页面
    /// </summary>
    SweepResultPanel,
    
    /// <summary>
    /// 时空转盘界面
    /// </summary>
    MoneyTreePanel,
    
    /// <summary>
    /// 主界面
    /// </summary>
    MainPanel,
    
    /// <summary>
    /// 社交界面
    /// </summary>
    SocietyPanel,
    
    /// <summary>
    /// 炼金炉界面
    /// </summary>
    AlchemyPanel,
    
    /// <summary>
    /// 竟技场
    /// </summary>
    ArenaPanel,
    
    /// <summary>
    /// 排行榜界面
    /// </summary>
    RankingPanel,
    
    /// <summary>
    /// 充值界面 packages/rechargepanel
    /// </summary>
    RechargePanel,
    
    /// <summary>
    /// 首冲礼包界面 packages/firstpanel
    /// </summary>
    FirstRechargePanel,
    
    /// <summary>
    /// Prefab_NotificationTips
    /// </summary>
    Prefab_NotificationTips,
    
    /// <summary>
    /// 英雄奖励界面 packages/awarduiheropanel
    /// </summary>
    AwardUIHeroPanel,
    
    /// <summary>
    /// BOSS人地图
    /// </summary>
    BossMapPanel,
    
    /// <summary>
    /// 任务面板
    /// </summary>
    TaskPanel,
    
    /// <summary>
    /// BOSS人地图游戏中暂停界面
    /// </summary>
    BattlePausePanel,
    
    /// <summary>
    /// 引导蒙版 3D
    /// </summary>
    GuideMask3D,
    
    /// <summary>
    /// GM界面
    /// </summary>
    GmPanel,
    
    /// <summary>
    /// 引导蒙版 2D
    /// </summary>
    GuideMask,

    /// <summary>
    /// 通用功能提示界面
    /// </summary>
    FunctionNoticePanel,
    
    /// <summary>
    /// 通用消息界面
    /// </summary>
    MessageBoxPanel,
    
    /// <summary>
    /// 选择战斗关卡难度
    /// </summary>
    ChooseDifficulty,
    
    /// <summary>
    /// 神秘商店英雄阵型布置
    /// </summary>
    SecretHeroFormationPanel,

    /// <summary>
    /// 活动通用前台界面
    /// </summary>
    Prefab_OperationalActivityGrenaralPanel,

    /// <summary>
    /// 答题界面
    /// </summary>
    Prefab_OperationalActivityAnswerPanel,
    
    /// <summary>
    /// 通天塔英雄阵型布置
    /// </summary>
    SkyTowerFormationPanel,

    /// <summary>
    /// 提示框界面
    /// </summary>
    AlertPanel,

    /// <summary>
    /// 飘文提示框界面
    /// </summary>
    FloatTipsPanel,

    /// <summary>
    /// 文字提示框界面
    /// </summary>
    TextTipsPanel,


    /// <summary>
    /// 扫荡结算
    /// </summary>
    SweepAwardPanel,

    /// <summary>
    /// 透明遮罩界面
    /// </summary>
    MaskPanel,

    /// <summary>
    /// PVP主界面 packages/pvpmainpanel
    /// </summary>
    PvpMainPanel,

    /// <summary>
    /// PVP战斗界面 packages/pvploadingpanel
    /// </summary>
    PvpLoadingPanel,

    /// <summary>
    /// PVP战斗结算界面 packages/pvpbattleoverpanel
    /// </summary>
    PvpBattleResultPanel,

    /// <summary>
    /// 好友界面 packages/friendspanel
    /// </summary>
    FriendsPanel,

    /// <summary>
    /// 房间界面 packages/pvproompanel
    /// </summary>
    PvpRoomPanel,
    
    
    /// <summary>
    /// 比拼面板
    /// </summary>
    CraftMainPanel,
    
    /// <summary>
    /// 神魔战主界面
    /// </summary>
    GodsWarMainPanel,
    
    /// <summary>
    /// 神魔战选择英雄界面
    /// </summary>
    GodsWarChoseHeroPanel,
    
    /// <summary>
    /// 神魔战战斗结算界面
    /// </summary>
    GodsWarBattleResultPanel,
    
    /// <summary>
    /// 神魔战邀请列表界面
    /// </summary>
    GodsWarInvitePanel,
    
    /// <summary>
    /// 神魔战排行榜界面
    /// </summary>
    GodsWarRankPanel,
    
    /// <summary>
    /// 消息中心界面
    /// </summary>
    MessageCenterPanel,
}
