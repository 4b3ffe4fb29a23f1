using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using game.module;

public class GameManager : SingletonUnity<GameManager>
{
    public Camera uiCamera;
    private long _serverTime = 0;
    public bool OpenTips = false;
    public bool isTSkill = false;
    public bool CloseGuide = false;
    public bool isTestHelp = false;
    public bool ShowFPS = false;
	public bool BlockPayment = false;
    private int m_nindex;

    public long serverTime
    {
        get { return _serverTime; }
    }
    public long LoginTime = -1;
    public bool SceneTest = true;
	//打开gm工具
	public bool isGM = true;
    void Awake()
    {
        if (!isTSkill)
        {
            Debug.Log("Configration");
            SingletonUnity<ConfigrationManager>.Instance.Init(InitOutLog);
        }
        StartCoroutine(InitLocalNotification());
    }

    IEnumerator InitLocalNotification()
    {
        yield return null;
        SoundManager.Instance.PlayMusic(10001);
        
        LocalNotificationAndroid.CancelAllNotifications();
        LocalNotificationAndroid.SendNotification(1, 12, "午饭时间到了", "免费领取60点体力！", new Color32(255, 68, 68, 255), true, false, true, string.Empty, LocalNotificationAndroid.NotificationExecuteMode.Inexact);
        LocalNotificationAndroid.SendNotification(2, 18, "晚饭时间到了", "免费领取60点体力！", new Color32(255, 68, 68, 255), true, false, true, string.Empty, LocalNotificationAndroid.NotificationExecuteMode.Inexact);
        LocalNotificationAndroid.SendNotification(3, 21, "夜宵时间到了", "免费领取60点体力！", new Color32(255, 68, 68, 255), true, false, true, string.Empty, LocalNotificationAndroid.NotificationExecuteMode.Inexact);

        //启动速度作弊检测
        SpeedHackDetector.StartDetection(speedHackFindIt);
        SpeedHackDetector.Instance.maxFalsePositives = 5;
    }



    private void speedHackFindIt()
    {
        Debug.Log("find speed hack!");
        Singleton<SystemTipsManager>.Instance.Alert("检测到加速操作！", delegate()
        {
            Application.Quit();
        });
    }

    void Update()
    {
        Singleton<TimerInterval>.Instance.OnUpdate();
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (ZySDKInterface.Instance.canSupport(ZySDKDef.CONF_FT_CLOSE_WIN))
            {
                ZySDKInterface.Instance.SDKExit();
            }
            else
            {
                //强退游戏提示
                Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("sy_match_003"), delegate (AlertBtnType alertBtnType)
                {
                    if (alertBtnType != AlertBtnType.Yes)
                        return;
                    //直接退出
                    ZySDKInterface.Instance.SDKExit();
                });
            }
        }

        if (Singleton<SecretCore>.Instance.m_pMatchType != SecretType.MatchTypeNone)
        {
            Singleton<SecretCore>.Instance.m_fCurTime = Singleton<SecretCore>.Instance.m_fCurTime + Time.deltaTime;
        }

        if (isGM && Input.GetMouseButtonUp(0))
        {
            if (Input.mousePosition.x < 10)
            {
                UIManager.mInstance.AddOpen(HudType.GmPanel);
            }
        }
    }

    void InitOutLog()
    {
        Debug.Log("InitOutlog");
        PathManager.Init();
        SingletonUnity<OutLog>.Instance.Init(InitDataLoader);
        Debug.Log("end _ InitOutlog");
    }
    void InitDataLoader()
    {
        Debug.Log("end _ InitDataLoader");
        Init();
        Debug.Log("end _ Init");
        Singleton<GMTools>.Instance.isTrue = SceneTest;
    }
    public void Init()
    {
        DontDestroyOnLoad(gameObject);
        Debug.Log("start GameStatus.Instance.Init()");
        Singleton<GameStatus>.Instance.Init();
        Debug.Log("start InitLogic()");
        InitLogic();
        Debug.Log("start Locallanguage.Init()");
        Locallanguage.Init(SingletonUnity<ConfigrationManager>.Instance.configrationData.languageType);
        Debug.Log("start UIManager.mInstance.Init()");
        UIManager.mInstance.Init();
        Debug.Log("start GameStatus.Instance.Go(PartType.Logo)");
        Singleton<GameStatus>.Instance.Go(PartType.Logo);
    }
    public string GetIP()
    {
        return SingletonUnity<ConfigrationManager>.Instance.configrationData.serverData.ip[(int)SingletonUnity<ConfigrationManager>.Instance.configrationData.serverData.serverType];
    }
    void InitLogic()
    {
        Singleton<NetLogicCenter>.Instance.InitEvents();
    }

    public virtual void ClearUp()
    {
        Singleton<BuffManager>.Instance.ClearAll();
    }
    public void ResetServerTime(int time)
    {
        _serverTime = time;
        LoginTime = time;
        //Timer
        Singleton<TimerInterval>.Instance.Clear(TimerUpdate);
        Singleton<TimerInterval>.Instance.Add("GameManager_ChangeServerTime", TimerUpdate, 1, 0);
    }
    void TimerUpdate()
    {
        _serverTime++;
        Singleton<GameCore>.Instance.TiLiResetTime++;
    }
    void OnDestroy()
    {
#if UNITY_EDITOR
        if (LlockAccountQuery.loginBase != null)
        {
            LlockAccountQuery.loginBase.Logout();
        }
#endif
    }
    void OnApplicationQuit()
    {
        NetWorkManager.CloseSocket(-1);
    }
    /// <summary>
    /// 销毁游戏
    /// </summary>
    public void DestroyGame()
    {

        Debug.Log("DestroyGame---1");
        NetWorkManager.CloseSocket(-1);
        NetWorkManager.needResendGameMessageDictionary.Clear();
        PlayerPrefs.SetInt("LastLoginPlatform", 0);
        SingletionManager.ClearAll();
        System.GC.Collect();
        UIManager.mInstance.ClearUI();
        Singleton<GameStatus>.Instance.Clear();
        Singleton<GameStatus>.Instance.Go(PartType.Login);

        NetWorkManager.InitLoginSocket();
        NetDelayPanel.Instance.inGameSessionID = 0;
        Debug.Log("DestroyGame---2");
    }
    /// <summary>
    /// 销毁游戏
    /// </summary>
    public void LogoutGame()
    {
        Debug.Log("LogoutGame---1");
        NetWorkManager.CloseSocket(-1);
        NetWorkManager.needResendGameMessageDictionary.Clear();
        SingletionManager.ClearAll();
        System.GC.Collect();
        UIManager.mInstance.ClearUI();
        Singleton<GameStatus>.Instance.Clear();
        Singleton<GameStatus>.Instance.Go(PartType.Login);

        NetWorkManager.InitLoginSocket();
        NetDelayPanel.Instance.inGameSessionID = 0;
        Debug.Log("LogoutGame---2");
    }

    public void BackToLoginPanel()
    {
        NetWorkManager.CloseSocket(-1);
        NetWorkManager.needResendGameMessageDictionary.Clear();
        NetWorkManager.InitLoginSocket();
        System.GC.Collect();
        SingletionManager.ClearAll();
        UIManager.mInstance.ClearUI();
        Singleton<GameStatus>.Instance.Clear();
        Singleton<GameStatus>.Instance.Go(PartType.Login);
        LoginPanel.Instance.CloseAllUINode();
        NetDelayPanel.Instance.inGameSessionID = 0;
        LoginPanel.Instance.CheckNetWork();
    }
}
