/*
 * Drives an activity entry button. ChangeData sets the part type, icon sprite, localized label and
 * level lock. SetUnfinishedTask updates the count badge, and for the Award and both
 * operational-activity types it also starts or stops a rocking animation. That animation loops
 * through timers: RotationStart swings the icon, RotationEnd settles it, and the tween's finish
 * handler schedules RotationStart again. OnEnable wires the click and adds a per-type status
 * component one frame later, and OnDisable destroys that component. Timer keys include PartType,
 * so two buttons of the same type share keys.
 */
using System.Collections;
using UnityEngine;

public class ActivityBtn : MonoBehaviour
{
    public UISprite Btn_IconTop;
    public UISprite Btn_Icon;
    public UISprite Spr_Circle;
    public UILabel Lab_Name;
    public UILabel Lab_Count;
    public Transform Effect_BtnAward;
    internal PartType PartType;
    internal bool IsActived = true;
    private bool _HasUnfinishedTask;
    private TweenRotation _TweenRotation;
    private BoxCollider _BoxCollider;
    public Callback<ActivityBtn> OnClickCallbackHandler;

    private void Awake()
    {
        gameObject.SetActive(true);
        Spr_Circle.gameObject.SetActive(false);
        Effect_BtnAward.gameObject.SetActive(false);
        _TweenRotation = Btn_Icon.gameObject.GetComponent<TweenRotation>();
    }

    private void Start()
    {
    }

    private void OnEnable()
    {
        // Width and Height read this collider, so they need OnEnable to have run at least once.
        _BoxCollider = gameObject.GetComponent<BoxCollider>();
        UIEventListener.Get(gameObject).onClick = OnBtnClickHandler;
        StartCoroutine(DelayExecute());
    }

    private IEnumerator DelayExecute()
    {
        // Waits one frame so the switch sees a PartType that ChangeData set in the same frame the
        // button was enabled.
        yield return null;

        switch (PartType)
        {
            case PartType.OperationalActivityGrenaral:
                gameObject.AddComponent<OperationalActivityGeneralJudgeStatus>();
                break;

            case PartType.OperationalActivityAnswer:
                gameObject.AddComponent<OperationalActivityAnswerCountdown>();
                break;

            default:
                break;
        }
    }

    private void OnDisable()
    {
        switch (PartType)
        {
            case PartType.OperationalActivityGrenaral:
                Destroy(GetComponent<OperationalActivityGeneralJudgeStatus>());
                break;

            case PartType.OperationalActivityAnswer:
                Destroy(GetComponent<OperationalActivityAnswerCountdown>());
                break;

            default:
                break;
        }
    }

    public float Width
    {
        get
        {
            return _BoxCollider.size.x;
        }
    }

    public float Height
    {
        get
        {
            return _BoxCollider.size.y;
        }
    }

    public bool HasUnfinishedTask
    {
        get
        {
            return _HasUnfinishedTask;
        }
    }

    /// <summary>
    /// Rebuilds the name label from the current language.
    /// </summary>
    public void OnLocalize()
    {
        SetBtnLab();
    }

    public void ChangeData(PartType partType)
    {
        this.PartType = partType;
        // Cleared first because SetBtnLab sets the ribbon sprite only for some types; Recharge and
        // unhandled types end up with no top sprite.
        Btn_IconTop.spriteName = string.Empty;
        Btn_Icon.spriteName = partType.ToString();

        Btn_Icon.MakePixelPerfect();

        SetBtnLab();
        UpdateLvLock();
    }

    private void SetBtnLab()
    {
        // Placeholder text that stays on the label for any PartType without a case below.
        var labelBtnName = "=====";
        switch (PartType)
        {
            case PartType.Recharge:
                labelBtnName = Locallanguage.Get("bu_114");
                break;

            case PartType.Award:
                Btn_IconTop.spriteName = "Award_piaodai";
                labelBtnName = Locallanguage.Get("ui_015");
                break;

            case PartType.OperationalActivityGrenaral:
                Btn_IconTop.spriteName = "Award_piaodai";
                labelBtnName = Locallanguage.Get("bu_116");
                break;

            case PartType.OperationalActivityAnswer:
                Btn_IconTop.spriteName = "Award_piaodai";
                labelBtnName = Locallanguage.Get("ui_016");
                break;

            case PartType.FirstRecharge:
                Btn_IconTop.spriteName = "Award_piaodai";
                labelBtnName = Locallanguage.Get("ui_017");
                break;

            default:
                break;
        }

        LocalSetting.addBold(Lab_Name, labelBtnName);
    }

    public void UpdateLvLock()
    {
        SystemModuleModel model = Singleton<SystemModuleCore>.Instance.GetModuleModel(PartType);

        // A module id of 0 or missing player data leaves the button unlocked. Example: module lv
        // 10 with player level 5 sets IsActived false; player level 10 or more sets it true.
        if (model.id != 0 && NetData.mPlayerData != null && model.lv > NetData.mPlayerData.mLevel)
        {
            IsActived = false;
        }
        else
        {
            IsActived = true;
        }
    }

    public void SetActived(bool isActived)
    {
        IsActived = isActived;
    }

    /// <summary>
    /// 设置提醒计数文本显示
    /// </summary>
    public void SetUnfinishedTask(int count = 0)
    {
        // Count 0 hides the badge, and count 1 shows the circle with no number. Larger counts show
        // the number, e.g. 3 gives "3". A negative count takes the last branch and is shown as
        // text.
        if (count == 0)
        {
            _HasUnfinishedTask = false;
            Lab_Count.text = string.Empty;
        }
        else if (count == 1)
        {
            Lab_Count.text = string.Empty;
            _HasUnfinishedTask = true;
        }
        else
        {
            Lab_Count.text = count + string.Empty;
            _HasUnfinishedTask = true;
        }

        Spr_Circle.gameObject.SetActive(_HasUnfinishedTask);
        CheckUIChange();
    }

    private void CheckUIChange()
    {
        // Only these three types animate; other types get just the badge circle.
        if (PartType == PartType.Award || PartType == PartType.OperationalActivityGrenaral || PartType == PartType.OperationalActivityAnswer)
        {
            if (_HasUnfinishedTask)
            {
                RotationStart();
            }
            else
                RotationStop();
        }
        else
        {
            
        }
    }

    private void RotationStart()
    {
        if (Effect_BtnAward == null)
        {
            return;
        }

        Effect_BtnAward.gameObject.SetActive(true);
        _TweenRotation.enabled = true;
        // PingPong swings the icon back and forth between +3 and -3 degrees on Z until RotationEnd
        // replaces the range.
        _TweenRotation.style = UITweener.Style.PingPong;
        _TweenRotation.from = new Vector3(0, 0, 3);
        _TweenRotation.to = new Vector3(0, 0, -3);
        _TweenRotation.ResetToBeginning();
        // Schedules RotationEnd through TimerInterval under a key unique per PartType, which
        // RotationStop uses to cancel it.
        Singleton<TimerInterval>.Instance.Add("RotationEnd_ActivityBtn_" + PartType, RotationEnd, 0f, 0.5f, 1);
    }

    private void RotationEnd()
    {
        if (_TweenRotation == null)
        {
            return;
        }

        // A zero-to-zero Once tween brings the icon back to rest, and its finish handler continues
        // the cycle.
        _TweenRotation.from = new Vector3(0, 0, 0);
        _TweenRotation.to = new Vector3(0, 0, 0);
        _TweenRotation.style = UITweener.Style.Once;
        _TweenRotation.ResetToBeginning();
        _TweenRotation.AddOnFinished(OnTweenRotationCompleteHandler);
    }

    private void OnTweenRotationCompleteHandler()
    {
        if (Effect_BtnAward == null)
        {
            return;
        }

        Effect_BtnAward.gameObject.SetActive(false);
        Singleton<TimerInterval>.Instance.Add("RotationStart_ActivityBtn_" + PartType, RotationStart, 0f, 1f, 1);
    }

    private void RotationStop()
    {
        _TweenRotation.enabled = false;
        Effect_BtnAward.gameObject.SetActive(false);
        // Both keys are cleared so a pending end or restart timer cannot resume the loop after the
        // task is finished.
        Singleton<TimerInterval>.Instance.Clear("RotationEnd_ActivityBtn_" + PartType);
        Singleton<TimerInterval>.Instance.Clear("RotationStart_ActivityBtn_" + PartType);
    }

    private void OnBtnClickHandler(GameObject go)
    {
        // OnClickCallbackHandler is invoked with no null check, so it must be assigned before the
        // button is clicked.
        OnClickCallbackHandler(this);
    }
}
