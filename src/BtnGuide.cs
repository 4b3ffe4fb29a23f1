/*
 * Marks a UI button as a target of the module guide and runs one guide step on it. When the object
 * is enabled it passes itself to ModuleGuideManager.DoGuide, and the guide entry is handed in
 * through ShowTip. After the entry's delay, an optional opening talk plays. ShowGuide then either
 * lifts the button into a new mask panel with a pointer picture (type 0) or only adds the pointer
 * (type 1). The mask and picture are kept in fields so ClearGuideMask can destroy them before each
 * rebuild.
 */
using System.Collections;
using UnityEngine;

public class BtnGuide : MonoBehaviour, IGuide
{
    /// <summary>
    /// 按钮事件类型
    /// </summary>
    public BtnEventType eventType;

    public int guideType;

    public int id = -1;

    private GameObject obj;

    /// <summary>
    /// Guide entry set by ShowTip. It stays null until then, and Show asks the manager for a guide
    /// only while it is still null.
    /// </summary>
    protected ModuleNameId data;

    protected UISprite _guidePic;
    private UIPanel _mask;
    private int _type;

    /// <summary>
    /// Talk ids read from the guide table in delayShowTip, where 0 or less means no talk. end stays
    /// 0 until delayShowTip runs, so an earlier CheckNextStep goes straight to the next step.
    /// </summary>
    private int start;
    private int end;
    private ModuleNameId m_module;

    public BtnGuide()
    {
    }

    private void Awake()
    {
        obj = gameObject;
    }

    /// <summary>
    /// After one second, if this object's collider exists but is disabled, the guide is marked as
    /// jumped, finished, and its mask HUD hidden.
    /// </summary>
    IEnumerator CheckCollider()
    {
        yield return new WaitForSeconds(1);
        if (collider != null && !collider.enabled)
        {
            Singleton<ModuleGuideManager>.Instance.m_isJumpGuide = true;
            Singleton<ModuleGuideManager>.Instance.FinishGuide();
            UIManager.mInstance.Close(HudType.GuideMask, PanelCloseType.Hidden);
        }
    }

    private void OnEnable()
    {
        // Show runs through TimerAction a moment after enabling rather than inside OnEnable
        // itself.
        SingletonUnity<TimerAction>.Instance.DoAction(0.001f, Show);
    }

    void Show()
    {
        if (!Singleton<ModuleGuideManager>.Instance.isEnterGame)
        {
            return;
        }
        if (data == null)
        {
            Singleton<ModuleGuideManager>.Instance.DoGuide(this);
        }
    }

    public void ShowTip(ModuleNameId _moduleData)
    {
        data = _moduleData;
        SingletonUnity<TimerAction>.Instance.DoAction(data.data.delayTime, delayShowTip);
    }

    private void delayShowTip()
    {
        start = CTable<int, ModuleGuideModel, ModuleGuideList>.Find(data.id).start_talk;
        end = CTable<int, ModuleGuideModel, ModuleGuideList>.Find(data.id).end_talk;

        // With start > 0, step 10000 pauses time before the talk, and GoToNext runs when the talk
        // ends. With start > 0 and CurrentStep -1, neither the talk nor the guide is shown.
        if (start > 0)
        {
            if (Singleton<ModuleGuideManager>.Instance.CurrentStep == 10000)
                Time.timeScale = 0.0f;
            if (Singleton<ModuleGuideManager>.Instance.CurrentStep != -1)
                Singleton<TalkManager>.Instance.OnTalk(GoToNext, start);
        }
        else
        {
            ShowGuide(data);
        }
    }

    /// <summary>
    /// NGUI's click on the guided button: the guide judges it (JudgeClick), as a panel's own
    /// onclick would.
    /// </summary>
    void OnClick()
    {
        Singleton<ModuleGuideManager>.Instance.JudgeClick(gameObject);
    }

    virtual public void OnClose()
    {
        Time.timeScale = 1f;
    }

    virtual public void GoToNext()
    {
        if (Singleton<ModuleGuideManager>.Instance.CurrentStep == 10000)
            Time.timeScale = 0.0f;
        // Entry 5010 fires the manager's pending callback once and clears it so it cannot fire
        // again.
        if (data.id == 5010)
        {
            if (Singleton<ModuleGuideManager>.Instance.OnGuideCallBack != null)
            {
                Singleton<ModuleGuideManager>.Instance.OnGuideCallBack();
                Singleton<ModuleGuideManager>.Instance.OnGuideCallBack = null;
            }
        }
        ShowGuide(data);
    }

    public void CheckNextStep(ActionDelegate nextGuidFunc)
    {
        if (end > 0)
            Singleton<TalkManager>.Instance.OnTalk(nextGuidFunc, end);
        else
            nextGuidFunc();
    }

    virtual public void ShowGuide(ModuleNameId module)
    {

        // Closes the mask HUD and destroys any earlier mask and picture, so only one set exists
        // per button.
        UIManager.mInstance.Close(HudType.GuideMask, PanelCloseType.Hidden);
        UIDragScrollView dragScrollView = data.guideBtn.GetComponent<UIDragScrollView>();
        if (dragScrollView != null)
        {
            dragScrollView.enabled = false;
        }

        ClearGuideMask();
        switch (module.type)
        {
            case 0:
                if (_guidePic == null)
                {
                    GameObject go = Instantiate(Singleton<HudLoader>.Instance.Load("TaskPanle/ModuleGuideMask")) as GameObject;
                    go.transform.parent = UIManager.mInstance.transform;
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.one;
                    _mask = go.GetComponent<UIPanel>();
                    // Step 10000 pins the mask's render queue to start at 2900; other steps let
                    // NGUI assign it.
                    if (Singleton<ModuleGuideManager>.Instance.CurrentStep == 10000)
                    {
                        _mask.renderQueue = UIPanel.RenderQueue.StartAt;
                        _mask.startingRenderQueue = 2900;
                    }
                    else
                        _mask.renderQueue = UIPanel.RenderQueue.Automatic;
                    // The button named messageOKBtn gets mask depth 202; every other button gets
                    // 99.
                    if (module.name == "messageOKBtn")
                    {
                        _mask.depth = 202;
                    }
                    else
                    {
                        _mask.depth = 99;
                    }

                    // Records the button's original parent and local position in the manager
                    // before the button is moved under the mask.
                    Singleton<ModuleGuideManager>.Instance._btnParent = module.guideBtn.transform.parent;
                    Singleton<ModuleGuideManager>.Instance._btnPosition = module.guideBtn.transform.localPosition;

                    Singleton<ModuleGuideManager>.Instance.m_pGuideBtn = module.guideBtn;

                    // Keeps the world position across the reparent so the button stays in the same
                    // place on screen.
                    Vector3 temp = module.guideBtn.transform.position;
                    module.guideBtn.transform.parent = _mask.transform;
                    module.guideBtn.transform.position = temp;

                    UIWidget[] btnUISprite = module.guideBtn.GetComponentsInChildren<UIWidget>();
                    // Turns each widget off and on so it re-attaches to the panel it now sits
                    // under.
                    for (int i = 0; i < btnUISprite.Length; i++)
                    {
                        btnUISprite[i].enabled = false;
                        btnUISprite[i].enabled = true;
                    }

                    ModuleGuideMaskScrip guideMask = _mask.GetComponent<ModuleGuideMaskScrip>();
                    if (guideMask != null)
                    {
                        guideMask.SetInfo(module.data);
                    }

                    CreateGuidePic(_mask.transform, module.guideBtn);

                    // When this object's local x is above 0, the jump-guide button moves to the
                    // fixed local position (-492, 261, 0).
                    if (obj != null)
                    {
                        if (obj.transform.localPosition.x > 0)
                        {
                            guideMask.m_pJumpGuide.transform.localPosition = new Vector3(-492, 261, 0);
                        }
                    }

                }
                break;
            case 1:
                // Type 1 adds no mask, only the pointer next to the button.
                if (_guidePic == null)
                {
                    //1 箭头
                    CreateGuidePic(UIManager.mInstance.transform, module.guideBtn);
                }
                break;
        }
    }


    /// <summary>
    /// Does nothing while m_module is null. Otherwise it disables the guided button's BoxCollider,
    /// and SetClickEnable turns it back on.
    /// </summary>
    void SetClickDisable()
    {
        if (null != m_module)
        {
            BoxCollider boxCollider = m_module.guideBtn.GetComponent<BoxCollider>();
            if (boxCollider != null)
            {
                boxCollider.enabled = false;
            }
        }
    }

    void SetClickEnable()
    {
        if (null != m_module)
        {
            BoxCollider boxCollider = m_module.guideBtn.GetComponent<BoxCollider>();
            if (boxCollider != null)
            {
                boxCollider.enabled = true;
            }
        }
    }

    private void CreateGuidePic(Transform parent, GameObject btn)
    {

        // The picture is placed under the button's own parent, and GuideArrow.SetGuideArrow
        // positions it from the current guide entry.
        GameObject go = Instantiate(Singleton<HudLoader>.Instance.Load("TaskPanle/ModuleGuide")) as GameObject;
        go.transform.parent = btn.transform.parent;
        go.transform.localScale = Vector3.one;
        _guidePic = go.GetComponent<UISprite>();

        GuideArrow.SetGuideArrow(btn, go, data);
    }

    public void ClearGuideMask()
    {
        // Nulling both fields makes repeated calls do nothing and lets the next ShowGuide build a
        // fresh mask and picture.
        if (_guidePic != null)
        {
            Destroy(_guidePic.gameObject);
            _guidePic = null;
        }
        if (_mask != null)
        {
            Destroy(_mask.gameObject);
            _mask = null;
        }
    }
}


/// <summary>
/// Guide targets show a step from a ModuleNameId entry and remove the overlay they created.
/// </summary>
public interface IGuide
{
    /// <summary>
    /// 显示向导
    /// </summary>
    void ShowGuide(ModuleNameId module);

    /// <summary>
    /// 清除遮罩
    /// </summary>
    void ClearGuideMask();

    /// <summary>
    /// Receives the guide entry to show. BtnGuide waits the entry's delay before starting its talk
    /// or guide.
    /// </summary>
    void ShowTip(ModuleNameId _moduleData);
}
