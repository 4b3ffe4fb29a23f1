using UnityEngine;

public enum PartType
{
    /// <summary>
    /// NULL is 0 and the rest count up in declaration order. Add new parts at the end so existing
    /// values stay put.
    /// </summary>
    NULL,
    Lobby,
    Home,//主界面
    Chest,//大厅-宝箱部分
    WorldTree,//大厅-世界树部分
    MoneyExp,//大厅-金币-经验换取界面
    Secret,//大厅-秘境
    Pvp,//竞技场部分
    Shop,//商店
    Enhance,
    Compose,
    Tower,
    TowerMap,
    Mailbox,//邮箱界面
    Login,
    Stage,
    Logo,
    Cutscenes,
    Society,
    SecretMap,
    TimeTurntable,
    BossGuide,
    Rank,//排行榜
    HeroTavern,//大厅-英雄酒馆部分(暂时)
    HeroMsg,//武将祭坛
    BossBattle,//世界boss战斗部分
    ArenaBattle,//竞技场战斗
    Recharge,//充值界面
    Award,//领奖界面
    Quartermaster,//军需官
    Bag,//背包
    Guild,//公会
    Task,//任务
    Handbook,//图鉴
    HeroAssist,//英雄辅助
    BattleSummary,//战斗总结界面
    WorldMap,//世界地图
    SweepResult,//扫荡结果界面
    StageMap,//关卡地图界面
    MoneyTree,//摇钱树面板部件
    TiLi,//体力按钮点击加体力的面板
    Setting,//设置面板
    TSkillPart,//技能面板部件
    OperationalActivityGrenaral,//运营活动面板
    OperationalActivityAnswer,//答题面板
    ArenaReplayBattle,//竞技场回放战斗
    OrcBattleMap,    // 关卡地图
    RuneFusion,      // 符文合成
    FirstRecharge,
    PvpRoom,         //军团之战：域房
    PvpScene,        // 军团之战：域图
    PvpBattleResult, // 军团之战 战斗结果
    Friends,         // 好友
    CraftScene,      // 技巧
    PvpEntrances,    // 军团之战：城门之战
    GodsWar,         // 众神之战
    GodsWarChoseHero,// 众神之战选英雄
    GodsWarBattleResult,// 众神之战 战斗结果
    GodsWarInvite,   // 众神领主邀战选英雄
    GodsWarRank,     // 众神领主排名
}
