/*
 * Holds reward state from the server for daily sign-in, online-time gifts, key redemption and
 * friend invites, and forwards each reply to panels through AwardChannel messages. Sign-in relies
 * on two server counters: getSignSite, the day reached, and site, which each successful claim
 * sets. ReceiveS2CListSign also picks this month's rows from the sign table, and the day lookups
 * index those rows by a 1-based day. Online gifts are tracked as a list of claimed ids.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.award;

public enum AwardMsgType
{
    SignAwardGet,
    OpenDayRewardPanel,
    OpenPanel,//开启主面板
    openOnlinePanel,
    openOnlineAward,//在線獎勵
    openInvitePanel,//好友面板
    GetInviteAward, //好友邀请面板
}
public class AwardCore : Singleton<AwardCore>
{
    /// <summary>
    /// 签到时下发的数据
    /// </summary>
    public S2CListSign s2CListSign;

    public int CurOpenPanelType; // 0为连续签到，1为累积奖励

	/// <summary>
	/// 记录当前得到领取的天数
	/// </summary>
	public int awardDay;

	///<summary>在線領取時發送的數據</summary>
	public S2CListOnlineAward ListOnlineAward;

	public System.DateTime nowTime;

	private List<SignModel> _signAllDataList = new List<SignModel>();
	private List<SignModel> _theMonthList = new List<SignModel>();//签到按月份存储的数据表
	private List<SignModel> _theDaylList = new List<SignModel>();

	public List<int> OnlineIndexList = new List<int>();
    
    public AwardCore()
    {
    }

    /// <summary>
    /// [S2C 协议] 接收一个表示打开在线签到面板的回复
    /// </summary>
    /// <param name="msg"></param>
    public void ReceiveS2CListSign(S2CListSign msg) {
        s2CListSign = msg;
        CurOpenPanelType = 0;
		_signAllDataList = CTable<int, SignModel, SignList>.list;
		// Server time is treated as seconds since 1970. Appending seven zeros multiplies it by
		// 10,000,000, turning seconds into 100-nanosecond ticks, so serverTime 86400 becomes
		// 864,000,000,000 ticks, exactly one day after the local-time epoch.
		System.DateTime time = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
		long lTime = long.Parse(SingletonUnity<GameManager>.Instance.serverTime.ToString() + "0000000");
		System.TimeSpan toNow = new System.TimeSpan(lTime); // 你 编写的日期转换为C#中统一的时间格式
		nowTime = time.Add(toNow);
		// The month's day count caps how many rows are kept: in a 30-day month, at most the first
		// 30 matching rows are taken, in table order.
		int day = System.DateTime.DaysInMonth(nowTime.Year,nowTime.Month);
		saveMonthData(nowTime.Month,day);
		if(_theMonthList.Count == 0)
		{
			Debug.Log(System.DateTime.Now.Month +"月份表数据没有配置");
		}
		Messenger.Invoke(AwardChannel.Get(AwardMsg.OpenPanel));
    }

    /// <summary>
    /// 判断是否可以领取这天的奖励，false为不能，true为可以
    /// </summary>
    /// <param name="day"></param>
    /// <returns></returns>
    public bool CanGetAward(int day) {
        // A day can be claimed only if it is the reached day and not already the claimed one. With
        // getSignSite at 5, day 5 returns true while site is 4 and false once site becomes 5.
        if (day == s2CListSign.getSignSite && day != s2CListSign.site) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 返回day这天是否已经达到，false为没达到，true为达到
    /// </summary>
    /// <param name="day"></param>
    public bool IsReach(int day) {

        // Any day up to and including getSignSite counts as reached.
        if (day > s2CListSign.getSignSite) {
            return false;
        }

        return true;
    }

	private List<SignModel> saveMonthData(int month, int day)
	{
		_theMonthList.Clear();
		for (int i = 0; i < _signAllDataList.Count; i++) 
		{
			if(_signAllDataList[i].month == month)
			{
				_theMonthList.Add(_signAllDataList[i]);
				if(_theMonthList.Count == day)
				{
					break;
				}
			}
		}
		return _theMonthList;
	}

	public List<SignModel> theMonthData
	{
		get{return _theMonthList;}
	}

	public SignModel getTheDayData(int day)
	{
		// Day is 1-based, so day 1 reads index 0; day 0, or a day past the month's row count,
		// throws ArgumentOutOfRangeException.
		return _theMonthList[day-1];
	}

	public int getWhichDay(SignModel data)
	{
		// Inverse of getTheDayData: returns the 1-based day for a matching id, or 0 when the row
		// is not in this month.
		for (int i = 0; i < _theMonthList.Count; i++) 
		{
			if(data.id == _theMonthList[i].id){
				return (i+1);
			}
		}
		return 0;
	}

    /// <summary>
    /// 发送领取签到奖励，此方法只供领取面板调用
    /// </summary>
    public void SendMsgGetAward() {

		// Zero means no day was chosen, and a value equal to site means that day was already
		// claimed; both cases show a tip and send nothing.
		if (awardDay == s2CListSign.site || awardDay == 0) {
			SystemTipsManager.Instance.FloatTip(Locallanguage.Get("1404"));
			return;
		}

        C2SGetSignAward msg = new C2SGetSignAward();
		msg.site = awardDay;
        //向服务器请求领取奖励的天数
        Messenger<C2SGetSignAward>.Invoke(ClientNetEvent.C2SGetSignAward.ToString(), msg);
    }

    /// <summary>
    /// [S2C] 领取奖励协议
    /// </summary>
    /// <param name="msg"></param>
    public void ReceiveS2CGetSignAward(S2CGetSignAward msg) {
        // site is updated before the broadcasts, so listeners that call CanGetAward already see
        // the claim applied.
        s2CListSign.site = msg.site;

        Messenger<int>.Invoke(AwardChannel.Get(AwardMsg.SignAwardGet),msg.site);

        //刷新面板
		Messenger<int>.Invoke(AwardChannel.Get(AwardMsg.OpenDayRewardPanel),msg.site);
    }

	///<summary>[S2C 协议] 累计在线时间 下发 在线奖励id列表 </summary>
	//<param name="msg"></param>
	public void ReceiveS2CListOnlineAward(S2CListOnlineAward msg)
	{
		ListOnlineAward = msg;
		Debug.Log("服务器时间"+ListOnlineAward.online_time);
		string head = msg.award_temp;
		List<int> list = CFTools.AddIntList (head,'|');
		// Ids are appended without clearing, so the list only grows. IsGetOnlineAward only checks
		// membership, so repeated ids don't change its answer.
		for (int i = 0; i < list.Count; i++) {
			OnlineIndexList.Add (list [i]);
		}
		Messenger.Invoke(AwardChannel.Get(AwardMsg.openOnlinePanel));
	}

	///<summary>[S2C 协议] 在线时间广播消息 </summary>
	//<param name="msg"></param>
	public void ReceiveS2COnlineTime(S2COnlineTime msg)
	{
	}

	///<summary>[S2C 协议]领取在线礼包 </summary>
	//<param name="msg"></param>
	public void ReceiveS2CGetOnlineAward(S2CGetOnlineAward msg)
	{
		OnlineIndexList.Add (msg.online_temp);
		Messenger<int>.Invoke(AwardChannel.Get(AwardMsg.openOnlineAward),msg.online_temp);
	}

	///<summary>[T] 判断在线礼包是否已经领取</summary>

	public bool IsGetOnlineAward(int id)
	{
		for (int i = 0; i < OnlineIndexList.Count; i++) {
			if (OnlineIndexList[i] == id)
				return true;
		}
		return false;
	}

    public void ReceiveS2CKeyConvert(S2CKeyConvert msg)
    {
        // Only result 1 is treated as success; every other value shows the failure tip.
        if (msg.result == 1)
        {
            List< ItemStruct > struct_item = new List<ItemStruct>();
            for (int i = 0; i < msg.reward_item.Count; i++)
            {
                struct_item.Add(new ItemStruct(msg.reward_item[i].template_id,msg.reward_item[i].count));
            }
            AwardListPanel.Instance.Show(struct_item,null);
        }
        else
        {
            Singleton<SystemTipsManager>.Instance.FloatTip("领取失败~");
        }
    }
    
	/// <summary>
	/// 好友邀请，获得好友列表，初始化面板
	/// </summary>
	/// <param name="msg">Message.</param>
	public void ReceiveS2CInviteList(S2CInviteList msg)
	{
		Messenger<game.module.award.S2CInviteList>.Invoke(AwardChannel.Get(AwardMsg.openInvitePanel),msg);
	}

	/// <summary>
	/// 好友邀请，兑换对于档位的奖励
	/// </summary>
	/// <param name="msg">Message.</param>
	public void ReceiveS2CInviteConvert(S2CInviteConvert msg)
	{
		List< ItemStruct > struct_item = new List<ItemStruct>();
		for (int i = 0; i < msg.inviteAward.Count; i++)
		{
			struct_item.Add(new ItemStruct(msg.inviteAward[i].item_id,msg.inviteAward[i].item_cnt));
		}
		AwardListPanel.Instance.Show(struct_item,null);
	}


	/// <summary>
	/// 好友邀请检查
	/// </summary>
	/// <param name="msg">Message.</param>
	public void ReceiveS2CInviteGetAward(S2CInviteGetAward msg)
	{
		// A false result sends nothing, so no listener is told.
		if (msg.result)
			Messenger<game.module.award.S2CInviteGetAward>.Invoke(AwardChannel.Get(AwardMsg.GetInviteAward),msg);
	}
}
