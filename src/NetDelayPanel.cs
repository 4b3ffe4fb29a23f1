/*
 * Drives the network-loss overlay and reconnection. StartExecuteReconnectProcess shows the
 * overlay, adds a spinner after one second, waits four more seconds when isLoginOrGame is 0 or 1,
 * then either shows the anomaly state (login phase or no in-game session id) or checks the
 * network, reopens the game socket and polls until it connects. Once connected it sends the
 * reconnect request carrying inGameSessionID, and the server reply either triggers resending the
 * last game message or shows the anomaly state. A separate unified mask with optional spinner and
 * timeout is controlled independently, and ReconnectCount is exposed for the reconnecting label.
 */
using UnityEngine;
using System.Collections;
using game.module.question;

public class NetDelayPanel : BasePanelScript
{
    public GameObject gameObject_NetworkParentNode;
    public GameObject gameObject_NetworkLoadingAnimation;
    public GameObject gameObject_NetworkAnomalyNode;
    public UIButton button_Reconnect;
    public GameObject gameObject_ReconnectingNode;
    static NetDelayPanel instance;

    /// <summary>
    /// Number of socket initialization attempts in the current wait; reset to 1 at each
    /// WaitGameServerConnect start and read by ReconnectingAnimation.
    /// </summary>
    public int ReconnectCount
    {
        get;
        set;
    }

    /// <summary>
    /// Session id sent with the reconnect request; 0 makes the reconnect process skip reconnection
    /// and show the anomaly state.
    /// </summary>
    [HideInInspector]
    public long inGameSessionID = 0;

    //统一控制遮罩

    public GameObject gameObject_UnifiedLoadingAndMaskNode;
    public GameObject gameObject_UnifiedLoadingAnimation;

    /// <summary>
    /// Set by ShowUnifiedLoadingAndMask and read by its coroutine, which is started by name without
    /// arguments.
    /// </summary>
    float unifiedLoadingAndMaskDuration = 0;
    bool isShowLoadingAnimation = false;

    #region 添加监听
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Server replies to the reconnect request arrive through ReceiveS2CDownlineReconnect.
        Messenger<S2CDownlineReconnect>.AddListener(ServerNetEvent.S2CDownlineReconnect.ToString(), ReceiveS2CDownlineReconnect);
    }
    #endregion

    #region 开启重连并判断重连后的操作

    public void StartExecuteReconnectProcess()
    {
        // Stopping first resets the overlay and halts any running attempt, so a repeated call
        // restarts the sequence from the beginning.
        StopExecuteReconnectProcess();
        // Started by name so StopCoroutine with the same string can stop it.
        StartCoroutine("IEnumerator_ExecuteReconnectProcess");
    }

    IEnumerator IEnumerator_ExecuteReconnectProcess()
    {
        gameObject_NetworkParentNode.SetActive(true);
        yield return new WaitForSeconds(1f);
        gameObject_NetworkLoadingAnimation.SetActive(true);

        // Each listed state waits four more seconds; any other isLoginOrGame value goes straight
        // on.
        if (NetWorkManager.isLoginOrGame == 1 && inGameSessionID != 0)
        {
            yield return new WaitForSeconds(4f);
        }
        else if (NetWorkManager.isLoginOrGame == 0)
        {
            yield return new WaitForSeconds(4f);
        }
        else if(NetWorkManager.isLoginOrGame == 1 && inGameSessionID == 0)
        {
            yield return new WaitForSeconds(4f);
        }

        gameObject_NetworkLoadingAnimation.SetActive(false);
        gameObject_NetworkAnomalyNode.SetActive(false);
        gameObject_ReconnectingNode.SetActive(true);

        // During login (isLoginOrGame 0) or without a session id no reconnect is attempted and the
        // anomaly state is shown.
        if (NetWorkManager.isLoginOrGame == 0 || inGameSessionID == 0)
        {
            ShowNetworkAnomaly();
            yield break;
        }

        CheckNetwork();
    }

    public void CheckNetwork()
    {
        // Without a network it prompts, and the alert callback calls CheckNetwork again, repeating
        // until a network is present.
        if (!NetWorkManager.IsHasNetwork)
        {
            gameObject_ReconnectingNode.SetActive(false);
            Singleton<SystemTipsManager>.Instance.Alert("没有网络连接,请重试!", ()=> {
            
                CheckNetwork();
            });
            return;
        }

        gameObject_ReconnectingNode.SetActive(true);

        // The old socket is closed before a new game socket is initialized, then
        // WaitGameServerConnect polls for the connection.
        NetWorkManager.CloseSocket();
        NetWorkManager.InitGameSocket();
        StartCoroutine("WaitGameServerConnect");

    }

    IEnumerator WaitGameServerConnect()
    {
        // Polls every 0.2 seconds plus one frame; each time about three seconds of polling pass
        // without a connection, the socket is initialized again and ReconnectCount rises. Starting
        // at 1, the 20th re-initialization makes it 21 and ends in the anomaly state, so roughly a
        // minute of trying in all.
        float waittime = 0.2f;
        float fWaittime = 3f;
        ReconnectCount = 1;
        while (true)
        {
            if (NetWorkManager.GameConnected)
            {
                break;
            }

            yield return new WaitForSeconds(waittime);
            fWaittime -= waittime;

            if (fWaittime <= 0)
            {
                NetWorkManager.InitGameSocket();
                fWaittime = 3f;
                ReconnectCount++;

                if (ReconnectCount > 20)
                {
                    ShowNetworkAnomaly();
                    yield break;
                }
            }
            yield return null;
            Debug.Log("还在初始化么");
        }

        // Reached only once GameConnected is true.
        SendDownlineReconnect();
    }
    #endregion

    #region 重连失败的UI状态显示
    /// <summary>
    /// Buttons the reconnect on click handler.
    /// </summary>
    public void Button_ReconnectOnClickHandler()
    {
        // Giving up tears down the overlay and coroutines before returning to login.
        StopExecuteReconnectProcess();
        SingletonUnity<GameManager>.Instance.BackToLoginPanel();
    }

    /// <summary>
    /// Shows the network anomaly.
    /// </summary>
    public void ShowNetworkAnomaly()
    {
        gameObject_NetworkParentNode.SetActive(true);
        gameObject_NetworkAnomalyNode.SetActive(true);
        gameObject_ReconnectingNode.SetActive(false);
        gameObject_NetworkLoadingAnimation.SetActive(false);
    }

    public static NetDelayPanel Instance
    {
        get { return instance; }
    }
    #endregion

    #region 关闭重连的操作
    /// <summary>
    /// Also hides every overlay node, so it returns the panel to its idle look.
    /// </summary>
    public void StopExecuteReconnectProcess()
    {
        // Both the named reconnect coroutine and a running WaitGameServerConnect stop here.
        StopCoroutine("IEnumerator_ExecuteReconnectProcess");
        StopCoroutine("WaitGameServerConnect");
        gameObject_NetworkParentNode.SetActive(false);
        gameObject_NetworkAnomalyNode.SetActive(false);
        gameObject_ReconnectingNode.SetActive(false);
        gameObject_NetworkLoadingAnimation.SetActive(false);

    }
    #endregion

    #region 网络断开重新连接服务器
    // 客户端向服务器，发起重连请求
    private void SendDownlineReconnect()
    {
        C2SDownlineReconnect c2s = new C2SDownlineReconnect();
        c2s.in_game_session_id = inGameSessionID;
        Messenger<C2SDownlineReconnect>.Invoke(ClientNetEvent.C2SDownlineReconnect.ToString(), c2s);
    }

    // 收到服务器回复，重连结果
    private void ReceiveS2CDownlineReconnect(object obj)
    {
        // ret 0 resends the last game message, ret 1 shows the anomaly state, and other values
        // change nothing; both handled replies stop the main reconnect sequence.
        S2CDownlineReconnect msg = obj as S2CDownlineReconnect;
        Debug.Log("ReceiveS2CDownlineReconnect---msg.ret:" + msg.ret);
        if (msg.ret == 0)
        {
            StopCoroutine("IEnumerator_ExecuteReconnectProcess");
            // Started as a coroutine, the resend still runs at once, before the first yield.
            StartCoroutine("DelayResendLastGameMassage");
        }
        else if (msg.ret == 1)
        {
            StopCoroutine("IEnumerator_ExecuteReconnectProcess");
            ShowNetworkAnomaly();
        }
    }

    /// <summary>
    /// Delays the resend last game massage.
    /// </summary>
    /// <returns>The resend last game massage.</returns>
    IEnumerator DelayResendLastGameMassage()
    {
        NetWorkManager.ResendLastGameMassage();
        yield return null;
    }
    #endregion

    #region 控制由UnifiedLoadingAndMask制造的转圈圈动画和遮罩

    /// <summary>
    /// Shows the unified loading and mask.
    /// </summary>
    /// <param name="unifiedLoadingAndMaskDuration">Unified loading and mask duration.  30s</param>
    /// <param name="isShowLoadingAnimation">If set to <c>true</c> is show loading animation.</param>

    public void ShowUnifiedLoadingAndMask(float unifiedLoadingAndMaskDuration = 30f, bool isShowLoadingAnimation = true)
    {
        this.unifiedLoadingAndMaskDuration = unifiedLoadingAndMaskDuration;
        this.isShowLoadingAnimation = isShowLoadingAnimation;
        StartCoroutine("IEnumerator_ShowUnifiedLoadingAndMask");
    }

    IEnumerator IEnumerator_ShowUnifiedLoadingAndMask()
    {
        gameObject_UnifiedLoadingAndMaskNode.SetActive(true);
        gameObject_UnifiedLoadingAnimation.SetActive(isShowLoadingAnimation);


        // A duration of 0 or less keeps the mask until CloseUnifiedLoadingAndMask; with the
        // default 30 it hides itself after 30 seconds.
        if (unifiedLoadingAndMaskDuration > 0)
        {
            yield return new WaitForSeconds(unifiedLoadingAndMaskDuration);
            gameObject_UnifiedLoadingAndMaskNode.SetActive(false);
        }
    }

    public void CloseUnifiedLoadingAndMask()
    {
        // Stopping the coroutine keeps a pending timeout from acting later; the mask is hidden at
        // once.
        StopCoroutine("IEnumerator_ShowUnifiedLoadingAndMask");
        gameObject_UnifiedLoadingAndMaskNode.SetActive(false);
    }

    #endregion
}
