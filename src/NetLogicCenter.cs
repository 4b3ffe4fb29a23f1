/*
 * Routes the client's network traffic for login, player data, the bag, payments and social pushes
 * between game systems and the server. InitEvents must run first. It initializes each feature's
 * net singleton and registers one object-typed handler per server message with MessageDispatcher.
 * It also adds Messenger listeners that build or pass on protocol messages for
 * NetWorkManager.SendMessage, plus a few that take typed server replies. Login is a chain of
 * replies: login, server list, server selection and the game socket wait, character list, optional
 * character creation, enter game, then base info, which triggers the bag, mail and map requests.
 * Handlers share state through NetData, SecretCore, GameCore and TALNORELLogin; the only state
 * kept here that they use is the pending item-use counter.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using game.module.user;
using game.module.question;
using game.module.user;
using game.module.battle;
using game.module.equip;
using game.module.task;
using game.module.gm;
using game.module.friend;

//请注意，严格要求一个方法对应一个netevent事件
public class NetLogicCenter : Singleton<NetLogicCenter>
{
    private static Callback<AlertBtnType> GoOnLogin_Handler;
    private static Callback RestartGame_Handler;

    public NetLogicCenter()
    { }

    /// <summary>
    /// Must be called before any server message arrives, because every handler in this class is
    /// hooked up only here.
    /// </summary>
    public void InitEvents()
    {
        Singleton<LoginNet>.Instance.Init();
        Singleton<ReconnectNet>.Instance.Init();
        Singleton<BattleNet>.Instance.Init();
        Singleton<TowerNet>.Instance.Init();
        Singleton<SecretNet>.Instance.Init();
        Singleton<TimeTurntableNet>.Instance.Init();
        Singleton<PaymentNet>.Instance.Init();
        Singleton<NotificationNet>.Instance.Init();
        Singleton<RankNet>.Instance.Init();
        Singleton<ArenaNet>.Instance.Init();
        Singleton<AwardNet>.Instance.Init();
        Singleton<HeroNet>.Instance.Init();
        Singleton<BossNet>.Instance.Init();
        Singleton<GuideNet>.Instance.Init();
        Singleton<MailBoxNet>.Instance.Init();
        Singleton<ShopNet>.Instance.Init();
        Singleton<MainNet>.Instance.Init();
        Singleton<TaskNet>.Instance.Init();
        Singleton<AssistNet>.Instance.Init();
        Singleton<SocietyNet>.Instance.Init();
        Singleton<SettingNet>.Instance.Init();
        Singleton<OperationalActivityNet>.Instance.Init();
        Singleton<PvpNet>.Instance.Init();
        Singleton<FriendNet>.Instance.Init();
        Singleton<CraftNet>.Instance.Init();

        // Every MessageDispatcher handler takes object and casts with as, so a payload of an
        // unexpected type reaches the method body as null.
        MessageDispatcher.AddEvent(ServerNetEvent.S2CLogin, new Callback<object>(ReceiveS2CLogin));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CServerList, new Callback<object>(ReceiveS2CServerList));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CCreateCharacter, new Callback<object>(ReceiveS2CCreateCharacter));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CCharacterList, new Callback<object>(ReceiveS2CCharacterList));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CSelectServer, new Callback<object>(ReceiveS2CSelectServer));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CEnterGame, new Callback<object>(ReceiveS2CEnterGame));
        MessageDispatcher.AddEvent(ServerNetEvent.ProtoCharacterBaseInfo, new Callback<object>(ReceiveProtoCharacterBaseInfo));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CListBagItems, new Callback<object>(ReceiveS2CListBagItems));
        MessageDispatcher.AddEvent(ServerNetEvent.PushItemChange, new Callback<object>(ReceivePushItemChange));
        MessageDispatcher.AddEvent(ServerNetEvent.PushPropertyChange, new Callback<object>(ReceivePushPropertyChange));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CPlayerKickOff, new Callback<object>(ReceiveS2CPlayerKickOff));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CChangeIcon, new Callback<object>(ReceiveS2CChangeIcon));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CChangeName, new Callback<object>(ReceiveS2CChangeName));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CChangeHeadFrame, new Callback<object>(ReceiveS2CChangeHeadFrame));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CBuyStrength, new Callback<object>(ReceiveS2CBuyStrength));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CBuyCoin, new Callback<object>(ReceiveS2CBuyCoin));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CListHeadFrame, new Callback<object>(ReceiveS2CListHeadFrame));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CCombineFrame, new Callback<object>(ReceiveS2CCombineFrame));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGmCmd, new Callback<object>(ReceiveS2CGmCmd));
        MessageDispatcher.AddEvent(ServerNetEvent.PushPVPTeamInviteFriend, new Callback<object>(ReceivePushPVPTeamInviteFriend));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CJoinPvpTeam, new Callback<object>(ReceiveS2CJoinPvpTeam));
        MessageDispatcher.AddEvent(ServerNetEvent.PushCraftInvite, new Callback<object>(ReceivePushCraftInvite));
        MessageDispatcher.AddEvent(ServerNetEvent.PushCraftParseInvite, new Callback<object>(ReceivePushCraftParseInvite));
        MessageDispatcher.AddEvent(ServerNetEvent.PushCraftMatchPlayer, new Callback<object>(ReceivePushCraftMatchPlayer));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CCraftCancelMatch, new Callback<object>(ReceiveS2CCraftCancelMatch));
        MessageDispatcher.AddEvent(ServerNetEvent.PushFriendAdd, new Callback<object>(ReceivePushFriendAdd));
        MessageDispatcher.AddEvent(ServerNetEvent.PushFriendApplyDeal, new Callback<object>(ReceivePushFriendApplyDeal));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CFriendNewMsg, new Callback<object>(ReceiveS2CFriendNewMsg));
        MessageDispatcher.AddEvent(ServerNetEvent.PushNewTaskOpen, new Callback<object>(ReceivePushNewTaskOpen));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CChat, new Callback<object>(ReceiveChatResp));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CChatPush, new Callback<object>(ReceiveChatPush));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CChatView, new Callback<object>(ReceiveChatView));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CViewPlayerDetail, new Callback<object>(ReceiveS2CViewPlayerDetail));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CDummy, new Callback<object>(ReceiveS2CDummy));
        MessageDispatcher.AddEvent(ServerNetEvent.PUSHFirstRechargeAward, new Callback<object>(ReceivePUSHFirstRechargeAward));
        MessageDispatcher.AddEvent(ServerNetEvent.PushPaymentResult, new Callback<object>(ReceivePushPaymentResult));
        MessageDispatcher.AddEvent(ServerNetEvent.PushArenaFail, new Callback<object>(ReceivePushArenaFail));
        MessageDispatcher.AddEvent(ServerNetEvent.PushKnockBoxHero, new Callback<object>(ReceivePushKnockBoxHero));
        MessageDispatcher.AddEvent(ServerNetEvent.PushIosVerify, new Callback<object>(ReceivePushIosVerify));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CZyGetOrderId, new Callback<object>(ReceiveS2CZyGetOrderId));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGuestBind, new Callback<object>(ReceiveS2CGuestBind));
        MessageDispatcher.AddEvent(ServerNetEvent.PushServerNotification, new Callback<object>(ReceivePushServerNotification));

        // Client requests are keyed by the enum value's string name, so a sender must raise
        // ClientNetEvent.X.ToString() with the same generic payload type registered here: int for
        // hero advance, string for character name and GM command, and none for the server list.
        Messenger<C2SLogin>.AddListener(ClientNetEvent.C2SLogin.ToString(), SendC2SLogin);
        Messenger.AddListener(ClientNetEvent.C2SServerList.ToString(), SendC2SServerList);
        Messenger<string>.AddListener(ClientNetEvent.C2SCreateCharacter.ToString(), SendC2SCreateCharacter);
        Messenger.AddListener(ClientNetEvent.C2SSelectServer.ToString(), SendC2SSelectServer);
        Messenger.AddListener(ClientNetEvent.C2SEnterGame.ToString(), SendEnterGame);
        Messenger.AddListener(ClientNetEvent.C2SListBagItems.ToString(), SendC2SListBagItems);
        Messenger<int>.AddListener(ClientNetEvent.C2SHeroAdvance.ToString(), SendC2SHeroAdvance);
        Messenger<int>.AddListener(ClientNetEvent.C2SHeroEvolution.ToString(), SendC2SHeroEvolution);
        Messenger<C2SSellItem>.AddListener(ClientNetEvent.C2SSellItem.ToString(), SendC2SSellItem);
        Messenger<C2SChangeName>.AddListener(ClientNetEvent.C2SChangeName.ToString(), SendC2SChangeName);
        Messenger<C2SChangeIcon>.AddListener(ClientNetEvent.C2SChangeIcon.ToString(), SendC2SChangeIcon);
        Messenger<C2SBuyStrength>.AddListener(ClientNetEvent.C2SBuyStrength.ToString(), SendC2SBuyStrength);
        Messenger<C2SBuyCoin>.AddListener(ClientNetEvent.C2SBuyCoin.ToString(), SendC2SBuyCoin);
        Messenger<C2SChangeHeadFrame>.AddListener(ClientNetEvent.C2SChangeHeadFrame.ToString(), SendC2SChangeHeadFrame);
        Messenger<C2SCombineFrame>.AddListener(ClientNetEvent.C2SCombineFrame.ToString(), SendC2SCombineFrame);
        // These four server replies arrive through Messenger with typed payloads under
        // ServerNetEvent names, so some other component raises them rather than MessageDispatcher.
        Messenger<S2CPvpViewPanel>.AddListener(ServerNetEvent.S2CPvpViewPanel.ToString(), ReceiveS2CPvpViewPanel);
        Messenger<S2CPvpMatchCancel>.AddListener(ServerNetEvent.S2CPvpMatchCancel.ToString(), ReceiveS2CPvpMatchCancel);
        Messenger<PushPvpEnterRoom>.AddListener(ServerNetEvent.PushPvpEnterRoom.ToString(), ReceivePushPvpEnterRoom);
        Messenger<S2CCraftViewPanel>.AddListener(ServerNetEvent.S2CCraftViewPanel.ToString(), ReceiveS2CCraftViewPanel);
        Messenger<string>.AddListener(ClientNetEvent.C2SGmCmd.ToString(), SendC2SGmCmd);
        Messenger<C2SChat>.AddListener(ClientNetEvent.C2SChat.ToString(), SendC2SChat);
        Messenger<C2SChatView>.AddListener(ClientNetEvent.C2SChatView.ToString(), SendC2SChatView);
        Messenger<C2SViewPlayerDetail>.AddListener(ClientNetEvent.C2SViewPlayerDetail.ToString(), SendC2SViewPlayerDetail);

        Messenger<C2SGuestBind>.AddListener(ClientNetEvent.C2SGuestBind.ToString(), SendC2SGuestBind);
    }

    private void SendC2SGuestBind(game.module.user.C2SGuestBind msg)
    {
        // The reply is handled by ReceiveS2CGuestBind, which clears the guest flag when the bind
        // succeeds.
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGuestBind);
    }

    //登陆
    private void SendC2SLogin(C2SLogin msg)
    {
        Debug.Log("点击登录按钮");
        // The reply, ReceiveS2CLogin, stores uid and session id and then asks for the server list
        // itself.
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SLogin);
    }

    //请求大区信息
    private void SendC2SServerList()
    {
        // Sent with no fields; it is also called directly from ReceiveS2CLogin, so the list is
        // requested without the UI raising the event.
        C2SServerList mailmsg = new C2SServerList();
        NetWorkManager.SendMessage(mailmsg, ClientNetEvent.C2SServerList);
    }

    //创建角色
    private void SendC2SCreateCharacter(String name)
    {
        C2SCreateCharacter msg = new C2SCreateCharacter();
        // Race is always sent as 1. The name is also kept in tmpName, and the session id comes
        // from the login reply, so this request only makes sense after ReceiveS2CLogin has run.
        msg.race = 1;
        msg.name = name;
        msg.session_id = NetData.mLoginInfo.session_id;
        NetData.mLoginInfo.tmpName = name;
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SCreateCharacter);
    }

    //检查角色是否存在
    private void SendC2SCharacterList()
    {
        // Called only from WaitGameSocketSuccess once the game socket reports connected; its reply
        // decides between entering the game and loading the character creation scene.
        NetWorkManager.SendMessage(new C2SCharacterList
        {
            session_id = NetData.mLoginInfo.session_id
        }, ClientNetEvent.C2SCharacterList);
    }

    //选择区服
    private void SendC2SSelectServer()
    {
        // Reads curGameServerInfo, so the chosen server has to be stored in NetData.mLoginInfo
        // before this event is raised.
        NetWorkManager.SendMessage(new C2SSelectServer
        {
            server_id = NetData.mLoginInfo.curGameServerInfo.id
        }, ClientNetEvent.C2SSelectServer);
    }

    //进入游戏服
    private void SendEnterGame()
    {
        // Reached three ways: from the C2SEnterGame event, after a successful character creation,
        // and when the character list is not empty.
        NetWorkManager.SendMessage(new C2SEnterGame
        {
            session_id = NetData.mLoginInfo.session_id
        }, ClientNetEvent.C2SEnterGame);
    }

    //获取背包物品
    private void SendC2SListBagItems()
    {
        C2SListBagItems c2sListBagItems = new C2SListBagItems();
        NetWorkManager.SendMessage(c2sListBagItems, ClientNetEvent.C2SListBagItems);
    }

    // 出售物品
    private void SendC2SSellItem(C2SSellItem msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SSellItem);
    }

    //修改名称
    private void SendC2SChangeName(C2SChangeName msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SChangeName);
    }

    //修改头像
    private void SendC2SChangeIcon(C2SChangeIcon msg)
    {
        // The local icon is set before the server answers; ReceiveS2CChangeIcon only raises a
        // refresh, and a later PushPropertyChange of type ICON overwrites the value again.
        NetData.mPlayerData.mIcon = msg.icon_id.ToString();
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SChangeIcon);
    }

    private void SendC2SChangeHeadFrame(C2SChangeHeadFrame msg)
    {
        // As with the icon, the head frame is stored locally before sending, and the reply handler
        // does not change it back.
        NetData.mPlayerData.mHeadFrame = msg.target_frame_id;
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SChangeHeadFrame);
    }

    //购买体力
    private void SendC2SBuyStrength(C2SBuyStrength msg)
    {
        // The reply is handled by ReceiveS2CBuyStrength, which stores the purchase count and
        // reports the spend.
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SBuyStrength);
    }

    //购买金币
    private void SendC2SBuyCoin(C2SBuyCoin msg)
    {
        // The reply is handled by ReceiveS2CBuyCoin, which stores the purchase count and re-raises
        // the reply for the UI.
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SBuyCoin);
    }

    private void SendC2SCombineFrame(C2SCombineFrame msg)
    {
        // The reply comes back in ReceiveS2CCombineFrame and is re-raised under this request's
        // name.
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SCombineFrame);
    }

    //英雄进阶
    private void SendC2SHeroAdvance(int templateID)
    {
        // Only the hero template id goes out; no reply handler for advance or evolution is
        // registered in this class.
        NetWorkManager.SendMessage(new C2SHeroAdvance
        {
            hero_template_id = templateID
        }, ClientNetEvent.C2SHeroAdvance);
    }

    //英雄进化
    private void SendC2SHeroEvolution(int templateID)
    {
        NetWorkManager.SendMessage(new C2SHeroEvolution
        {
            hero_template_id = templateID
        }, ClientNetEvent.C2SHeroEvolution);
    }

    //Gm指令
    private void SendC2SGmCmd(String cmd)
    {
        // The result code comes back in ReceiveS2CGmCmd, which shows a float tip for success or
        // for the error code.
        NetWorkManager.SendMessage(new C2SGmCmd
        {
            cmd = cmd
        }, ClientNetEvent.C2SGmCmd);
    }

    //聊天
    private void SendC2SChat(C2SChat msg)
    {
        // Replies go to ReceiveChatResp, which does nothing; incoming chat arrives separately as
        // S2CChatPush.
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SChat);
    }

    //观察
    private void SendC2SChatView(C2SChatView msg)
    {
        // Answered by ReceiveChatView, which hands the reply to ChatCore.
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SChatView);
    }

    //玩家详情
    private void SendC2SViewPlayerDetail(C2SViewPlayerDetail msg)
    {
        // The reply is re-raised on Messenger under the S2CViewPlayerDetail name by
        // ReceiveS2CViewPlayerDetail.
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SViewPlayerDetail);
    }

    //---------------------------------------- 接收服务器消息 -----------------------------

    //登录
    private void ReceiveS2CLogin(object msg)
    {
        S2CLogin cmd = msg as S2CLogin;

        // Both values must be stored before the character creation, character list and enter game
        // requests, which all read the session id from NetData.mLoginInfo.
        NetData.mLoginInfo.uid = cmd.uid;
        NetData.mLoginInfo.session_id = cmd.session_id;

        // The panel switches to the server list view first, then the list request goes out; its
        // reply fills that view through ReceiveS2CServerList.
        LoginPanel.Instance.GoToServerList();
        SendC2SServerList();
    }

    //请求大区服务器列表
    private void ReceiveS2CServerList(object msg)
    {
        S2CServerList cmd = msg as S2CServerList;
        // The reply is passed whole to LoginPanel; nothing from it is stored in NetData here.
        LoginPanel.Instance.ReceiveServerListHandler(cmd);
    }

    //创人物
    private void ReceiveS2CCreateCharacter(object msg)
    {
        S2CCreateCharacter cmd = msg as S2CCreateCharacter;
        // A positive character id means the character exists, so the game is entered at once. This
        // check runs before the ret check and does not return, so both blocks run when a reply
        // carries an id and a non-zero ret.
        if (cmd.character_id > 0)
        {
            SoundManager.Instance.Play(603);
            UiHelper.showTips(Locallanguage.Get("login_15"), Color.yellow);
            SendEnterGame();
        }
        if (cmd.ret != 0)
        {
            // Code 106 gets its own tip and resets the client to the login panel: time scale back
            // to 1, the main UI camera on and all panels closed, the other UI camera off, and
            // sound reopened. The main camera's AudioListener is disabled before
            // GameManager.BackToLoginPanel runs.
            if (cmd.ret == 106)
            {
                UiHelper.showTips(Locallanguage.Get("co_066"), Color.yellow);
                //回到登陆界面
                Time.timeScale = 1;
                UIManager.mInstance.uiCamera.gameObject.SetActive(true);
                UIManager.mInstance.CloseAll();
                SingletonUnity<OrcUiManager>.Instance.uiCamera.gameObject.SetActive(false);
                SoundManager.Instance.OpenSound();
                SoundManager.Instance.gameObject.SetActive(true);
                AudioListener audioListener = Camera.main.GetComponent<AudioListener>();
                audioListener.enabled = false;
                SingletonUnity<GameManager>.Instance.BackToLoginPanel();
                return;
            }
            // Any other non-zero ret is used directly as a localization key, so code 7 shows the
            // text stored under "7".
            UiHelper.showTips(Locallanguage.Get(cmd.ret.ToString()), Color.yellow);
            return;
        }
        // Reached only when ret is 0. It restores normal time and hides the name input module on
        // the battle panel.
        Time.timeScale = 1;
        SingletonUnity<PanelBattleScript>.Instance.module_inputName.SetActive(false);
    }

    //检查是否有角色
    private void ReceiveS2CCharacterList(object msg)
    {
        S2CCharacterList cmd = msg as S2CCharacterList;
        // An account with at least one character enters the game directly. With none, the client
        // records a task start under "0", closes all panels, loads the "dynamicLoad" level and
        // sets scene id 106 on LongExistManager.
        if (cmd.character_list.Count > 0)
        {
            SendEnterGame();
        }
        else
        {
            Singleton<TalkingDatamanager>.Instance.OnBeginTask("0");
            UIManager.mInstance.CloseAll();
            ApplicationHelper.LoadLevel("dynamicLoad");
            SingletonUnity<LongExistManager>.Instance.setSceneId(106);
        }
    }

    //已经进入游戏服
    private void ReceiveS2CSelectServer(object msg)
    {
        Debug.Log("------ReceiveS2CSelectServer,InitGameSocket------");

        // Connection state is polled afterwards through GameConnected, so the character list
        // request waits in a coroutine instead of being sent here.
        NetWorkManager.InitGameSocket();

        // The coroutine is hosted on LoginPanel's MonoBehaviour, so it stops if that object is
        // destroyed or deactivated.
        LoginPanel.Instance.StartCoroutine(WaitGameSocketSuccess());

    }

    /// <summary>
    /// Polls NetWorkManager.GameConnected with a loading mask shown and sends the character list
    /// once connected. The countdown runs per loop pass, not per second: each pass yields twice and
    /// subtracts 0.03 from 4, so a timeout comes after 134 passes, about 268 frames or 4.5 seconds
    /// at 60 frames per second. The first two timeouts show a retry alert and restart the
    /// countdown. The third hides the mask, shows a final alert and ends without sending anything.
    /// </summary>
    private IEnumerator WaitGameSocketSuccess()
    {
        Debug.Log("正在等待game server连接...");
        LoginPanel.Instance.ShowLoadingMask(true);


        float fWaittime = 4f;
        float waittime = 0.03f;
        int waitCount = 0;
        while (!NetWorkManager.GameConnected)
        {
            yield return null;
            fWaittime -= waittime;
            if (fWaittime <= 0)
            {
                waitCount++;
                if (waitCount >= 3)
                {
                    LoginPanel.Instance.ShowLoadingMask(false);
                    Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("bu_124"), delegate()
                    {
                    }, string.Empty);
                    yield break;
                }

                // The loop does not wait for this alert: polling continues and the countdown
                // restarts at once, so a connection made meanwhile still proceeds, and the
                // button's InitGameSocket call is one more attempt.
                Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("bu_122"), delegate()
                {
                    NetWorkManager.InitGameSocket();
                }, string.Empty);
                fWaittime = 4f;
            }
            yield return null;
        }

        LoginPanel.Instance.ShowLoadingMask(false);
        // Reached only once GameConnected is true; the yield break above skips this after the
        // third timeout.
        SendC2SCharacterList();
    }

    //-------------------------- 游戏服-----------------

    //已经进入游戏并返回角色信息
    private void ReceiveS2CEnterGame(object msg)
    {
        S2CEnterGame cmd = msg as S2CEnterGame;
        // The client's server time is reset from the reply's current_time_seconds before anything
        // else runs.
        SingletonUnity<GameManager>.Instance.ResetServerTime(cmd.current_time_seconds);
        Singleton<ModuleGuideManager>.Instance.isEnterGame = true;
        // The in-game session id is kept on NetDelayPanel; the login session id in
        // NetData.mLoginInfo is not replaced.
        NetDelayPanel.Instance.inGameSessionID = cmd.in_game_session_id;
        NetWorkManager.CloseSocket();

        // Guide core and manager are initialized before IsGuiding is checked. While a guide runs,
        // only the loading panel is opened and the status does not move to the activity screen.
        Singleton<ModuleGuideCore>.Instance.Init();
        Singleton<ModuleGuideManager>.Instance.Init();

        Singleton<SecretCore>.Instance.FreeWeekHeroList = cmd.craft_week_free_heros;
        UIManager.mInstance.Open(HudType.LoadingPanel, PanelCloseType.None);
        if (!Singleton<ModuleGuideManager>.Instance.IsGuiding())
       {
           Singleton<GameStatus>.Instance.Go(PartType.OperationalActivityGrenaral);
           
       }
    }

    //玩家基本信息
    private void ReceiveProtoCharacterBaseInfo(object msg)
    {
        ProtoCharacterBaseInfo cmd = msg as ProtoCharacterBaseInfo;
        // The whole PlayerData object is replaced, so bag lists, the mOld snapshot and other
        // fields on the previous instance are dropped. mPrefab is the same fixed value for every
        // player. mGuildID receives new_guide_step, while guild_id goes to mUnionID.
        NetData.mPlayerData = new PlayerData()
        {
            mID = cmd.character_id,
            mName = cmd.name,
            mLevel = cmd.level,
            mGold = cmd.coins,
            mDiamond = cmd.diamond,
            mEnergy = cmd.strength,
            mIcon = cmd.icon.ToString(),
            mHeadFrame = cmd.head_frame_id,
            mPrefab = "SK_MB_Hero_yingxia",
            mVipLevel = cmd.vip,
            mVipExp = cmd.vip_exp,
            mUnionID = cmd.guild_id,
            mUnionName = cmd.guild_name,
            mExp = cmd.level_exp,

            mCoinSky = cmd.sky_coin,
            mCoinCourage = cmd.courage_coin,
            mCoinJustice = cmd.justice_coin,
            mGuildID = cmd.new_guide_step,
            mBuyStrengthCount = cmd.buy_strength_count,
            mBuyCoinCount = cmd.buy_coin_count,
            SpecialGuildList = cmd.guide_novice,
            new_guide_sub_step = cmd.new_guide_sub_step,
            is_recharge = cmd.is_recharge,

        };

        // The bag, mail and map requests go out only after mPlayerData exists, because
        // ReceiveS2CListBagItems clears and fills lists on it. NetData.Online becomes true after
        // the PlayerDataChanged event, so listeners of that event still see the earlier Online
        // value.
        Singleton<PlayerCore>.Instance.InitHeroConfig();
        SendC2SListBagItems();
        Singleton<MailBoxCore>.Instance.RequestListMail();
        Singleton<WorldCore>.Instance.SendMapList();
        Messenger.Invoke(MainChannel.Get("PlayerDataChanged"));
        NetData.Online = true;

        TALNORELLogin.Instance.InitMessageCenterInfo();
        TALNORELLogin.Instance.InitFriendMsgInfo();
        TALNORELLogin.Instance.InitPayReceiptInfo();

        // 上报角色登录
        Singleton<TalkingDatamanager>.Instance.SetAccount();
    }

    private void ReceiveS2CListBagItems(object msg)
    {
        S2CListBagItems cmd = msg as S2CListBagItems;
        // Both bag structures are cleared and rebuilt from the full list, so this reply replaces
        // the bag rather than merging into it.
        NetData.mPlayerData.list_Bags.Clear();
        NetData.mPlayerData.itemMap.Clear();
        foreach (ProtoItemInfo item in cmd.item_list)
        {
            ItemsTableData itemTableData = Singleton<ItemsCore>.Instance.GetData(item.template_id);
            // Items of table type 11 never enter the bag. Each entry is sent to be used at once
            // with a count of 1, whatever the entry's count, and the result arrives in
            // ReceiveS2CUseItemHandler. itemMap keeps one object per template id, so when two
            // entries share a template the later one wins in the map while both stay in list_Bags.
            if (itemTableData.items.type == 11)
            {
                HeroStoneToHeroHandler(item.template_id);
            }
            else {
                NetData.mPlayerData.list_Bags.Add(item);
                NetData.mPlayerData.itemMap[item.template_id] = item;
            }
        }

        // The hero list request is raised through Messenger after the loop, so it follows every
        // use-item request raised above.
        Messenger<C2SListHero>.Invoke(ClientNetEvent.C2SListHero.ToString(), new C2SListHero());
    }

    /// <summary>
    /// Number of C2SUseItem requests from HeroStoneToHeroHandler whose S2CUseItem reply has not yet
    /// arrived; the reply handler stays registered until it returns to zero.
    /// </summary>
    private int _pendingUseItemCount = 0;

    private void HeroStoneToHeroHandler(int temple_id)
    {
        // Delegates to the same method on the same instance compare equal, which the
        // remove-then-add pair uses to keep a single registration. Example: two stones raise the
        // counter to 2; the first reply brings it to 1 and the handler stays, and the second
        // brings it to 0 and unregisters it.
        MessageDispatcher.RemoveEvent(ServerNetEvent.S2CUseItem, new Callback<object>(ReceiveS2CUseItemHandler));
        MessageDispatcher.AddEvent(ServerNetEvent.S2CUseItem, new Callback<object>(ReceiveS2CUseItemHandler));
        _pendingUseItemCount++;
        C2SUseItem useItem = new C2SUseItem();
        useItem.item_count = 1;
        useItem.item_id = temple_id;
        // Raised as a Messenger event rather than sent directly, so another listener turns it into
        // the network message.
        Messenger<C2SUseItem>.Invoke(ClientNetEvent.C2SUseItem.ToString(), useItem);


    }
    private void ReceiveS2CUseItemHandler(object obj)
    {
        // The handler removes itself after the last pending reply, so each stone's reply is
        // handled here.
        _pendingUseItemCount--;
        if (_pendingUseItemCount <= 0)
        {
            // The counter is clamped at 0, so an extra reply does not leave it negative before the
            // next conversion.
            _pendingUseItemCount = 0;
            MessageDispatcher.RemoveEvent(ServerNetEvent.S2CUseItem, new Callback<object>(ReceiveS2CUseItemHandler));
        }
        S2CUseItem cmd = obj as S2CUseItem;
        ProtoItemInfo heroItem=new ProtoItemInfo();
        
        // Each reward entry is copied into the same heroItem, so after the loop heroItem holds the
        // last entry's template and count.
        for (int i = 0; i < cmd.reward_item.Count; i++)
        {
            heroItem.template_id = cmd.reward_item[i].template_id;
            heroItem.count = cmd.reward_item[i].count;
        }
        // With no reward items, a non-zero hero_template_id fills heroItem with one hero, and no
        // panel call is made. With rewards, star is the count divided by 5 with integer division:
        // count 10 gives 2 and count 7 gives 1. star is set only around the panel calls and then
        // reset to -1.
        if (cmd.reward_item.Count <= 0)
        {
            if (cmd.hero_template_id != 0)
            {
                heroItem.template_id = cmd.hero_template_id;
                heroItem.count = 1;
            }
        }
        else
        {
            AwardHeroPanel.Instance.star = heroItem.count/5;
            AwardHeroPanel.Instance.Push(cmd.hero_template_id);
            AwardUIHeroPanel panel = UIManager.mInstance.GetTarget<AwardUIHeroPanel>(HudType.AwardUIHeroPanel);
            panel.ShowItem(heroItem);
            AwardHeroPanel.Instance.star = -1;
        }

        // ShowCallResult is raised after every reply, whichever branch ran.
        Messenger.Invoke(TimeTurntableChannel.Get("ShowCallResult"));
    }

    //被顶号
    private void ReceiveS2CPlayerKickOff(object msg)
    {
        Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("co_068"), delegate(AlertBtnType alertBtnType)
        {
            // Only the Yes button returns to login; any other button leaves the client where it
            // is.
            if (alertBtnType == AlertBtnType.Yes)
            {
                SingletonUnity<GameManager>.Instance.BackToLoginPanel();
            }
        }, string.Empty, string.Empty);
    }

    private void ReceiveS2CChangeIcon(object obj)
    {
        Messenger.Invoke("ChangeIconRefresh");
    }

    private void ReceiveS2CChangeName(object obj)
    {
        // Only a refresh event is raised; the new name is not written to mPlayerData here.
        Messenger.Invoke("ChangeNameRefresh");
    }

    private void ReceiveS2CChangeHeadFrame(object obj)
    {
        Messenger.Invoke("ChangeHeadIconRefresh");
    }

    //只用记住最后一个次数就可以了
    private void ReceiveS2CBuyStrength(object obj)
    {
        S2CBuyStrength msg = obj as S2CBuyStrength;
        // The count from the reply replaces the local one, and the reported price comes from that
        // count through VipCore.GetBuyEnergyMoney.
        NetData.mPlayerData.mBuyStrengthCount = msg.count;
        Singleton<TalkingDatamanager>.Instance.BuyItem("体力值120", 1, VipCore.GetBuyEnergyMoney(msg.count), 1001);
        Messenger.Invoke(MainChannel.Get("PlayerDataChanged"));
    }

    //只用记住最后一个次数就可以了
    private void ReceiveS2CBuyCoin(object obj)
    {
        S2CBuyCoin msg = obj as S2CBuyCoin;
        NetData.mPlayerData.mBuyCoinCount = msg.count;
        // The count is stored before the reply is re-raised under the S2CBuyCoin name for UI
        // listeners.
        Messenger<S2CBuyCoin>.Invoke(ServerNetEvent.S2CBuyCoin.ToString(), msg);
    }

    //收到服务器头像框列表
    private void ReceiveS2CListHeadFrame(object obj)
    {
        S2CListHeadFrame msg = obj as S2CListHeadFrame;
        // The list reply is raised under the client request's name, so the frame panel listens on
        // C2SListHeadFrame for the result.
        Messenger<S2CListHeadFrame>.Invoke(ClientNetEvent.C2SListHeadFrame.ToString(), msg);
    }

    // The combine reply: the frame panel listens under the request's name, as for the list.
    private void ReceiveS2CCombineFrame(object obj)
    {
        Messenger<S2CCombineFrame>.Invoke(ClientNetEvent.C2SCombineFrame.ToString(), obj as S2CCombineFrame);
    }

    //GM命令返回
    private void ReceiveS2CGmCmd(object obj)
    {
        S2CGmCmd p = obj as S2CGmCmd;
        // Zero means success; any other code is shown in the tip text.
        if (p.ret_code != 0)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip("GM 命令错误，错误代码：" + p.ret_code);
        }
        else
        {
            Singleton<SystemTipsManager>.Instance.FloatTip("执行成功!");
        }
    }

    //物品变更推送，注意和扣除物品的回包的处理方式
    private void ReceivePushItemChange(object obj)
    {
        PushItemChange msg = obj as PushItemChange;
        ProtoItemInfo protoItemInfo = null;
        // Entries are found by template id through itemMap, so list_Bags and itemMap must hold the
        // same object per template for the count change below to update both.
        if (NetData.mPlayerData.itemMap.ContainsKey(msg.template_id))
        {
            protoItemInfo = NetData.mPlayerData.itemMap[msg.template_id];
        }
        if (protoItemInfo != null)
        {
            // A drop in count is reported to TalkingDatamanager as item use: holding 5 and
            // receiving 3 reports 2 of that item. Increases are not reported here.
            if(protoItemInfo.count>msg.count){
                string name = Locallanguage.Get(CTable<int, ItemsModel, ItemsList>.Find(protoItemInfo.template_id).name);
                Singleton<TalkingDatamanager>.Instance.UseItem(name,protoItemInfo.count-msg.count);
            }
            
            protoItemInfo.count = msg.count;
            // Reaching zero removes the entry from both structures. A push for an unknown template
            // adds a new entry, even when its count is zero.
            if (protoItemInfo.count == 0)
            {
                NetData.mPlayerData.list_Bags.Remove(protoItemInfo);
                NetData.mPlayerData.itemMap.Remove(msg.template_id);
            }
        }
        else
        {
            ProtoItemInfo protoItemInfo1 = new ProtoItemInfo();
            protoItemInfo1.id = msg.id;
            protoItemInfo1.template_id = msg.template_id;
            protoItemInfo1.count = msg.count;
            NetData.mPlayerData.list_Bags.Add(protoItemInfo1);
            NetData.mPlayerData.itemMap[msg.template_id] = protoItemInfo1;
        }
        // One BagItemsChanged event is raised per push, whichever branch ran.
        Messenger.Invoke(MainChannel.Get("BagItemsChanged"));
    }

    private void ReceivePushPropertyChange(object obj)
    {
        PushPropertyChange msg = obj as PushPropertyChange;
        Debug.Log("pushpropertychange========="+msg.type);
        // mOld is cloned once from the current data. Afterwards only the changed field is copied
        // into it before each update, so each mOld field holds the value from before that field's
        // latest change.
        if (NetData.mPlayerData != null && NetData.mPlayerData.mOld == null)
        {
            NetData.mPlayerData.mOld = NetData.mPlayerData.Clone();
        }
        switch (msg.type)
        {
            case PropertyType.COINS:
                // A gold increase is reported as a reward with 0 as the second argument; a
                // decrease is reported as a spend named after the source module, passing 1000.
                // Example: 100 to 150 reports a reward of 50, and 150 to 120 a spend of 30. An
                // unchanged value takes the spend branch with 0.
                if (NetData.mPlayerData.mGold < msg.value)
                {
                    Singleton<TalkingDatamanager>.Instance.OnReward(msg.value - NetData.mPlayerData.mGold, 0, msg.module_id);
                }
                else
                {
                    string name = Singleton<TalkingDatamanager>.Instance.getModuleName(msg.module_id);
                    Singleton<TalkingDatamanager>.Instance.BuyItem(name, 1, NetData.mPlayerData.mGold - msg.value, 1000);
                }
                NetData.mPlayerData.mOld.mGold = NetData.mPlayerData.mGold;
                NetData.mPlayerData.mGold = msg.value;
                break;
            case PropertyType.ICON:
                NetData.mPlayerData.mOld.mIcon = NetData.mPlayerData.mIcon;
                NetData.mPlayerData.mIcon = msg.value.ToString();
                break;
            case PropertyType.DIAMONDS:
                // Diamonds follow the same pattern as gold, passing 1 for the reward and 1001 for
                // the spend.
                if (NetData.mPlayerData.mDiamond < msg.value)
                {
                    Singleton<TalkingDatamanager>.Instance.OnReward(msg.value - NetData.mPlayerData.mDiamond, 1, msg.module_id);
                }
                else
                {
                    string name = Singleton<TalkingDatamanager>.Instance.getModuleName(msg.module_id);
                    Singleton<TalkingDatamanager>.Instance.BuyItem(name, 1, NetData.mPlayerData.mDiamond - msg.value,1001);
                }
                NetData.mPlayerData.mOld.mDiamond = NetData.mPlayerData.mDiamond;
                NetData.mPlayerData.mDiamond = msg.value;
                break;
            case PropertyType.LEVEL:
                Debug.Log("S2C==>Player,LEVEL:   [new]level:" + msg.value + "   [old]level:" + NetData.mPlayerData.mLevel);
                // Only a rise in level records the old level, opens the level-up panel and reports
                // the new level. The new value is stored in every case, including a drop.
                if (msg.value > NetData.mPlayerData.mLevel)
                {
                    NetData.mPlayerData.mOld.mLevel = NetData.mPlayerData.mLevel;
                    ShowLvUpHandler(NetData.mPlayerData.mLevel, msg.value);
                    Singleton<TalkingDatamanager>.Instance.SetLevel(msg.value);
                }
                NetData.mPlayerData.mLevel = msg.value;
                break;
            case PropertyType.STRENGTH:
                if (NetData.mPlayerData == null) return;
                NetData.mPlayerData.mOld.mEnergy = NetData.mPlayerData.mEnergy;
                NetData.mPlayerData.mEnergy = msg.value;
                // An energy change also sets GameCore.TiLiResetTime to 0.
                Singleton<GameCore>.Instance.TiLiResetTime = 0;
                break;
            case PropertyType.LEVEL_EXP:
                Debug.Log("S2C==>Player,LEVEL_EXP:   [new]exp:" + msg.value + "   [old]exp:" + NetData.mPlayerData.mExp);
                NetData.mPlayerData.mOld.mExp = NetData.mPlayerData.mExp;
                NetData.mPlayerData.mExp = msg.value;
                break;
            case PropertyType.VIP_LEV:
                NetData.mPlayerData.mOld.mVipLevel = NetData.mPlayerData.mVipLevel;
                NetData.mPlayerData.mVipLevel = msg.value;
                break;
            case PropertyType.VIP_EXP:
                NetData.mPlayerData.mOld.mVipExp = NetData.mPlayerData.mVipExp;
                NetData.mPlayerData.mVipExp = msg.value;
                break;
            case PropertyType.SKY_COIN:
                NetData.mPlayerData.mOld.mCoinSky = NetData.mPlayerData.mCoinSky;
                NetData.mPlayerData.mCoinSky = msg.value;
                break;
            case PropertyType.COURAGE_COIN:
                NetData.mPlayerData.mOld.mCoinCourage = NetData.mPlayerData.mCoinCourage;
                NetData.mPlayerData.mCoinCourage = msg.value;
                break;
            case PropertyType.JUSTICE_COIN:
                NetData.mPlayerData.mOld.mCoinJustice = NetData.mPlayerData.mCoinJustice;
                NetData.mPlayerData.mCoinJustice=msg.value;
                break;
            case PropertyType.GUILD_ID:
                NetData.mPlayerData.mOld.mGuildID = NetData.mPlayerData.mGuildID;
                NetData.mPlayerData.mGuildID = msg.value;
                break;
            default:
                break;
        }
        // Listeners get two events per push: one carrying the property type, then one without
        // arguments. Types without a case store nothing but still raise both events.
        Messenger<PropertyType>.Invoke(MainChannel.Get("PlayerDataChanged"), msg.type);
        Messenger.Invoke(MainChannel.Get("PlayerDataChanged"));
    }

    // 服务器响应是否已经加入队伍
    private void ReceiveS2CJoinPvpTeam(object obj)
    {
        S2CJoinPvpTeam sArg1 = obj as S2CJoinPvpTeam;

        // The backtrack stack is cleared before the team panel is created.
        Singleton<BacktrackManager>.Instance.ClearStack(PartType.NULL);
        // The panel is created under UIManager's transform, and its position and scale are reset
        // so it sits at the parent's origin at unit scale before it tweens in.
        PvpTeamMatchPanel panel = Singleton<HudManager>.Instance.Create<PvpTeamMatchPanel>("PvpPanel/PvpTeamMatchPanel", UIManager.mInstance.transform);
        panel.transform.localPosition = Vector3.zero;
        panel.transform.localScale = Vector3.one;
        panel.gameObject.SetActive(true);
        // The match type comes from SecretCore.m_nPvpMatchType, so the chosen mode must already be
        // stored there when this reply arrives.
        panel.ChangeData(sArg1.team_member, sArg1.team_id, Singleton<SecretCore>.Instance.m_nPvpMatchType);
        panel.OpenTween(0f, 1f, 0.25f, 0f);
        UIManager.mInstance.Close();
    }

    // 进入pvp界面
    private void ReceiveS2CPvpViewPanel(S2CPvpViewPanel msg)
    {
        Debug.Log("打开pvp界面");
        // The reply is stored on SecretCore before the status changes, so PvpViewInfo is already
        // set when the PvpRoom status is entered.
        Singleton<SecretCore>.Instance.PvpViewInfo = msg;
        Singleton<GameStatus>.Instance.Go(PartType.PvpRoom);
    }

    // 匹配取消
    private void ReceiveS2CPvpMatchCancel(S2CPvpMatchCancel msg)
    {
        // Cancelling returns the shared match state to None and zeroes its timers.
        // PushPvpEnterRoom and the craft match push set the same fields to Matching, and craft
        // cancel resets them, so these handlers together drive the matching state in SecretCore.
        Singleton<SecretCore>.Instance.m_pMatchType = MatchType.None;
        Singleton<SecretCore>.Instance.m_fCurTime = 0f;
        Singleton<SecretCore>.Instance.m_nWaitTime = 0;

        PvpRoomPanel panel = UIManager.mInstance.GetTarget<PvpRoomPanel>(HudType.PvpRoomPanel);
        panel.PvpMatchCancel();
    }

    //进入pvp战斗房间
    private void ReceivePushPvpEnterRoom(PushPvpEnterRoom msg)
    {
        Singleton<SecretCore>.Instance.m_fCurTime = 0f;
        Singleton<SecretCore>.Instance.m_nWaitTime = 0;
        Singleton<SecretCore>.Instance.m_pMatchType = MatchType.Matching;

        // Same setup as the team panel, but with the matching prefab, the reply's own player and
        // opponent count, and no clearing of the backtrack stack.
        PvpMatchingPanel panel = Singleton<HudManager>.Instance.Create<PvpMatchingPanel>("PvpPanel/PvpMatchingpanel", UIManager.mInstance.transform);
        panel.transform.localPosition = Vector3.zero;
        panel.transform.localScale = Vector3.one;
        panel.gameObject.SetActive(true);
        panel.ChangeData(msg.my_player, msg.other_count, Singleton<SecretCore>.Instance.m_nPvpMatchType);
        panel.OpenTween(0f, 1f, 0.25f, 0f);
        UIManager.mInstance.Close();
    }

    // 点击进入众神之战
    private void ReceiveS2CCraftViewPanel(S2CCraftViewPanel msg)
    {
        // The panel is opened before FreeWeekHeroList is set and before ChangeData gets the reply,
        // so its content comes from ChangeData rather than from opening.
        GodsWarMainPanel panel = UIManager.mInstance.Open<GodsWarMainPanel>(HudType.GodsWarMainPanel, PanelCloseType.None);
        Singleton<SecretCore>.Instance.FreeWeekHeroList = msg.week_free_hero;
        panel.ChangeData(msg);
    }

    // 众神之战邀请
    private void ReceivePushCraftInvite(object arg1)
    {

        PushCraftInvite push = arg1 as PushCraftInvite;
        TALNORELLogin.MessageCenter messageCenter = new TALNORELLogin.MessageCenter();
        // Message-center entries carry a numeric type per source in this class: 1 friend add, 2
        // team invite, 3 craft invite, 4 friend apply reply, 5 task open, 6 arena loss.
        messageCenter.type = 3;
        messageCenter.Content = Locallanguage.GetFormat("sy_message_003", push.name);
        messageCenter.time = SingletonUnity<GameManager>.Instance.serverTime;
        messageCenter.isread = false;
        messageCenter.craft_level = push.craft_level;
        messageCenter.head_frame = push.head_frame;
        messageCenter.head_icon = push.head_icon;
        messageCenter.name = push.name;
        messageCenter.player_id = push.player_id;
        messageCenter.player_level = push.player_level;
        TALNORELLogin.Instance.SaveMessageCenterinfo(messageCenter);
        // NotificationTips holds only the latest entry; every notifying handler here overwrites
        // nType and m_pMessage before the banner is shown.
        NotificationTips.nType = messageCenter.type;
        NotificationTips.m_pMessage = messageCenter;
        ShowNorification(messageCenter.Content);

    }

    private void ReceivePushCraftParseInvite(object arg1)
    {
        PushCraftParseInvite push = arg1 as PushCraftParseInvite;

        // Only a refusal shows anything; an accepted invite is not handled here.
        if (push.is_refuse)
        {
            Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat("sy_message_004", push.target_name));
        }
    }

    private void ReceiveS2CCraftCancelMatch(object arg1)
    {
        S2CCraftCancelMatch s2CCraftCancelMatch = arg1 as S2CCraftCancelMatch;

        Singleton<SecretCore>.Instance.m_pMatchType = MatchType.None;
        Singleton<SecretCore>.Instance.m_fCurTime = 0f;
        Singleton<SecretCore>.Instance.m_nWaitTime = 0;
        // The same shared match fields are reset as for a PvP cancel, then the open gods-war panel
        // is told to cancel.
        GodsWarMainPanel panel = UIManager.mInstance.GetTarget<GodsWarMainPanel>(HudType.GodsWarMainPanel);
        panel.CraftCancelMatch();
    }

    // 让玩家选择英雄
    private void ReceivePushCraftMatchPlayer(object arg1)
    {
        // Timers are zeroed and the state set to Matching before the hero choice panel opens with
        // the match data.
        Singleton<SecretCore>.Instance.m_fCurTime = 0f;
        Singleton<SecretCore>.Instance.m_nWaitTime = 0;
        Singleton<SecretCore>.Instance.m_pMatchType = MatchType.Matching;

        PushCraftMatchPlayer msg = arg1 as PushCraftMatchPlayer;

        GodsWarChoseHeroPanel panel = UIManager.mInstance.Open<GodsWarChoseHeroPanel>(HudType.GodsWarChoseHeroPanel, PanelCloseType.None);
        panel.ChangeData(msg);
    }

    //  好友请求添加
    private void ReceivePushFriendAdd(object arg1)
    {
        PushFriendAdd sArg1 = arg1 as PushFriendAdd;
        TALNORELLogin.MessageCenter gmessageCenter = new TALNORELLogin.MessageCenter();
        gmessageCenter.type = 1;
        gmessageCenter.time = SingletonUnity<GameManager>.Instance.serverTime;
        gmessageCenter.isread = false;
        gmessageCenter.player_id = sArg1.player_id;
        gmessageCenter.name = sArg1.name;
        // A result of 0 selects the sy_message_005 text; any other result selects sy_message_006.
        if (sArg1.result == 0)
        {
            gmessageCenter.Content = Locallanguage.GetFormat("sy_message_005", sArg1.name);
        }
        else
        {
            gmessageCenter.Content = Locallanguage.GetFormat("sy_message_006", sArg1.name);
        }

        TALNORELLogin.Instance.SaveMessageCenterinfo(gmessageCenter);
        TALNORELLogin.FriendMsg friendinfo = new TALNORELLogin.FriendMsg();
        // A FriendMsg with m_nhHas 1 is saved here with type 1; apply replies save type 0, and
        // S2CFriendNewMsg entries save type 2.
        friendinfo.m_nhHas = 1;
        friendinfo.m_nType = 1;
        TALNORELLogin.Instance.SaveFriendMsginfo(friendinfo);
        NotificationTips.nType = gmessageCenter.type;
        NotificationTips.m_pMessage = gmessageCenter;
        ShowNorification(gmessageCenter.Content);


    }

    private void ShowNorification(string content)
    {

        // Every banner uses the same fixed pale yellow, about RGB 255, 227, 97.
        Messenger<string, Color>.Invoke(CalsariaChannel.Get("Notification"), content, new Color(1, 0.8901961f, 0.38039216f));
    }

    // 好友处理响应
    private void ReceivePushFriendApplyDeal(object arg1)
    {
        PushFriendApplyDeal sArg1 = arg1 as PushFriendApplyDeal;

        TALNORELLogin.MessageCenter gmessageCenter = new TALNORELLogin.MessageCenter();

        gmessageCenter.type = 4;
        gmessageCenter.time = SingletonUnity<GameManager>.Instance.serverTime;
        gmessageCenter.isread = false;
        gmessageCenter.player_id = sArg1.player_id;
        gmessageCenter.name = sArg1.name;
        // yes_or_no picks the word placed into the text: Guild_030 when true, sy_friend024 when
        // false.
        gmessageCenter.Content = Locallanguage.GetFormat("sy_message_007", sArg1.name, sArg1.yes_or_no ? Locallanguage.Get("Guild_030") : Locallanguage.Get("sy_friend024"));


        TALNORELLogin.Instance.SaveMessageCenterinfo(gmessageCenter);
        TALNORELLogin.FriendMsg friendinfo = new TALNORELLogin.FriendMsg();
        friendinfo.m_nhHas = 1;
        friendinfo.m_nType = 0;
        TALNORELLogin.Instance.SaveFriendMsginfo(friendinfo);

        NotificationTips.nType = gmessageCenter.type;
        NotificationTips.m_pMessage = gmessageCenter;
        ShowNorification(gmessageCenter.Content);
    }

    //被别人删除好友
    private void ReceiveS2CFriendNewMsg(object arg1)
    {
        S2CFriendNewMsg test = arg1 as S2CFriendNewMsg;
        Debug.Log(test.newMsg.Count + "==============");
        if (test.newMsg.Count >= 0)
        {
            for (int i = 0; i < test.newMsg.Count; i++)
            {
                // Only entries of type 2 save a FriendMsg, one per matching entry, so three such
                // entries save three records.
                if (test.newMsg[i].type == 2)
                {
                    TALNORELLogin.FriendMsg friendmagas = new TALNORELLogin.FriendMsg();
                    friendmagas.m_nType = 2;
                    friendmagas.m_nhHas = 1;
                    TALNORELLogin.Instance.SaveFriendMsginfo(friendmagas);
                }
            }
        }
    }
    
    //任务开启
    private void ReceivePushNewTaskOpen(object arg1)
    {
        PushNewTaskOpen sArg1 = arg1 as PushNewTaskOpen;

        TALNORELLogin.MessageCenter gmessageCenter = new TALNORELLogin.MessageCenter();

        gmessageCenter.type = 5;
        gmessageCenter.time = SingletonUnity<GameManager>.Instance.serverTime;
        gmessageCenter.isread = false;
        gmessageCenter.task_id = sArg1.task_template_id;
        gmessageCenter.Content = Locallanguage.Get("sy_message_008");

        // Task names are appended after the header with 、 between them and none after the last, so
        // tasks A, B and C end the text with "A、B、C". An empty list leaves only the header.
        for (int i = 0; i < sArg1.task_template_id.Count; i++)
        {
            if (i == sArg1.task_template_id.Count - 1)
            {
                gmessageCenter.Content += Locallanguage.Get(CTable<int, TaskModel, TaskList>.Find(sArg1.task_template_id[i]).name);
            }
            else
            {
                gmessageCenter.Content += Locallanguage.Get(CTable<int, TaskModel, TaskList>.Find(sArg1.task_template_id[i]).name) + "、";
            }


        }
        // When the task status is already current, Go is called again for the same status.
        if (Singleton<GameStatus>.Instance.Status == PartType.Task)
        {
            Debug.Log("我正在任务面板呢========");
            Singleton<GameStatus>.Instance.Go(PartType.Task);
        }

        NotificationTips.nType = 5;
        NotificationTips.m_pMessage = gmessageCenter;
        // The banner is skipped only when a guide is running and the task status is current at the
        // same time.
        if (!Singleton<ModuleGuideManager>.Instance.IsGuiding() ||Singleton<GameStatus>.Instance.Status!=PartType.Task)
        {
            ShowNorification(gmessageCenter.Content);
        }
    }

    // 战队邀请
    private void ReceivePushPVPTeamInviteFriend(object arg1)
    {
        PushPVPTeamInviteFriend sArg1 = arg1 as PushPVPTeamInviteFriend;
        Debug.Log("已经邀请喽");
        // The push is acted on only when this player is the invite's target; other invites are
        // ignored.
        if (sArg1.target_id == NetData.mPlayerData.mID)
        {
            TALNORELLogin.MessageCenter gmessageCenter = new TALNORELLogin.MessageCenter();

            gmessageCenter.type = 2;
            gmessageCenter.player_id = sArg1.invitor_id;
            gmessageCenter.target_playerid = sArg1.target_id;
            gmessageCenter.name = sArg1.invitor_name;
            gmessageCenter.target_name = sArg1.target_name;
            gmessageCenter.team_id = sArg1.team_id;
            gmessageCenter.time = SingletonUnity<GameManager>.Instance.serverTime;
            gmessageCenter.isread = false;
            gmessageCenter.Content = Locallanguage.GetFormat("sy_message_002", sArg1.invitor_name, sArg1.team_id);

            TALNORELLogin.Instance.SaveMessageCenterinfo(gmessageCenter);
            NotificationTips.nType = gmessageCenter.type;
            NotificationTips.m_pMessage = gmessageCenter;
            ShowNorification(gmessageCenter.Content);
        }
    }

    //开启Lv提醒面板，console中直接执行展示面板
    private void ShowLvUpHandler(int oldLv, int curLv)
    {
        // The level-up panel is not shown while the status is Stage; the caller still stores the
        // new level.
        if (Singleton<GameStatus>.Instance.Status != PartType.Stage)
        {
            FunctionNoticePanel.Instance.Show(oldLv, curLv, FunctionNoticeType.UnclockFunctionContent, 0f, true, true);
        }
    }


    //内购充值会触发该消息  获得道具
    private void ReceivePUSHFirstRechargeAward(object obj)
    {
        PUSHFirstRechargeAward msg = obj as PUSHFirstRechargeAward;
        List<ItemStruct> reward = new List<ItemStruct>();
        // The player is marked as recharged before the items are handled. The first item is always
        // converted through HeroStoneToHeroHandler with a count of 1, and every later item goes
        // into the reward list. With items X, Y and Z, X is used and the panel lists Y and Z.
        NetData.mPlayerData.is_recharge = 1;
        for (int i = 0; i < msg.item_list.Count; i++)
        {
            if (i == 0)
            {
                HeroStoneToHeroHandler(msg.item_list[i].template_id);
            }
            else
            {
                reward.Add(new ItemStruct(msg.item_list[i].template_id, msg.item_list[i].count));
            }
        }

        // The award list is shown even when nothing follows the first item, and its title is set
        // after Show.
        AwardListPanel.Instance.Show(reward);
        AwardListPanel.Instance.m_pTitlelab.text = Locallanguage.Get("ui_017");


        Messenger.Invoke(MainChannel.Get("FirstRechargeMessage"));
    }


    private void ReceivePushPaymentResult(object obj)
    {
        // The order id reported as charged is the one stored by ReceiveS2CZyGetOrderId, so it is
        // the last order requested rather than a field of this push.
        Singleton<TalkingDatamanager>.Instance.OnChargeSuccess(Singleton<TalkingDatamanager>.Instance.orderid);

        PushPaymentResult msg = obj as PushPaymentResult;
        TaskModel taskmodel = CTable<int, TaskModel, TaskList>.Find(3017);

        // The number in the alert is read from task 3017's reward text: the second '|'-separated
        // part parsed as an integer, so a reward of "a|60" gives 60. int.Parse throws if that part
        // is not a number.
        string strreward = taskmodel.reward;
        string[] str = strreward.Split('|');
        int num = int.Parse(str[1]);
        // Only type 1 shows the alert; other types only report the charge.
        if (msg.type == 1)
        {
            Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat("sy_message_009", num), delegate()
            {
                // From battle summary, time turntable or tower map, the client closes the battle
                // result, clears history and status, and goes to the lobby. It also queues
                // OnLoadingCompleteTaskHandler so the task screen opens after the lobby load. From
                // any other status it goes to Task at once.
                if (Singleton<GameStatus>.Instance.Status == PartType.BattleSummary || Singleton<GameStatus>.Instance.Status == PartType.TimeTurntable||Singleton<GameStatus>.Instance.Status==PartType.TowerMap)
                {
                    UIManager.mInstance.Close(HudType.BattleResultPanel);
                    Singleton<BacktrackManager>.Instance.ClearStack(PartType.NULL);
                    Singleton<GameStatus>.Instance.Clear();
                    Singleton<GameStatus>.Instance.Go(PartType.Lobby);
                    //战斗界面充值后回到大厅再打开任务界面
                    Singleton<LoadHelper>.Instance.Add(OnLoadingCompleteTaskHandler);
                }
                else
                {
                    Singleton<GameStatus>.Instance.Go(PartType.Task);
                }
            });
        }
    }

    /// <summary>
    /// Queued on LoadHelper by both payment handlers, so the task status is entered after loading
    /// finishes rather than during it.
    /// </summary>
    private void OnLoadingCompleteTaskHandler()
    {
        Singleton<GameStatus>.Instance.Go(PartType.Task);
    }


    private void ReceivePushArenaFail(object obj)
    {
        PushArenaFail msg = obj as PushArenaFail;
        TALNORELLogin.MessageCenter gmessageCenter = new TALNORELLogin.MessageCenter();
        gmessageCenter.type = 6;
        gmessageCenter.target_playerid = msg.target_id;
        gmessageCenter.time = SingletonUnity<GameManager>.Instance.serverTime;
        gmessageCenter.target_name = msg.target_name;
        // The text is built from the opponent's name and the player's new rank.
        gmessageCenter.Content = Locallanguage.GetFormat("sy_message_010", msg.target_name, msg.new_rank);
        TALNORELLogin.Instance.SaveMessageCenterinfo(gmessageCenter);
        NotificationTips.nType = gmessageCenter.type;
        NotificationTips.m_pMessage = gmessageCenter;
        ShowNorification(gmessageCenter.Content);
    }


    private void ReceiveS2CZyGetOrderId(object obj)
    {
        S2CZyGetOrderId msg = obj as S2CZyGetOrderId;

        UPayParams _upayParams = new UPayParams();
        // Pay parameters come from SecretCore.m_pRechargeitem, so the recharge item must be chosen
        // before the order id reply arrives.
        _upayParams.productID = Singleton<SecretCore>.Instance.m_pRechargeitem.nID.ToString();
        _upayParams.productName = Locallanguage.Get(Singleton<SecretCore>.Instance.m_pRechargeitem.Rechargemodel.name);
        _upayParams.productDesc = "";
        // The cast applies to money before the multiplication, so a money value of 6.5 would
        // become 600 rather than 650; whole values are simply scaled by 100.
        _upayParams.price = (int)Singleton<SecretCore>.Instance.m_pRechargeitem.Rechargemodel.money*100;
        _upayParams.orderID = msg.order_id;
        _upayParams.extension = msg.extension;
        _upayParams.serverID = NetData.mLoginInfo.curGameServerInfo.id.ToString();
        
        ZySDKInterface.Instance.Pay(_upayParams);

        // The order id is kept on TalkingDatamanager for ReceivePushPaymentResult to report as
        // charged. The request report passes money and money multiplied by 10.
        Singleton<TalkingDatamanager>.Instance.orderid = msg.order_id;
        Singleton<TalkingDatamanager>.Instance.OnChargeRequest(msg.order_id, _upayParams.productName,
            Singleton<SecretCore>.Instance.m_pRechargeitem.Rechargemodel.money, Singleton<SecretCore>.Instance.m_pRechargeitem.Rechargemodel.money*10);
    }

    private void ReceivePushIosVerify(object obj)
    {
        PushIosVerify msg = obj as PushIosVerify;
        // ret values outside 0 to 4 match no case and do nothing, not even clearing the stored
        // payment info.
        switch (msg.ret)
        {
            case 0:
                // On success the stored payment info is cleared. Type 1 then takes the same alert
                // and navigation path as the payment push, while type 2 and any other type each
                // get their own float tip.
                TALNORELLogin.Instance.DesPayinfo();
                if (msg.type == 1)
                {
                    TaskModel taskmodel2 = CTable<int, TaskModel, TaskList>.Find(3017);

                    string strreward2 = taskmodel2.reward;
                    string[] str2 = strreward2.Split('|');
                    int num2 = int.Parse(str2[1]);
                    Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat("sy_message_009", num2), delegate()
                    {
                        if (Singleton<GameStatus>.Instance.Status == PartType.BattleSummary || Singleton<GameStatus>.Instance.Status == PartType.TimeTurntable || Singleton<GameStatus>.Instance.Status == PartType.TowerMap)
                        {
                            UIManager.mInstance.Close(HudType.BattleResultPanel);
                            Singleton<BacktrackManager>.Instance.ClearStack(PartType.NULL);
                            Singleton<GameStatus>.Instance.Clear();
                            Singleton<GameStatus>.Instance.Go(PartType.Lobby);
                            //战斗界面充值后回到大厅再打开任务界面
                            Singleton<LoadHelper>.Instance.Add(OnLoadingCompleteTaskHandler);
                        }
                        else
                        {
                            Singleton<GameStatus>.Instance.Go(PartType.Task);
                        }
                    });
                }
                else if (msg.type == 2)
                {
                	Singleton<SystemTipsManager>.Instance.FloatTip("恭喜您，成功购买了成长基金！");
                }
                else
                {
                    Singleton<SystemTipsManager>.Instance.FloatTip("支付成功！");
                }

                break;
            case 1:
                // A timeout keeps the stored payment info and offers a retry: the alert's button
                // resends C2SIosVerify with locale "cn" and the saved receipt.
                Singleton<SystemTipsManager>.Instance.Alert("操作超时！", delegate()
                {
                    C2SIosVerify ios = new C2SIosVerify();
                    ios.locale = "cn";
                    ios.receipt = TALNORELLogin.Instance.payrec;
                    Messenger<C2SIosVerify>.Invoke(ClientNetEvent.C2SIosVerify.ToString(), ios);
                });

                break;
            case 2:
                // 订单重复，不可操作
                Singleton<SystemTipsManager>.Instance.FloatTip("订单重复！");
                TALNORELLogin.Instance.DesPayinfo();
                break;
            case 3:
                // 商品不存在
                Singleton<SystemTipsManager>.Instance.FloatTip("商品不存在！");
                TALNORELLogin.Instance.DesPayinfo();
                break;
            case 4:
                // 无效的订单
                Singleton<SystemTipsManager>.Instance.FloatTip("无效的订单！");
                TALNORELLogin.Instance.DesPayinfo();
                break;
        }
    }

    private void ReceivePushKnockBoxHero(object obj)
    {
        PushKnockBoxHero msg = obj as PushKnockBoxHero;
        // Every push is queued on GameCore. The notice panel is created only when none is showing,
        // and isShowNotification is shared with server notifications, so one panel at a time
        // serves both queues.
        Singleton<GameCore>.Instance.m_pPushBoxHero.Add(msg);
        if (!Singleton<GameCore>.Instance.isShowNotification)
        {
            // The panel is parented under UIManager and reset to the origin at unit scale, then
            // filled with this push's hero.
            GetHeroAllServerNoticePanel notice = Singleton<HudLoader>.Instance.Load<GetHeroAllServerNoticePanel>("MainPanel/GetHeroAllServerNoticePanel");
            notice.transform.parent = UIManager.mInstance.transform;
            notice.transform.localPosition = Vector3.zero;
            notice.transform.localScale = Vector3.one;
            notice.ChangeData(msg);
            Singleton<GameCore>.Instance.isShowNotification = true;
        }
    }

    private void ReceiveChatResp(object obj)
    {
        
    }

    private void ReceiveChatPush(object obj)
    {
        S2CChatPush s2CChatPush = obj as S2CChatPush;
        // Pushes are passed on unchanged to listeners of the "ChatPanel" event.
        Messenger<S2CChatPush>.Invoke("ChatPanel", s2CChatPush);
    }

    private void ReceiveChatView(object obj)
    {
        S2CChatView s2CChatView = obj as S2CChatView;
        Singleton<ChatCore>.Instance.ReceiveChatView(s2CChatView);
    }

    private void ReceiveS2CViewPlayerDetail(object obj)
    {
        S2CViewPlayerDetail s2CViewPlayerDetail = obj as S2CViewPlayerDetail;
        Messenger<S2CViewPlayerDetail>.Invoke(ServerNetEvent.S2CViewPlayerDetail.ToString(), s2CViewPlayerDetail);
    }

    private void ReceiveS2CGuestBind(object obj)
    {
        game.module.user.S2CGuestBind msg = obj as game.module.user.S2CGuestBind;
        string str = string.Empty;
        // On success the bind is remembered in PlayerPrefs under LoginGuestBind and the guest flag
        // is cleared; code 1 means the account is already bound to another login.
        if (msg.ret == 0)
        {
            str = "绑定成功";
            PlayerPrefs.SetString("LoginGuestBind", "true");
            NetData.mLoginInfo.isGuest = false;
        }
        else if (msg.ret == 1)
        {
            str = "该账号已经被绑定,请使用其他账号绑定~";
        }
        Singleton<SystemTipsManager>.Instance.FloatTip(str);
    }

    private void ReceivePushServerNotification(object obj)
    {
        PushServerNotification p = obj as PushServerNotification;
        Singleton<GameCore>.Instance.isServerNotification = true;
        // A count of 1 or less, including 0, adds the content once; a larger count adds it that
        // many times, so a count of 3 queues three copies.
        if (p.count <= 1)
        {
            Singleton<GameCore>.Instance.ServerNotification.Add(p.content);


        }
        else

        {
            for (int i = 0; i < p.count; i++)
            {

                Singleton<GameCore>.Instance.ServerNotification.Add(p.content);
            }
        }

        // When a notice panel is already up, only the queue grows; otherwise a panel shows this
        // content and sets the shared flag.
        if (!Singleton<GameCore>.Instance.isShowNotification)
        {
            GetHeroAllServerNoticePanel notice = Singleton<HudLoader>.Instance.Load<GetHeroAllServerNoticePanel>("MainPanel/GetHeroAllServerNoticePanel");
            notice.transform.parent = UIManager.mInstance.transform;
            notice.transform.localPosition = Vector3.zero;
            notice.transform.localScale = Vector3.one;
            notice.ShowContent(p.content);
            Singleton<GameCore>.Instance.isShowNotification = true;
        }
    }

    private void ReceiveS2CDummy(object obj)
    {
        lion.netty4.proto.S2CDummy p = obj as lion.netty4.proto.S2CDummy;
        // Any S2CDummy shows the network anomaly display on NetDelayPanel; the payload is not
        // read.
        NetDelayPanel.Instance.ShowNetworkAnomaly();
    }
}
