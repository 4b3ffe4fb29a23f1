/*
 * A modal confirmation dialog with a normal layout and a PvP layout. Each layout has an OK button,
 * an optional cancel button and a message label. SystemTipsManager creates it, calls SetBtnShow,
 * ChangeData and InitUI in that order, then adds it to the stack. Because its exist type is
 * CloseAll, a new alert replaces any open one. A click on any of the four buttons records which
 * kind it was and starts the close tween, and when OnEndTweenAlphaCompleteHandler runs, one
 * registered callback receives the result.
 */
using UnityEngine;

public class AlertPanel : SystemTipsBase,ISystemTips
{
    public UISprite Spr_Mask;
    public UILabel Lab_Ok;
    public UILabel Lab_Cancel;
    public UIButton Btn_Ok;
    public UIButton Btn_Cancel;

    /// <summary>
    /// A payload supplied by the caller and passed back unchanged to the parameterized callbacks.
    /// It is null when the alert was opened without one.
    /// </summary>
    public AlertParamer AlertParamer;



    public GameObject m_pNormal;
    public GameObject m_pPvp;

    //PvP
    public UISprite PvpSpr_Mask;
    public UILabel PvpLab_Ok;
    public UILabel PvpLab_Cancel;
    public UIButton PvpBtn_Ok;
    public UIButton PvpBtn_Cancel;
    public UILabel PvpLab_Msg;

    /// <summary>
    /// There are four callback slots, but on close only the first non-null one in declaration order
    /// is invoked. Each Alert overload in SystemTipsManager fills at most one of them.
    /// </summary>
    public Callback OnClickHandler;
    public Callback<AlertParamer> OnParamerClickHandler;
    public Callback<AlertBtnType> OnBtnTypeClickHandler;
    public Callback<AlertBtnType,AlertParamer> OnBtnTypeParamerClickHandler;

    private bool ischangename;

    public bool ChangeName
    {
        get
        {
            return ischangename;
        }
        set
        {
            ischangename = value;
        }
    }
    public string btnname { get; set; }
    
    private string _Lab_Ok = string.Empty;
    private string _Lab_Cancel = string.Empty;

    /// <summary>
    /// OnBtnClickHandler sets this before the close tween starts, so it holds the answer by the
    /// time the callbacks read it.
    /// </summary>
    private AlertBtnType _AlertBtnType;

    public override UnityEngine.GameObject Content
    {
        get
        {
            return gameObject;
        }
    }

    public override SystemTipsType SystemTipsType
    {
        get
        {
            return SystemTipsType.AlertPanel;
        }
    }
    public override ExistType ExistType
    {
        get
        {
            return ExistType.CloseAll;
        }
    }
    public override AlignmentType AlignmentType
    {
        get
        {
            return AlignmentType.Center;
        }
    }

    /// <summary>
    /// The background sprite's size. The manager reads Width to keep the panel inside the UI
    /// horizontally and Height when stacking.
    /// </summary>
    public override int Width
    {
        get
        {
            return Spr_Bg.width;
        }
    }

    public override int Height
    {
        get
        {
            return Spr_Bg.height;
        }
    }
    public override void InitEnable()
    {
        base.InitEnable();
    }

    public override void InitStart()
    {
        base.InitStart();
        // All four buttons share one handler, which tells them apart by comparing the clicked
        // object.
        UIEventListener.Get(Btn_Ok.gameObject).onClick = OnBtnClickHandler;
        UIEventListener.Get(Btn_Cancel.gameObject).onClick = OnBtnClickHandler;

        UIEventListener.Get(PvpBtn_Ok.gameObject).onClick = OnBtnClickHandler;
        UIEventListener.Get(PvpBtn_Cancel.gameObject).onClick = OnBtnClickHandler;
    }
    public override void InitDisable()
    {
        base.InitDisable();
    }

    /// <summary>
    /// Expects at least three string entries: message, OK text and cancel text. Fewer entries throw
    /// an index exception.
    /// </summary>
    public override void ChangeData(params object[] args)
    {
        base.ChangeData(args);

        _Msg = (string)args[0];
        _Lab_Ok = (string)args[1];
        _Lab_Cancel = (string)args[2];
    }

    public void ChangeData(string msg , string lab_Ok = "" , string lab_Cancel = "")
    {
        _Msg = msg;
        _Lab_Ok = lab_Ok;
        _Lab_Cancel = lab_Cancel;
    }

    public override void InitUI()
    {
        base.InitUI();

        LocalSetting.addBold(Lab_Ok, _Lab_Ok == string.Empty ? Locallanguage.Get("bu_001") : _Lab_Ok);
        LocalSetting.addBold(Lab_Cancel, _Lab_Cancel == string.Empty ? Locallanguage.Get("bu_002") : _Lab_Cancel);
        Lab_Msg.text = _Msg;

        // The message is copied to the PvP label as well, so PanelIsPvp can switch layouts after
        // InitUI without losing the text.
        PvpLab_Msg.text = _Msg;
    }

    public void SetBtnShow(bool isTwo)
    {

        // With two buttons, they sit 100 units either side of centre at y -70. With one button, OK
        // moves to x 0 and cancel is hidden. Both layouts are arranged, so the choice still holds
        // after a later PanelIsPvp.
        if (isTwo)
        {
            Btn_Ok.transform.localPosition = new Vector3(-100f, -70f, 0f);
            Btn_Cancel.transform.localPosition = new Vector3(100f, -70f, 0f);
            Btn_Cancel.gameObject.SetActive(true);

            PvpBtn_Ok.transform.localPosition = new Vector3(-100f, -70f, 0f);
            PvpBtn_Cancel.transform.localPosition = new Vector3(100f, -70f, 0f);
            PvpBtn_Cancel.gameObject.SetActive(true);
        }
        else
        {
            Btn_Ok.transform.localPosition = new Vector3(0f, -70f, 0f);
            Btn_Cancel.transform.localPosition = new Vector3(100f, -70f, 0f);
            Btn_Cancel.gameObject.SetActive(false);

            PvpBtn_Ok.transform.localPosition = new Vector3(0f, -70f, 0f);
            PvpBtn_Cancel.transform.localPosition = new Vector3(100f, -70f, 0f);
            PvpBtn_Cancel.gameObject.SetActive(false);
        }
    }

    public void PanelIsPvp()
    {
        m_pNormal.gameObject.SetActive(false);
        m_pPvp.gameObject.SetActive(true);
    }

    void OnBtnClickHandler(GameObject go)
    {


        if (go == Btn_Ok.gameObject || go == PvpBtn_Ok.gameObject)
        {
            _AlertBtnType = AlertBtnType.Yes;
        }
        else if (go == Btn_Cancel.gameObject||go == PvpBtn_Cancel.gameObject)
        {
            _AlertBtnType = AlertBtnType.Cancel;
        }
        else
        {
            _AlertBtnType = AlertBtnType.Other;
        }
        // base.CloseTween receives both from and to as 1. The visible exit is the scale-to-zero
        // tween in the CloseTween override, here lasting 0.25 s.
        CloseTween(1, 1, 0.25f, 0);
    }

    /// <summary>
    /// Stores a name that OnStartTweenAlphaCompleteHandler later applies to the OK button through
    /// NameManager.
    /// </summary>
    public void GuideSetName(string strname, bool ischange = true)
    {
        ChangeName = ischange;
        btnname = strname;
    }

    protected virtual void OnStartTweenAlphaCompleteHandler()
    {
        Debug.Log("开启完毕");
        if (ChangeName)
        {
            Singleton<NameManager>.Instance.SetName(Btn_Ok.gameObject, btnname);
        }
    }
    public override void CloseTween(float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
    {
        base.CloseTween(from, to, duration, delay);

        // Scale is reset to one first so the shrink always starts from full size. It then eases to
        // zero with easeInBack over the same duration.
        gameObject.transform.localScale = Vector3.one;
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "islocal", true, "time", duration, "easetype", iTween.EaseType.easeInBack, "oncompletetarget", gameObject));
    }

    protected override void OnEndTweenAlphaCompleteHandler()
    {
        base.OnEndTweenAlphaCompleteHandler();
        // Example: an alert opened with a Callback<AlertBtnType> has only OnBtnTypeClickHandler
        // set, so that handler receives Yes or Cancel. A panel with no callbacks simply closes.
        if (OnClickHandler != null)
        {
            OnClickHandler();
        }
        else if (OnParamerClickHandler != null)
        {
            OnParamerClickHandler(AlertParamer);
        }
        else if (OnBtnTypeClickHandler != null)
        {
            OnBtnTypeClickHandler(_AlertBtnType);
        }
        else if (OnBtnTypeParamerClickHandler != null)
        {
            OnBtnTypeParamerClickHandler(_AlertBtnType, AlertParamer);
        }
    }
}
