/*
 * Base class for one turntable view. It forwards Unity lifecycle calls to virtual Init hooks for
 * subclasses, loads the type's BallData in ChangeData, and fades the view in and out with a
 * TweenAlpha. SendOpenBoxPanel checks the currency for the type and fades the view out. It then
 * sends a future-knock message for purple or a box-knock message otherwise, and calls
 * OnTweenHandler(false). A named timer later calls OnTweenHandler(true). The per-type
 * "OnUpdateTimeHandler_" timer is cleared on disable and at the start of InitUI, so a subclass can
 * add it again without stacking copies.
 */
using game.module.question;
using UnityEngine;

public class TurntableItemBase : BasePanelScript
{
    public Callback<TurntableType> OnOpenCompleteHandler;
    public Callback<TurntableType> OnCloseCompleteHandler;
    public Callback<bool> OnTweenHandler;
    public TurntableType mTurntableType;
    public int mMoney;
    public UILabel Lab_Title;
    public UILabel Lab_Desc;

    protected UIPanel _panel;
    protected TweenAlpha _TweenAlpha;
    protected BallData _BallData;
    /// <summary>
    /// Starts at 1 and is set by subclasses and SendOpenBoxPanel; the host panel reads it for
    /// results and repeat draws.
    /// </summary>
    public int mCallCount = 1;

    void Awake()
    {
        _panel = gameObject.GetComponent<UIPanel>();
        // Adds a TweenAlpha when the object lacks one, so both fades always have a tween to drive.
        _TweenAlpha = gameObject.GetComponent<TweenAlpha>();
        if (_TweenAlpha == null)
        { _TweenAlpha = gameObject.AddComponent<TweenAlpha>(); }
        InitAwake();
    }

    void OnEnable()
    {
        InitOnEnable();
    }

    void Start()
    {
        InitStart();
    }

    void Update()
    {
        InitUpdate();
    }

    void OnDisable()
    {
        InitOnDisable();
    }

    protected virtual void InitAwake()
    { }

    protected virtual void InitOnEnable()
    { }

    protected virtual void InitStart()
    { }

    protected virtual void InitUpdate()
    { }

    protected virtual void InitOnDisable()
    {
        Singleton<TimerInterval>.Instance.Clear("OnUpdateTimeHandler_" + mTurntableType.ToString());
    }

    protected virtual void InitUI()
    {
        Singleton<TimerInterval>.Instance.Clear("OnUpdateTimeHandler_" + mTurntableType.ToString());
    }

    public virtual void ChangeData(TurntableType turntableType)
    {
        mTurntableType = turntableType;
        // BallData is loaded before InitUI because subclasses read it there.
        _BallData = Singleton<TimeTurntableCore>.Instance.GetBallData(mTurntableType);
        InitUI();
    }

    /// 界面盛开
    public virtual void OpenTween()
    {
        // The tween is disabled while it is reconfigured, then restarted by ResetToBeginning to
        // fade from 0 to 1 over 0.25 seconds.
        _panel.alpha = 0f;
        _TweenAlpha.enabled = false;
        _TweenAlpha.from = 0f;
        _TweenAlpha.to = 1f;
        _TweenAlpha.duration = 0.25f;
        _TweenAlpha.delay = 0f;
        _TweenAlpha.enabled = true;
        _TweenAlpha.SetOnFinished(OpenTweenCompleteHandler);
        _TweenAlpha.ResetToBeginning();
    }

    /// 界面盛开完成
    protected virtual void OpenTweenCompleteHandler()
    {
        if (OnOpenCompleteHandler != null)
        { OnOpenCompleteHandler(mTurntableType); }
    }

    /// 界面关闭
    public virtual void CloseTween()
    {
        _TweenAlpha.enabled = false;
        // Fades from the current alpha, so closing in the middle of an open fade does not jump.
        _TweenAlpha.from = _panel.alpha;
        _TweenAlpha.to = 0f;
        _TweenAlpha.duration = 0.1f;
        _TweenAlpha.delay = 0f;
        _TweenAlpha.enabled = true;
        _TweenAlpha.SetOnFinished(CloseTweenCompleteHandler);
        _TweenAlpha.ResetToBeginning();
    }

    protected virtual void CloseTweenCompleteHandler()
    {
        _TweenAlpha.enabled = false;
        if (OnCloseCompleteHandler != null)
        { OnCloseCompleteHandler(mTurntableType); }
    }

    /// 发送抽奖消息
    public void SendOpenBoxPanel(int count, int money)
    {
        mCallCount = count;
        mMoney = money;
        if (mTurntableType == TurntableType.Purple)
        {
            // For purple, a true result from GameAssistManager.DoRecharge ends the draw before
            // anything is sent.
            if (GameAssistManager.DoRecharge(money, null))
            { return; }
            CloseTween();
            C2SBoxFutureKnock c2sBoxFutureKnock = new C2SBoxFutureKnock();
            // Only the first future hero id goes into the request.
            c2sBoxFutureKnock.pos1_hero_id = _BallData.mFutureHeroId[0];
            Messenger<C2SBoxFutureKnock>.Invoke(ClientNetEvent.C2SBoxFutureKnock.ToString(), c2sBoxFutureKnock);
            // This named timer later calls OnCallFailHandler, which shows the close button again.
            Singleton<TimerInterval>.Instance.Add("OnCallFailHandler", OnCallFailHandler, 0, 2, 1);
            if (OnTweenHandler != null)
            { OnTweenHandler(false); }
            return;
        }
        else if (mTurntableType == TurntableType.Green)
        {
            // Green checks the player's gold here and shows a tip when it is short. Every other
            // type except purple goes through DoRecharge.
            if (NetData.mPlayerData.mGold < money)
            {
                Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("co_010"));
                return;
            }
        }
        else
        {
            if (GameAssistManager.DoRecharge(money, null))
            { return; }
        }

        CloseTween();
        C2SBoxKnock c2sBoxKnock = new C2SBoxKnock();
        // A count of 10 or more sets isTen, and tenCount is the count divided by 10; so 30 gives
        // true and 3, while 1 gives false and 0.
        c2sBoxKnock.isTen = (mCallCount < 10 ? false : true);
        c2sBoxKnock.tenCount = mCallCount / 10;
        c2sBoxKnock.type = (int)(mTurntableType);
        Messenger<C2SBoxKnock>.Invoke(ClientNetEvent.C2SBoxKnock.ToString(), c2sBoxKnock);

        // The key includes the instance id, so each view schedules its own delayed refresh.
        Singleton<TimerInterval>.Instance.Add(GetInstanceID() + "_C2SOpenBoxPanel", DealyRefreshHandler, 0, 0.25f, 1);
        Singleton<TimerInterval>.Instance.Add("OnCallFailHandler", OnCallFailHandler, 0, 2, 1);
        if (OnTweenHandler != null)
        { OnTweenHandler(false); }
    }

    /// 朋友购买转盘英雄后，转盘界面上英雄增加，没收到推送，此处请求一下（优化此问题）
    private void DealyRefreshHandler()
    {
        // Requests the panel data again only for single draws while today's free count has not
        // passed the total.
        if (_BallData.mTodayFreeCount <= _BallData.FreeTotalCount && mCallCount < 10)
        {
            Messenger<C2SOpenBoxPanel>.Invoke(ClientNetEvent.C2SOpenBoxPanel.ToString(), new C2SOpenBoxPanel());
        }
    }

    protected void OnCallFailHandler()
    {
        if (OnTweenHandler != null)
        { OnTweenHandler(true); }
    }
}
