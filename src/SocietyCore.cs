/*
 * Keeps the client's guild state and handles guild replies from the server. Most Receive methods
 * save the reply in a matching public field and update shared counters such as send_mail_cnt,
 * apply_cnt and mobaiLeft, or the player's guild id and name in NetData.mPlayerData. They then
 * invoke a SocietyChannel message so panels read the saved fields. The public page fields (icon,
 * button ids, sort order, position) are written by UI code for handlers and other views to read.
 * The constructor subscribes once, when the singleton is first created, to the network error
 * channel for message 13012.
 */
using System.Collections.Generic;
using UnityEngine;

using game.module.guild;

public class SocietyCore : Singleton<SocietyCore>
{
    public int send_mail_cnt;
    #region
    //公会页面头像选择列表
    public List<GoIcon> PayIconList = new List<GoIcon>();
    //页面切换时传递的三个参数
    public bool showOrCreate;
    public bool showOrTransfer;
    public int icon_id;
    public int icon_order;
    //长按按钮
    public int chairMan_id;
    /// <summary>
    /// Appended to the SocietyApply channel in ReceiveS2CGuildApply, so only the listener
    /// registered under this id is told. It must be set before the apply reply arrives.
    /// </summary>
    public int ApplyBtn_id;
    /// <summary>
    /// Used the same way for the SocietyApplyApproval channel in ReceiveS2CGuildApplyApproval.
    /// </summary>
    public int RecordBtm_id;
    public int position;

    //职位信息
    public GuildMember guildMemberOwnInfo;
    public int JingYingCount;
    //工会信息
    public GuildInfo guildInfo;
    // 成员排序
    public int memberItemOrder;
    public int memberItemOrderShow;
    // 膜拜
    public int mobaiLeft;
    public int mobaiAll;
    public List<LevelNameStatus> levelNameStatusList = new List<LevelNameStatus>();
    public List<ShowMemberInfo> levelNameStatusListShow = new List<ShowMemberInfo>();

    public S2CGuildList s2CGuildList;
    public S2CGuildFind s2CGuildFind;
    public S2CGuildCreate s2CGuildCreate;
    public S2CGuildsView s2CGuildsView;
    public S2CGuildChooseIcon s2CGuildChooseIcon;
    /// <summary>
    /// Written by both the guild view reply and the apply reply; whichever arrives last decides the
    /// value.
    /// </summary>
    public int apply_cnt;
    public S2CGuildQuit s2CGuildQuit;
    public S2CGuildLog s2CGuildLog;
    public S2CGuildApplyApproval s2CGuildApplyApproval;
    public S2CGuildChangeRank s2CGuildChangeRank;
    public S2CGuildKick s2CGuildKick;
    public S2CGuildIconList s2CGuildIconList;
    public S2CGuildChangeName s2CGuildChangeName;
    public S2CGuildChangeIconFrame s2CGuildChangeIconFrame;

    public SocietyCore()
    {
        // Of the errors on this channel only ret_code 2108 is handled, and it is turned into a
        // SocietyApplyUnallowed message. Other codes are ignored here.
        Messenger<NetWorkManager.MsgWaitHandle>.AddListener(ErrorChannel.GetNetworkChannel(13012.ToString()), (msg) =>
        {
            // 工会没有审核权限
            if (msg.ret_code == 2108)
            {
                Messenger<SocietyApplyUnallowedMsg>.Invoke(SocietyChannel.Get(SocietyMsg.SocietyApplyUnallowed), new SocietyApplyUnallowedMsg());
            }
        });
    }
    #endregion


    #region  接收服务器信息
    // 成功获取工会列表
    public void ReceiveS2CGuildList(S2CGuildList msg)
    {
        s2CGuildList = msg;
        send_mail_cnt = msg.send_mail_cnt;
        // guildInfo is overwritten even when the reply carries none. ReceiveS2CGuildApplyApproval
        // reads it later to decide whether to send its approval notice.
        guildInfo = s2CGuildList.guildInfo;
        // The worship count and the player's guild id and name change only when the reply has a
        // guild with a nonzero id. Otherwise NetData keeps its previous values.
        if (Singleton<SocietyCore>.Instance.s2CGuildList.guildInfo != null && Singleton<SocietyCore>.Instance.s2CGuildList.guildInfo.guild_id != 0)
        {
            mobaiLeft = msg.guildInfo.worship_cnt;
            // 公面id和名称
            NetData.mPlayerData.mUnionID =  msg.guildInfo.guild_id;
            NetData.mPlayerData.mUnionName = msg.guildInfo.guild_name;
        }
        // The society panel is opened before SocietyOpenOrCreate is broadcast, so the panel is
        // already open when the message goes out.
        UIManager.mInstance.Open(HudType.SocietyPanel, PanelCloseType.None);
        Messenger<SocietyOpenOrCreateMsg>.Invoke(SocietyChannel.Get(SocietyMsg.SocietyOpenOrCreate), new SocietyOpenOrCreateMsg());
    }

    //T2 查找工会
    public void ReceiveS2CGuildFind(S2CGuildFind msg)
    {
        s2CGuildFind = msg;
        Messenger<SearchTheSocietyMsg>.Invoke(SocietyChannel.Get(SocietyMsg.SearchTheSociety), new SearchTheSocietyMsg());
    }
    //T3 创建工会      
    public void ReceiveS2CGuildCreate(S2CGuildCreate msg)
    {
        // The reply is stored even when guildInfo is null. Only a non-null guildInfo updates the
        // player's guild, sends the success message and resets send_mail_cnt to 0; the reset
        // happens after the message is sent.
        s2CGuildCreate = msg;
        if (msg.guildInfo != null)
        {
            // 公面id和名称
            NetData.mPlayerData.mUnionID = msg.guildInfo.guild_id;
            NetData.mPlayerData.mUnionName = msg.guildInfo.guild_name;
            Messenger<SocietyCreateSuccessMsg>.Invoke(SocietyChannel.Get(SocietyMsg.SocietyCreateSuccess), new SocietyCreateSuccessMsg());
            send_mail_cnt = 0;
        }
    }
    //T4 点击工会头像时选择图标
    public void ReceiveS2CGuildChooseIcon(S2CGuildChooseIcon msg)
    {
        s2CGuildChooseIcon = msg;
        // The icon row is looked up by the chosen icon_id. obtain == 0 sends SocietyIconChosen,
        // and any other value sends SocietyBuyIcon.
        GuildIconModel model = CTable<int, GuildIconModel, GuildIconList>.Find(s2CGuildChooseIcon.icon_id);
        if (model.obtain == 0)
        {
            Messenger<SocietyIconChosenMsg>.Invoke(SocietyChannel.Get(SocietyMsg.SocietyIconChosen), new SocietyIconChosenMsg());
        }
        else
        {
            Messenger<SocietyBuyIconMsg>.Invoke(SocietyChannel.Get(SocietyMsg.SocietyBuyIcon), new SocietyBuyIconMsg());
        }
    }
    //T5 查看公会
    public void ReceiveS2CGuildsView(S2CGuildsView msg)
    {
        s2CGuildsView = msg;
        apply_cnt = s2CGuildsView.apply_cnt;
        Messenger<CheckTheSocietyMsg>.Invoke(SocietyChannel.Get(SocietyMsg.CheckTheSociety), new CheckTheSocietyMsg());
    }
    //T1T5  申请工会
    public void ReceiveS2CGuildApply(S2CGuildApply msg)
    {
        apply_cnt = msg.apply_cnt;
        // Two messages go out: the apply notice to the listener keyed by ApplyBtn_id, and a
        // general SocietyResetTimes.
        Messenger<SocietyApplyMsg>.Invoke(SocietyChannel.Get(SocietyMsg.SocietyApply,ApplyBtn_id), new SocietyApplyMsg());
        Messenger<SocietyResetTimesMsg>.Invoke(SocietyChannel.Get(SocietyMsg.SocietyResetTimes), new SocietyResetTimesMsg());
    }
    // T6 工会审核申请
    public void ReceiveS2CGuildApplyApproval(S2CGuildApplyApproval msg)
    {
        s2CGuildApplyApproval = msg;
        // The approval notice needs a cached guildInfo whose guild_join_condi is 0. The new-member
        // message depends only on approval == 1, so either, both or neither can fire.
        if (guildInfo != null && guildInfo.guild_join_condi == 0)
        {
            Messenger<SocietyApplyApprovalMsg>.Invoke(SocietyChannel.Get(SocietyMsg.SocietyApplyApproval, RecordBtm_id), new SocietyApplyApprovalMsg());
        }
        if (msg.approval == 1)
        {
            Messenger<SocietyNewMemberJoinInMsg>.Invoke(SocietyChannel.Get(SocietyMsg.SocietyNewMemberJoinIn), new SocietyNewMemberJoinInMsg());
        }
    }
    //T7 退出公会
    public void ReceiveS2CGuildQuit(S2CGuildQuit msg)
    {
        s2CGuildQuit = msg;
        // choose_type 0 and 2 clear the player's guild id to 0 and the name to empty, while 1
        // leaves them unchanged. The checks are separate ifs, but the values exclude each other,
        // so at most one branch runs.
        if (s2CGuildQuit.choose_type == 0)
        {
            NetData.mPlayerData.mUnionID = 0;
            NetData.mPlayerData.mUnionName = string.Empty;
            Messenger<SocietyQuitSuccessMsg>.Invoke(SocietyChannel.Get(SocietyMsg.SocietyQuitSuccess), new SocietyQuitSuccessMsg());
        }
        if (s2CGuildQuit.choose_type == 1)
        {
            Messenger<SocietyTransferSuccessMsg>.Invoke(SocietyChannel.Get(SocietyMsg.SocietyTransferSuccess), new SocietyTransferSuccessMsg());
        }
        if (s2CGuildQuit.choose_type == 2)
        {
            NetData.mPlayerData.mUnionID = 0;
            NetData.mPlayerData.mUnionName = string.Empty;
            Messenger<SocietyDismissSuccessMsg>.Invoke(SocietyChannel.Get(SocietyMsg.SocietyDismissSuccess), new SocietyDismissSuccessMsg());
        }
    }
    // T10 
    public void ReceiveS2CGuildLog(S2CGuildLog msg)
    {
        s2CGuildLog = msg;
        Messenger<SocietyShowLogMsg>.Invoke(SocietyChannel.Get(SocietyMsg.SocietyShowLog), new SocietyShowLogMsg());
    }
    // T 11
    public void ReceiveS2CGuildChangeLimitLev(S2CGuildChangeLimitLev msg)
    {
        Messenger<SocietyChangeLimitLevMsg>.Invoke(SocietyChannel.Get(SocietyMsg.SocietyChangeLimitLev), new SocietyChangeLimitLevMsg());
    }
    // T 12
    public void ReceiveS2CGuildChangeRemark(S2CGuildChangeRemark msg)
    {
    }
    // T 13
    public void ReceiveS2CGuildWorship(S2CGuildWorship msg)
    {
        Messenger<SocietyWorShipMsg>.Invoke(SocietyChannel.Get(SocietyMsg.SocietyWorShip), new SocietyWorShipMsg());
    }
    //T  14
    public void ReceiveS2CGuildChangeRank(S2CGuildChangeRank msg)
    {
        s2CGuildChangeRank = msg;
        Messenger<SocietyRankUpMsg>.Invoke(SocietyChannel.Get(SocietyMsg.SocietyRankUp), new SocietyRankUpMsg());
    }
    //T T15
    public void ReceiveS2CGuildKick(S2CGuildKick msg)
    {
        s2CGuildKick = msg;
        // A kick reply always clears the player's guild id and name before the views are told.
        NetData.mPlayerData.mUnionID = 0;
        NetData.mPlayerData.mUnionName = string.Empty;
        Messenger<SocietyKickMsg>.Invoke(SocietyChannel.Get(SocietyMsg.SocietyKick), new SocietyKickMsg());
    }
    //  雇佣管理 T hero
    public void ReceiveS2CGuildOperateHero(S2CGuildOperateHero msg)
    {

    }
    public void ReceiveS2CGuildHeroList(S2CGuildHeroList msg)
    {

    }
    public void ReceiveS2CGuildChangeMail(S2CGuildChangeMail msg)
    {

    }
    public void ReceiveS2CGuildHireHero(S2CGuildHireHero msg)
    {

    }
    // T T23
    public void ReceiveS2CGuildIconList(S2CGuildIconList msg)
    {
        s2CGuildIconList = msg;
        Messenger<SocietyIconBoughtMsg>.Invoke(SocietyChannel.Get(SocietyMsg.SocietyIconBought), new SocietyIconBoughtMsg());
    }
    //T T25
    public void ReceiveS2CGuildChangeName(S2CGuildChangeName msg)
    {
        s2CGuildChangeName = msg;
        // The name is written to NetData before the null check. A null guild_name is therefore
        // stored, but no SocietyChangeName message is sent.
        NetData.mPlayerData.mUnionName = msg.guild_name;
        if (msg.guild_name != null)
        {
            Messenger<SocietyChangeNameMsg>.Invoke(SocietyChannel.Get(SocietyMsg.SocietyChangeName), new SocietyChangeNameMsg());
        }
    }
    //T  T24 T 21 改变头像框
    public void ReceiveS2CGuildChangeIconFrame(S2CGuildChangeIconFrame msg)
    {
        // The reply is only stored; no message is broadcast for it.
        s2CGuildChangeIconFrame = msg;


    }
    //联盟群发邮件
    public void ReceiveS2CGuildSendMail(game.module.guild.S2CGuildSendMail msg)
    {
        // Only notifies the views; nothing from the reply is kept.
        Messenger<SocietySendMailMsg>.Invoke(SocietyChannel.Get(SocietyMsg.SocietySendMail), new SocietySendMailMsg());
        
    }
    #endregion
}
