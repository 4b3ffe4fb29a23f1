/*
 * Base behaviour for one notice popup hosted by FunctionNoticePanel. It wires up close clicks,
 * exposes the settings the panel reads (type, vertical offset, auto-close value, width) and
 * reports its lifecycle through callbacks. Enabling hides the effect object. Starting hooks the
 * close button and, when ClickBgCanClose is set, the notice's own root, then fires
 * OnAddToStageHandler. Disabling clears the auto-close timer key and fires
 * OnRemoveFormStageHandler. A close click notifies OnCloseOuterHandler and then calls Close, which
 * hands the notice back to its owner through OnInsideCloseHandler.
 */
using UnityEngine;

public class FunctionNoticeBase : BasePanelScript, IFunctionNotice
{
    /// <summary>
    /// FunctionNoticePanel sets this when it creates the notice. Close relies on it to remove the
    /// notice and move on to the next queued one.
    /// </summary>
    public Callback<FunctionNoticeBase> OnInsideCloseHandler    = null;
    public Callback<FunctionNoticeType> OnCloseOuterHandler     = null;
    public Callback<FunctionNoticeType> OnAddToStageHandler     = null;
    public Callback<FunctionNoticeType> OnRemoveFormStageHandler= null;
    public Callback<FunctionNoticeType> OnTweenCompleteHandler  = null;

    [HideInInspector]
    public float DealyTime                                      = 0;
    [HideInInspector]
    public TweenStatus TweenStatus                              = TweenStatus.Wait;
    [HideInInspector]
    public bool HasTween                                        = true;
    
    public UnityEngine.GameObject Obj_effect                     = null;
    public UIButton Btn_Close                                   = null;
    public bool ClickBgCanClose                                 = true;

    private ChangeChildrenRenderQ _ChangeChildrenRenderQ        = null;

    public override void OnBaseEnable()
    {
        base.OnBaseEnable();
        if (_ChangeChildrenRenderQ == null)
        {
            // The component is looked up once and cached. Its queue is then reapplied on every
            // enable.
            _ChangeChildrenRenderQ = Obj_effect.GetComponent<ChangeChildrenRenderQ>();
        }
        _ChangeChildrenRenderQ.queue = 6100;
        // The effect stays hidden until the panel's scale-in completes and calls
        // SetShowEffect(true).
        SetShowEffect(false);
        InitEnable();
    }

    public override void OnBaseStart()
    {
        base.OnBaseStart();
        InitStart();
    }

    public override void OnBaseDisable()
    {
        base.OnBaseDisable();
        // Clears the entry keyed by "AutoCloseHandler" plus this instance's id, the same key
        // string SetAutoCloseHandler builds.
        Singleton<TimerInterval>.Instance.Clear("AutoCloseHandler" + GetInstanceID());
        InitDisable();
    }

    public virtual void InitEnable()
    {
    }

    /// <summary>
    /// Overrides should call base so the close handlers get attached and OnAddToStageHandler fires.
    /// </summary>
    public virtual void InitStart()
    {
        if (Btn_Close != null)
            UIEventListener.Get(Btn_Close.gameObject).onClick = OnBtnCloseClickHandler;
        // ClickBgCanClose is read at Start, after CreateFunctionNotice has already set it.
        if (ClickBgCanClose)
        {
            UIEventListener.Get(gameObject).onClick = OnBtnCloseClickHandler;
        }
        if (OnAddToStageHandler != null)
        {
            OnAddToStageHandler(FunctionNoticeType);
        }
    }

    public virtual void InitDisable()
    {
        if (OnRemoveFormStageHandler != null)
        {
            OnRemoveFormStageHandler(FunctionNoticeType);
        }
    }

    public virtual GameObject Content
    {
        get
        {
            return gameObject;
        }
    }
    public virtual FunctionNoticeType FunctionNoticeType
    {
        get
        {
            return FunctionNoticeType.None;
        }
    }

    /// <summary>
    /// A value of -1 means no auto close. The panel schedules one only when this is 0 or more.
    /// </summary>
    public virtual int AutoCloseTime
    {
        get
        {
            return -1;
        }
    }

    public virtual int Width
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// The y position the panel places the notice at when it becomes the current one.
    /// </summary>
    public virtual int OffsetY
    {
        get
        {
            return 0;
        }
    }
    public virtual void ChangeData(params object[] args)
    {
    }

    /// <summary>
    /// Destroys nothing by itself. With no owner callback set, calling it has no effect.
    /// </summary>
    public virtual void Close()
    {
        if (OnInsideCloseHandler != null)
        {
            OnInsideCloseHandler(this);
        }
    }

    /// <summary>
    /// 修改关闭按钮的显示状态
    /// </summary>
    /// <param name="show"></param>
    public virtual void ChangeCloseBtnState(bool show)
    {
        if (Btn_Close != null)
        {
            Btn_Close.gameObject.SetActive(show); 
        }
    }
    public void SetShowEffect(bool isShow)
    {
        if (Obj_effect != null)
        {
            Obj_effect.SetActive(isShow);
        }
    }
    /// <summary>
    /// The optional parameter lets this serve both as the click delegate and as the delayed-call
    /// target. Calls that arrive while the object is inactive are ignored.
    /// </summary>
    protected virtual void OnBtnCloseClickHandler(GameObject go = null)
    {
        if (gameObject == null || !gameObject.activeSelf)
        {
            return;
        }
        if (OnCloseOuterHandler != null)
        {
            OnCloseOuterHandler(FunctionNoticeType);
        }
        Close();
    }

    /// <summary>
    /// The key includes the instance id, so each notice keeps its own entry.
    /// </summary>
    public void SetAutoCloseHandler(int autoCloseTime = 3)
    {
        Singleton<TimerInterface>.GetInstance().DelayCall("AutoCloseHandler" + GetInstanceID(), OnBtnCloseClickHandler, 0, autoCloseTime);
    }
}
