/*
 * Names ranking messages and their payloads. Get prefixes "Rank_", so RankMsg.OpenRankPanel
 * becomes "Rank_OpenRankPanel". The two structs each carry one IORankType, which tells the
 * receiver which ranking to show.
 */
using UnityEngine;

public class RankChannel : MonoBehaviour
{
    private const string channelName = "Rank";
    public static string Get(string childName)
    {
        return "Rank_" + childName;
    }
}

public class RankMsg
{
    public static string OpenPlayerDetail = "OpenPlayerDetail";
    public static string OpenRankPanel = "OpenRankPanel";
}

public struct OpenPlayerDetailMsg
{
    public game.module.question.IORankType IORankType;

    public OpenPlayerDetailMsg(game.module.question.IORankType iORankType)
    {
        IORankType = iORankType;
    }
}

public struct OpenRankPanelMsg
{
    public game.module.question.IORankType IORankType;

    public OpenRankPanelMsg(game.module.question.IORankType iORankType)
    {
        IORankType = iORankType;
    }
}
