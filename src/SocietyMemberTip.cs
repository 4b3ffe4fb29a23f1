/*
 * Popup for a single guild member, set through ChangeData, offering worship, private chat, rank
 * change, kick and friend request. Which rank buttons show depends on both the viewer's rank
 * (guildMemberOwnInfo.rank) and the target's rank, and the worship cost comes from the VIP table
 * row for the player's VIP level together with the remaining worship count in SocietyCore. The
 * button handlers send C2S events through Messenger. Reply handlers, registered only while the
 * popup is enabled, update SocietyCore's shared guildInfo or mobaiLeft, then hide the popup and
 * refresh ShowTheSociety or show commonTip. Every handler reads _guildMember, so ChangeData must
 * run before any button is used.
 */
using System.Collections.Generic;
using UnityEngine;
using game.module.guild;

public class SocietyMemberTip : MonoBehaviour {
    /// <summary>
    /// The member this popup acts on; every button and reply handler uses its player_id, rank,
    /// level or name.
    /// </summary>
    private GuildMember _guildMember;
    public CommonTip commonTip;
    public UIButton btn_MoBai;
    public UIButton btn_SiLiao;
    public UIButton btn_GuanWeiUp;
    public UIButton btn_TiRen;
    public UIButton btn_Friend;
    public GameObject btn_Close;
    public UILabel lbl_UpOrDown;
    public UILabel lbl_lv;
    public UILabel lbl_name;
    public UILabel lbl_Gold;
    public ShowTheSociety showTheSociety;
    #region 膜拜钱数
    private int vip_level;
    private VIPModel data;
    /// <summary>
    /// The current worship cost as text, taken from the VIP row's cost list; it is parsed as an int
    /// for the gold checks.
    /// </summary>
    private string curmobai_Money;
    #endregion

    void Start() {
        UIEventListener.Get(this.btn_MoBai.gameObject).onClick = BtnMoBai_OnClickHandler;
        UIEventListener.Get(this.btn_SiLiao.gameObject).onClick = BtnSiLiao_OnClickHandler;
        UIEventListener.Get(this.btn_GuanWeiUp.gameObject).onClick = BtnGuanWeiUp_OnClickHandler;
        UIEventListener.Get(this.btn_TiRen.gameObject).onClick = BtnTiRen_OnClickHandler;
        UIEventListener.Get(this.btn_Close).onClick = BtnClose_OnClickHandler;
        UIEventListener.Get(this.btn_Friend.gameObject).onClick = this.BtnFriend_OnClickHandler;
    }

    void OnEnable() {
        Messenger<SocietyWorShipMsg>.AddListener(SocietyChannel.Get(SocietyMsg.SocietyWorShip), SocietyWorShipOnHandler);
        Messenger<SocietyRankUpMsg>.AddListener(SocietyChannel.Get(SocietyMsg.SocietyRankUp), SocietyRankUpOnHandler);
        Messenger<SocietyKickMsg>.AddListener(SocietyChannel.Get(SocietyMsg.SocietyKick), SocietyKickOnHandler);
        Messenger<game.module.friend.S2CFriendAdd>.AddListener(ServerNetEvent.S2CFriendAdd.ToString(), ReceiveS2CFriendAdd);
    }

    void OnDisable() {
        Messenger<SocietyWorShipMsg>.RemoveListener(SocietyChannel.Get(SocietyMsg.SocietyWorShip), SocietyWorShipOnHandler);
        Messenger<SocietyRankUpMsg>.RemoveListener(SocietyChannel.Get(SocietyMsg.SocietyRankUp), SocietyRankUpOnHandler);
        Messenger<SocietyKickMsg>.RemoveListener(SocietyChannel.Get(SocietyMsg.SocietyKick), SocietyKickOnHandler);
        Messenger<game.module.friend.S2CFriendAdd>.RemoveListener(ServerNetEvent.S2CFriendAdd.ToString(), ReceiveS2CFriendAdd);
    }


    void Update() {

    }


    /// <summary>
    /// Stores the member before either refresh, since both read it.
    /// </summary>
    public void ChangeData(GuildMember guildMember) {
        _guildMember = guildMember;
        SetButtonShow();
        SetMobaiShow();
    }

    void SetButtonShow() {
        // A viewer of rank 3 sees no rank or kick buttons. A viewer of rank 2 gets both buttons
        // disabled for a rank 1 target, only the rank button for rank 2, and both for rank 3. Any
        // other viewer rank gets both enabled for rank 2 or 3. For a target rank outside 1 to 3,
        // the enabled state and label stay as they were.
        if (Singleton<SocietyCore>.Instance.guildMemberOwnInfo.rank == 3) {
            btn_GuanWeiUp.gameObject.SetActive(false);
            btn_TiRen.gameObject.SetActive(false);
        }
        else if (Singleton<SocietyCore>.Instance.guildMemberOwnInfo.rank == 2) {
            btn_GuanWeiUp.gameObject.SetActive(true);
            btn_TiRen.gameObject.SetActive(true);
            if (_guildMember.rank == 1) {
                CFTools.SetButtonEnabled(btn_GuanWeiUp, false, ClickStatus.Auto);
                CFTools.SetButtonEnabled(btn_TiRen, false, ClickStatus.Auto);
                lbl_UpOrDown.text = Locallanguage.Get("Guild_033");
            }
            if (_guildMember.rank == 2) {
                CFTools.SetButtonEnabled(btn_GuanWeiUp, true, ClickStatus.Auto);
                CFTools.SetButtonEnabled(btn_TiRen, false, ClickStatus.Auto);
                // The rank button's label uses one key for rank 2 targets and another for ranks 1
                // and 3.
                lbl_UpOrDown.text = Locallanguage.Get("Guild_065");
            }
            if (_guildMember.rank == 3) {
                CFTools.SetButtonEnabled(btn_GuanWeiUp, true, ClickStatus.Auto);
                CFTools.SetButtonEnabled(btn_TiRen, true, ClickStatus.Auto);
                lbl_UpOrDown.text = Locallanguage.Get("Guild_033");
            }
        }
        else {
            btn_GuanWeiUp.gameObject.SetActive(true);
            btn_TiRen.gameObject.SetActive(true);
            if (_guildMember.rank == 1) {
                CFTools.SetButtonEnabled(btn_GuanWeiUp, false, ClickStatus.Auto);
                CFTools.SetButtonEnabled(btn_TiRen, false, ClickStatus.Auto);
                lbl_UpOrDown.text = Locallanguage.Get("Guild_033");
            }
            if (_guildMember.rank == 2) {
                CFTools.SetButtonEnabled(btn_GuanWeiUp, true, ClickStatus.Auto);
                CFTools.SetButtonEnabled(btn_TiRen, true, ClickStatus.Auto);
                lbl_UpOrDown.text = Locallanguage.Get("Guild_065");
            }
            if (_guildMember.rank == 3) {
                CFTools.SetButtonEnabled(btn_GuanWeiUp, true, ClickStatus.Auto);
                CFTools.SetButtonEnabled(btn_TiRen, true, ClickStatus.Auto);
                lbl_UpOrDown.text = Locallanguage.Get("Guild_033");
            }
        }

        lbl_lv.text = Locallanguage.Get("sy_rank_05") + _guildMember.player_lev;
        lbl_name.text = _guildMember.player_name;
    }

    void SetMobaiShow() {
        //膜拜
        vip_level = NetData.mPlayerData.mVipLevel;
        data = CTable<int, VIPModel, VIPList>.Find(vip_level);
        // Copies the VIP row's worship total into the shared SocietyCore, where BtnMoBai and this
        // method read it back.
        Singleton<SocietyCore>.Instance.mobaiAll = data.worship;
        string worship_money = data.worship_money;
        // worship_money is a '-'-separated cost list, and the index is how many worships are used:
        // with a total of 3, 3 left picks index 0 and 1 left picks index 2.
        string[] worship = worship_money.Split(new char[] { '-' });
        if (Singleton<SocietyCore>.Instance.mobaiLeft != 0) {
            curmobai_Money = worship[Singleton<SocietyCore>.Instance.mobaiAll - Singleton<SocietyCore>.Instance.mobaiLeft];
        }
        else {
            // With none left the last cost is shown, at index total minus 1.
            curmobai_Money = worship[Singleton<SocietyCore>.Instance.mobaiAll - 1];
        }
        lbl_Gold.text = curmobai_Money;
        // The cost turns red when the player's gold is below it and green otherwise.
        if (NetData.mPlayerData.mGold < int.Parse(curmobai_Money)) {
            lbl_Gold.color = new Color(1.0f, 0.2627451f, 0.2627451f);
        }
        else {
            lbl_Gold.color = new Color(0.5921569f, 0.93333334f, 0.0f);
        }
    }

    #region 按钮事件
    void BtnMoBai_OnClickHandler(GameObject Go) {
        // Checks run in order: the target's level must be above the player's own, worships must
        // remain, then gold must cover the cost. Only after all three pass is the request sent.
        // mobaiLeft is lowered by the reply handler, not here.
        if (NetData.mPlayerData.mLevel >= this._guildMember.player_lev)
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("Guild_106"));
        else if (Singleton<SocietyCore>.Instance.mobaiLeft == 0) {
            commonTip.gameObject.SetActive(true);
            commonTip.ChangeData((int)WorShipType.LeftNumIsZero);
        }
        else if (NetData.mPlayerData.mGold < int.Parse(curmobai_Money)) {
            commonTip.gameObject.SetActive(true);
            commonTip.ChangeData((int)WorShipType.GoldIsNotEnough);
        }
        else {
            C2SGuildWorship tmpC2SGuildWorship = new C2SGuildWorship();


            tmpC2SGuildWorship.player_id = _guildMember.player_id;

            Messenger<C2SGuildWorship>.Invoke(ClientNetEvent.C2SGuildWorship.ToString(), tmpC2SGuildWorship);
        }

    }
    private void BtnFriend_OnClickHandler(GameObject go) {
        if (null == go) {
            return;
        }
        game.module.friend.C2SFriendAdd msg = new game.module.friend.C2SFriendAdd();
        msg.type = 1;
        // The member's id is sent as text in the name field, with type 1.
        msg.name = _guildMember.player_id.ToString();
        Messenger<game.module.friend.C2SFriendAdd>.Invoke(ClientNetEvent.C2SFriendAdd.ToString(), msg);
    }

    void BtnSiLiao_OnClickHandler(GameObject Go) {
        NGUITools.SetActive(this.gameObject, false);
        this.showTheSociety.gameObject.SetActive(false);
        // Closes the current UI before the chat panel is opened.
        UIManager.mInstance.Close();
        Messenger<ShowChatPanelMsg>.Invoke(ChatChannel.Get(ChatMsg.ShowChatPanel), default(ShowChatPanelMsg));
        // The private-chat target is written into ChatCore before PrivateChat is raised, so its
        // listeners can read it.
        Singleton<ChatCore>.Instance.privateName = _guildMember.player_name;
        Singleton<ChatCore>.Instance.target_id = _guildMember.player_id;
        Messenger<PrivateChatMsg>.Invoke(ChatChannel.Get(ChatMsg.PrivateChat), default(PrivateChatMsg));
    }

    void BtnGuanWeiUp_OnClickHandler(GameObject Go) {
        // A rank 2 target is requested as rank 3 and a rank 3 target as rank 2. The two ifs cannot
        // both fire, because nothing here changes _guildMember.rank.
        if (_guildMember.rank == 2) {
            C2SGuildChangeRank tmpC2SGuildChangeRank = new C2SGuildChangeRank();


            tmpC2SGuildChangeRank.player_id = _guildMember.player_id;
            tmpC2SGuildChangeRank.newRank = 3;

            Messenger<C2SGuildChangeRank>.Invoke(ClientNetEvent.C2SGuildChangeRank.ToString(), tmpC2SGuildChangeRank);

        }

        if (_guildMember.rank == 3) {


            // Moving to rank 2 is refused while JingYingCount is exactly 3.
            if (Singleton<SocietyCore>.Instance.JingYingCount == 3) {

                Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("Guild_107"));
            }
            else {
                C2SGuildChangeRank tmpC2SGuildChangeRank = new C2SGuildChangeRank();

                tmpC2SGuildChangeRank.player_id = _guildMember.player_id;

                tmpC2SGuildChangeRank.newRank = 2;

                Messenger<C2SGuildChangeRank>.Invoke(ClientNetEvent.C2SGuildChangeRank.ToString(), tmpC2SGuildChangeRank);
            }
        }
    }



    void BtnTiRen_OnClickHandler(GameObject Go) {
        // Sends the kick straight away; the member list changes only when the SocietyKick reply
        // arrives.
        C2SGuildKick tmpC2SGuildKick = new C2SGuildKick();


        tmpC2SGuildKick.player_id = _guildMember.player_id;

        Messenger<C2SGuildKick>.Invoke(ClientNetEvent.C2SGuildKick.ToString(), tmpC2SGuildKick);
    }

    void BtnClose_OnClickHandler(GameObject Go) {
        NGUITools.SetActive(this.gameObject, false);
    }
    #endregion


    #region 接受消息
    void ReceiveS2CFriendAdd(game.module.friend.S2CFriendAdd msg) {
        // Uses the stored member's name and ignores the message's contents.
        Singleton<SystemTipsManager>.Instance.Alert("您已向" + _guildMember.player_name + "发送好友请求", "", Vector2.zero, Vector3.zero);
    }
    void SocietyWorShipOnHandler(SocietyWorShipMsg societyWorShipMsg) {
        // Never goes below 0.
        if (Singleton<SocietyCore>.Instance.mobaiLeft > 0) {
            Singleton<SocietyCore>.Instance.mobaiLeft--;
        }

        NGUITools.SetActive(this.gameObject, false);
        commonTip.gameObject.SetActive(true);
        commonTip.ChangeData((int)WorShipType.Success);
    }

    void SocietyRankUpOnHandler(SocietyRankUpMsg societyRankUpMsg) {
        for (int i = 0; i < Singleton<SocietyCore>.Instance.guildInfo.guildMember.Count; i++) {
            if (Singleton<SocietyCore>.Instance.guildInfo.guildMember[i].player_id == _guildMember.player_id) {
                // The new rank comes from the shared SocietyCore.s2CGuildChangeRank, not from the
                // message, and only the first member with a matching id is updated. The view
                // refreshes even if none matched.
                Singleton<SocietyCore>.Instance.guildInfo.guildMember[i].rank = Singleton<SocietyCore>.Instance.s2CGuildChangeRank.newRank;
                break;
            }
        }

        NGUITools.SetActive(this.gameObject, false);
        this.showTheSociety.ChangeData(Singleton<SocietyCore>.Instance.guildInfo);
    }

    void SocietyKickOnHandler(SocietyKickMsg societyKickMsg) {
        for (int i = 0; i < Singleton<SocietyCore>.Instance.guildInfo.guildMember.Count; i++) {
            if (Singleton<SocietyCore>.Instance.guildInfo.guildMember[i].player_id == _guildMember.player_id) {
                // The break matters because Remove shifts the later entries while the loop is
                // still indexing.
                Singleton<SocietyCore>.Instance.guildInfo.guildMember.Remove(Singleton<SocietyCore>.Instance.guildInfo.guildMember[i]);
                break;
            }
        }

        NGUITools.SetActive(this.gameObject, false);
        this.showTheSociety.ChangeData(Singleton<SocietyCore>.Instance.guildInfo);
    }
    #endregion
}
