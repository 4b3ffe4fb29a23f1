/*
 * Defines the Award module's message names and how they become channel names. Get prefixes a
 * message with "Award_", so AwardMsg.OpenPanel becomes "Award_OpenPanel". AwardOpenPanelMsg
 * carries an integer panel type.
 */
using UnityEngine;
using System;

public class AwardChannel
{
    private const string channelName = "Award";
    public static string Get(string type)
    {
        return "Award_" + type;
    }
}
public class AwardMsg
{
    public static string OpenPanel = "OpenPanel";
    public static string SelectTabMenu = "SelectTabMenu";
    public static string OpenDayRewardPanel = "OpenDayRewardPanel";
    public static string SignAwardGet = "SignAwardGet";
    public static string ShowTips = "ShowTips";
    public static string CloseTips = "CloseTips";

    //OnlineAward用到的
    public static string openOnlinePanel = "openOnlinePanel";
    public static string openOnlineAward = "openOnlineAward";
    public static string openOnlineResult = "openOnlineResult";

    public static string openInvitePanel = "openInvitePanel";
    public static string GetInviteAward = "GetInviteAward";
}

public struct AwardOpenPanelMsg
{
    public int Type;
    /// <summary>
    /// Stores the given panel type in the struct's Type field.
    /// </summary>
    public AwardOpenPanelMsg(int type)
    {
        Type = type;
    }
}
