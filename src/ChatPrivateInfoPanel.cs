/*
 * Popup showing a player's card from a chat message plus that player's detail record. Its buttons
 * close it, start a private chat, add a friend or send a duel invite. Init stores both records and
 * schedules SetShow after 0.05 seconds; SetShow fills the labels and sprites and enables the
 * invite button only if the detail allows it. While the panel is enabled, an S2CCraftInvite event
 * disables the invite button.
 */
using UnityEngine;
using game.module.question;
using game.module.friend;
using game.module.battle;

public class ChatPrivateInfoPanel : MonoBehaviour
{
    public UILabel Lbl_Name;
    public UILabel Lbl_UnionName;
    public UILabel Lbl_Level;
    public UISprite Spr_Head;
    public UIButton Btn_Close;
    public UIButton Btn_Private;
    public UIButton Btn_Friend;
    public UISprite spr_HeadFrame;
    public UILabel m_pGodswarlv;
    public UIButton m_pRevenge;
    public UILabel m_pPlayerid;

    public UILabel m_pVipLevel;

   

    private S2CChatPush _s2CChatPush;
    private S2CViewPlayerDetail m_pPlayerDetail;
    public S2CChatPush S2CChatPush
    {
        get
        {
            return _s2CChatPush;
        }
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so the panel reacts only while it is enabled.
        Messenger<S2CCraftInvite>.AddListener(ServerNetEvent.S2CCraftInvite.ToString(), ReceiveS2CCraftInvite);
    }

    void OnDisable()
    {
        Messenger<S2CCraftInvite>.RemoveListener(ServerNetEvent.S2CCraftInvite.ToString(), ReceiveS2CCraftInvite);
    }

    void Start()
    {
        UIEventListener.Get(Btn_Close.gameObject).onClick = BtnClose_OnClickHandler;
        UIEventListener.Get(Btn_Private.gameObject).onClick = BtnPrivate_OnClickHandler;
        UIEventListener.Get(Btn_Friend.gameObject).onClick = AddFriend_OnClickHandler;
        UIEventListener.Get(m_pRevenge.gameObject).onClick = Revenge_OnClickHandler;
    }

    void Update()
    {

    }

    /// <summary>
    /// Does not inspect the message. Any S2CCraftInvite event shows the tip and locks the invite
    /// button the same way SetShow does when can_craft is false.
    /// </summary>
    private void ReceiveS2CCraftInvite(S2CCraftInvite msg)
    {
        Singleton<SystemTipsManager>.Instance.FloatTip("诸神争霸切磋邀请发送成功~", isSmallLab: true);
        m_pRevenge.collider.enabled = false;
        m_pRevenge.defaultColor = new Color(0f, 1f, 1f);
        m_pRevenge.enabled = false;
    }

    /// <summary>
    /// Each call replaces both records and schedules another SetShow.
    /// </summary>
    public void Init(S2CChatPush s2CChatPush,S2CViewPlayerDetail playerdetail)
    {
        _s2CChatPush = s2CChatPush;
        m_pPlayerDetail = playerdetail;
        SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetShow);
    }

    void SetShow()
    {
        if(!m_pPlayerDetail.can_craft){
            m_pRevenge.collider.enabled = false;
            m_pRevenge.defaultColor = new Color(0f, 1f, 1f);
            m_pRevenge.enabled = false;
        }
        else{
            m_pRevenge.collider.enabled = true;
             m_pRevenge.defaultColor = Color.white;
            m_pRevenge.enabled = true;
        }

        m_pVipLevel.text = "V" + m_pPlayerDetail.vip_level;
        m_pGodswarlv.text = m_pPlayerDetail.craft_level.ToString();
        // Icons 101 to 199 come from the head-circle table and all other ids come from the hero
        // table. So 150 uses BaseHeadCircleModel and 200 uses HeroModel.
        if (_s2CChatPush.icon > 100 && _s2CChatPush.icon < 200)
        {
            BaseHeadCircleModel headmodel = CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(_s2CChatPush.icon);
            Spr_Head.spriteName = "C" + headmodel.iconName;
        }
        else
        {
            HeroModel headmodel = CTable<int, HeroModel, HeroList>.Find(_s2CChatPush.icon);
            Spr_Head.spriteName = "C" + headmodel.icon;
        }
        spr_HeadFrame.spriteName = CTable<int, HeadFrameModel, HeadFrameList>.Find(_s2CChatPush.head_frame_id).icon_name;

        Lbl_Level.text = _s2CChatPush.level.ToString();
        Lbl_Name.text = _s2CChatPush.sender_name;
        m_pPlayerid.text = _s2CChatPush.sender_uid.ToString();
        // A non-empty guild name is wrapped in brackets; an empty one shows the no-guild text.
        if (_s2CChatPush.guild_name != string.Empty)
        {
            Lbl_UnionName.text = "[" + _s2CChatPush.guild_name + "]";
        }
        else
        {
            Lbl_UnionName.text = "无公会";
        }
    }

    void Revenge_OnClickHandler(GameObject obj)
    {
        if (null == obj)
        {
            return;
        }

        // Invites the message sender by uid. The button stays clickable until the S2CCraftInvite
        // event arrives.
        C2SCraftInvite data = new C2SCraftInvite();
        data.target_player_id = _s2CChatPush.sender_uid;

        Messenger<C2SCraftInvite>.Invoke(ClientNetEvent.C2SCraftInvite.ToString(), data);
    }

    void AddFriend_OnClickHandler(GameObject obj)
    {
        if (null == obj)
        {
            return;
        }

        // Requests friendship with type 1, putting the sender's uid as text in the name field.
        C2SFriendAdd msg = new C2SFriendAdd();
        msg.type = 1;
        msg.name = _s2CChatPush.sender_uid.ToString();

        Messenger<C2SFriendAdd>.Invoke(ClientNetEvent.C2SFriendAdd.ToString(), msg);
    }

    void BtnClose_OnClickHandler(GameObject Obj)
    {
        NGUITools.SetActive(this.gameObject, false);
    }

    void BtnPrivate_OnClickHandler(GameObject Obj)
    {
        // The target is stored on the shared ChatCore before the PrivateChat event is raised, so
        // listeners of that event can read it from there.
        Singleton<ChatCore>.Instance.privateName = _s2CChatPush.sender_name;
        Singleton<ChatCore>.Instance.target_id = _s2CChatPush.sender_uid;
        NGUITools.SetActive(this.gameObject, false);
        Messenger<PrivateChatMsg>.Invoke(ChatChannel.Get(ChatMsg.PrivateChat), new PrivateChatMsg());

    }
}
