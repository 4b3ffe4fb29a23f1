/*
 * Drives a PvP team lobby panel with member slots, a team chat log and the matchmaking controls.
 * While enabled, it listens for server messages through Messenger (team changes, chat, match start
 * or cancel, room entry, friend list) and sends client requests the same way. The shared member
 * list lives in SecretCore.m_pPvpMember, and the slot widgets in m_pPvpTeamList mirror it by
 * index. A caller fills that list with one of the ChangeData overloads, which then runs Init to
 * draw the slots and chat lines. Each close goes through CloseTween with m_nClose holding the
 * reason, and the tween-complete handler destroys the panel and shows the matching tip.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ProtoBuf;
using System.IO;
using game.module.battle;
using game.module.friend;

public class PvpTeamMatchPanel : SystemTipsBase
{
    public List<PvpTeamMatchinfo> m_pPvpTeamList = new List<PvpTeamMatchinfo>();
    /// <summary>
    /// The two positions are the from/to points of the m_pBack tween: the right point is where it
    /// rests hidden, and the left point is where it slides to while matching.
    /// </summary>
    private Vector3 m_vtMoveLeft = new Vector3(437f, -263f, 0f);
    private Vector3 m_vtMoveRight = new Vector3(820f, -263f, 0f);
    /// <summary>
    /// Close reason read by OnEndTweenAlphaCompleteHandler: 0 shows the sy_pvp_032 alert, 2 shows
    /// the sy_pvp_034 float tip, and 1 or -1 show nothing. It goes back to -1 after use.
    /// </summary>
    private int m_nClose = -1;
    public UILabel m_pTeamid;
    public UILabel m_pInputlabel;
    public UILabel m_pOKLabel;
    public UIInput m_pChatinput; 

    public UIButton m_pBtn_Send;
    public UIButton m_pBtn_Back;
    public UIButton m_pBtn_Ok;
    public UIScrollView m_pChatScrollView;
    public Transform m_pChatParent;
    public PvpChatItem m_pChatItem;
    public UILabel m_pMatchTime;
    public UILabel m_pWaitTime;
    public TweenPosition m_pBack;
    public GameObject pvpmainpanel;
    /// <summary>
    /// Running height of all chat items. Each new item is placed at minus this value, then the
    /// value grows by that item's label height plus 2.
    /// </summary>
    private int m_nChatHeight = 0;
    private int m_nScrollHeight = 0;

    private List<PvpChatItem> m_pChatList = new List<PvpChatItem>();
    /// <summary>
    /// True while a match search runs. It drives the timer in Update, makes the OK button cancel
    /// rather than start, and picks the prompt in Close_OnClickHandler.
    /// </summary>
    private bool isShowTime = false;
    private float m_fCurTime = 0;
    private int m_nTeamid = -1;
    private bool m_isMaster = false;
    /// <summary>
    /// Set only by the single-member ChangeData. A slot whose member has this id gets false as its
    /// second ChangeData argument instead of m_isMaster.
    /// </summary>
    private int m_nselfPvpid = -1;
    private int m_nMatchType = -1;
    private AlertPanel m_pAlert = null;
    /// <summary>
    /// Remaining penalty seconds, counted down in Update only while m_pAlert is held.
    /// </summary>
    private float m_fPunishTime = 0.0f;

    /// <summary>
    /// Clears the shared member list on enable, so ChangeData must run after the panel is enabled,
    /// or this line wipes what it added.
    /// </summary>
    private void OnEnable()
    {
        Singleton<SecretCore>.Instance.m_pPvpMember.Clear();
        UIEventListener.Get(m_pBtn_Send.gameObject).onClick = Send_OnClickHandler;
        UIEventListener.Get(m_pBtn_Back.gameObject).onClick = Close_OnClickHandler;
        UIEventListener.Get(m_pBtn_Ok.gameObject).onClick = BtnOk_OnClickHandler;
        Messenger<PushPvpTeam>.AddListener(ServerNetEvent.PushPvpTeam.ToString(), ReceivePushPvpTeam);
        Messenger<S2CLeavePvpTeam>.AddListener(ServerNetEvent.S2CLeavePvpTeam.ToString(), ReceiveS2CLeavePvpTeam);
        Messenger<PushChatPvp>.AddListener(ServerNetEvent.PushChatPvp.ToString(), ReceivePushChatPvp);
        Messenger<S2CPvpMatchCancel>.AddListener(ServerNetEvent.S2CPvpMatchCancel.ToString(), ReceiveS2CPvpMatchCancel);
        Messenger<PushPvpEnterRoom>.AddListener(ServerNetEvent.PushPvpEnterRoom.ToString(), ReceivePushPvpEnterRoom);
        Messenger<S2CPvpMatch>.AddListener(ServerNetEvent.S2CPvpMatch.ToString(), ReceiveS2CPvpMatch);
        Messenger<game.module.friend.S2CFriendList>.AddListener(ServerNetEvent.S2CFriendList.ToString(), ReceiveS2CFriendList);
    }

    /// <summary>
    /// Destroys the chat items, puts the scroll view and timer back to their start state, and
    /// removes the same handlers that OnEnable added.
    /// </summary>
    private void OnDisable()
    {
        ClearChatitem();
        ResetScrollviewChat();

        ResetOtherData();
        Messenger<PushPvpTeam>.RemoveListener(ServerNetEvent.PushPvpTeam.ToString(), ReceivePushPvpTeam);
        Messenger<PushChatPvp>.RemoveListener(ServerNetEvent.PushChatPvp.ToString(), ReceivePushChatPvp);
        Messenger<S2CLeavePvpTeam>.RemoveListener(ServerNetEvent.S2CLeavePvpTeam.ToString(), ReceiveS2CLeavePvpTeam);
        Messenger<S2CPvpMatchCancel>.RemoveListener(ServerNetEvent.S2CPvpMatchCancel.ToString(), ReceiveS2CPvpMatchCancel);
        Messenger<PushPvpEnterRoom>.RemoveListener(ServerNetEvent.PushPvpEnterRoom.ToString(), ReceivePushPvpEnterRoom);
        Messenger<S2CPvpMatch>.RemoveListener(ServerNetEvent.S2CPvpMatch.ToString(), ReceiveS2CPvpMatch);
        Messenger<game.module.friend.S2CFriendList>.RemoveListener(ServerNetEvent.S2CFriendList.ToString(), ReceiveS2CFriendList);
    }

    /// <summary>
    /// Entering a room stops the timer and closes with reason 1, so no tip follows the close.
    /// </summary>
    private void ReceivePushPvpEnterRoom(PushPvpEnterRoom msg)
    {
        m_fCurTime = 0.0f;
        m_nClose = 1;
        isShowTime = false;
        CloseTween(1, 0, 0.2f);
    }

    /// <summary>
    /// Builds an add-friend panel as a child of this panel and hands it the received friend list.
    /// </summary>
    private void ReceiveS2CFriendList(S2CFriendList msg)
    {
        PvpAddFriendPanel addpanel = Singleton<HudManager>.Instance.Create<PvpAddFriendPanel>("PvpPanel/PvpAddFriendPanel", this.transform);
        addpanel.transform.localScale = Vector3.one;
        addpanel.transform.localPosition = Vector3.zero;
        addpanel.gameObject.SetActive(true);
        addpanel.ChangeData(msg.Friend_msg);
    }

    private void ReceiveS2CPvpMatch(S2CPvpMatch msg)
    {
        // On success, m_pBack slides from the right point to the left one, the average wait is
        // shown, the button reads cancel, and the timer starts.
        if (msg.is_success)
        {
            if (!m_pBack.gameObject.activeSelf) { m_pBack.gameObject.SetActive(true); }
            m_pWaitTime.text = CFTools.GetFormatTime(msg.average_wait_time);
            m_pBack.from = m_vtMoveRight;
            m_pBack.to = m_vtMoveLeft;
            m_pBack.Play();
            m_pOKLabel.text = "取消匹配";
            isShowTime = true;
        }
        else
        {
            // On failure, the remaining penalty is kept and shown in an alert. Update rewrites the
            // alert text each frame until its callback clears m_pAlert, which stops the countdown.
            m_fPunishTime = msg.left_punish_time;
            m_pAlert = Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat("sy_pvp_046", CFTools.GetFormatTime((int)msg.left_punish_time)), delegate()
            {
                m_pAlert = null;
            });
        }
    }

    /// <summary>
    /// Reverses the m_pBack slide and resets the timer and the button text to the start state.
    /// </summary>
    private void ReceiveS2CPvpMatchCancel(S2CPvpMatchCancel msg)
    {
        m_pBack.PlayReverse();
        isShowTime = false;
        m_pOKLabel.text = "开始匹配";
        m_fCurTime = 0.0f;
    }

    private void ReceivePushChatPvp(PushChatPvp msg)
    {
        // The sender's name comes from the member list, so a message whose sender_id matches no
        // member adds no chat line.
        for (int i = 0; i < Singleton<SecretCore>.Instance.m_pPvpMember.Count; i++)
        {
            if (Singleton<SecretCore>.Instance.m_pPvpMember[i].id == msg.sender_id)
            {
                CreateChatItem(Singleton<SecretCore>.Instance.m_pPvpMember[i].name, msg.content,false);
                // The input is cleared only when the server echoes the local player's own message,
                // not when it is sent.
                if (msg.sender_id == NetData.mPlayerData.mID)
                {
                    m_pInputlabel.text = string.Empty;
                    m_pChatinput.value = string.Empty;
                }
            }
        }
    }

    private void ReceiveS2CLeavePvpTeam(S2CLeavePvpTeam msg)
    {
        // If a search is running, a cancel request is sent first, through the same handler the
        // dismiss path uses.
        if (isShowTime) { Back_OnClickHandler(m_pBtn_Ok.gameObject); }
        m_nClose = 2;
        CloseTween(1, 1, 0.25f);
        Singleton<SecretCore>.Instance.m_pPvpMember.Clear();

        // After leaving, a C2SPvpViewPanel request is sent through Messenger.
        C2SPvpViewPanel cs = new C2SPvpViewPanel();
        Messenger<C2SPvpViewPanel>.Invoke(ClientNetEvent.C2SPvpViewPanel.ToString(), cs);
    }

    private void ReceivePushPvpTeam(PushPvpTeam msg)
    {
        // The debug logs name the type codes: 1 join, 2 leave, 3 team dismissed, 4 member kicked,
        // 5 match started, 6 match cancelled.
        switch (msg.type)
        {
            case 1:
                Singleton<SecretCore>.Instance.m_pPvpMember.Add(msg.add_player);
                SetJoinPvpTeamInfo(msg.add_player);
                Debug.Log("PushPvpTeam1成员加入");
                break;
            case 2:
                if (Singleton<SecretCore>.Instance.m_pPvpMember.Count <= 0) { return; }
                for (int i = 0; i < Singleton<SecretCore>.Instance.m_pPvpMember.Count; i++)
                {
                    if (Singleton<SecretCore>.Instance.m_pPvpMember[i].id == msg.leave_player_id)
                    {
                        // The slot is cleared before RemoveAt because the leave chat line reads
                        // the name from this list entry.
                        SetLeavePvpTeamInfo(msg.leave_player_id, Singleton<SecretCore>.Instance.m_pPvpMember[i].name);
                        Singleton<SecretCore>.Instance.m_pPvpMember.RemoveAt(i);
                    }
                }
                Debug.Log("PushPvpTeam2成员离开");
                // Repacks the slots so that slot i shows member i after the removal.
                ResetPvpTeamInfo();
                break;
            case 3:
                Singleton<SecretCore>.Instance.m_pPvpMember.Clear();
                // Reason 0 makes the close show the dismiss alert, then the game goes back to the
                // PvP room.
                m_nClose = 0;
                CloseTween(1, 1, 0.25f);
                Debug.Log("PushPvpTeam3队伍解散");
                m_isMaster = false;
                Singleton<GameStatus>.Instance.Go(PartType.PvpRoom);
                break;
        case 4:
                // When the kicked player is the local one, the panel closes like a dismissal but
                // with float tip sy_pvp_033. Otherwise the member is removed the same way as in
                // case 2.
                if (msg.leave_player_id == NetData.mPlayerData.mID)
                {
                    Singleton<SecretCore>.Instance.m_pPvpMember.Clear();
                    m_nClose = 0;
                    CloseTween(1, 1, 0.25f);
                    Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_pvp_033"));
                    Singleton<GameStatus>.Instance.Go(PartType.PvpRoom);
                }
                else
                {
                    if (Singleton<SecretCore>.Instance.m_pPvpMember.Count <= 0) { return; }
                    for (int i = 0; i < Singleton<SecretCore>.Instance.m_pPvpMember.Count; i++)
                    {
                        if (Singleton<SecretCore>.Instance.m_pPvpMember[i].id == msg.leave_player_id)
                        {
                            SetLeavePvpTeamInfo(msg.leave_player_id, Singleton<SecretCore>.Instance.m_pPvpMember[i].name);
                            Singleton<SecretCore>.Instance.m_pPvpMember.RemoveAt(i);
                        }
                    }
                }

                // After the local player is kicked the list is empty, so this call returns at
                // once.
                ResetPvpTeamInfo();
                Debug.Log("PushPvpTeam4成员被踢");
                break;
            case 5:
                // Same slide and timer start as a successful S2CPvpMatch, but the OK label is left
                // as it is and the back button is greyed.
                if (!m_pBack.gameObject.activeSelf) { m_pBack.gameObject.SetActive(true); }
                m_pWaitTime.text = CFTools.GetFormatTime(msg.average_wait_time);
                m_pBack.from = m_vtMoveRight;
                m_pBack.to = m_vtMoveLeft;
                m_pBack.Play();
                isShowTime = true;
                SetButtonGray(m_pBtn_Back, true);
                Debug.Log("PushPvpTeam4开启匹配");
                break;
            case 6:
                // Ends the search and makes the back button usable again.
                m_pBack.PlayReverse();
                isShowTime = false;
                m_fCurTime = 0.0f;
                SetButtonGray(m_pBtn_Back, false);
                Debug.Log("PushPvpTeam6取消匹配");
                break;
        }
    }

    /// <summary>
    /// Turning the collider off stops clicks. The default colour becomes (0,1,1) while greyed and
    /// white otherwise.
    /// </summary>
    private void SetButtonGray(UIButton btn,bool isGray)
    {
        if (null == btn) { return; }
        if (isGray)
        {
            btn.collider.enabled = false;
            btn.defaultColor = new Color(0, 1f, 1);
        }
        else
        {
            btn.collider.enabled = true;
            btn.defaultColor = new Color(1, 1f, 1);
        }
    }

    //解散
    private void ReceiveS2cDismissPvpTeam(S2CDismissPvpTeam msg)
    {
        Debug.Log("解散队伍");
        if (isShowTime) { Back_OnClickHandler(m_pBtn_Ok.gameObject); }
        m_nClose = 0;
        CloseTween(1, 1, 0.25f);
        Singleton<SecretCore>.Instance.m_pPvpMember.Clear();
        Singleton<GameStatus>.Instance.Go(PartType.PvpRoom);
    }

    /// <summary>
    /// Shows the team id, hides the timer strip, resets the timer, fills the slots, and shows the
    /// OK button only to the team master.
    /// </summary>
    private void Init()
    {
        m_pTeamid.text = "队伍ID:" + m_nTeamid.ToString();
        if (m_pBack.gameObject.activeSelf) { m_pBack.gameObject.SetActive(false); }
        ResetOtherData();
        SetPlayerInfo();
        SetMatchBtnShow();
    }

    private void SetMatchBtnShow()
    {
        if (m_isMaster)
        {
            if (!m_pBtn_Ok.gameObject.activeSelf) { m_pBtn_Ok.gameObject.SetActive(true); }
        }
        else
        {
            if (m_pBtn_Ok.gameObject.activeSelf) { m_pBtn_Ok.gameObject.SetActive(false); }
        }
    }

    /// <summary>
    /// Starts a team with the given player as its only member and as master. The member is
    /// appended, so it relies on the clear done in OnEnable.
    /// </summary>
    public void ChangeData(BeanPvpTeamPlayer pvpmember,int teamid,int type)
    {
        Singleton<SecretCore>.Instance.m_pPvpMember.Add(pvpmember);
        m_nTeamid = teamid;
        m_nMatchType = type;
        m_nselfPvpid = pvpmember.id;
        m_isMaster = true;
        Init();
    }

    /// <summary>
    /// Replaces the shared list reference with the caller's list, so later Add and RemoveAt calls
    /// change that same list. m_isMaster and m_nselfPvpid are not set here.
    /// </summary>
    public void ChangeData(List<BeanPvpTeamPlayer> pvpteamlist, int teamid,int type)
    {
        Singleton<SecretCore>.Instance.m_pPvpMember = pvpteamlist;
        m_nTeamid = teamid;
        m_nMatchType = type;
        Init();
    }


    private void Update()
    {
        if (isShowTime)
        {
            m_fCurTime += Time.deltaTime;
            // Under one second shows 00:00. After that, whole seconds are formatted, so 75.8
            // seconds is passed as 75.
            if (m_fCurTime < 1)
            {
                m_pMatchTime.text = "00:00";
            }
            else
            {
                m_pMatchTime.text = CFTools.GetFormatTime((int)m_fCurTime);
            }
        }
        if (null != m_pAlert)
        {
            m_fPunishTime -= Time.deltaTime;
            // Clamped so the alert never shows a negative time.
            if (m_fPunishTime <= 0) { m_fPunishTime = 0.0f; }
            m_pAlert.PvpLab_Msg.text = Locallanguage.GetFormat("sy_pvp_046", CFTools.GetFormatTime((int)m_fPunishTime));
        }
    }

    /// <summary>
    /// Fills the first empty slot and adds a system join line. If every slot is taken, nothing
    /// changes and no line is added.
    /// </summary>
    private void SetJoinPvpTeamInfo(BeanPvpTeamPlayer pvpteam)
    {
        if (m_pPvpTeamList.Count <= 0) { return; }
        for (int i = 0; i < m_pPvpTeamList.Count; i++)
        {
            if (!m_pPvpTeamList[i].IsHasPlayer)
            {
                m_pPvpTeamList[i].ChangeData(pvpteam,m_isMaster);
                CreateChatItem(string.Empty, Locallanguage.GetFormat("sy_pvp_015", pvpteam.name), true);
                break;
            }
        }
    }

    /// <summary>
    /// Every slot whose id matches is emptied through the ChangeData(bool) overload, and a leave
    /// line is added for it.
    /// </summary>
    private void SetLeavePvpTeamInfo(int id,string name)
    {
        if (m_pPvpTeamList.Count <= 0) { return; }
        for (int i = 0; i < m_pPvpTeamList.Count; i++)
        {
            if (m_pPvpTeamList[i].id == id)
            {
                m_pPvpTeamList[i].ChangeData(m_isMaster);
                CreateChatItem(string.Empty, name + " 离开队伍..", true);
            }
        }
    }

    /// <summary>
    /// Slot i gets member i and later slots are emptied. For example, with 3 slots and 2 members,
    /// slots 0 and 1 are filled and slot 2 is emptied. An empty member list leaves the slots
    /// untouched.
    /// </summary>
    private void ResetPvpTeamInfo()
    {
        if (m_pPvpTeamList.Count <= 0) { return; }
        if (Singleton<SecretCore>.Instance.m_pPvpMember.Count <= 0) { return; }
        for (int i = 0; i < m_pPvpTeamList.Count; i++)
        {
            if (i < Singleton<SecretCore>.Instance.m_pPvpMember.Count)
            {
                m_pPvpTeamList[i].ChangeData(Singleton<SecretCore>.Instance.m_pPvpMember[i], Singleton<SecretCore>.Instance.m_pPvpMember[i].id==m_nselfPvpid?false:m_isMaster);
            }
            else
            {
                m_pPvpTeamList[i].ChangeData(m_isMaster);
            }
        }
    }

    /// <summary>
    /// Fills the slots like ResetPvpTeamInfo and also adds a system join line for each listed
    /// member.
    /// </summary>
    private void SetPlayerInfo()
    {
        if (m_pPvpTeamList.Count <= 0) { return; }
        if (Singleton<SecretCore>.Instance.m_pPvpMember.Count <= 0) { return; }
        for (int i = 0; i < m_pPvpTeamList.Count; i++)
        {
            if (i <= Singleton<SecretCore>.Instance.m_pPvpMember.Count - 1)
            {
                m_pPvpTeamList[i].ChangeData(Singleton<SecretCore>.Instance.m_pPvpMember[i],Singleton<SecretCore>.Instance.m_pPvpMember[i].id==m_nselfPvpid?false:m_isMaster);
                CreateChatItem(Singleton<SecretCore>.Instance.m_pPvpMember[i].name, Locallanguage.GetFormat("sy_pvp_015", Singleton<SecretCore>.Instance.m_pPvpMember[i].name), true);
            }
            else
            {
                m_pPvpTeamList[i].ChangeData(m_isMaster);
            }
        }
    }

    //重置时间等参数
    private void ResetOtherData()
    {
        m_pBack.transform.localPosition = m_vtMoveRight;
        isShowTime = false;
        m_fCurTime = 0;
    }

    /// <summary>
    /// The button only sends a request after confirmation. A search in progress asks with
    /// sy_pvp_010 then leaves, a master dismisses, and any other member leaves. The panel itself
    /// closes when the server reply arrives.
    /// </summary>
    private void Close_OnClickHandler(GameObject target)
    {
        if (null == target) { return; }
        if (isShowTime)
        {
            AlertPanel holdpanel = Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("sy_pvp_010"), delegate(AlertBtnType alertbtntype)
            {
                if (alertbtntype == AlertBtnType.Yes)
                {
                    C2SLeavePvpTeam cs = new C2SLeavePvpTeam();
                    Messenger<C2SLeavePvpTeam>.Invoke(ClientNetEvent.C2SLeavePvpTeam.ToString(), cs);

                }
            });
        }
        else
        {
            if (m_isMaster)
            {
                AlertPanel holdpanel = Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("sy_pvp_030"), delegate(AlertBtnType alertbtntype)
                {
                    if (alertbtntype == AlertBtnType.Yes)
                    {
                        C2SDismissPvpTeam cs = new C2SDismissPvpTeam();
                        Messenger<C2SDismissPvpTeam>.Invoke(ClientNetEvent.C2SDismissPvpTeam.ToString(), cs);
                    }
                });
            }
            else
            {
                AlertPanel holdpanel = Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("sy_pvp_029"), delegate(AlertBtnType alertbtntype)
                {
                    if (alertbtntype == AlertBtnType.Yes)
                    {
                        C2SLeavePvpTeam cs = new C2SLeavePvpTeam();
                        Messenger<C2SLeavePvpTeam>.Invoke(ClientNetEvent.C2SLeavePvpTeam.ToString(), cs);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Toggles between cancel and start. Starting sends a match request with type 2.
    /// </summary>
    private void BtnOk_OnClickHandler(GameObject target)
    {
        if (null == target) { return; }
        if (isShowTime)
        {
            C2SPvpMatchCancel cs = new C2SPvpMatchCancel();
            Messenger<C2SPvpMatchCancel>.Invoke(ClientNetEvent.C2SPvpMatchCancel.ToString(), cs);
        }
        else
        {
            C2SPvpMatch cs = new C2SPvpMatch();
            cs.type = 2;
            Messenger<C2SPvpMatch>.Invoke(ClientNetEvent.C2SPvpMatch.ToString(), cs);
        }
    }

    /// <summary>
    /// Sends a cancel whatever the state. Callers pass a non-null GameObject because a null target
    /// returns early.
    /// </summary>
    private void Back_OnClickHandler(GameObject target)
    {
        if (null == target) { return; }
        C2SPvpMatchCancel cs = new C2SPvpMatchCancel();
        Messenger<C2SPvpMatchCancel>.Invoke(ClientNetEvent.C2SPvpMatchCancel.ToString(), cs);
    }

    private void Send_OnClickHandler(GameObject target)
    {
        if (null == target) { return; }
        // The check reads the label text, so an empty label shows tip co_058 and nothing is sent.
        if (m_pInputlabel.text == string.Empty)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("co_058"));
            return;
        }
        C2SChatPvp cs = new C2SChatPvp();
        cs.content = m_pInputlabel.text;
        Messenger<C2SChatPvp>.Invoke(ClientNetEvent.C2SChatPvp.ToString(), cs);
    }

    /// <summary>
    /// Items stack downward. With items 24 high, each adds 26, so after nine items the height is
    /// 234 and the view shifts by 234 − 220 = 14.
    /// </summary>
    public void CreateChatItem(string name, string value,bool isSystem)
    {
        if (null == m_pChatItem) { return; }
        // The template is cloned and activated, so it can stay inactive in the scene.
        PvpChatItem item = Instantiate(m_pChatItem) as PvpChatItem;
        item.gameObject.SetActive(true);
        item.transform.SetParent(m_pChatParent);
        item.transform.localScale = Vector3.one;
        if (isSystem)
        {
            item.SystemData(value);
        }
        else
        {
            item.ChangeData(name, value);
        }
        item.transform.localPosition = new Vector3(0f, -m_nChatHeight, 0);
        m_pChatList.Add(item);
        m_nChatHeight += item.m_pName.height + 2;
        if (m_nChatHeight > 220) { ScrollviewchatReset(m_nChatHeight - 220); }
    }

    /// <summary>
    /// Raises the view by hight and offsets the clip by −hight, so the clip window stays in place
    /// while the newest lines move into it. The base position (154, −61) is the one that
    /// ResetScrollviewChat restores.
    /// </summary>
    private void ScrollviewchatReset(int hight)
    {
        if (null == m_pChatScrollView) { return; }
        m_pChatScrollView.ResetPosition();
        m_pChatScrollView.transform.localPosition = new Vector3(154, -61 + hight, 0);
        m_pChatScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0 - hight);
    }

    /// <summary>
    /// Destroys every chat item and zeroes the running height, so the next item starts at the top
    /// again.
    /// </summary>
    private void ClearChatitem()
    {
        if (m_pChatList.Count <= 0) { return; }
        for (int i = 0; i < m_pChatList.Count; i++)
        {
            Destroy(m_pChatList[i].gameObject);
        }
        m_pChatList.Clear();
        m_nChatHeight = 0;
    }

    /// <summary>
    /// Puts the scroll view back at its base position with no clip offset, undoing any shift made
    /// by ScrollviewchatReset.
    /// </summary>
    private void ResetScrollviewChat()
    {
        if (null == m_pChatScrollView) { return; }
        m_pChatScrollView.ResetPosition();
        m_pChatScrollView.transform.localPosition = new Vector3(154, -61, 0);
        m_pChatScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
        m_nScrollHeight = 0;
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    public override void CloseTween(float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
    {
        // The base tween runs first. The scale is then forced to one and shrinks to zero with an
        // ease-in-back over the same duration.
        base.CloseTween(from, to, duration, delay);
        gameObject.transform.localScale = Vector3.one;
        iTween.ScaleTo(gameObject, iTween.Hash(
            "scale", Vector3.zero,
            "islocal", true,
            "time", duration,
            "easetype", iTween.EaseType.easeInBack,
            "oncompletetarget", gameObject
        ));
    }

    /// <summary>
    /// 打开/显示窗口
    /// </summary>
    public override void OpenTween(float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
    {
        // The base tween runs first. The scale starts at zero and grows to one with an
        // ease-out-back over the same duration.
        base.OpenTween(from, to, duration, delay);
        gameObject.transform.localScale = Vector3.zero;
        iTween.ScaleTo(this.gameObject, iTween.Hash(
                   "scale", Vector3.one,
                   "islocal", true,
                   "time", duration,
                   "easetype", iTween.EaseType.easeOutBack,
                   "oncompletetarget", gameObject
                   ));
    }
    /// <summary>
    /// 动画播放完成执行
    /// </summary>
    protected override void OnEndTweenAlphaCompleteHandler()
    {
        base.OnEndTweenAlphaCompleteHandler();
        // Unity's Destroy takes effect at the end of the frame, so the tip code below still runs.
        Destroy(gameObject);
        if (m_nClose == 0)
        {
            AlertPanel holdpanel = Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("sy_pvp_032"), delegate()
            {

            });
        }else if (m_nClose == 2)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_pvp_034"));
        }
        m_nClose = -1;
    }
}
