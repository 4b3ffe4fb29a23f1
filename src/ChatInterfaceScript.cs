using UnityEngine;
using System.Collections.Generic;
using game.module.question;

/// <summary>
/// The chat panel beside the main screen. It slides out (isCollapse false) and back in like the
/// message centre, keeps one channel at a time (public, private, guild, system), asks the server for
/// the channel's history when the channel is chosen and lists it, adds each pushed message of the
/// channel as it comes, and sends what the player types. ShowChatPanel slides it out; PrivateChat
/// slides it out on the private channel with ChatCore's target.
/// </summary>
public class ChatInterfaceScript : BasePanelScript
{
    /// <summary>
    /// Set by the main panel when it puts the panel back in place.
    /// </summary>
    public bool isCollapse = true;

    public UISprite spr_BG;
    public GameObject Btn_Collapse;
    public GameObject Btn_Public;
    public GameObject Btn_Private;
    public GameObject Btn_Team;
    public GameObject Btn_System;
    public GameObject Btn_Send;
    public UIInput Input_Content;
    public UILabel Lbl_Target;
    public UIScrollView scrollView;
    public ChatItemScript chatItem;
    public ChatPrivateInfoPanel privateInfoPanel;

    private EChannelState _channel = EChannelState.Public;
    private List<ChatItemScript> _itemList = new List<ChatItemScript>();
    private float _offsetY = 0f;
    private bool _moving = false;

    public EChannelState Channel
    {
        get { return _channel; }
    }

    public override void OnBaseEnable()
    {
        base.OnBaseEnable();
        if (Btn_Collapse != null) UIEventListener.Get(Btn_Collapse).onClick = Collapse_OnClickHandler;
        if (Btn_Public != null) UIEventListener.Get(Btn_Public).onClick = Channel_OnClickHandler;
        if (Btn_Private != null) UIEventListener.Get(Btn_Private).onClick = Channel_OnClickHandler;
        if (Btn_Team != null) UIEventListener.Get(Btn_Team).onClick = Channel_OnClickHandler;
        if (Btn_System != null) UIEventListener.Get(Btn_System).onClick = Channel_OnClickHandler;
        if (Btn_Send != null) UIEventListener.Get(Btn_Send).onClick = Send_OnClickHandler;

        Messenger<S2CChatPush>.AddListener(MessengerCenter.ChatPanel, OnChatPushHandler);
        Messenger<RecieveChatViewMsg>.AddListener(ChatChannel.Get(ChatMsg.RecieveChatView), OnRecieveChatViewHandler);
        Messenger<ShowChatPanelMsg>.AddListener(ChatChannel.Get(ChatMsg.ShowChatPanel), OnShowChatPanelHandler);
        Messenger<PrivateChatMsg>.AddListener(ChatChannel.Get(ChatMsg.PrivateChat), OnPrivateChatHandler);
    }

    public override void OnBaseDisable()
    {
        base.OnBaseDisable();
        Messenger<S2CChatPush>.RemoveListener(MessengerCenter.ChatPanel, OnChatPushHandler);
        Messenger<RecieveChatViewMsg>.RemoveListener(ChatChannel.Get(ChatMsg.RecieveChatView), OnRecieveChatViewHandler);
        Messenger<ShowChatPanelMsg>.RemoveListener(ChatChannel.Get(ChatMsg.ShowChatPanel), OnShowChatPanelHandler);
        Messenger<PrivateChatMsg>.RemoveListener(ChatChannel.Get(ChatMsg.PrivateChat), OnPrivateChatHandler);
    }

    #region 展开和收起

    void Collapse_OnClickHandler(GameObject go)
    {
        Slide();
    }

    /// <summary>
    /// Slides out when in, in when out, by the background's width; isCollapse flips when the slide ends.
    /// </summary>
    private void Slide()
    {
        if (_moving) return;
        _moving = true;
        float width = spr_BG != null ? spr_BG.width : 0f;
        float x = gameObject.transform.localPosition.x + (isCollapse ? width : -width);
        iTween.MoveTo(gameObject, iTween.Hash("x", x, "islocal", true, "easetype", iTween.EaseType.easeOutCubic, "time", 0.25f, "oncompletetarget", gameObject, "oncomplete", "iTweenCollapseFinishHandler"));
    }

    void iTweenCollapseFinishHandler()
    {
        _moving = false;
        isCollapse = !isCollapse;
        if (!isCollapse)
        {
            SelectChannel(_channel);
        }
    }

    void OnShowChatPanelHandler(ShowChatPanelMsg msg)
    {
        if (isCollapse) Slide();
    }

    void OnPrivateChatHandler(PrivateChatMsg msg)
    {
        _channel = EChannelState.Private;
        if (isCollapse) Slide();
        else SelectChannel(_channel);
    }

    #endregion

    #region 频道

    void Channel_OnClickHandler(GameObject go)
    {
        if (go == Btn_Public) SelectChannel(EChannelState.Public);
        else if (go == Btn_Private) SelectChannel(EChannelState.Private);
        else if (go == Btn_Team) SelectChannel(EChannelState.Team);
        else if (go == Btn_System) SelectChannel(EChannelState.System);
    }

    /// <summary>
    /// Clears the list and asks the server for the channel's messages; the system channel is filled
    /// by pushes only.
    /// </summary>
    public void SelectChannel(EChannelState channel)
    {
        _channel = channel;
        ClearItems();
        if (Lbl_Target != null)
        {
            Lbl_Target.text = channel == EChannelState.Private ? Singleton<ChatCore>.Instance.privateName : string.Empty;
        }
        if (channel == EChannelState.System) return;
        ChatType chatType = ToChatType(channel);
        Singleton<ChatCore>.Instance.chatType = chatType;
        C2SChatView msg = new C2SChatView();
        msg.chat_type = chatType;
        Messenger<C2SChatView>.Invoke(ClientNetEvent.C2SChatView.ToString(), msg);
    }

    private static ChatType ToChatType(EChannelState channel)
    {
        if (channel == EChannelState.Private) return ChatType.PRIVATE;
        if (channel == EChannelState.Team) return ChatType.GUILD;
        return ChatType.PUBLIC;
    }

    /// <summary>
    /// A pushed message's channel: private when it names a receiver, guild when it carries a guild
    /// rank, else public.
    /// </summary>
    private static EChannelState ChannelOf(S2CChatPush msg)
    {
        if (!string.IsNullOrEmpty(msg.receiver_name)) return EChannelState.Private;
        if (msg.guild_rank > 0) return EChannelState.Team;
        return EChannelState.Public;
    }

    #endregion

    #region 消息

    void OnRecieveChatViewHandler(RecieveChatViewMsg msg)
    {
        if (msg.ChatType != ToChatType(_channel)) return;
        ClearItems();
        S2CChatView view = Singleton<ChatCore>.Instance.s2cChatView;
        if (view == null) return;
        for (int i = 0; i < view.chat_content.Count; i++)
        {
            AddItem(view.chat_content[i]);
        }
    }

    void OnChatPushHandler(S2CChatPush msg)
    {
        if (msg == null || ChannelOf(msg) != _channel) return;
        AddItem(msg);
    }

    private void AddItem(S2CChatPush msg)
    {
        if (chatItem == null || scrollView == null) return;
        ChatItemScript item = Instantiate(chatItem) as ChatItemScript;
        item.transform.parent = scrollView.transform;
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = new Vector3(0f, _offsetY, 0f);
        item.gameObject.SetActive(true);
        item.Init(_channel, msg.content, msg);
        item.HeadClickHandler = OnHeadClickHandler;
        _offsetY -= item.Height;
        _itemList.Add(item);
    }

    private void ClearItems()
    {
        for (int i = 0; i < _itemList.Count; i++)
        {
            if (_itemList[i] != null) Destroy(_itemList[i].gameObject);
        }
        _itemList.Clear();
        _offsetY = 0f;
        if (scrollView != null) scrollView.ResetPosition();
    }

    void OnHeadClickHandler(ChatItemScript item)
    {
        if (item.S2CChatPush == null || item.S2CChatPush.sender_uid == NetData.mPlayerData.mID) return;
        Singleton<ChatCore>.Instance.privateName = item.S2CChatPush.sender_name;
        Singleton<ChatCore>.Instance.target_id = item.S2CChatPush.sender_uid;
        if (privateInfoPanel != null) privateInfoPanel.gameObject.SetActive(true);
    }

    void Send_OnClickHandler(GameObject go)
    {
        if (Input_Content == null) return;
        string content = Input_Content.value.Trim();
        if (content == string.Empty) return;
        if (_channel == EChannelState.System) return;
        C2SChat msg = new C2SChat();
        msg.chat_type = ToChatType(_channel);
        msg.content = content;
        if (_channel == EChannelState.Private)
        {
            msg.target_id = Singleton<ChatCore>.Instance.target_id;
        }
        Messenger<C2SChat>.Invoke(ClientNetEvent.C2SChat.ToString(), msg);
        Input_Content.value = string.Empty;
    }

    #endregion
}
