/*
 * Shows short notification banners and acts on taps. Start wires the background's drag and click,
 * sets nType to -1, starts a coroutine and subscribes ShowNotificationTips to the "Notification"
 * messenger channel. Senders only add text and colour to alertBodyQueue; the coroutine drains that
 * queue one banner at a time, sliding the tween in, waiting, and sliding it out. A tap does
 * something chosen by the static nType and reads the static m_pMessage: it opens panels, answers
 * invites with network messages, or changes game state. The Test methods put one-shot or repeating
 * entries into TALNORELNotification's local notification dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NotificationTips : BasePanelScript
{
    #region UI挂件

    /// <summary>
    /// Played forward to show the banner and backward to hide it, both by the coroutine and by
    /// HideiImmediately.
    /// </summary>
    public UIPlayTween playtween;
    /// <summary>
    /// Gets the possibly shortened text and the colour of the banner being shown.
    /// </summary>
    public UILabel label_Content;

    /// <summary>
    /// Receives the drag that hides the banner and the tap that runs OnClickHandler.
    /// </summary>
    public GameObject go_Background;

    #endregion

    //数据(数据端)//
    public static TALNORELLogin.MessageCenter m_pMessage
    {
        // Static, so every instance shares it. OnClickHandler reads name and team_id for type 2,
        // and the head, level and name fields for type 3.
        get; set;
    }

    //1.好友请求 2.PVP邀请 3.怒神邀请 4.精英副本请求
    public static int nType
    {
        // Static and shared. The click switch acts on 1, 2, 3, 5 and 6. A value of 4, any other
        // value, or the -1 set by Start and HideiImmediately does nothing.
        get; set;
    }

    private float lastInputPositionY = 0;
    private float currentInputPositionY = 0;

	/// <summary>
	/// Sets up the handlers before the coroutine and the messenger listener start, so the first
	/// queued message can be shown and tapped.
	/// </summary>
	void Start ()
    {
        // Assigning with '=' replaces any handler already set on these listener delegates instead
        // of adding one.
        UIEventListener.Get(go_Background).onDrag = this.GO_BackgroundOnDragHanlder;
        UIEventListener.Get(go_Background).onClick = this.OnClickHandler;
        // Resetting to -1 makes a tap before any type is set fall to the switch's default and do
        // nothing.
        nType = -1;

        // The coroutine is started by name, so StopCoroutine with the same string can stop it.
        StartCoroutine("ShowNotificationTipsIEnumerator");

        // The listener takes (string, Color), so a sender on this channel must invoke it with
        // those two argument types to reach the queue.
        Messenger<string, Color>.AddListener(CalsariaChannel.Get("Notification"), ShowNotificationTips);//显示消息通知
    }

    /// <summary>
    /// Builds a one-shot entry with id 1008, notificationType 0 and period 0. Its fireDate is the
    /// same 10 s offset as second, counted from now. It is stored under the _10SOnceBoth key.
    /// </summary>
    public void TestScheduleLocalNotification10SOnceBoth()
    {
        Debug.Log("---TestScheduleLocalNotification10SOnceBoth---1");
        TALNORELNotification.LocalNotificationData tempLocalNotificationData = new TALNORELNotification.LocalNotificationData();
        tempLocalNotificationData.localNotificationModel.id = 1008;
        tempLocalNotificationData.localNotificationModel.notificationType = 0;
        tempLocalNotificationData.localNotificationModel.period = 0;
        tempLocalNotificationData.localNotificationModel.second = 10;
        tempLocalNotificationData.localNotificationModel.languageID = "TestScheduleLocalNotification10SOnceBoth";

        tempLocalNotificationData.fireDate = System.DateTime.Now.AddSeconds(10);

        // Removing before Add replaces an earlier entry for the key, because Dictionary.Add throws
        // on a duplicate key.
        if (TALNORELNotification.Instance.localNotificationDataDic.ContainsKey(TALNORELNotification.LocalNotificationID._10SOnceBoth))
        {
            TALNORELNotification.Instance.localNotificationDataDic.Remove(TALNORELNotification.LocalNotificationID._10SOnceBoth);
        }
        TALNORELNotification.Instance.localNotificationDataDic.Add(TALNORELNotification.LocalNotificationID._10SOnceBoth, tempLocalNotificationData);
    }

    /// <summary>
    /// Same as the Both version except id 1009, notificationType 1 and the _10SOnceInGame key.
    /// </summary>
    public void TestScheduleLocalNotification10SOnceInGame()
    {
        Debug.Log("---TestScheduleLocalNotification10SOnceInGame---1");
        TALNORELNotification.LocalNotificationData tempLocalNotificationData = new TALNORELNotification.LocalNotificationData();
        tempLocalNotificationData.localNotificationModel.id = 1009;
        tempLocalNotificationData.localNotificationModel.notificationType = 1;
        tempLocalNotificationData.localNotificationModel.period = 0;
        tempLocalNotificationData.localNotificationModel.second = 10;
        tempLocalNotificationData.localNotificationModel.languageID = "TestScheduleLocalNotification10SOnceInGame";

        tempLocalNotificationData.fireDate = System.DateTime.Now.AddSeconds(10);

        if (TALNORELNotification.Instance.localNotificationDataDic.ContainsKey(TALNORELNotification.LocalNotificationID._10SOnceInGame))
        {
            TALNORELNotification.Instance.localNotificationDataDic.Remove(TALNORELNotification.LocalNotificationID._10SOnceInGame);
        }
        TALNORELNotification.Instance.localNotificationDataDic.Add(TALNORELNotification.LocalNotificationID._10SOnceInGame, tempLocalNotificationData);
    }

    /// <summary>
    /// Same pattern with id 1010, notificationType 2 and the _10SOnceOutGame key.
    /// </summary>
    public void TestScheduleLocalNotification10SOnceOutGame()
    {
        Debug.Log("---TestScheduleLocalNotification10SOnceOutGame---1");

        TALNORELNotification.LocalNotificationData tempLocalNotificationData = new TALNORELNotification.LocalNotificationData();
        tempLocalNotificationData.localNotificationModel.id = 1010;
        tempLocalNotificationData.localNotificationModel.notificationType = 2;
        tempLocalNotificationData.localNotificationModel.period = 0;
        tempLocalNotificationData.localNotificationModel.second = 10;
        tempLocalNotificationData.localNotificationModel.languageID = "TestScheduleLocalNotification10SOnceOutGame";

        tempLocalNotificationData.fireDate = System.DateTime.Now.AddSeconds(10);

        if (TALNORELNotification.Instance.localNotificationDataDic.ContainsKey(TALNORELNotification.LocalNotificationID._10SOnceOutGame))
        {
            TALNORELNotification.Instance.localNotificationDataDic.Remove(TALNORELNotification.LocalNotificationID._10SOnceOutGame);
        }
        TALNORELNotification.Instance.localNotificationDataDic.Add(TALNORELNotification.LocalNotificationID._10SOnceOutGame, tempLocalNotificationData);
    }

    /// <summary>
    /// Sets period 1 and a 15 s offset, with id 1011, notificationType 0 and the _15SRepeatBoth
    /// key.
    /// </summary>
    public void TestScheduleLocalNotification15SRepeatMinuteBoth()
    {
        Debug.Log("---TestScheduleLocalNotification15SRepeatMinute---1");

        TALNORELNotification.LocalNotificationData tempLocalNotificationData = new TALNORELNotification.LocalNotificationData();
        tempLocalNotificationData.localNotificationModel.id = 1011;
        tempLocalNotificationData.localNotificationModel.notificationType = 0;
        tempLocalNotificationData.localNotificationModel.period = 1;
        tempLocalNotificationData.localNotificationModel.second = 15;
        tempLocalNotificationData.localNotificationModel.languageID = "TestScheduleLocalNotification15SRepeatMinuteBoth";

        tempLocalNotificationData.fireDate = System.DateTime.Now.AddSeconds(15);

        if (TALNORELNotification.Instance.localNotificationDataDic.ContainsKey(TALNORELNotification.LocalNotificationID._15SRepeatBoth))
        {
            TALNORELNotification.Instance.localNotificationDataDic.Remove(TALNORELNotification.LocalNotificationID._15SRepeatBoth);
        }
        TALNORELNotification.Instance.localNotificationDataDic.Add(TALNORELNotification.LocalNotificationID._15SRepeatBoth, tempLocalNotificationData);
    }

    /// <summary>
    /// The repeating entry with id 1012, notificationType 1, a 15 s offset and the _15SRepeatInGame
    /// key.
    /// </summary>
    public void TestScheduleLocalNotification15SRepeatMinuteInGame()
    {
        Debug.Log("---TestScheduleLocalNotification15SRepeatMinuteInGame---1");

        TALNORELNotification.LocalNotificationData tempLocalNotificationData = new TALNORELNotification.LocalNotificationData();
        tempLocalNotificationData.localNotificationModel.id = 1012;
        tempLocalNotificationData.localNotificationModel.notificationType = 1;
        tempLocalNotificationData.localNotificationModel.period = 1;
        tempLocalNotificationData.localNotificationModel.second = 15;
        tempLocalNotificationData.localNotificationModel.languageID = "TestScheduleLocalNotification15SRepeatMinuteInGame";

        tempLocalNotificationData.fireDate = System.DateTime.Now.AddSeconds(15);

        if (TALNORELNotification.Instance.localNotificationDataDic.ContainsKey(TALNORELNotification.LocalNotificationID._15SRepeatInGame))
        {
            TALNORELNotification.Instance.localNotificationDataDic.Remove(TALNORELNotification.LocalNotificationID._15SRepeatInGame);
        }
        TALNORELNotification.Instance.localNotificationDataDic.Add(TALNORELNotification.LocalNotificationID._15SRepeatInGame, tempLocalNotificationData);
    }

    /// <summary>
    /// The repeating entry with id 1013, notificationType 2, a 15 s offset and the
    /// _15SRepeatOutGame key.
    /// </summary>
    public void TestScheduleLocalNotification15SRepeatMinuteOutGame()
    {
        Debug.Log("---TestScheduleLocalNotification15SRepeatMinuteOutGame---1");

        TALNORELNotification.LocalNotificationData tempLocalNotificationData = new TALNORELNotification.LocalNotificationData();
        tempLocalNotificationData.localNotificationModel.id = 1013;
        tempLocalNotificationData.localNotificationModel.notificationType = 2;
        tempLocalNotificationData.localNotificationModel.period = 1;
        tempLocalNotificationData.localNotificationModel.second = 15;
        tempLocalNotificationData.localNotificationModel.languageID = "TestScheduleLocalNotification15SRepeatMinuteOutGame";

        tempLocalNotificationData.fireDate = System.DateTime.Now.AddSeconds(15);

        if (TALNORELNotification.Instance.localNotificationDataDic.ContainsKey(TALNORELNotification.LocalNotificationID._15SRepeatOutGame))
        {
            TALNORELNotification.Instance.localNotificationDataDic.Remove(TALNORELNotification.LocalNotificationID._15SRepeatOutGame);
        }
        TALNORELNotification.Instance.localNotificationDataDic.Add(TALNORELNotification.LocalNotificationID._15SRepeatOutGame, tempLocalNotificationData);
    }

    /// <summary>
    /// 显示通知字典队列
    /// </summary>
    public void ShowLocalNotificationDataDic()
    {
        // Logs now minus fireDate for each entry. A negative value means the entry is still ahead:
        // an entry scheduled with a 10 s offset and logged 3 s later prints -7.
        foreach(TALNORELNotification.LocalNotificationData tempLocalNotificationData in TALNORELNotification.Instance.localNotificationDataDic.Values)
        {
            TimeSpan currentTimeSpan = System.DateTime.Now.Subtract(tempLocalNotificationData.fireDate);
            Debug.Log("ShowLocalNotificationDataDic---tempLocalNotificationData.localNotificationModel.id:" + tempLocalNotificationData.localNotificationModel.id + "---currentTimeSpan.TotalSeconds:" + currentTimeSpan.TotalSeconds);
        }
    }

    /// <summary>
    /// Holds one pending banner: its text and the colour the label gets.
    /// </summary>
    public class AlertBodyData
    {
        public string alertBody;
        public Color color;

        public AlertBodyData()
        {
        }

        public AlertBodyData(string alertBody, Color color)
        {
            this.alertBody = alertBody;
            this.color = color;
        }
    }
    /// <summary>
    /// A FIFO queue filled by ShowNotificationTips and emptied only by the coroutine, so messages
    /// appear in arrival order.
    /// </summary>
    public Queue<AlertBodyData> alertBodyQueue = new Queue<AlertBodyData>();

    /// <summary>
    /// Only enqueues; nothing is shown here. Three quick calls show three banners in turn, each
    /// taking about 4.5 s.
    /// </summary>
    public void ShowNotificationTips(string alertBody, Color color)
    {
        alertBodyQueue.Enqueue(new AlertBodyData(alertBody, color));
    }
    public void ShowMessageNotification(string content, Color color,int _type,object obj)
    {
    }

    void OnClickHandler(GameObject target)
    {
        // The guards run in order: no target, an active guide, the PvpScene or CraftScene status,
        // and then matching in progress. Each one returns before nType is read, so the tap is
        // ignored.
        if (null == target)
        {
            return;
        }

         //战场中要取消显示
        if (Singleton<ModuleGuideManager>.Instance.IsGuiding())
        {
            return;
        }

        if (GameStatus.Instance.Status == PartType.PvpScene || GameStatus.Instance.Status == PartType.CraftScene)
        {
            return;
        }

        //匹配中要取消显示
        if (SecretCore.Instance.m_pMatchType == MatchType.Matching)
        {
            return;
        }

        Debug.Log("========================点击了");

        // Dispatches on the shared nType, so the action follows whatever type was last set, not
        // the banner text on screen.
        switch (nType)
        {
            case 1://好友请求
                    // AddOpen returns the opened panel's component, which then opens its friend
                    // request view.
                    FriendsMainPanel pComponent = UIManager.mInstance.AddOpen<FriendsMainPanel>(HudType.FriendsPanel, PanelCloseType.None);//打开好友面板
                    pComponent.OpenFriendRequestPanel();//
                break;

            case 2://PVP邀请
                // On Yes, it joins at once when m_pMatchType is the enum's zero value. Otherwise a
                // second alert comes first. A No answer does nothing.
                AlertPanel joinPVPTeamPanel = Singleton<SystemTipsManager>.Instance.Alert(m_pMessage.name + "邀请你加入" + m_pMessage.team_id +"PVP房间~", delegate(AlertBtnType alertbtntype)
                {
                    if (alertbtntype == AlertBtnType.Yes)
                    {
                        //PVP
                        if (SecretCore.Instance.m_pMatchType != 0)
                        {
                            // When the player confirms this second alert, the current match is
                            // cancelled and the join is sent. Declining leaves the match running.
                            AlertPanel pPvpMatchComponent = Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("sy_match_001"), delegate(AlertBtnType alertbtntype1)
                            {
                                if (alertbtntype1 == AlertBtnType.Yes)
                                {
                                    // A Godswar match sends C2SCraftCancelMatch and a Pvp match
                                    // sends C2SPvpMatchCancel. Any other type sends no cancel but
                                    // still joins.
                                    switch (SecretCore.Instance.m_pMatchType)
                                    {
                                        //怒神匹配
                                        case MatchType.Godswar:
                                            game.module.battle.C2SCraftCancelMatch pGodWarCanelMatch = new game.module.battle.C2SCraftCancelMatch();
                                            Messenger<game.module.battle.C2SCraftCancelMatch>.Invoke(ClientNetEvent.C2SCraftCancelMatch.ToString(), pGodWarCanelMatch);
                                            break;
                                        //pvp匹配
                                        case MatchType.Pvp:
                                            game.module.battle.C2SPvpMatchCancel pPvpPanelMatchCancel = new game.module.battle.C2SPvpMatchCancel();
                                            Messenger<game.module.battle.C2SPvpMatchCancel>.Invoke(ClientNetEvent.C2SPvpMatchCancel.ToString(), pPvpPanelMatchCancel);
                                            break;
                                        default:
                                            break;
                                    }

                                    // Invoked after the cancel message, so the cancel is sent
                                    // first.
                                    game.module.battle.C2SJoinPvpTeam pJoinPvpTeam = new game.module.battle.C2SJoinPvpTeam();
                                    pJoinPvpTeam.team_id = m_pMessage.team_id;
                                    Messenger<game.module.battle.C2SJoinPvpTeam>.Invoke(ClientNetEvent.C2SJoinPvpTeam.ToString(), pJoinPvpTeam);
                                }

                            },string.Empty, string.Empty);
                        }
                        //非PVP匹配中
                        else
                        {
                            game.module.battle.C2SJoinPvpTeam pJoinPvpTeam = new game.module.battle.C2SJoinPvpTeam();
                            pJoinPvpTeam.team_id = m_pMessage.team_id;
                            Messenger<game.module.battle.C2SJoinPvpTeam>.Invoke(ClientNetEvent.C2SJoinPvpTeam.ToString(), pJoinPvpTeam);
                        }
                    }
                },"","");
                break;

            case 3://怒神邀请
		        // Opens the invite panel and fills a PushCraftInvite with fields copied from
		        // m_pMessage, because ChangeData takes that message type.
		        GodsWarInvitePanel pGodsWarInvitePanel = UIManager.mInstance.AddOpen<GodsWarInvitePanel >(HudType.GodsWarInvitePanel, PanelCloseType.None);//打开怒神面板

                    game.module.battle.PushCraftInvite pPushCraftInviteTemp = new game.module.battle.PushCraftInvite();
                    pPushCraftInviteTemp.head_frame = m_pMessage.head_frame;     //[required=true]头像框代号
                    pPushCraftInviteTemp.head_icon = m_pMessage.head_icon;	    //[required=true]玩家头像代号
                    pPushCraftInviteTemp.player_id =m_pMessage.player_id;       //[required=true]邀请者的玩家ID
                    pPushCraftInviteTemp.player_level = m_pMessage.player_level;	//[required=true]邀请者的均值等级
                    pPushCraftInviteTemp.craft_level =m_pMessage.craft_level;	    //[required=true]邀请者的均值等级
                    pPushCraftInviteTemp.name = m_pMessage.name;				//[required=true]邀请者名字
                    pGodsWarInvitePanel.ChangeData(pPushCraftInviteTemp);
                break;

            case 4://精英副本请求
                break;
            // From BattleSummary, TimeTurntable or TowerMap, it closes the result panel, clears
            // the backtrack stack and game status, goes to the Lobby and queues a callback.
            // Otherwise it goes straight to Task.
            case 5://爆竹活动
                if (GameStatus.Instance.Status == PartType.BattleSummary || GameStatus.Instance.Status == PartType.TimeTurntable 
                    || GameStatus.Instance.Status == PartType.TowerMap)
                {
                    UIManager.mInstance.Close(HudType.BattleResultPanel, PanelCloseType.None);
                    BacktrackManager.Instance.ClearStack();
                    GameStatus.Instance.Clear();
                    GameStatus.Instance.Go(PartType.Lobby);
                    // LoadHelper runs this callback later, which then enters Task from the Lobby.
                    LoadHelper.Instance.Add(new Callback(this.OnLoadingCompleteTaskHandler));
                }
                else
                {
                    GameStatus.Instance.Go(PartType.Task);
                }
                break;
            // Same flow as case 5, but the destination is PvpEntrances, reached through
            // OnLoadingCompleteArenaHandler.
            case 6://竞技场活动
                if (GameStatus.Instance.Status == PartType.BattleSummary || GameStatus.Instance.Status == PartType.TimeTurntable 
                    || GameStatus.Instance.Status == PartType.TowerMap)
                {
                    UIManager.mInstance.Close(HudType.BattleResultPanel, PanelCloseType.None);
                    BacktrackManager.Instance.ClearStack();
                    GameStatus.Instance.Clear();
                    GameStatus.Instance.Go(PartType.Lobby);
                    LoadHelper.Instance.Add(new Callback(this.OnLoadingCompleteArenaHandler));
                }
                else
                {
                    GameStatus.Instance.Go(PartType.PvpEntrances);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The LoadHelper callback queued by case 5.
    /// </summary>
    void OnLoadingCompleteTaskHandler()
    {
        GameStatus.Instance.Go(PartType.Task);
    }
    /// <summary>
    /// The LoadHelper callback queued by case 6.
    /// </summary>
    void OnLoadingCompleteArenaHandler()
    {
        GameStatus.Instance.Go(PartType.PvpEntrances);
    }

    System.Collections.IEnumerator ShowNotificationTipsIEnumerator()
    {
        // Runs until Unity stops it, for example when the object is disabled or destroyed. An
        // empty queue is checked every 1 s, so a new message can wait up to 1 s before it appears.
        while (true)
        {
            while (alertBodyQueue.Count > 0)
            {
                AlertBodyData alertBodyData = alertBodyQueue.Dequeue();

                string strvalue = string.Empty;
                // Text longer than 25 characters is cut. A 30-character message shows its first 25
                // characters plus "...", 28 in all; a 25-character one shows unchanged.
                if (alertBodyData.alertBody.Length > 25)
                {
                    strvalue = alertBodyData.alertBody.Substring(0, 25) + "...";
                }
                else
                {
                    strvalue = alertBodyData.alertBody;
                }

                label_Content.text = strvalue;
                label_Content.color = alertBodyData.color;
                // Plays the tween forward to slide the banner in.
                playtween.Play(true);
                SoundManager.Instance.Play(600);
                Debug.Log("---ShowNotificationTipsIEnumerator---label_Content.text:" + label_Content.text);
                //等待4秒
                yield return new WaitForSeconds(4);
                // Hides the banner after the 4 s wait, even if a drag already hid it. A drag does
                // not shorten the wait, so the next banner still appears about 4.5 s after this
                // one.
                playtween.Play(false);

                //等待0.5秒
                yield return new WaitForSeconds(0.5f);

            }
            //等待1秒
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// detal is this event's drag delta. Only a vertical move of more than 1.5 in a single event
    /// hides the banner; downward or slow drags do nothing.
    /// </summary>
    void GO_BackgroundOnDragHanlder(GameObject go, Vector2 detal)
    {
        if (detal.y > 1.5f)
        {
            HideiImmediately();
        }
    }

    /// <summary>
    /// Reverses the tween and resets nType, so later taps do nothing until nType is set again. The
    /// coroutine keeps running.
    /// </summary>
    public void HideiImmediately()
    {
        playtween.Play(false);
        nType = -1;
    }
}
