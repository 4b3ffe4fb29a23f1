/*
 * Names the BossMap module's messages. Get prefixes a message with "BossMap_", so SweepOver
 * becomes "BossMap_SweepOver". Every BossMapMsg value matches its field name.
 */
using System;
using UnityEngine;

public class BossMapChannel
{
   private const string channelName = "BossMap";
   public static string Get(string type)
    {
        return "BossMap_" + type;
    }

}
public class BossMapMsg
{
    public static String OpenBossMapPanel="OpenBossMapPanel";
    public static String GateLvGridClick = "GateLvGridClick";
    public static String GateActiveGridClick = "GateActiveGridClick";
    /// <summary>
    /// This is a mutable static field, not a constant, so any code can change the string it holds.
    /// </summary>
    public static String SweepCnt = "SweepCnt";
    public static string SweepOver = "SweepOver";
    //打开选择英雄面板，上阵界面打开门将（如果队伍中有门将）
    public static string OpenSelecteHeroPanel = "OpenSelecteHeroPanel";

    public static string S2CBossWarEnd = "S2CBossWarEnd";
}
