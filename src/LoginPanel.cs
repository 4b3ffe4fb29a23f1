/*
 * Runs the login screen of an NGUI-based Unity client: it checks reachability, opens the login
 * socket, runs a platform login flow, and then shows the default-server, server-list and
 * character-creation screens. Button handlers wired in Start either call TALNORELLogin, an SDK
 * interface or native "__Internal" functions. Results come back through ZyLoginSuccess,
 * QQLoginType, WXLoginType or OnLoginPlayformHandler. Each result starts a coroutine that polls
 * NetWorkManager.LoginConnected and then sends a login message plus an announcement request
 * through Messenger. When ReceiveServerListHandler stores the server list, region tabs and ten
 * pooled server items are built from it. Most Show methods call CloseAllUINode first, so only one
 * screen node is visible at a time.
 */
using game.module.user;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;

public class LoginPanel : BasePanelScript
{

    #region Unity Editor Properties
    /// <summary>
    /// Shown and hidden by ShowLoadingMask while the coroutines wait for the login socket;
    /// ShowCharacter also hides it directly.
    /// </summary>
    public GameObject loadingMaskGO;

    public GameObject go_LoadingAnimation;

    /// <summary>
    /// Filled by StartLoadingAnimation at a third of a unit per second, so it goes from 0 to full
    /// in about three seconds; DelayShowDefaultLoginOrServerList jumps it straight to 1 once a
    /// server list arrives.
    /// </summary>
    public UISlider slider_ProgressBar;

    /// <summary>
    /// Receives a random localized tip from GetLoadingTipsContent each time the loading animation
    /// starts.
    /// </summary>
    public UILabel label_LoadingTips;

    /// <summary>
    /// Written once in Init from DranenorUtil.getVersionInfo.
    /// </summary>
    public UILabel Label_version;

    /// <summary>
    /// 初次登陆节点
    /// </summary>
    public GameObject go_FirstLoginNode;

    /// <summary>
    /// 垃圾通登陆按键
    /// </summary>
    public GameObject go_LoginCalsariaButton;

    /// <summary>
    /// Facebook登陆按键
    /// </summary>
    public GameObject go_LoginFacebookButton;

    /// <summary>
    /// 游客登陆按键
    /// </summary>
    public GameObject go_LoginGuestButton;

    /// <summary>
    /// 游戏登陆引导对话框播放Tween
    /// </summary>
    public UIPlayTween guestDialogPlayTween;

    /// <summary>
    /// 游客登陆对话框
    /// </summary>
    public GameObject go_GuestDialog;

    /// <summary>
    /// 游客登陆对话框进入按键
    /// </summary>
    public GameObject go_GuestDialogEnterButton;

    /// <summary>
    /// 游客登陆对话框关闭按键
    /// </summary>
    public GameObject go_GuestDialogCloseButton;

    /// <summary>
    /// 默认登陆节点
    /// </summary>
    public GameObject go_DefalutLoginNode;

    /// <summary>
    /// 最近服务器列表弹出对象
    /// </summary>
    public UIPopupList popupList_RecentServer;

    /// <summary>
    /// 展开最近访问的服务器列表弹出列表的触发区域
    /// </summary>
    public UIButton button_RecentServerPopupListUnfoldTriggeredRegion;

    /// <summary>
    /// 最近访问的服务器列表弹出列表的箭头图片
    /// </summary>
    public UISprite recentServerPopupListArrowSprite;

    /// <summary>
    /// 默认登陆进入按键
    /// </summary>
    public GameObject go_DefalutLogin_EnterButton;

    /// <summary>
    /// 默认登陆重置按键
    /// </summary>
    public GameObject go_DefalutLogin_ResetButton;
    /// <summary>
    /// 切换账号节点
    /// </summary>
    public GameObject m_pSwitchAccount;

    /// <summary>
    /// Recent-server record for the current openID. SaveUserInfo creates it for a new openID and
    /// DefalutLoginResetButtonOnClickHandler clears it. InitDefaultLogin,
    /// RecentServerPopupListOnChangeHandler and SaveUserInfo dereference it, so it must be set
    /// before they run.
    /// </summary>
    TALNORELLogin.UserInfoData currentUserInfoData;

    /// <summary>
    /// Server picked from a list item or from the recent-server popup; SaveUserInfo moves it to the
    /// front of the history.
    /// </summary>
    game.module.user.S2CServerList.ServerInfoBean currentSelectedServerInfoBean;

    /// <summary>
    /// Unity编辑器测试登陆节点
    /// </summary>
    public GameObject go_AccountNode_ForUnityEidtorTest;
    /// <summary>
    /// Name and password fields read by LoginButton_ForUnityEidtorTestOnClickHandler to build a
    /// plain C2SLogin request.
    /// </summary>
    public UIInput input_Name_ForUnityEidtorTest;
    public UIInput input_Password_ForUnityEidtorTest;
    public GameObject go_LoginButton_ForUnityEidtorTest;

    /// <summary>
    /// 服务器列表节点
    /// </summary>
    public GameObject serverNode;
    /// <summary>
    /// Single ServerItem that InitServerList fills with the server at the saved "Ser_index"
    /// position.
    /// </summary>
    public GameObject serverItemTitle;
    /// <summary>
    /// Parent grid for region tabs; InitServerList creates one tab from serverRegionItemPrefab per
    /// block of ten servers.
    /// </summary>
    public GameObject serverRegionListParentNode;
    public GameObject serverRegionItemPrefab;
    /// <summary>
    /// Two grids that each receive five of the ten pooled items made by GenerateServerList, so a
    /// region page shows up to ten servers split over two columns.
    /// </summary>
    public GameObject serverListParentNode;
    public GameObject serverListParentNode_2;
    public GameObject serverItemPrefab;
    /// <summary>
    /// Together with SelectServerIndex, shows the chosen server's name and its three-digit number
    /// on the default-login screen.
    /// </summary>
    public UILabel lastLoginServerInfoLabel;
    public UILabel SelectServerIndex;
    public UIButton serverBackToLoginButton;

    /// <summary>
    /// Region tab objects in creation order; InitServerList creates them from the highest region
    /// index down, so element 0 is the last block of servers.
    /// </summary>
    private List<GameObject> serverRegionItemGOList = new List<GameObject>();
    /// <summary>
    /// Pooled server items interleaved by column: even indices sit under serverListParentNode and
    /// odd indices under serverListParentNode_2. SelectedServerRegionHandler reads entries 0 to 9.
    /// </summary>
    private List<GameObject> serverItemGOList = new List<GameObject>();

    /// <summary>
    /// Latest list from the server. It is null until ReceiveServerListHandler runs, and
    /// IsGotServerListHandler polls for it.
    /// </summary>
    game.module.user.S2CServerList s2cServerList;
    /// <summary>
    /// Tab whose highlight must be switched off when another region is selected.
    /// </summary>
    ServerRegionItem currentSelectedServerRegionItem;

    /// <summary>
    /// 角色节点
    /// </summary>
    public GameObject go_CharacterNode;
    public UILabel label_CharacterWaring;
    public GameObject go_Character3DObjectNode;
    /// <summary>
    /// Starts each character screen holding the localized "Guild_020" placeholder; the name
    /// handlers treat that exact text as empty.
    /// </summary>
    public UIInput input_CharacterName;
    public GameObject go_CharacterRandomNameButton;
    public GameObject go_CharacterStartButton;
    public UISprite sprite_CharacterMale;
    public UISprite sprite_CharacterFemale;

    /// <summary>
    /// Shown only by ShowFirstLogin; CloseAllUINode hides it on every other screen.
    /// </summary>
    public SwitchLanguageController switchLanguageController;
    //公告节点
    public GameObject node_notice;
    //公告关闭按钮
    public UIButton notice_btnclose;
    //公告内容label
    public UILabel notice_contentlabel;
    /// <summary>
    /// 登录方式节点
    /// </summary>
    public GameObject m_pLoginType;
    /// <summary>
    /// qq登录
    /// </summary>
    public UIButton m_pQQLogin;
    /// <summary>
    /// 游客登录
    /// </summary>
    public UIButton m_pTouristLogin;
    /// <summary>
    /// 微信登录
    /// </summary>
    public UIButton m_pWeixinLogin;
    #endregion


    #region static method   
    /// <summary>
    /// Set in Awake, so the last LoginPanel to wake is the one Instance returns.
    /// </summary>
    static LoginPanel m_Instance;

    /// <summary>
    /// "__Internal" binds these functions to native code linked statically into the app binary (as
    /// on iOS) instead of a separate library, so calling them fails at run time where no such
    /// symbol is linked in.
    /// </summary>
    [DllImport("__Internal", EntryPoint = "ViewDidLoad")]
    private static extern void ViewDidLoad();

    [DllImport("__Internal", EntryPoint = "StartLogin")]
    private static extern void StartLogin();

    [DllImport("__Internal", EntryPoint = "CheckVersion")]
    private static extern void CheckVersion();

    [DllImport("__Internal", EntryPoint = "WeixinLogin")]
    private static extern void WeixinLogin();

    [DllImport("__Internal", EntryPoint = "GetBuildVersion")]
    private static extern string GetBuildVersion();

    /// <summary>
    /// Read-only view of s2cServerList for other code; it is null until the first list has been
    /// received.
    /// </summary>
    public S2CServerList S2cServerlist
    {
        get
        {
            return s2cServerList;
        }
    }
    public static LoginPanel Instance
    {
        get { return m_Instance; }
    }

    void Awake()
    {
        m_Instance = this;
    }
    #endregion

    /// <summary>
    /// No reachability shows an alert whose retry callback runs this method again, so it loops
    /// until a network exists. Otherwise it opens the socket and starts WaitLoginSocketSuccess,
    /// which sends the protocol version once connected. Reachability only reports that a route
    /// exists, not that the server answers.
    /// </summary>
    public void CheckNetWork()
    {
        if (!IsHasNetwork)
        {
            Common.Utility.Singleton<SystemTipsManager>.Instance.Alert("没有网络连接,请重试!", () => CheckNetWork());
            return;
        }
        LoginSocketInit();
        StartCoroutine(WaitLoginSocketSuccess());
        UnityEngine.Debug.Log("ishasNetWork====" + IsHasNetwork);
    }

    /// <summary>
    /// The success callback is assigned before Login so that the SDK result reaches ZyLoginSuccess
    /// and then WaitZySocketSuccess.
    /// </summary>
    public void LogicLogin()
    {
        if (!IsHasNetwork)
        {
            Common.Utility.Singleton<SystemTipsManager>.Instance.Alert("没有网络连接,请重试!", () => LogicLogin());
            return;
        }
        ZySDKCallback.InitCallback();
        ZySDKInterface.Instance.OnLoginSuc = ZyLoginSuccess;
        ZySDKInterface.Instance.Login();
    }

    /// <summary>
    /// 检查是否是第一次登陆 依据是否存在登陆方式PlayerPrefs
    /// </summary>
    public void CheckLoginType()
    {
        // The "LoginTypes" preference stores the last login method (0, 1 or 2, decoded by
        // OpenLoginType); a device without it gets the login-method chooser instead.
        if (PlayerPrefs.HasKey("LoginTypes"))
        {
            OpenLoginType(PlayerPrefs.GetInt("LoginTypes"));
        }
        else
        {
            ShowQQLoginType();
        }
    }

    /// <summary>
    /// 本地记录登陆方式的方式登陆
    /// </summary>
    /// <param name="_type"></param>
    public void OpenLoginType(int _type)
    {
        // Values other than 0, 1 and 2 match no case and leave the current screen unchanged. The
        // handlers return early if the matching button object is null.
        switch (_type)
        {
            case 0: TouristLogin_OnClickHandler(m_pTouristLogin.gameObject);
                break;
            case 1: QQLogin_OnClickHandler(m_pQQLogin.gameObject);
                break;
            case 2: WeiXinLogin_OnClickHandler(m_pWeixinLogin.gameObject);
                break;
        }
    }
    /// <summary>
    /// 登陆并且返回请求服务器列表
    /// </summary>
    public void LoginSocketInit()
    {
        // Same retry-until-reachable alert as CheckNetWork, but it only opens the socket and
        // starts no wait coroutine.
        if (!IsHasNetwork)
        {
            Common.Utility.Singleton<SystemTipsManager>.Instance.Alert("没有网络连接,请重试!", () => LoginSocketInit());
            return;
        }
        NetWorkManager.InitLoginSocket();
    }
    /// <summary>
    /// Passes the SDK's user ID and token on to the wait-then-send coroutine.
    /// </summary>
    private void ZyLoginSuccess(ULoginResult loginResult)
    {
        StartCoroutine(WaitZySocketSuccess(loginResult.userID, loginResult.token));
    }

    //打开游戏后的登录        
    public void QQLoginType(string _content)
    {
        // Expects newline-separated text: status, user ID, token. values[1] and values[2] are read
        // before the switch, so the string must contain at least three lines even when the status
        // is "0".
        string[] values = _content.Split('\n');
        StopCoroutine(WaitQQSocketSuccess(values[1], values[2]));
        switch (values[0])
        {
            // Status "0" offers a retry that calls the native StartLogin again; any status other
            // than "0" or "1" is ignored.
            case "0":
                Common.Utility.Singleton<SystemTipsManager>.Instance.Alert("登录失败,请重新登录!!!", () => StartLogin());
                break;
            case "1":
                Common.Utility.Singleton<SystemTipsManager>.Instance.FloatTip("登录成功!!!");
                StartCoroutine(WaitQQSocketSuccess(values[1], values[2]));
                break;
        }
    }
    //微信格式化传回来的数据：当返回为-4或-2时代表登录failed
    public void WXLoginType(string _content)
    {
        // Same newline layout as QQLoginType, but here "0" means success. "-2" and "-4" return to
        // the method chooser, and other values are ignored. The ID and token are indexed only in
        // the success case.
        string[] values = _content.Split('\n');
        switch (values[0])
        {
            case "0":
                StartCoroutine(WaitWXSocketSuccess(values[1], values[2]));
                break;
            case "-2":
            case "-4":
                Common.Utility.Singleton<SystemTipsManager>.Instance.Alert("登录失败,请重新登录!!!");
                ShowQQLoginType();
                break;
        }
    }

    #region Methods
    /// <summary>
    /// The version label is set and all nodes are hidden before the network check, so the first
    /// visible change is the loading mask or the no-network alert.
    /// </summary>
    public void Init()
    {
        Label_version.text = DranenorUtil.getVersionInfo();
        CloseAllUINode();
        CheckNetWork();
    }

    #region Delegate

    /// <summary>
    /// UIEventListener onClick is assigned with "=", which replaces any handler set earlier on the
    /// same object, whereas EventDelegate.Add appends to the NGUI delegate list.
    /// </summary>
    void Start()
    {
        UIEventListener.Get(go_LoginCalsariaButton).onClick = LoginCalsariaButtonOnClickHandler;
        UIEventListener.Get(go_LoginFacebookButton).onClick = LoginFacebookButtonOnClickHandler;
        UIEventListener.Get(go_LoginGuestButton).onClick = LoginGuestButtonOnClickHandler;
        UIEventListener.Get(go_GuestDialogEnterButton).onClick = GuestDialogEnterButtonOnClickHandler;
        UIEventListener.Get(go_GuestDialogCloseButton).onClick = GuestDialogCloseButtonOnClickHandler;
        // Both the popup's own button and the unfold region open the full server list screen, not
        // the popup's dropdown.
        EventDelegate.Add(popupList_RecentServer.GetComponent<UIButton>().onClick, RecentServerPopupListOnClickHandler);//玩家打开服务器列表
        EventDelegate.Add(button_RecentServerPopupListUnfoldTriggeredRegion.onClick, RecentServerPopupListOnClickHandler);
        EventDelegate.Add(popupList_RecentServer.onChange, RecentServerPopupListOnChangeHandler);
        UIEventListener.Get(go_DefalutLogin_EnterButton).onClick = DefalutLoginEnterButtonOnClickHandler;
        UIEventListener.Get(go_DefalutLogin_ResetButton).onClick = DefalutLoginResetButtonOnClickHandler;//重置
        EventDelegate.Add(serverBackToLoginButton.onClick, ServerBackToLoginButtonOnClickHandler);

        UIEventListener.Get(input_CharacterName.gameObject).onClick = Input_CharacterNameOnClickHandler;
        EventDelegate.Add(input_CharacterName.onChange, Input_CharacterNameOnChangeHandler);
        UIEventListener.Get(go_CharacterStartButton).onClick = CharacterStartButtonOnClickHandler;
        UIEventListener.Get(sprite_CharacterMale.gameObject).onClick = CharacterMaleOnSelectHandler;
        UIEventListener.Get(sprite_CharacterFemale.gameObject).onClick = CharacterFemaleOnSelectHandler;
        UIEventListener.Get(go_CharacterRandomNameButton).onClick = CharacterRandomNameButtonOnClickHandler;

        UIEventListener.Get(m_pQQLogin.gameObject).onClick = QQLogin_OnClickHandler;
        UIEventListener.Get(m_pTouristLogin.gameObject).onClick = TouristLogin_OnClickHandler;
        UIEventListener.Get(m_pWeixinLogin.gameObject).onClick = WeiXinLogin_OnClickHandler;
        UIEventListener.Get(m_pSwitchAccount.gameObject).onClick = SwitchAccount_OnClickHandler;
        UIEventListener.Get(go_LoginButton_ForUnityEidtorTest).onClick = LoginButton_ForUnityEidtorTestOnClickHandler;
        UIEventListener.Get(notice_btnclose.gameObject).onClick = AnnouncementClose_OnClickHandler;
        // When a network error arrives on channel 10022, the Calsaria login request is sent again.
        Messenger<NetWorkManager.MsgWaitHandle>.AddListener(ErrorChannel.GetNetworkChannel(10022.ToString()), (msg) =>
        {
            SendC2SCalsariaLogin();
        });
    }
    #endregion

    /// <summary>
    /// Stores the list, destroys the previous region tabs, rebuilds the tabs and pooled items, and
    /// then shows the default-login screen after a short delay. The coroutine is started by name,
    /// so it can also be stopped by name.
    /// </summary>
    public void ReceiveServerListHandler(game.module.user.S2CServerList s2cServerList)
    {
        this.s2cServerList = s2cServerList;
        foreach (GameObject go in serverRegionItemGOList)
        {
            GameObject.Destroy(go);
        }
        serverRegionItemGOList.Clear();
        foreach (GameObject go in serverRegionItemGOList)
        {
            GameObject.Destroy(go);
        }
        serverRegionItemGOList.Clear();
        InitServerList();
        StartCoroutine("DelayShowDefaultLoginOrServerList");
    }

    IEnumerator DelayShowDefaultLoginOrServerList()
    {
        // The bar is forced full first so the loading screen appears complete during the
        // 0.7-second scaled-time wait.
        slider_ProgressBar.value = 1;
        yield return new WaitForSeconds(0.7f);
        ShowDefalutLogin();
    }

    /// <summary>
    /// True for local-area or carrier reachability; NotReachable makes both parts false.
    /// </summary>
    public bool IsHasNetwork
    {
        get
        {
            return (IsInWifi || IsInMobileNet);
        }
    }

    public bool IsInWifi
    {
        get
        {
            return (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork);
        }
    }

    public bool IsInMobileNet
    {
        get
        {
            return (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork);
        }
    }

    void DecideIsFristLogin()
    {

    }

    void InitServerList()
    {
        // An empty list only logs an error, so no tabs or items exist and the later screens that
        // index server_info will fail.
        if (s2cServerList.server_info.Count > 0)
        {
            // Ceiling division into blocks of ten: 23 servers give 2 full blocks plus a remainder
            // of 3, so 3 regions with indices 0 to 2.
            int _regionCount = s2cServerList.server_info.Count / 10; //区域按照10台服务器分
            int _moreCount = s2cServerList.server_info.Count % 10;
            if (_moreCount > 0) _regionCount++;
            // Tabs are created from the highest index down, so in the example region 2 (servers 20
            // to 22) is placed first in the grid.
            for (int i = _regionCount - 1; i >= 0; i--)
            {
                GameObject _item = NGUITools.AddChild(serverRegionListParentNode, serverRegionItemPrefab);
                ServerRegionItem _serverRegionItem = _item.GetComponent<ServerRegionItem>();
                _serverRegionItem.Init(i, SelectedServerRegionHandler);//初始化服务器分段列表
                _serverRegionItem.selectedStateGO.SetActive(false);
                serverRegionItemGOList.Add(_item);
            }
            // The flag is set now and again one frame later by DelayReposition, so the grid also
            // lays out after the new children have finished initializing.
            serverRegionListParentNode.GetComponent<UIGrid>().repositionNow = true;//根据UIGrid布局重新排列
            StartCoroutine(DelayReposition(serverRegionListParentNode.GetComponent<UIGrid>()));

            // GetInt returns 0 when "Ser_index" was never saved, so a first launch shows the first
            // server; an index at or beyond the list length skips the title item.
            int curIndex = PlayerPrefs.GetInt("Ser_index");
            if (curIndex < s2cServerList.server_info.Count)
            {
                game.module.user.S2CServerList.ServerInfoBean _ServerInfoBean = s2cServerList.server_info[curIndex];
                ServerItem serverItem = this.serverItemTitle.GetComponent<ServerItem>();
                serverItem.Init(curIndex, _ServerInfoBean, ServerItemOnClickHandler);
            }
            GenerateServerList();
            // Selects the first tab created, which is the one with the highest region index, so
            // the newest block of servers is shown by default.
            SelectedServerRegionHandler(serverRegionItemGOList[0].GetComponent<ServerRegionItem>());

        }
        else
        {
            Debug.LogError("InitServerList---No Server List!!!");
        }

    }

    void GenerateServerList()
    {
        // Five iterations create ten items, one per grid each time, which is the page size
        // SelectedServerRegionHandler expects.
        for (int i = 0; i < 5; i++)
        {
            GameObject serverItem = NGUITools.AddChild(serverListParentNode, serverItemPrefab);
            serverItemGOList.Add(serverItem);

            GameObject serverItem_2 = NGUITools.AddChild(serverListParentNode_2, serverItemPrefab);
            serverItemGOList.Add(serverItem_2);

        }
        serverListParentNode.GetComponent<UIGrid>().repositionNow = true;
        StartCoroutine(DelayReposition(serverListParentNode.GetComponent<UIGrid>()));
        serverListParentNode_2.GetComponent<UIGrid>().repositionNow = true;
        StartCoroutine(DelayReposition(serverListParentNode_2.GetComponent<UIGrid>()));

        // All pooled items start hidden; SelectedServerRegionHandler activates only as many as the
        // chosen region needs.
        foreach (GameObject go in serverItemGOList)
        {
            go.SetActive(false);
        }

    }

    /// <summary>
    /// Setting repositionNow on this frame and on the next one lets the grid lay out both
    /// immediately and after one frame of initialization.
    /// </summary>
    IEnumerator DelayReposition(UIGrid uiGrid)
    {
        uiGrid.repositionNow = true;
        yield return null;
        uiGrid.repositionNow = true;
    }

    void SelectedServerRegionHandler(ServerRegionItem serverRegionItem)
    {
        // Only the previously highlighted tab is turned off, so exactly one tab shows its selected
        // state.
        if (null != currentSelectedServerRegionItem)
        {
            currentSelectedServerRegionItem.selectedStateGO.SetActive(false);
        }
        currentSelectedServerRegionItem = serverRegionItem;
        serverRegionItem.selectedStateGO.SetActive(true);
        int _serverRegionIndex = serverRegionItem.regionIndex;

        // Worked example with 23 servers: region 2 leaves 23 - 20 = 3, which is under ten, so 3 %
        // 10 = 3 items show servers 20 to 22. Region 1 leaves 13, which is ten or more, so all ten
        // items show servers 10 to 19.
        int _serverListLeftToBeShow = (s2cServerList.server_info.Count) - _serverRegionIndex * 10;
        int _serverListCountParRegion = _serverListLeftToBeShow >= 10 ? 10 : (s2cServerList.server_info.Count - _serverRegionIndex * 10) % 10;
        for (int i = 0; i < 10; i++)
        {
            // Needs at least ten pooled items, which GenerateServerList provides; the hidden
            // remainder keeps earlier data but is inactive.
            GameObject _item = serverItemGOList[i];
            if (i < _serverListCountParRegion)
            {
                _item.SetActive(true);
                ServerItem serverItem = _item.GetComponent<ServerItem>();
                // The absolute index region * 10 + i is passed so the item can report and display
                // its position in the full list.
                serverItem.Init(_serverRegionIndex * 10 + i, s2cServerList.server_info[_serverRegionIndex * 10 + i], ServerItemOnClickHandler);
            }
            else
            {
                _item.SetActive(false);
            }
        }
    }

    public void LoginCalsariaButtonOnClickHandler(GameObject go)
    {
        // The loading animation replaces the visible screen before the platform call, and the
        // result arrives in OnLoginPlayformHandler.
        ShowLoadingAnimation();
        TALNORELLogin.Instance.U2NLoginPlatform(PlayformBaseType.PB_Calsaria, OnLoginPlayformHandler);
    }

    public void LoginFacebookButtonOnClickHandler(GameObject go)
    {
        ShowLoadingAnimation();
        TALNORELLogin.Instance.U2NLoginPlatform(PlayformBaseType.PB_Facebook, OnLoginPlayformHandler);
    }


    void LoginGuestButtonOnClickHandler(GameObject go)
    {
        // Playing the tween forward opens the guest dialog; the close handler plays it backward.
        guestDialogPlayTween.Play(true);
    }
    //游客登陆
    public void GuestDialogEnterButtonOnClickHandler(GameObject go)
    {
        // Same flow as the other platform buttons, using the guest platform type.
        ShowLoadingAnimation();
        TALNORELLogin.Instance.U2NLoginPlatform(PlayformBaseType.PB_Guest, OnLoginPlayformHandler);
    }
    void GuestDialogCloseButtonOnClickHandler(GameObject go)
    {
        guestDialogPlayTween.Play(false);
    }

    void DefalutLoginEnterButtonOnClickHandler(GameObject go)
    {
        // The empty callback only dismisses the alert; unlike CheckNetWork, it does not retry.
        if (!IsHasNetwork)
        {
            Common.Utility.Singleton<SystemTipsManager>.Instance.Alert("没有网络连接,请重试!", () => { });
            return;
        }
        // The chosen server is not passed along; ShowDefalutLogin or ServerItemOnClickHandler has
        // already stored it in NetData.mLoginInfo.curGameServerInfo.
        ServerOk_OnClickHandler();
    }

    void WeiXinLogin_OnClickHandler(GameObject target)
    {
        // The null guard makes a call from OpenLoginType a no-op when the button reference is
        // missing.
        if (null == target) { return; }
        StartCoroutine(waitWxlogin());
    }

    void QQLogin_OnClickHandler(GameObject target)
    {
        if (null == target) { return; }
        StartCoroutine(waitqqlogin());
    }

    IEnumerator waitqqlogin()
    {
        // Yields one frame so the native calls run after the click has finished processing; the QQ
        // flow calls ViewDidLoad before StartLogin.
        yield return null;
        ViewDidLoad();
        StartLogin();
    }

    IEnumerator waitWxlogin()
    {
        yield return null;
        WeixinLogin();
    }

    void TouristLogin_OnClickHandler(GameObject target)
    {
        if (null == target) { return; }
        // Guest login is refused when a non-guest method (any value other than 0) is recorded or
        // when "LoginGuestBind" holds the exact string "true".
        if (PlayerPrefs.HasKey("LoginTypes") && PlayerPrefs.GetInt("LoginTypes") != 0)
        {
            Common.Utility.Singleton<SystemTipsManager>.Instance.FloatTip("您已绑定账号,请使用账号登录~");
            return;
        }
        else if (PlayerPrefs.HasKey("LoginGuestBind"))
        {
            string bindvalue = PlayerPrefs.GetString("LoginGuestBind");
            if (bindvalue == "true")
            {
                Common.Utility.Singleton<SystemTipsManager>.Instance.FloatTip("您已绑定账号,请使用账号登录~");
                return;
            }
        }
        // Waits for the socket and then sends the stored "LoginAccountId", which is 0 when that
        // preference was never saved.
        StartCoroutine(WaitGuestSocketSuccess());
    }

    public void SwitchAccount_OnClickHandler(GameObject target)
    {
        if (null == target) { return; }
        // Returns to the login-method chooser without logging out or clearing stored preferences.
        ShowQQLoginType();
    }

    void DefalutLoginResetButtonOnClickHandler(GameObject go)
    {
        // Logs out, records PB_None as the last platform and drops the cached user record, so the
        // next pass starts from the first-login screen.
        TALNORELLogin.Instance.Logout();
        PlayerPrefs.SetInt("LastLoginPlatform", (int)PlayformBaseType.PB_None);
        currentUserInfoData = null;
        ShowFirstLogin();
    }
    /// <summary>
    /// 公告按钮点击事件
    /// </summary>
    /// <param name="go"></param>
    void AnnouncementClose_OnClickHandler(GameObject go)
    {
        // Only hides the notice; the screen under it stays as it was.
        node_notice.SetActive(false);
    }

    void ServerBackToLoginButtonOnClickHandler()
    {
        // An existing record for the current openID means there is a recent-server history, so
        // that user goes to the default-login screen. currentLoginRet must be non-null here.
        if (TALNORELLogin.Instance.userInfoDataDic.ContainsKey(TALNORELLogin.Instance.currentLoginRet.openID))
        {
            ShowDefalutLogin();
        }
        else
        {
            ShowFirstLogin();
        }
    }


    /// <summary>
    /// 玩家三方登录回调处理
    /// </summary>
    /// <param name="result"></param>
    void OnLoginPlayformHandler(TORVITRO.LoginRet result)
    {
       // Logs the flag, platform and openID returned by the platform login.
       Debug.Log("OnLoginPlayformHandler---result.flag:" + result.flag + "---result.platform:" + result.platform + "---result.openID:" + result.openID);
        // Success needs all three checks: a flag other than 2002, a non-empty openID, and a
        // platform value above PB_None. Both failure branches return to the first-login screen.
        if (result.flag != 2002 && !string.IsNullOrEmpty(result.openID) && (PlayformBaseType)result.platform > PlayformBaseType.PB_None)
        {
            go_GuestDialog.SetActive(false);
            TALNORELLogin.Instance.SaveLoginRet(result);
            // Started by name; once the socket connects it sends the Calsaria login request
            // whatever platform was used.
            StartCoroutine("DelaySelectServerList");//玩家玩家三方登录成功之后选择服务器
        }
        else if (result.platform == -1)
        {
            ShowFirstLogin();
        }
        else
        {
            ShowFirstLogin();
        }

    }

    /// <summary>
    /// 等待sdk登陆成功获得的userid传递信令
    /// </summary>
    /// <param name="userid"></param>
    public void CheckBritevoLogin(string userid)
    {
        // Starts the same socket wait as the other flows, which then sends the user ID as a
        // Britevo login.
        StartCoroutine(WaitSocketSuccess(userid));
    }

    /// <summary>
    /// Each loop pass yields twice and subtracts a fixed 0.03, so the timeout counts frames, not
    /// seconds. After 134 passes (about 268 frames) the value drops to 0 or below, and the alert's
    /// callback reopens the socket. Resetting to 4 repeats this for as long as the socket stays
    /// down.
    /// </summary>
    IEnumerator WaitZySocketSuccess(string userid, string token)
    {
        Debug.Log("正在等待服务器连接...");
        float fWaittime = 4;
        float waittime = 0.03f;
        ShowLoadingMask(true);
        while (!NetWorkManager.LoginConnected)
        {
            yield return null;
            fWaittime -= waittime;
            if (fWaittime <= 0)
            {
                Common.Utility.Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("bu_122"), LoginSocketInit);
                fWaittime = 4;
            }
            yield return null;
            Debug.Log("还在初始化么");
        }
        ShowLoadingMask(false);
        Debug.Log("已经好了");
        // The login request goes first, followed by the announcement request, and both are sent
        // only after the connection exists.
        SendC2SZyLogin(userid,token);
        SendC2SAnnouncement();
    }

    /// <summary>
    /// Same frame-counted wait as WaitZySocketSuccess; once connected it sends the QQ login with
    /// the open ID and token, then the announcement request.
    /// </summary>
    IEnumerator WaitQQSocketSuccess(string userid, string token)
    {
        Debug.Log("正在等待服务器连接...");
        float fWaittime = 4;
        float waittime = 0.03f;
        ShowLoadingMask(true);
        while (!NetWorkManager.LoginConnected)
        {

            yield return null;
            fWaittime -= waittime;
            if (fWaittime <= 0)
            {
                Common.Utility.Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("bu_122"), LoginSocketInit);
                fWaittime = 4;
            }
            yield return null;
            Debug.Log("还在初始化么");
        }
        ShowLoadingMask(false);
        Debug.Log("已经好了");
        SendC2SQQLogin(userid, token);
        SendC2SAnnouncement();
    }

    /// <summary>
    /// Same frame-counted wait; once connected it sends the Weixin login, then the announcement
    /// request.
    /// </summary>
    IEnumerator WaitWXSocketSuccess(string userid, string token)
    {
        Debug.Log("正在等待服务器连接...");
        float fWaittime = 4;
        float waittime = 0.03f;
        ShowLoadingMask(true);
        while (!NetWorkManager.LoginConnected)
        {
            yield return null;
            fWaittime -= waittime;
            if (fWaittime <= 0)
            {
                Common.Utility.Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("bu_122"), LoginSocketInit);
                fWaittime = 4;
            }
            yield return null;
            Debug.Log("还在初始化么");
        }
        ShowLoadingMask(false);
        Debug.Log("已经好了");
        SendC2SWeixinLogin(userid, token);
        SendC2SAnnouncement();
    }

    /// <summary>
    /// Same frame-counted wait; the guest account ID is read from preferences only after the
    /// connection exists.
    /// </summary>
    IEnumerator WaitGuestSocketSuccess()
    {
        Debug.Log("正在等待服务器连接...");
        float fWaittime = 4;
        float waittime = 0.03f;
        ShowLoadingMask(true);
        while (!NetWorkManager.LoginConnected)
        {
            yield return null;
            fWaittime -= waittime;
            if (fWaittime <= 0)
            {
                Common.Utility.Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("bu_122"), LoginSocketInit);
                fWaittime = 4;
            }
            yield return null;
            Debug.Log("还在初始化么");
        }
        ShowLoadingMask(false);
        Debug.Log("已经好了");
        int accouontid = PlayerPrefs.GetInt("LoginAccountId");
        SendC2SGuestLogin(accouontid);
        SendC2SAnnouncement();
    }

    /// <summary>
    /// Same frame-counted wait, ending with the Britevo login and the announcement request.
    /// </summary>
    IEnumerator WaitSocketSuccess(string userid)
    {
        Debug.Log("正在等待服务器连接...");
        float fWaittime = 4;
        float waittime = 0.03f;
        ShowLoadingMask(true);
        while (!NetWorkManager.LoginConnected)
        {
            yield return null;
            fWaittime -= waittime;
            if (fWaittime <= 0)
            {
                Common.Utility.Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("bu_122"), LoginSocketInit);
                fWaittime = 4;
            }
            yield return null;
            Debug.Log("还在初始化么");
        }
        ShowLoadingMask(false);
        Debug.Log("已经好了");
        SendC2SBritevoLogin(userid);
        SendC2SAnnouncement();
    }


    /// <summary>
    /// Same wait, but once connected it sends the client protocol version from
    /// DranenorUtil.getVersionCode instead of a login request.
    /// </summary>
    IEnumerator WaitLoginSocketSuccess()
    {
        Debug.Log("正在等待服务器连接...");
        float fWaittime = 4;
        float waittime = 0.03f;
        ShowLoadingMask(true);
        while (!NetWorkManager.LoginConnected)
        {
            yield return null;
            fWaittime -= waittime;
            if (fWaittime <= 0)
            {
                Common.Utility.Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("bu_122"), LoginSocketInit);
                fWaittime = 4;
            }
            yield return null;
            Debug.Log("还在初始化么");
        }
        ShowLoadingMask(false);
        Debug.Log("已经好了");
        game.module.user.C2SProtoVersion _c2sProtoVersion = new game.module.user.C2SProtoVersion();
        _c2sProtoVersion.version = DranenorUtil.getVersionCode();
        Messenger<game.module.user.C2SProtoVersion>.Invoke(ClientNetEvent.C2SProtoVersion.ToString(), _c2sProtoVersion);
    }

    IEnumerator DelaySelectServerList()
    {
        Debug.Log("DelaySelectServerList---Start---GameManager.Instance.GetIP():" + GameManager.Instance.GetIP());
        // Unlike the other waits, this one subtracts Time.deltaTime, so it waits a real eight
        // seconds. It reopens the socket itself every eight seconds without showing an alert.
        float fWaittime = 8;
        while (!NetWorkManager.LoginConnected)
        {
            Debug.Log("DelaySelectServerList---Waitting---GameManager.Instance.GetIP():" + GameManager.Instance.GetIP());
            fWaittime -= Time.deltaTime;
            if (fWaittime < 0)
            {
                NetWorkManager.InitLoginSocket();
                fWaittime = 8;
            }
            yield return null;
        }
        Debug.Log("DelaySelectServerList---Complete---GameManager.Instance.GetIP():" + GameManager.Instance.GetIP());
        SendC2SCalsariaLogin();
    }

    //genera sdk登陆成功返回的token userid传递信令
    void SendC2SCalsariaLogin()
    {
        // The token is always taken for PB_Calsaria from currentLoginRet. This method also runs
        // again whenever the channel 10022 listener registered in Start fires.
        game.module.user.C2SCalsariaLogin c2sCalsariaLoginAccess = new game.module.user.C2SCalsariaLogin();
        c2sCalsariaLoginAccess.access_token = TALNORELLogin.Instance.GetTokenByTypeInLoginRet(TALNORELLogin.Instance.currentLoginRet, PlayformBaseType.PB_Calsaria);
        Messenger<game.module.user.C2SCalsariaLogin>.Invoke(ClientNetEvent.C2SCalsariaLogin.ToString(), c2sCalsariaLoginAccess);
    }

    //singapore的sdk登陆成功返回的Userid传递信令
    void SendC2SBritevoLogin(string userId)
    {
        // Sends only the user ID; no token is attached.
        game.module.user.C2SBritevoLogin _c2sBritevoLogin = new game.module.user.C2SBritevoLogin();
        _c2sBritevoLogin.user_id = userId;
        Messenger<game.module.user.C2SBritevoLogin>.Invoke(ClientNetEvent.C2SBritevoLogin.ToString(), _c2sBritevoLogin);
    }
    void SendC2SZyLogin(string userid,string token)
    {
        game.module.user.C2SZyLogin _c2sZyLogin = new game.module.user.C2SZyLogin();
        _c2sZyLogin.access_token = token;
        _c2sZyLogin.user_id = userid;
        Messenger<game.module.user.C2SZyLogin>.Invoke(ClientNetEvent.C2SZyLogin.ToString(), _c2sZyLogin);
    }

    //qq登录的登录返回openid和access_token传递信令
    void SendC2SQQLogin(string openid, string token)
    {
        // Copies the open ID and access token into the request before it is broadcast on the
        // C2SQQLogin event.
        game.module.user.C2SQQLogin _c2sQQlogin = new game.module.user.C2SQQLogin();
        _c2sQQlogin.open_id = openid;
        _c2sQQlogin.access_token = token;
        Messenger<game.module.user.C2SQQLogin>.Invoke(ClientNetEvent.C2SQQLogin.ToString(), _c2sQQlogin);
    }
    //weixin登录返回openid和access_token传递信令
    void SendC2SWeixinLogin(string openid, string token)
    {
        // Same fields as the QQ request, broadcast on the C2SWeixinLogin event.
        game.module.user.C2SWeixinLogin _c2sWXlogin = new game.module.user.C2SWeixinLogin();
        _c2sWXlogin.open_id = openid;
        _c2sWXlogin.access_token = token;
        Messenger<game.module.user.C2SWeixinLogin>.Invoke(ClientNetEvent.C2SWeixinLogin.ToString(), _c2sWXlogin);
    }

    //游客登录返回Login传递信令
    void SendC2SGuestLogin(int account_id)
    {
        // The account ID may be 0 when no guest account was stored.
        game.module.user.C2SGuestLogin _c2sguestlogin = new game.module.user.C2SGuestLogin();
        _c2sguestlogin.account_id = account_id;
        Messenger<game.module.user.C2SGuestLogin>.Invoke(ClientNetEvent.C2SGuestLogin.ToString(), _c2sguestlogin);
    }
    //公告消息
    void SendC2SAnnouncement()
    {
        // The request carries no fields; the reply presumably leads to ShowAnnoucement, which is
        // how the notice node becomes visible.
        game.module.user.C2SAnnouncement _c2sAnnouncement = new game.module.user.C2SAnnouncement();
        Debug.Log("发送公告消息");
        Messenger<game.module.user.C2SAnnouncement>.Invoke(ClientNetEvent.C2SAnnouncement.ToString(), _c2sAnnouncement);
    }
    #endregion


    void Update()
    {
    }

    IEnumerator IsGotServerListHandler(Callback handler)
    {
        // Polls once per frame until a server list is stored, then runs the handler once. If no
        // list ever arrives, the coroutine keeps waiting until the component is disabled or
        // destroyed.
        while (null == s2cServerList)
        {
            yield return null;
        }
        handler();
    }

    private void InitDefaultLogin()
    {
        // Rebuilds the popup from scratch: for each saved recent server whose ID is in the fresh
        // list, the stored entry gets the current address, name, port and status. A label such as
        // "S-7:Alpha" is added. Saved servers missing from the fresh list get no label.
        popupList_RecentServer.Clear();
        foreach (game.module.user.S2CServerList.ServerInfoBean tempServerInfoBean1 in currentUserInfoData.serverInfoBeanList)
        {
            foreach (game.module.user.S2CServerList.ServerInfoBean tempServerListBean2 in s2cServerList.server_info)
            {
                if (tempServerInfoBean1.id == tempServerListBean2.id)
                {
                    tempServerInfoBean1.ip_addr = tempServerListBean2.ip_addr;
                    tempServerInfoBean1.name = tempServerListBean2.name;
                    tempServerInfoBean1.port = tempServerListBean2.port;
                    tempServerInfoBean1.status = tempServerListBean2.status;

                    popupList_RecentServer.AddItem(string.Format("S-{0}:{1}", tempServerInfoBean1.id, tempServerInfoBean1.name));
                    Debug.Log("InitDefaultLogin---tempServerInfoBean1.id:" + tempServerInfoBean1.id + "---tempServerInfoBean1.name:" + tempServerInfoBean1.name);
                    Debug.Log("InitDefaultLogin---popupList_RecentServer.AddItem:" + string.Format("S-{0}:{1}", tempServerInfoBean1.id, tempServerInfoBean1.name));
                    // Stops at the first matching ID, so a duplicate ID in the fresh list never
                    // overwrites the stored entry twice.
                    break;
                }
            }
        }
        // The localized "login_02" entry is always last; choosing it opens the full server list.
        popupList_RecentServer.AddItem(Locallanguage.Get("login_02"));
        ShowDefalutLogin();
        // Indexes the first recent server, so the history must be non-empty here. The label format
        // has to match the one used when adding items and when matching in the change handler.
        popupList_RecentServer.value = string.Format("S-{0}:{1}", currentUserInfoData.serverInfoBeanList[0].id, currentUserInfoData.serverInfoBeanList[0].name);
        foreach (string tempItem in popupList_RecentServer.items)
        {
            Debug.Log("InitDefaultLogin---tempItem:" + tempItem);
        }
        // The change handler is called directly so that the enter button state and
        // currentSelectedServerInfoBean match the popup value set above.
        RecentServerPopupListOnChangeHandler();
    }

    void RecentServerPopupListOnClickHandler()
    {
        ShowServerList();
    }

    void RecentServerPopupListOnChangeHandler()
    {
        // Hides the unfold trigger and turns the arrow sprite 180 degrees about Z.
        button_RecentServerPopupListUnfoldTriggeredRegion.gameObject.SetActive(false);
        recentServerPopupListArrowSprite.transform.localEulerAngles = new Vector3(0, 0, 180);
        // The "login_02" entry switches to the full server list and disables the enter button
        // until a real server is chosen.
        if (popupList_RecentServer.value == Locallanguage.Get("login_02"))
        {
            ShowServerList();
            go_DefalutLogin_EnterButton.GetComponent<UIButton>().isEnabled = false;
            return;
        }
        else
        {
            go_DefalutLogin_EnterButton.GetComponent<UIButton>().isEnabled = true;
        }
        foreach (game.module.user.S2CServerList.ServerInfoBean tempServerInfoBean in currentUserInfoData.serverInfoBeanList)
        {
            Debug.Log("RecentServerPopupListOnChangeHandler---popupList_RecentServer.value:" + popupList_RecentServer.value);
            Debug.Log("RecentServerPopupListOnChangeHandler---tempServerInfoBean.id:" + tempServerInfoBean.id + "---tempServerInfoBean.name:" + tempServerInfoBean.name);
            // Finds the bean again by rebuilding its "S-{id}:{name}" label. The first match wins,
            // and no match leaves the previous selection in place.
            if (popupList_RecentServer.value == string.Format("S-{0}:{1}", tempServerInfoBean.id, tempServerInfoBean.name))
            {
                Debug.Log("RecentServerPopupListOnChangeHandler---==");
                currentSelectedServerInfoBean = tempServerInfoBean;
                break;
            }
        }
    }
    /// <summary>
    /// 选择服务器
    /// </summary>
    public void GoToServerList()
    {
        // Only the editor test node is hidden, not all nodes, so the server node opens over the
        // current screen. An announcement request is also sent.
        NGUITools.SetActive(go_AccountNode_ForUnityEidtorTest, false);
        serverNode.SetActive(true);
        Debug.Log("开启服务器列表2");
        SendC2SAnnouncement();

    }

    void LoginButton_ForUnityEidtorTestOnClickHandler(GameObject target)
    {
        // Builds a direct username/password request with fixed device_id and login_ip literals.
        game.module.user.C2SLogin _c2sLogin = new game.module.user.C2SLogin();
        _c2sLogin.user_name = input_Name_ForUnityEidtorTest.value;
        _c2sLogin.pwd = input_Password_ForUnityEidtorTest.value;
        _c2sLogin.device_id = "1";
        _c2sLogin.login_ip = "255.123.1.250";
        Messenger<game.module.user.C2SLogin>.Invoke(ClientNetEvent.C2SLogin.ToString(), _c2sLogin);
    }

    void OffLineLoginButton_ForUnityEidtorTestOnClickHandler(GameObject target)
    {

        // Fills NetData with a local player and no server, so the lobby can be entered without a
        // connection.
        NetData.mPlayerData = new PlayerData()
        {
            mID = 1,
            mName = "s我勒个擦s",
            mLevel = 1,
            mGold = 1000000,
            mDiamond = 99999,
            mEnergy = 100,
            mIcon = "head3",
            mPrefab = "SK_MB_Hero_yingxia"
        };
        // Six bag items: for i = 0 the template ID is 22030001 with count 1, up to 22030006 with
        // count 6. Each item is added to both the list and the map keyed by template ID.
        for (int i = 0; i < 6; i++)
        {
            game.module.question.ProtoItemInfo info = new game.module.question.ProtoItemInfo();
            info.id = i;
            info.template_id = 22030001 + i;
            info.count = (i + 1);
            NetData.mPlayerData.list_Bags.Add(info);
            NetData.mPlayerData.itemMap[22030001 + i] = info;
        }
        for (int i = 0; i < 3; i++)
        {
            game.module.equip.HeroInfo heroInfo = new game.module.equip.HeroInfo();
            heroInfo.id = i;
            heroInfo.advance_grade = 1;
            heroInfo.evolution_grade = 1;
            heroInfo.template_id = 1001 + i;
            heroInfo.level = 1;
            NetData.mHeroInfoList.Add(heroInfo);
        }
        // Hero configuration is initialized before the per-hero updates that rely on it.
        Common.Utility.Singleton<PlayerCore>.Instance.InitHeroConfig();
        foreach (game.module.equip.HeroInfo heroInfo in NetData.mHeroInfoList)
        {
            Common.Utility.Singleton<PlayerCore>.Instance.UpdateHeroNetData(heroInfo);
        }
        GameStatus.Instance.Go(PartType.Lobby);
        NetData.Online = false;
    }

    void ServerItemOnClickHandler(game.module.user.S2CServerList.ServerInfoBean info)
    {
        // The bean is stored both as the local selection for SaveUserInfo and in NetData for
        // C2SSelectServer.
        currentSelectedServerInfoBean = info;
        NetData.mLoginInfo.curGameServerInfo = info;
        ShowSelectDefalutLogin(info);
    }
    void ServerOk_OnClickHandler()
    {
        Debug.Log("ServerItemOnClickHandler.Send C2SSelectServer");
        Messenger.Invoke(ClientNetEvent.C2SSelectServer.ToString());
    }

    void Input_CharacterNameOnClickHandler(GameObject target)
    {
        StartCoroutine("DelaySetCharacterName");
    }

    IEnumerator DelaySetCharacterName()
    {
        // Clears the placeholder at once and checks again one frame later, so the field is empty
        // even if the placeholder is still there after the click's frame.
        if (input_CharacterName.value == Locallanguage.Get("Guild_020"))
        {
            input_CharacterName.value = string.Empty;
        }
        yield return null;
        if (input_CharacterName.value == Locallanguage.Get("Guild_020"))
        {
            input_CharacterName.value = string.Empty;
        }
    }

    void Input_CharacterNameOnChangeHandler()
    {
        // The placeholder text is drawn in a muted blue-grey and any real name in white.
        if (input_CharacterName.value != Locallanguage.Get("Guild_020"))
        {
            input_CharacterName.label.color = Color.white;
        }
        else
        {
            input_CharacterName.label.color = new Color(0.5529412f, 0.6f, 0.73333335f);
        }

        // Names are cut to 14 UTF-16 characters: a 16-character entry keeps its first 14. The
        // placeholder is exempt from this limit.
        if (input_CharacterName.value != Locallanguage.Get("Guild_020") && input_CharacterName.value.Length > 14)
        {
            StringBuilder _stringBuilder = new StringBuilder(input_CharacterName.value);
            input_CharacterName.value = _stringBuilder.ToString(0, 14);
        }
    }

    void CharacterStartButtonOnClickHandler(GameObject target)
    {
        // The placeholder or an empty name shows the "Guild_020" alert instead of sending. Only
        // the name travels with C2SCreateCharacter; the gender sprites only change colours.
        if (input_CharacterName.value == Locallanguage.Get("Guild_020") || string.IsNullOrEmpty(input_CharacterName.value))
        {
            Common.Utility.Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("Guild_020"));
        }
        else
        {
            Messenger<string>.Invoke(ClientNetEvent.C2SCreateCharacter.ToString(), input_CharacterName.value);
        }
    }

    /// <summary>
    /// 记录服务器附带的Garena账户的选择的游戏服记录
    /// </summary>
    public void SaveUserInfo()
    {
        // A new openID gets a fresh record that is also set as currentUserInfoData. For an openID
        // already in the dictionary, currentUserInfoData must already refer to that user's record.
        Debug.Log("LoginPanel---SaveUserInfo---");
        if (!TALNORELLogin.Instance.userInfoDataDic.ContainsKey(TALNORELLogin.Instance.currentLoginRet.openID))
        {
            TALNORELLogin.UserInfoData tempUserInfoData = new TALNORELLogin.UserInfoData();
            tempUserInfoData.openID = TALNORELLogin.Instance.currentLoginRet.openID;
            currentUserInfoData = tempUserInfoData;
            TALNORELLogin.Instance.userInfoDataDic.Add(tempUserInfoData.openID, currentUserInfoData);
            Debug.Log("SaveUserInfo---New User");
        }

        // While the character screen is open, the selection is pushed to the front and the history
        // is trimmed to three: [5,3,9] plus 7 gives [7,5,3,9] and then [7,5,3].
        if (go_CharacterNode.activeSelf)
        {
            Debug.Log("SaveUserInfo---currentSelectedServerInfoBean.id:" + currentSelectedServerInfoBean.id);
            currentUserInfoData.serverInfoBeanList.Insert(0, currentSelectedServerInfoBean);
            if (currentUserInfoData.serverInfoBeanList.Count > 3)
            {
                currentUserInfoData.serverInfoBeanList.RemoveAt(currentUserInfoData.serverInfoBeanList.Count - 1);
            }
        }
        else
        {
            Debug.Log("LoginPanel---SaveUserInfo---else");
            // Otherwise a new list is built with the selection first and the rest in their old
            // order; an existing entry with the same ID is removed first.
            List<S2CServerList.ServerInfoBean> tempServerInfoBeanList = new List<S2CServerList.ServerInfoBean>();
            tempServerInfoBeanList.Add(currentSelectedServerInfoBean);
            Debug.Log("LoginPanel---SaveUserInfo---tempServerInfoBeanList[0].id:" + tempServerInfoBeanList[0].id);
            int index = 0;
            bool isInHistoryHistory = false;
            foreach (S2CServerList.ServerInfoBean tempServerInfoBean in currentUserInfoData.serverInfoBeanList)
            {
                Debug.Log("LoginPanel---SaveUserInfo---1---tempServerInfoBean.id:" + tempServerInfoBean.id);
                if (currentSelectedServerInfoBean.id == tempServerInfoBean.id)
                {
                    isInHistoryHistory = true;
                    break;
                }
                index++;
            }
            Debug.Log("SaveUserInfo---index:" + index);
            // Example: history [5,3,9] with 3 selected becomes [3,5,9]; with 7 selected it becomes
            // [7,5,3,9].
            if (isInHistoryHistory)
            {
                currentUserInfoData.serverInfoBeanList.RemoveAt(index);
            }
            foreach (S2CServerList.ServerInfoBean tempServerInfoBean in currentUserInfoData
                .serverInfoBeanList)
            {
                Debug.Log("LoginPanel---SaveUserInfo---2---tempServerInfoBean.id:" + tempServerInfoBean.id);
                tempServerInfoBeanList.Add(tempServerInfoBean);
            }
            currentUserInfoData.serverInfoBeanList = tempServerInfoBeanList;

            foreach (S2CServerList.ServerInfoBean tempServerInfoBean in currentUserInfoData
                .serverInfoBeanList)
            {
                Debug.Log("LoginPanel---SaveUserInfo--3---tempServerInfoBean.id:" + tempServerInfoBean.id);
            }
        }
        // Writes the updated dictionary through TALNORELLogin once both branches have finished.
        TALNORELLogin.Instance.SaveUserInfo();
    }

    void InitCharacter()
    {

    }

    void CreateCharacter(Transform t)
    {
        // Clones the given transform's object under the 3D preview node, scales it to 150, and
        // puts it on the "UI" layer so a camera drawing that layer renders it.
        GameObject _item = NGUITools.AddChild(go_Character3DObjectNode, t.gameObject);
        _item.transform.localScale = new Vector3(150, 150, 150);
        NGUITools.SetLayer(_item, LayerMask.NameToLayer("UI"));
    }

    void CharacterMaleOnSelectHandler(GameObject target)
    {
        // Selection is shown by colour only: the chosen sprite turns white and the other cyan
        // (0,1,1).
        sprite_CharacterMale.color = new Color(1, 1, 1);
        sprite_CharacterFemale.color = new Color(0, 1, 1);
    }

    void CharacterFemaleOnSelectHandler(GameObject target)
    {
        sprite_CharacterMale.color = new Color(0, 1, 1);
        sprite_CharacterFemale.color = new Color(1, 1, 1);
    }

    void CharacterRandomNameButtonOnClickHandler(GameObject sender)
    {
        // Replaces whatever is in the field, including the placeholder, with a generated name.
        string randomName = RandomName.GetName();
        input_CharacterName.value = randomName;
    }

    public void TestU2NSendLinkToFacebook()
    {
        // Shares a link built from localized "co_054", "co_055" and "co_069" text, with a picture
        // address built from GameManager.Instance.GetIP().
        TALNORELSharingAndFriends.Instance.U2NSendLinkToFacebook(Locallanguage.Get("co_054"), Locallanguage.Get("co_054"), Locallanguage.GetFormat("co_055", "123456789"), Locallanguage.Get("co_069"), "http://" + GameManager.Instance.GetIP() + ":8080/download?file=login_pic.jpg");
    }

    public void TestBytes()
    {

        // Logs UTF-8 byte lengths: each CJK character takes three bytes, so "最新最热" logs 12 and "最"
        // logs 3, while "h", "/" and ":" each log 1.
        Debug.Log(Encoding.UTF8.GetBytes(Locallanguage.GetFormat("co_055", "123456789")).Length);
        Debug.Log(Encoding.UTF8.GetBytes(Locallanguage.Get("co_054")).Length);
        Debug.Log(Encoding.UTF8.GetBytes("最新最热").Length);
        Debug.Log(Encoding.UTF8.GetBytes("最热").Length);
        Debug.Log(Encoding.UTF8.GetBytes("最").Length);
        Debug.Log(Encoding.UTF8.GetBytes("新").Length);
        Debug.Log(Encoding.UTF8.GetBytes(Locallanguage.Get("co_069")).Length);
        Debug.Log(Encoding.UTF8.GetBytes("h").Length);
        Debug.Log(Encoding.UTF8.GetBytes("/").Length);
        Debug.Log(Encoding.UTF8.GetBytes(":").Length);
    }

    public void TestU2NSendRequestInvitationToFacebook()
    {
        // Sends an invitation whose title and message both come from the "co_054" entry.
        TALNORELSharingAndFriends.Instance.U2NSendRequestInvitationToFacebook(Locallanguage.Get("co_054"), Locallanguage.GetFormat("co_054", "123456789"));
    }
    #region [private]-Show


    void ShowLoadingAnimation()
    {
        // Hides all screens, resets the bar to 0, shows a new tip and starts the fill coroutine by
        // name.
        CloseAllUINode();
        go_LoadingAnimation.SetActive(true);
        slider_ProgressBar.value = 0;
        label_LoadingTips.text = GetLoadingTipsContent();
        StartCoroutine("StartLoadingAnimation");
    }

    public static string GetLoadingTipsContent()
    {
        // Random.Range with int bounds excludes the maximum, so the key runs from "tips_001" to
        // "tips_030".
        return Locallanguage.Get("tips_" + UnityEngine.Random.Range(1, 31).ToString("000"));
    }

    IEnumerator StartLoadingAnimation()
    {

        // Adds a third of the frame time on each frame and stops once the slider value reaches 1.
        while (slider_ProgressBar.value < 1)
        {
            slider_ProgressBar.value += Time.deltaTime / 3;
            yield return null;
        }
    }

    public void ShowFirstLogin()
    {
        Debug.Log("ShowFirstLogin");
        // The first-login screen is the only one that also shows the language switcher.
        CloseAllUINode();
        go_FirstLoginNode.SetActive(true);
        switchLanguageController.gameObject.SetActive(true);
    }

    public void ShowDefalutLogin()
    {
        Debug.Log("ShowDefalutLogin");
        // Hides the switch-account button while the default screen is open; s2cServerList must be
        // set and non-empty here.
        CloseAllUINode();
        m_pSwitchAccount.gameObject.SetActive(false);
        go_DefalutLoginNode.SetActive(true);
        int LastServerIndex = PlayerPrefs.GetInt("Ser_index");
        Debug.Log("上一次登录服务器index===" + LastServerIndex + "服务器列表长度===" + s2cServerList.server_info.Count);

        S2CServerList.ServerInfoBean newestVersionLastServerInfoBean = null;
        // With 12 servers and a saved index of 4, server 4 is shown as "005". A saved index of 15
        // is out of range, so the last server is shown as "012". A null entry at the saved index
        // also falls back to the last server.
        if (LastServerIndex < s2cServerList.server_info.Count)
        {
            newestVersionLastServerInfoBean = s2cServerList.server_info[LastServerIndex];
            if (newestVersionLastServerInfoBean == null)
            {
                newestVersionLastServerInfoBean = s2cServerList.server_info[s2cServerList.server_info.Count - 1];
            }
            lastLoginServerInfoLabel.text = newestVersionLastServerInfoBean.name;
            Debug.Log("name====" + newestVersionLastServerInfoBean.name);
            SelectServerIndex.text = Locallanguage.GetFormat("login_03", (LastServerIndex + 1).ToString("000"));
            // Storing the server in NetData here is what the enter button relies on, since
            // C2SSelectServer carries no server.
            NetData.mLoginInfo.curGameServerInfo = newestVersionLastServerInfoBean;
        }
        else
        {
            lastLoginServerInfoLabel.text = s2cServerList.server_info[s2cServerList.server_info.Count - 1].name;
            SelectServerIndex.text = Locallanguage.GetFormat("login_03", s2cServerList.server_info.Count.ToString("000"));
            NetData.mLoginInfo.curGameServerInfo = s2cServerList.server_info[s2cServerList.server_info.Count - 1];
        }
    }

    public void ShowSelectDefalutLogin(game.module.user.S2CServerList.ServerInfoBean _bean)
    {
        Debug.Log("ShowDefalutLogin");
        CloseAllUINode();
        go_DefalutLoginNode.SetActive(true);
        lastLoginServerInfoLabel.text = _bean.name;
        // Unlike ShowDefalutLogin, the number shown here is the bean's ID, not its list position
        // plus one.
        SelectServerIndex.text = Locallanguage.GetFormat("login_03", _bean.id.ToString("000"));
    }

    void ShowServerList()
    {
        CloseAllUINode();
        Debug.Log("开启服务器列表1");
        serverNode.SetActive(true);
    }

    public void ShowCharacter()
    {
        // Hides the loading mask too, which CloseAllUINode leaves alone, and puts the placeholder
        // back in the name field.
        CloseAllUINode();
        go_CharacterNode.SetActive(true);
        loadingMaskGO.SetActive(false);
        input_CharacterName.value = Locallanguage.Get("Guild_020");
    }

    public void ShowLoadingMask(bool isshow)
    {
        // SetActive is called only when the current state differs from the requested one.
        if (loadingMaskGO.activeSelf == !isshow)
        {
            loadingMaskGO.SetActive(isshow);
        }
    }
    /// <summary>
    /// 显示登录方式节点
    /// </summary>
    public void ShowQQLoginType()
    {
        // Used both on first launch and when switching accounts.
        CloseAllUINode();
        m_pLoginType.gameObject.SetActive(true);
    }
    public void CloseAllUINode()
    {
        // Deactivates nine screen nodes. The loading mask, notice and switch-account nodes are
        // left as they are, so callers handle those separately.
        go_AccountNode_ForUnityEidtorTest.SetActive(false);
        go_CharacterNode.SetActive(false);
        go_DefalutLoginNode.SetActive(false);
        go_GuestDialog.SetActive(false);
        go_FirstLoginNode.SetActive(false);
        serverNode.SetActive(false);
        go_LoadingAnimation.SetActive(false);
        switchLanguageController.gameObject.SetActive(false);
        m_pLoginType.gameObject.SetActive(false);
    }

    public void ShowAnnoucement()
    {
        // Does not close other nodes, so the notice is shown on top of whatever screen is open.
        node_notice.gameObject.SetActive(true);
    }
    #endregion
}
