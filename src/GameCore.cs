/*
 * Shared storage for interface-wide game data: stamina purchase constants and reset state,
 * synthesis tree entries, main-screen tip counts, level promotions, pushed heroes and server
 * notifications. It also defines two small id records, ItemVo and ItemStruct. There is no logic
 * here, only fields other code reads and writes.
 */
using System.Collections.Generic;
using game.module.question;
using UnityEngine;

public class GameCore : Singleton<GameCore>
{
    public const int TILI_BUY_NUMBER = 120;
    public const int TILI_AWARD_COUNT = 60;
    public List<ItemVo> HeChengTreeList = new List<ItemVo>();
    public int TiLiResetTime = 0;
    public bool TiLiHasTip = false;


    //logo面板的Layer键值，用于判断需要提示的图标状态
    public Dictionary<int, int> MainTipsCountDic = new Dictionary<int, int>();
    public List<int> LvPromoteList = new List<int>();

	//打开一个刷新消息面板判断；
	public bool isServerNotification = false;
	public bool isShowNotification = false;


	//推送英雄的数据结构
	public  List<game.module.question.PushKnockBoxHero> m_pPushBoxHero = new List<game.module.question.PushKnockBoxHero> ();

	//当前服务器最新消息
	public List<string> ServerNotification = new List<string>();
}

public class ItemVo
{
    public int Id;
    public bool Flag;
    public ItemVo(int id, bool flag)
    {
        Id = id;
        Flag = flag;
    }
}

/// <summary>
/// Item id and count pair. BossBattleCore builds these from each war award's id and count.
/// </summary>
public class ItemStruct
{
    public int Id;
    public int Count;
    public ItemStruct(int id, int count)
    {
        Id = id;
        Count = count;
    }
}
