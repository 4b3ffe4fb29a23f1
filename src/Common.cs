/*
 * Names the shared channel's messages and the payload for equipment changes. Get prefixes
 * "CommonChannel_", giving "CommonChannel_EquipStatusChanged". EquipStatusMsg bundles the hero,
 * the equipment id and the new status in one value.
 */
using System.Net.Sockets;
using ProtoBuf.Meta;
using ProtoBuf;
using UnityEngine;

public class CommonChannel
{
    private const string channelName = "CommonChannel";
    public static string Get(string childName)
    {
        return "CommonChannel_" + childName;
    }
}
public class CommonMsg
{
	//装备状态更改，携带装备状态信息，用来更改左侧装备view
    public const string EquipStatusChanged = "EquipStatusChanged";
	
}
public struct EquipStatusMsg
{
	//更改装备状态消息结构体，包括英雄，装备id，装备状态变量
    public int HeroId;
    public int EquipId;
    public EquipStatus EquipStatus;
    public EquipStatusMsg(int heroId, int equipId,EquipStatus equipStatus)
    {
        HeroId = heroId;
        EquipId = equipId;
        EquipStatus = equipStatus;
    }
}
