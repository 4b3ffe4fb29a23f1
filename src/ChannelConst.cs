/*
 * Names Arena messages and holds their payload struct. The single-argument Get joins "Arena_" and
 * the name. ResetGridMsg carries the grid position being reset.
 */
using UnityEngine;

public class ArenaChannel
{
    private const string channelName = "Arena";
    public static string Get(string childName)
    {
        return "Arena_" + childName;
    }

    /// <summary>
    /// This overload adds no underscore: Get("ResetGrid", 3) returns "ArenaResetGrid3", a different
    /// name from Get("ResetGrid").
    /// </summary>
    public static string Get(string childName, int childId)
    {
        return channelName + childName + childId.ToString();
    }
}
public class ArenaMsg
{
    public static string grocery = "grocery";
    public static string ResetTime = "ResetTime";
    public static string BuyTimes = "BuyTimes";
    public static string Record = "Record";
    public static string ChangeEnemy = "ChangeEnemy";
    public static string ViewRank = "ViewRank";
    public static string ChangeTeam = "ChangeTeam";
    public static string ResetGrid = "ResetGrid";
    public static string EndBattle = "EndBattle";
}


public struct ResetGridMsg
{
    public int position;
    public ResetGridMsg(int _position)
    {
        position = _position;
    }
}
