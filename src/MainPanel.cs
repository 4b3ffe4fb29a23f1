/*
 * Drives the main town screen and its side message list. MainPanel sets up the battle button, the
 * top tab bar and the match timer each time it is enabled. It listens for player-data and
 * activity-button broadcasts, and on disable it removes those listeners and collapses the message
 * and chat panels. When the level changes inside a guide step range, it reopens the level guide
 * after a short delay. MessageCenterPanel builds one MessageCenterItem per stored message, newest
 * at the top, and slides itself in and out. Each item shows its message; a click acts on the
 * message type, marks it read, saves every message to PlayerPrefs and broadcasts whether unread
 * ones remain, which makes the panel rebuild its list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using game.module.question;

using System.Linq;
using game.module.battle;


public class MainPanel : BasePanelScript
{
    public FunctionBarContent functionBarContent;
    public PlayerHeadContent playerHeadContent;
    public ActivityContent activityContent;
    public UIButton Btn_Battle;
    public UISprite Btn_BattleIcon;
    public UISprite Spr_BattleEffect;
    public Transform Effect_UI_Town_Battle;

    public PvpMatchingTimePanel matchtimepanel;

    /// <summary>
    /// Fetched from Btn_BattleIcon on each enable; OnBattlePressHandler turns it off while the
    /// button is held.
    /// </summary>
    TweenPosition _TweenPosition;

    /// <summary>
    /// Created on the first enable only and kept across later enables.
    /// </summary>
    GameObject topTabBar;

    /// <summary>
    /// Unity runs Start once per component, so the activity jump and the receipt check happen on
    /// first activation, not on every enable; the jump is skipped while a module guide is running.
    /// </summary>
    void Start()
    {
        if (!Singleton<ModuleGuideManager>.Instance.IsGuiding())
        {
            Singleton<GameStatus>.Instance.Go(PartType.OperationalActivityGrenaral);
        }

        CheckPayType();
    }

	public override void OnBaseEnable ()
	{
		base.OnBaseEnable ();

        Debug.Log("===============MainPanel================");
		// Resets the time scale to 1 on every enable, so tweens and timers on this screen run at
		// normal speed.
		Time.timeScale = 1;

        // The timer panel is visible only when the match type is neither None nor Matching;
        // MessageCenterItem uses the same test to decide that a match is underway.
        if (Singleton<SecretCore>.Instance.m_pMatchType != MatchType.None && Singleton<SecretCore>.Instance.m_pMatchType != MatchType.Matching)
        {
            matchtimepanel.gameObject.SetActive(true);
        }
        else
        {
            matchtimepanel.gameObject.SetActive(false);
        }

        // Paired with the RemoveListener call in OnBaseDisable on the same channel name.
        Messenger<PropertyType>.AddListener(MainChannel.Get("PlayerDataChanged"), OnPlayerDataChangedHandler);

        _TweenPosition = Btn_BattleIcon.gameObject.GetComponent<TweenPosition>();

        if (topTabBar == null)
        {
            topTabBar = TopTabPanel.Show(transform, TabModelType.TopTabToMain, TopTabType.GoldCoin, TopTabType.Diamond, TopTabType.Tili);
        }

        Singleton<NameManager>.Instance.SaveBeginGuideBtn(Btn_Battle.gameObject, "gotobattlemap_btn");
        // Handlers are assigned with =, which replaces any earlier ones, so repeated enables do
        // not stack click or press handlers.
        UIEventListener.Get(Btn_Battle.gameObject).onClick = OnBattleClickHandler;
        UIEventListener.Get(Btn_Battle.gameObject).onPress = OnBattlePressHandler;

        // Both effects start hidden. The "TipToBtnBattle" timer entry calls
        // ShowBtnBattleTipHandler, which shows them again, and OnBaseDisable clears the entry by
        // that name.
        Effect_UI_Town_Battle.gameObject.SetActive(false);
        Spr_BattleEffect.gameObject.SetActive(false);
        Singleton<TimerInterval>.Instance.Add("TipToBtnBattle", ShowBtnBattleTipHandler, 0f, 0f, 1);

        // The same callback is handed both to LoadHelper and to a 0.5-second TimerAction delay.
        if (currentGuideID != NetData.mPlayerData.mGuildID)
        {
            Singleton<LoadHelper>.Instance.Add(delayDosometing);
            SingletonUnity<TimerAction>.Instance.DoAction(0.5f, delayDosometing);
        }

		Messenger<PartType, bool>.AddListener(MainChannel.Get("ActivityButtonActiveChanged"), OnActivityButtonActiveChangedHandler);

	}

    /// <summary>
    /// Starts at -1, so the first enable runs the level-guide check unless mGuildID is itself -1.
    /// </summary>
    int currentGuideID = -1;
    /// <summary>
    /// Records the current value before broadcasting, so later enables skip the check until
    /// mGuildID changes.
    /// </summary>
    void delayDosometing()
    {
        currentGuideID = NetData.mPlayerData.mGuildID;
        Messenger.Invoke(GuideChannel.Get(GuideMsg.CheckLvGuide));
    }


    /// <summary>
    /// Sends one C2SIosVerify message, with locale "cn", for each stored receipt. A null or empty
    /// list sends nothing, and the list is not cleared here.
    /// </summary>
    void CheckPayType()
    {
        if (TALNORELLogin.Instance.payreceipts == null || TALNORELLogin.Instance.payreceipts.Count <= 0)
        {
            return;
        }

        foreach (string receipt in TALNORELLogin.Instance.payreceipts)
        {
            C2SIosVerify msgobject = new C2SIosVerify();
            msgobject.locale = "cn";
            msgobject.receipt = receipt;
            Messenger<C2SIosVerify>.Invoke(ClientNetEvent.C2SIosVerify.ToString(), msgobject);

        }
    }

	public override void OnBaseStart ()
	{
		base.OnBaseStart ();

	}

    void ShowBtnBattleTipHandler()
    {
        ShowFirstChapterPass();
        Effect_UI_Town_Battle.gameObject.SetActive(true);
    }

    /// <summary>
    /// Reads the last stage in the Normal stage list of map (0, 0); the effect sprite stays visible
    /// while that stage's state is anything but Open.
    /// </summary>
    void ShowFirstChapterPass()
    {
        MapPlusInfo mapPlusInfo = Singleton<WorldCore>.Instance.GetMapPlusInfo(0, 0);
        MapInfo mapInfo = mapPlusInfo.stageDic[StageType.Normal];
        StageInfo stageInfo = mapInfo.stageList[mapInfo.stageList.Count - 1];

        Spr_BattleEffect.gameObject.SetActive(stageInfo.state != ButtonStateType.Open);
    }

    /// <summary>
    /// Undoes the listener and timer registrations made in OnBaseEnable, then collapses the message
    /// and chat panels.
    /// </summary>
    public override void OnBaseDisable()
    {
        base.OnBaseDisable();

        Messenger<PropertyType>.RemoveListener(MainChannel.Get("PlayerDataChanged"), OnPlayerDataChangedHandler);

        Singleton<TimerInterval>.Instance.Clear("TipToBtnBattle");

		Messenger<PartType, bool>.RemoveListener(MainChannel.Get("ActivityButtonActiveChanged"), OnActivityButtonActiveChangedHandler);

        SetMessagecenterpanel();
    }

    /// <summary>
    /// Each panel that is found is moved back to its local origin and flagged collapsed. The
    /// Collapse setter only stores the flag, so resetting the position here keeps the flag and the
    /// position matching for the next OpenMessageCenter.
    /// </summary>
    void SetMessagecenterpanel()
    {
        MessageCenterPanel messagecenterpanel = UIManager.mInstance.GetTarget<MessageCenterPanel>(HudType.MessageCenterPanel);
        if (null != messagecenterpanel)
        {
            messagecenterpanel.transform.localPosition = Vector3.zero;
            messagecenterpanel.Collapse = true;
        }

        ChatInterfaceScript chatpanelscript = UIManager.mInstance.GetTarget<ChatInterfaceScript>(HudType.ChatPanel);

        if (null != chatpanelscript)
        {
            chatpanelscript.transform.localPosition = Vector3.zero;
            chatpanelscript.isCollapse = true;
        }
    }



    /// <summary>
    /// Clears the backtrack stack before going to the world map.
    /// </summary>
    void OnBattleClickHandler(GameObject go)
    {
		Singleton<BacktrackManager>.Instance.ClearStack(PartType.NULL);
		Singleton<GameStatus>.Instance.Go(PartType.WorldMap);
    }

    /// <summary>
    /// While the button is held (state true), the effect is hidden and the icon tween stops;
    /// releasing it restores both.
    /// </summary>
    void OnBattlePressHandler(GameObject go, bool state)
    {
        Effect_UI_Town_Battle.gameObject.SetActive(!state);
        _TweenPosition.enabled = !state;
    }

    void OnPlayerDataChangedHandler(PropertyType propertyType)
    {
        // The step range excludes the lower bound and includes the upper one. With qiangzhiMaxStep
        // 10 and lvlMaxStep 20, a LEVEL change fires the check for IDs 11 through 20 but not for
        // 10 or 21.
        if (propertyType == PropertyType.LEVEL
            && !SingletonUnity<GameManager>.Instance.CloseGuide
            && NetData.mPlayerData.mGuildID > Singleton<ModuleGuideCore>.Instance.qiangzhiMaxStep
            && NetData.mPlayerData.mGuildID <= Singleton<ModuleGuideCore>.Instance.lvlMaxStep)
        {
			// If the game is on the Task part, the task panel is closed before the delayed guide
			// check.
			if (Singleton<GameStatus>.Instance.Status == PartType.Task)
			{
				UIManager.mInstance.Close(HudType.TaskPanel, PanelCloseType.None);
			}

            SingletonUnity<TimerAction>.Instance.DoAction(0.5f, CheckLvGuide);
        }
    }
    void CheckLvGuide()
    {
		// The mask opens before the check, which is why the early return below has to close it
		// again.
		UIManager.mInstance.AddOpen(HudType.GuideMask);

        // The guide check is skipped when no node is saved and the guide is already on its last
        // node. The mask opened above is closed in that case.
        if (!Singleton<ModuleGuideManager>.Instance.hasSaveNode && Singleton<ModuleGuideManager>.Instance.isLastNode())
        {
            UIManager.mInstance.Close(HudType.GuideMask);
            return;
        }
        Messenger.Invoke(GuideChannel.Get(GuideMsg.CheckLvGuide));
    }

	void OnActivityButtonActiveChangedHandler(PartType partType, bool isActived)
	{
		activityContent.SetBtnActived(partType, isActived);
	}
}

//消息中心item

public class MessageCenterItem : MonoBehaviour
{
    public UISprite m_pTypeSpr;
    public UILabel m_pTypelab;
    public UILabel m_pContent;
    public UILabel m_pTime;
    public UISprite m_pSprDi;
    public UISprite m_pTitle;
    private DateTime recordTime;
    public int nIndex = -1;

    public TALNORELLogin.MessageCenter m_pMessage;


    /// <summary>
    /// Stores the message and redraws the item. RefreshMessageItem reuses items through this
    /// method, so Init has to reset everything it changes.
    /// </summary>
    public void ChangeData(TALNORELLogin.MessageCenter _message)
    {
        m_pMessage = _message;
        Init();
    }

    void Init()
    {
        // The height goes back to a base of 60 before the content-based growth at the end of Init,
        // so a reused item does not keep adding height.
        m_pSprDi.height = 60;

        // Types 1 and 4 share one look. Any type without a case keeps whatever tint and label text
        // the item already had.
        switch (m_pMessage.type)
        {
            case 1:
            case 4:
                m_pTypeSpr.color = new Color(1f/255, 1, 1f/255);
                m_pTypelab.color = new Color(1f/255, 1, 1f/255);
                m_pTypelab.text = Locallanguage.Get("sy_friend001");
                break;
            case 2:
                m_pTypeSpr.color = new Color(1, 1f/255,1);
                m_pTypelab.color = new Color(1, 1f/255,1);
                m_pTypelab.text = Locallanguage.Get("sy_message_001");
                break;
            case 3:
                m_pTypeSpr.color = new Color(1, 1, 1f/255);
                m_pTypelab.color = new Color(1, 1, 1f/255);
                m_pTypelab.text = Locallanguage.Get("sy_godswar_002");
                break;
            case 5:
                m_pTypeSpr.color = new Color(1f / 255, 1, 1);
                m_pTypelab.color = new Color(1f / 255, 1, 1);
                m_pTypelab.text = Locallanguage.Get("bu_104");
                break;
            case 6:
                m_pTypeSpr.color = new Color(1, 1, 1f / 255);
                m_pTypelab.color = new Color(1, 1, 1f / 255);
                m_pTypelab.text = Locallanguage.Get("ui_007");
                break;
        }

        // The unread marker is shown while the message is not read.
        m_pTitle.gameObject.SetActive(!m_pMessage.isread);

        m_pContent.text = m_pMessage.Content;

        // Both values use integer division of the same time difference. A difference of 7200 gives
        // 2 and 120; a difference of 200000 gives 55 and 3333.
        long minuteTime = (SingletonUnity<GameManager>.Instance.serverTime - m_pMessage.time) / 3600;
        long minuteTime2 = (SingletonUnity<GameManager>.Instance.serverTime - m_pMessage.time) / 60;

        // A first value of 72 or more always shows 3. Otherwise, 200000 gives 55, which is at
        // least 24, so 55 / 24 = 2 is formatted into "sy_jjc_46".
        if (minuteTime >= 24 * 3)
        {
            m_pTime.text = Locallanguage.GetFormat("sy_jjc_46", 3) + "前";
        }
        else if (minuteTime >= 24)
        {
            m_pTime.text = Locallanguage.GetFormat("sy_jjc_46", minuteTime / 24) + "前";
        }
        else if (minuteTime2 >= 60)
        {
            // A difference of 7200 gives a second value of 120, shown as 120 / 60 = 2. Values
            // below 60 are shown as they are with "sy_jjc_33".
            m_pTime.text = Locallanguage.GetFormat("sy_jjc_45", minuteTime2 / 60) + "前";
        }
        else
        {
            m_pTime.text = Locallanguage.GetFormat("sy_jjc_33", minuteTime2) + "前";
        }


        // The item grows with its text. A content height of 78 gives 60 + 78 - 26 = 112.
        // CreateItem reads this height to place the next item.
        m_pSprDi.height += m_pContent.height - 26;
        UIEventListener.Get(m_pSprDi.gameObject).onClick = OnClickHandler;
    }


    /// <summary>
    /// Clicks are ignored while a module guide is running.
    /// </summary>
    void OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        if (Singleton<ModuleGuideManager>.Instance.IsGuiding())
        {
            return;
        }

        if (m_pTitle.gameObject.activeSelf)
        {
            m_pTitle.gameObject.SetActive(false);
        }

        // Type 4, and any type without a case, only go on to the mark-read step below.
        switch (m_pMessage.type)
        {
            case 1:
                FriendsMainPanel _friendsMainPanel = UIManager.mInstance.AddOpen<FriendsMainPanel>(HudType.FriendsPanel);
                _friendsMainPanel.OpenFriendRequestPanel();
                break;
            case 2:
                // The alert shows the sender name and team_id; any answer other than Yes ends the
                // click there.
                Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat("sy_message_002", m_pMessage.name, m_pMessage.team_id), (AlertBtnType alertbtntype) =>
                {
                    if (alertbtntype != AlertBtnType.Yes)
                    {
                        return;
                    }

                    // During a running match, a second Yes is needed. The current match is then
                    // cancelled with the message for its type (other match types send no cancel),
                    // and the join request is sent afterwards in every case.
                    if (Singleton<SecretCore>.Instance.m_pMatchType != MatchType.None
                        && Singleton<SecretCore>.Instance.m_pMatchType != MatchType.Matching)
                    {
                        Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("sy_match_001"), (AlertBtnType alertbtntype1) =>
                        {
                            if (alertbtntype1 != AlertBtnType.Yes)
                            {
                                return;
                            }

                            switch (Singleton<SecretCore>.Instance.m_pMatchType)
                            {
                                case MatchType.Godswar:
                                    //取消匹配好友 
                                    C2SCraftCancelMatch msgSender5 = new C2SCraftCancelMatch();
                                    Messenger<C2SCraftCancelMatch>.Invoke(ClientNetEvent.C2SCraftCancelMatch.ToString(), msgSender5);

                                    break;
                                case MatchType.Pvp:
                                    //取消匹配好友 
                                    C2SPvpMatchCancel msgSender6 = new C2SPvpMatchCancel();
                                    Messenger<C2SPvpMatchCancel>.Invoke(ClientNetEvent.C2SPvpMatchCancel.ToString(), msgSender6);

                                    break;
                            }

                            //加入组队
                            C2SJoinPvpTeam msgSender = new C2SJoinPvpTeam();
                            msgSender.team_id = m_pMessage.team_id;
                            Messenger<C2SJoinPvpTeam>.Invoke(ClientNetEvent.C2SJoinPvpTeam.ToString(), msgSender);

                        });
                    }
                    else
                    {
                        //加入组队
                        C2SJoinPvpTeam msgSender = new C2SJoinPvpTeam();
                        msgSender.team_id = m_pMessage.team_id;
                        Messenger<C2SJoinPvpTeam>.Invoke(ClientNetEvent.C2SJoinPvpTeam.ToString(), msgSender);
                    }
                });
                break;
            case 3:
                // Copies the message's player fields into a PushCraftInvite for the invite panel.
                GodsWarInvitePanel _godsWarInvitePanel = UIManager.mInstance.AddOpen<GodsWarInvitePanel>(HudType.GodsWarInvitePanel);

                PushCraftInvite tempPushCraftInvite = new PushCraftInvite();
                tempPushCraftInvite.head_frame = m_pMessage.head_frame;
                tempPushCraftInvite.head_icon = m_pMessage.head_icon;
                tempPushCraftInvite.player_id = m_pMessage.player_id;
                tempPushCraftInvite.player_level = m_pMessage.player_level;
                tempPushCraftInvite.craft_level = m_pMessage.craft_level;
                tempPushCraftInvite.name = m_pMessage.name;


                _godsWarInvitePanel.ChangeData(tempPushCraftInvite);
                break;
            case 5:
                Singleton<GameStatus>.Instance.Go(PartType.Task);
                break;
            case 6:
                Singleton<GameStatus>.Instance.Go(PartType.PvpEntrances);
                break;
        }
        //save message
        m_pMessage.isread = true;
        // Marking as read and saving run right after the switch, so a type 2 message is saved as
        // read before its alert is answered. The whole list is serialized under "MessageCenter"
        // plus the player ID, giving each player a separate record.
        PlayerPrefs.SetString("MessageCenter" + NetData.mPlayerData.mID.ToString(), DeJson.Serializer.Serialize(TALNORELLogin.Instance.gameMessages.ToArray(), false,false));

        // Broadcasting true makes MessageCenterPanel rebuild all items, including this one; false
        // only hides the panel's unread marker.
        if (TALNORELLogin.Instance.CheckIsAllRead())
        {
            Messenger<bool>.Invoke(MainChannel.Get("NewMsgToMain"), false);
        }
        else
        {
            Messenger<bool>.Invoke(MainChannel.Get("NewMsgToMain"), true);
        }
    }

}

public class MessageCenterPanel : BasePanelScript
{
    public MessageCenterItem messageitem;
    public UISprite m_pCollapseBtn;
    public UIScrollView scrollview;
    public UILabel m_pNoMessage;
    public UISprite spr_BG;
    public UISprite m_pTitle;
    public UISprite m_pBtnReadAll;
    /// <summary>
    /// Starts true and is flipped only when a slide tween finishes.
    /// </summary>
    bool isCollapse = true;

    /// <summary>
    /// Items in display order: index 0 holds the newest message.
    /// </summary>
    List<MessageCenterItem> m_pMessageitemList = new List<MessageCenterItem>();
    public bool Collapse
    {
        get { return isCollapse; }
        set { isCollapse = value; }
    }

    /// <summary>
    /// Items are built on every enable, and OnDisable destroys them and removes the listener.
    /// </summary>
    void OnEnable()
    {
        UIEventListener.Get(m_pCollapseBtn.gameObject).onClick = Collapse_OnClickHandler;
        UIEventListener.Get(m_pBtnReadAll.gameObject).onClick = BtnAllRead_OnClickHandler;
        Messenger<bool>.AddListener(MainChannel.Get("NewMsgToMain"), OnNewMsgToMainHandler);

        Init();
    }

    void OnDisable()
    {

        ClearItem();
        Messenger<bool>.RemoveListener(MainChannel.Get("NewMsgToMain"), OnNewMsgToMainHandler);
    }


    //重置面板点击事件
    void Collapse_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }

        OpenMessageCenter();
    }

    /// <summary>
    /// Marks every message read and saves under the same key as a single click. It then refreshes
    /// the existing items in place instead of rebuilding them, and broadcasts nothing.
    /// </summary>
    void BtnAllRead_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        foreach (TALNORELLogin.MessageCenter message in TALNORELLogin.Instance.gameMessages)
        {
            if (!message.isread)
            {
                message.isread = true;
            }
        }
        //save
        PlayerPrefs.SetString("MessageCenter" + NetData.mPlayerData.mID.ToString(), DeJson.Serializer.Serialize(TALNORELLogin.Instance.gameMessages.ToArray(), false, false));

        //刷新页面
        RefreshMessageItem();
        m_pTitle.gameObject.SetActive(false);
    }

    /// <summary>
    /// Item i shows message Length-1-i, the same order CreateItem uses. With 5 messages and 3
    /// items, the items show messages 4, 3 and 2; items beyond the message count keep their old
    /// data.
    /// </summary>
    void RefreshMessageItem()
    {
        TALNORELLogin.MessageCenter[] message_list = TALNORELLogin.Instance.gameMessages.ToArray();

        for (int i = 0; i < m_pMessageitemList.Count; i++)
        {
            if (i < message_list.Length)
            {
                m_pMessageitemList[i].ChangeData(message_list[message_list.Length - 1 - i]);
            }
        }
    }

    /// <summary>
    /// Only a true value rebuilds the list.
    /// </summary>
    void OnNewMsgToMainHandler(bool ishas)
    {
        m_pTitle.gameObject.SetActive(ishas);
        if (ishas)
        {
            CreateItem();
        }
    }

    /// <summary>
    /// With no messages, only the empty label is shown and no items are created.
    /// </summary>
    void Init()
    {
        if (TALNORELLogin.Instance.gameMessages == null || TALNORELLogin.Instance.gameMessages.Count <= 0)
        {
            m_pNoMessage.gameObject.SetActive(true);
            return;
        }

        if (TALNORELLogin.Instance.CheckIsAllRead())
        {
            m_pTitle.gameObject.SetActive(false);
        }
        else
        {
            m_pTitle.gameObject.SetActive(true);
        }

        CreateItem();
    }

    void CreateItem()
    {
        // Existing items are destroyed first, so the list never holds duplicates.
        ClearItem();

        MessageCenterItem prev = null;
        float nextY = 0f;

        m_pNoMessage.gameObject.SetActive(false);

        TALNORELLogin.MessageCenter[] message_list = TALNORELLogin.Instance.gameMessages.ToArray();

        // Walks the list backwards, so the last message in gameMessages is placed at the top.
        for (int i = message_list.Length - 1; i >= 0; i--)
        {
            MessageCenterItem _tempItem = Instantiate(messageitem) as MessageCenterItem;
            _tempItem.transform.SetParent(scrollview.transform);
            _tempItem.transform.localScale = Vector3.one;

            if (prev != null)
            {
                // Each item sits 2 units below the bottom of the one above it. A first item at y 0
                // with height 60 puts the second at -62. This depends on ChangeData of the
                // previous item having already set its height.
                nextY = prev.transform.localPosition.y - prev.m_pSprDi.height - 2;
            }

            _tempItem.transform.localPosition = new Vector3(0, nextY, 0);
            _tempItem.gameObject.SetActive(true);

            _tempItem.ChangeData(message_list[i]);

            m_pMessageitemList.Add(_tempItem);

            prev = _tempItem;
        }

    }

    /// <summary>
    /// Slides left by the background width when expanded and right by the same width when
    /// collapsed, over 0.25 s. The flag changes only in the completion handler.
    /// </summary>
    public void OpenMessageCenter()
    {
        if (!isCollapse)
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.localPosition.x - spr_BG.width, "islocal", true, "easetype", iTween.EaseType.easeOutCubic, "time", 0.25f, "oncompletetarget", gameObject, "oncomplete", "iTweenCollapseFinishHandler"));
        }
        else
        {
            m_pCollapseBtn.parent.SetAnchor(m_pCollapseBtn.parent.gameObject, 0, 0, 0, 0);
            iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.localPosition.x + spr_BG.width, "islocal", true, "easetype", iTween.EaseType.easeOutCubic, "time", 0.25f, "oncompletetarget", gameObject, "oncomplete", "iTweenCollapseFinishHandler"));
        }
    }

    /// <summary>
    /// iTween calls this by its name through "oncomplete", so renaming the method breaks the
    /// callback. The expanded state uses render queue 3150 and the collapsed state 3100.
    /// </summary>
    void iTweenCollapseFinishHandler()
    {
        isCollapse = !isCollapse;
        if (!isCollapse)
        {
            SetRenderQueue(3150);
        }
        else
        {
            SetRenderQueue(3100);
        }
    }

    /// <summary>
    /// Unity destroys the objects at the end of the frame, but the list is emptied immediately.
    /// </summary>
    void ClearItem()
    {
        for (int i = 0; i < m_pMessageitemList.Count; i++)
        {
            Destroy(m_pMessageitemList[i].gameObject);
        }
        m_pMessageitemList.Clear();
    }

}
