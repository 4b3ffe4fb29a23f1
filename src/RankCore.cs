/*
 * Keeps the latest ranking lists received from the server, one list per rank type, plus the last
 * rank message and player detail. ReceiveS2CRank records the type, replaces the matching list,
 * opens the ranking panel and announces the type on the rank channel. Player detail messages,
 * whether from the server or built locally for robots, are announced with that same current type.
 */
using System.Collections.Generic;
using game.module.question;
/// <summary>
/// 排行榜
/// </summary>
public class RankCore : Singleton<RankCore>
{
    public bool arenaToRank; //从竞技场层级的排行榜
    public List<IORankPlayer> rankPlayerLevelList = new List<IORankPlayer>();      //玩家等级排名
    public List<IORankPlayer> rankArenaWinList = new List<IORankPlayer>();        //竞技场胜利次数排名
    public List<IORankPlayer> rankArenaPositionList = new List<IORankPlayer>();    //竞技场排名
    public List<IORankPlayer> rankBattleForceList = new List<IORankPlayer>();    //战斗力排名
    public List<IORankPlayer> rankHeroCountList = new List<IORankPlayer>();  //英雄数量排名
    public List<IORankPlayer> rankHeroStarList = new List<IORankPlayer>();  //英雄星级排名
    public S2CRank s2cRank;
    public S2CPlayerDetail curPlayerDetail;

    public IORankPlayer currentRankCountInfo;
    /// <summary>当前处于那个类型的排行榜</summary>
    public IORankType currentType = IORankType.RANK_PLAYER_LEVEL;
    /// <summary>
    /// 如果是公会类型的排行榜 玩家工会排行榜名字
    /// </summary>
    public string unionName;

    /// <summary>
    /// Only the list for msg.rank_type is cleared and refilled, so lists for other types keep their
    /// earlier data; a type not handled below still updates s2cRank and currentType and still opens
    /// the panel.
    /// </summary>
    public void ReceiveS2CRank(S2CRank msg) {
        s2cRank = msg;
        currentType = msg.rank_type;
        if (msg.rank_type == IORankType.RANK_PLAYER_LEVEL) {
            rankPlayerLevelList.Clear();
            rankPlayerLevelList.AddRange(msg.rank_player);
        } else if (msg.rank_type == IORankType.RANK_ARENA_POSITION) {
            rankArenaPositionList.Clear();
            rankArenaPositionList.AddRange(msg.rank_player);
        } else if (msg.rank_type == IORankType.RANK_ARENA_WIN) {
            rankArenaWinList.Clear();
            rankArenaWinList.AddRange(msg.rank_player);
        } else if (msg.rank_type == IORankType.RANK_BATTLE_FORCE) {
            rankBattleForceList.Clear();
            rankBattleForceList.AddRange(msg.rank_player);
        } else if (msg.rank_type == IORankType.RANK_HERO_COUNT) {
            rankHeroCountList.Clear();
            rankHeroCountList.AddRange(msg.rank_player);
        } else if (msg.rank_type == IORankType.RANK_HERO_STARS) {
            rankHeroStarList.Clear();
            rankHeroStarList.AddRange(msg.rank_player);
        }
        // The panel is opened before the OpenRankPanel message goes out with the received type.
        UIManager.mInstance.Open<RankPanel>(
           HudType.RankingPanel,
          PanelCloseType.None
        );


        Messenger<OpenRankPanelMsg>.Invoke(RankChannel.Get(RankMsg.OpenRankPanel), new OpenRankPanelMsg(msg.rank_type));

    }
    public void ReceiveS2CPlayerDetail(S2CPlayerDetail msg) {
        curPlayerDetail = msg;
        // Uses currentType from the last rank message, so the detail follows the ranking last
        // received.
        Messenger<OpenPlayerDetailMsg>.Invoke(RankChannel.Get(RankMsg.OpenPlayerDetail), new OpenPlayerDetailMsg(currentType));
    }

    #region //虚拟数据
    /// <summary>
    /// Wraps a rank entry in a locally made S2CPlayerDetail with only rank_player set, then takes
    /// the same notification path as a server detail.
    /// </summary>
    public void SetRobotDetail(IORankPlayer rankData) {
        curPlayerDetail = new S2CPlayerDetail();
        curPlayerDetail.rank_player = rankData;
        Messenger<OpenPlayerDetailMsg>.Invoke(RankChannel.Get(RankMsg.OpenPlayerDetail), new OpenPlayerDetailMsg(currentType));
    }
    #endregion
}
