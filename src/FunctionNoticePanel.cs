/*
 * Hosts a queue of notice popups and shows them one at a time over a mask. Each Show overload
 * builds a notice from a prefab path taken from its type and, for the overloads with parameters,
 * passes them in order to ChangeData. It then appends the notice to _FunctionNoticeList; only a
 * notice that becomes the sole entry opens immediately, and later ones are parked far off-screen.
 * OpenNextFunctionNotice destroys the current notice, takes the head of the list, sets its scale
 * to zero and schedules OnTweenScaleHandler after the notice's DealyTime. OnTweenScaleHandler
 * scales the notice in; OnScaleCompletedHandler then shows its effect, arms auto close and fires
 * the callbacks. When the list empties, the panel closes itself through UIManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FunctionNoticePanel : BasePanelScript
{
    public Callback OnAddToStageHandler                        = null;
    public Callback OnRemoveFormStageHandler                   = null;
    public Transform Parent                                    = null;
    public UISprite Spr_Mask                                   = null;

    /// <summary>
    /// The notice currently on display. It stays at index 0 of the list until
    /// OpenNextFunctionNotice closes it.
    /// </summary>
    private FunctionNoticeBase _FunctionNoticeBase             = null;
    /// <summary>
    /// The queue in show order. Index 0 is the notice that is displayed or about to be displayed.
    /// </summary>
    private List<FunctionNoticeBase> _FunctionNoticeList       = new List<FunctionNoticeBase>();
    
    private static FunctionNoticePanel _instance                     = null;
    /// <summary>
    /// The panel is fetched lazily from UIManager and cached. If the lookup gives null, the next
    /// access tries again.
    /// </summary>
    public static FunctionNoticePanel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = UIManager.mInstance.GetTarget<FunctionNoticePanel>(HudType.FunctionNoticePanel);
            }
            return _instance;
        }
    }
    
    public override void OnBaseEnable()
    {
        base.OnBaseEnable();
    }
    
    public override void OnBaseStart()
    {
        base.OnBaseStart();
        // A mask click either advances to the next notice or closes the panel; see
        // OnMaskClickHandler.
        UIEventListener.Get(Spr_Mask.gameObject).onClick = OnMaskClickHandler;
    }
    
    public override void OnBaseDisable()
    {
        base.OnBaseDisable();
        if (OnRemoveFormStageHandler != null)
        {
            OnRemoveFormStageHandler();
        }
        // This is reset when the panel goes inactive. Both callbacks are cleared so a later
        // opening does not reuse the previous caller's handlers.
        Singleton<SecretCore>.Instance.m_isShowLvUp = false;
        OnRemoveFormStageHandler = null;
        OnAddToStageHandler = null;
    }
    
    /// <summary>
    /// 打开新功能提示
    /// </summary>
    public FunctionNoticeBase Show(FunctionNoticeType functionNoticeType, float dealyTime = 0, bool hasTween = true, bool clickBgCanClose = true)
    {
        // No ChangeData call is made, so the notice shows only what its prefab already holds.
        FunctionNoticeBase functionNotice = CreateFunctionNotice(functionNoticeType, dealyTime, hasTween, clickBgCanClose);
        AddFunctionNoticeToList(functionNotice);
        return functionNotice;
    }
    
    /// <summary>
    /// 打开新功能提示
    /// </summary>
    public FunctionNoticeBase Show(object param, FunctionNoticeType functionNoticeType, float dealyTime = 0, bool hasTween = true, bool clickBgCanClose = true)
    {
        FunctionNoticeBase functionNotice = CreateFunctionNotice(functionNoticeType, dealyTime, hasTween, clickBgCanClose);
        // Data is applied before queuing, so the notice is filled in before it can open and before
        // its OffsetY is read.
        functionNotice.ChangeData(new object[] { param });
        AddFunctionNoticeToList(functionNotice);
        return functionNotice;
    }
    
    /// 打开新功能提示
    /// </summary>
    public FunctionNoticeBase Show(object param1, object param2, FunctionNoticeType functionNoticeType, float dealyTime = 0, bool hasTween = true, bool clickBgCanClose = true)
    {
        FunctionNoticeBase functionNotice = CreateFunctionNotice(functionNoticeType, dealyTime, hasTween, clickBgCanClose);
        // Same as the single-parameter overload. The arguments are packed in this order for the
        // notice's ChangeData(params object[]).
        functionNotice.ChangeData(new object[] { param1, param2 });
        AddFunctionNoticeToList(functionNotice);
        return functionNotice;
    }
    
    /// 打开新功能提示
    /// </summary>
    public FunctionNoticeBase Show(object param1, object param2, object param3, FunctionNoticeType functionNoticeType, float dealyTime = 0, bool hasTween = true, bool clickBgCanClose = true)
    {
        FunctionNoticeBase functionNotice = CreateFunctionNotice(functionNoticeType, dealyTime, hasTween, clickBgCanClose);
        functionNotice.ChangeData(new object[] { param1, param2, param3 });
        AddFunctionNoticeToList(functionNotice);
        return functionNotice;
    }
    
/// 打开新功能提示
    /// </summary>
    public FunctionNoticeBase Show(object param1, object param2, object param3, object param4, FunctionNoticeType functionNoticeType, float dealyTime = 0, bool hasTween = true, bool clickBgCanClose = true)
    {
        FunctionNoticeBase functionNotice = CreateFunctionNotice(functionNoticeType, dealyTime, hasTween, clickBgCanClose);
        functionNotice.ChangeData(new object[] { param1, param2, param3, param4 });
        AddFunctionNoticeToList(functionNotice);
        return functionNotice;
    }
    
    /// <summary>
    /// 获得新功能提示
    /// </summary>
    public T GetFunctionNotice<T>(FunctionNoticeType functionNoticeType) where T : MonoBehaviour
    {
        // Returns null when no notice of this type is queued, or when the notice found has no T
        // component.
        FunctionNoticeBase functionNoticeBase = GetFunctionNotice(functionNoticeType);
        if (functionNoticeBase != null)
        {
            T t = functionNoticeBase.GetComponent<T>();
            return t;
        }
        return null;
    }
    /// <summary>
    /// 获得新功能提示
    /// </summary>
    public FunctionNoticeBase GetFunctionNotice(FunctionNoticeType functionNoticeType)
    {
        // The scan runs from the end, so when several notices share a type the most recently added
        // one is returned.
        for (int i = _FunctionNoticeList.Count - 1; i >= 0; i--)
        {
            if (_FunctionNoticeList[i].FunctionNoticeType == functionNoticeType)
            {
                return _FunctionNoticeList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 获得新功能提示
    /// </summary>
    public bool GetExist(FunctionNoticeType functionNoticeType)
    {
        // Queued notices count too, not only the one on screen.
        for (int i = _FunctionNoticeList.Count - 1; i >= 0; i--)
        {
            if (_FunctionNoticeList[i].FunctionNoticeType == functionNoticeType)
            {
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// 关闭新功能提示
    /// </summary>
    public void CloseType(FunctionNoticeType functionNoticeType)
    {
        // Removes every notice of this type, including the one on screen, by destroying its
        // Content object. _FunctionNoticeBase is left unchanged here and no next notice is opened.
        for (int i = _FunctionNoticeList.Count - 1; i >= 0; i--)
        {
            if (i >= _FunctionNoticeList.Count)
            {
                continue;
            }
            if (_FunctionNoticeList[i].FunctionNoticeType == functionNoticeType)
            {
                Destroy(_FunctionNoticeList[i].Content);
                _FunctionNoticeList.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// 关闭新功能提示
    /// </summary>
    public void Close(FunctionNoticeBase functionNotice)
    {
        // Matches by reference and destroys the notice's GameObject. A notice that is not in the
        // list is left alone.
        for (int i = _FunctionNoticeList.Count - 1; i >= 0; i--)
        {
            if (i >= _FunctionNoticeList.Count)
            {
                continue;
            }
            if (_FunctionNoticeList[i] == functionNotice)
            {
                Destroy(functionNotice.gameObject);
                _FunctionNoticeList.RemoveAt(i);
            }
        }
    }
    
    /// <summary>
    /// If the current notice allows background closing, a mask click advances to the next notice.
    /// Otherwise, including when nothing is current, it closes the whole panel.
    /// </summary>
    private void OnMaskClickHandler(GameObject go = null)
    {
        if (_FunctionNoticeBase != null && _FunctionNoticeBase.ClickBgCanClose)
        {
            OpenNextFunctionNotice();
        }
        else
        {
            UIManager.mInstance.Close(HudType.FunctionNoticePanel);
        }
    }
    
    #region 创建新功能提示
    /// <summary>
    /// 更新属性提示内部关闭处理
    /// </summary>
    private void OnInsideCloseHandler(FunctionNoticeBase functionNotice)
    {
        // The notice is removed first. OpenNextFunctionNotice then calls Close on
        // _FunctionNoticeBase, which finds nothing when it is the same notice, and shows the new
        // head.
        Close(functionNotice);
        OpenNextFunctionNotice();
        // The guide step advances only when an object named MainPanel(Clone) exists in the scene.
        if (GameObject.Find("MainPanel(Clone)") != null)
        {
            Singleton<ModuleGuideCore>.Instance.nextLvGuide();
        }
    }

    /// <summary>
    /// 创建新功能提示
    /// </summary>
    private FunctionNoticeBase CreateFunctionNotice(FunctionNoticeType functionNoticeType, float dealyTime = 0, bool hasTween = true, bool ClickBgCanClose = true)
    {
        // The prefab path is the fixed folder plus the enum name. For example, type StarUpContent
        // loads "FunctionNoticePanel/FunctionNotices/StarUpContent".
        FunctionNoticeBase functionNotice = Singleton<HudManager>.Instance.Create<FunctionNoticeBase>("FunctionNoticePanel/FunctionNotices/" + functionNoticeType, Parent);
        functionNotice.DealyTime = dealyTime;
        functionNotice.HasTween = hasTween;
        functionNotice.ClickBgCanClose = ClickBgCanClose;
        // Every notice created here closes through this panel's handler.
        functionNotice.OnInsideCloseHandler = new Callback<FunctionNoticeBase>(OnInsideCloseHandler);
        functionNotice.gameObject.SetActive(true);
        functionNotice.gameObject.name = functionNoticeType.ToString();
        functionNotice.transform.localScale = Vector3.one;
        // This start position is temporary. AddFunctionNoticeToList either parks the notice
        // off-screen or OpenNextFunctionNotice repositions it right away.
        functionNotice.transform.localPosition = new Vector3(0, 0, -500);
        return functionNotice;
    }
    /// <summary>
    /// 添加新功能提示到列表
    /// </summary>
    private void AddFunctionNoticeToList(FunctionNoticeBase functionNoticeBase)
    {
        _FunctionNoticeList.Add(functionNoticeBase);
        // Any notice beyond the first waits at (9000, 9000) until it reaches the head. A notice
        // that becomes the only entry opens immediately.
        if (_FunctionNoticeList.Count > 1)
        {
            functionNoticeBase.transform.localPosition = new Vector3(9000, 9000);
            return;
        }
        OpenNextFunctionNotice();
    }
    /// <summary>
    /// 打开新功能提示
    /// </summary>
    private void OpenNextFunctionNotice()
    {
        // Closing removes the previous current notice from the list, so index 0 becomes the next
        // one.
        if (_FunctionNoticeBase != null)
        {
            Close(_FunctionNoticeBase);
        }
        if (_FunctionNoticeList.Count == 0)
        {
            _FunctionNoticeBase = null;
            UIManager.mInstance.Close(HudType.FunctionNoticePanel);
            return;
        }
        // Reopens the panel through UIManager when it is inactive, so a notice added then can
        // still appear.
        if (gameObject == null || !gameObject.activeSelf)
        {
            UIManager.mInstance.AddOpen(HudType.FunctionNoticePanel);
        }
        _FunctionNoticeBase = _FunctionNoticeList[0];
        // The notice is placed at its own OffsetY and starts at zero scale so the tween can grow
        // it.
        _FunctionNoticeBase.transform.localPosition = new Vector3(0, _FunctionNoticeBase.OffsetY, 0);
        _FunctionNoticeBase.TweenStatus = TweenStatus.Wait;
        // The mask stays nearly transparent during the delay and rises to 0.7 once the scale-in
        // begins.
        Spr_Mask.alpha = 0.01f;
        _FunctionNoticeBase.transform.localScale = Vector3.zero;
        // The timer key joins the type name and the instance id. The notice and its HasTween flag
        // travel in the ActionParamer, and DealyTime is passed to the timer as its delay.
        Singleton<TimerInterval>.Instance.Add(_FunctionNoticeBase.FunctionNoticeType + "_" + _FunctionNoticeBase.GetInstanceID(), OnTweenScaleHandler, new ActionParamer(new object[] { _FunctionNoticeBase, _FunctionNoticeBase.HasTween }), 0, _FunctionNoticeBase.DealyTime, 1);
    }

    private void OnTweenScaleHandler(ActionParamer actionParamer)
    {
        FunctionNoticeBase functionNoticeBase = (FunctionNoticeBase)actionParamer.paramers[0];
        bool hasTween = (bool)actionParamer.paramers[1];
        // A destroyed notice compares equal to null under Unity's object equality, so the panel
        // moves on to the next one.
        if (functionNoticeBase == null)
        {
            OpenNextFunctionNotice();
            return;
        }
        Spr_Mask.alpha = 0.7f;
        if (hasTween)
        {
            // Scales to 1 over 0.15 s with easeOutBack. iTween then calls OnScaleCompletedHandler
            // on this panel's GameObject, passing the notice.
            iTween.ScaleTo(functionNoticeBase.gameObject, iTween.Hash("scale", Vector3.one, "islocal", true, "time", 0.15f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "OnScaleCompletedHandler", "oncompleteparams", functionNoticeBase, "oncompletetarget", gameObject));
            functionNoticeBase.TweenStatus = TweenStatus.Progress;
        }
        else
        {
            // Without a tween, the notice snaps to full size and completes at once.
            functionNoticeBase.transform.localScale = Vector3.one;
            OnScaleCompletedHandler(functionNoticeBase);
        }
    }

    private void OnScaleCompletedHandler(FunctionNoticeBase functionNoticeBase)
    {
        if (functionNoticeBase == null)
        {
            return;
        }
        // A notice marked Clear before completion is closed instead of finished.
        if (functionNoticeBase.TweenStatus == TweenStatus.Clear)
        {
            Close(functionNoticeBase);
            return;
        }
        functionNoticeBase.SetShowEffect(true);
        functionNoticeBase.TweenStatus = TweenStatus.Over;
        // A negative value disables auto close. A value of 0 or more schedules it with that value.
        if (functionNoticeBase.AutoCloseTime >= 0)
        {
            functionNoticeBase.SetAutoCloseHandler(functionNoticeBase.AutoCloseTime);
        }
        if (functionNoticeBase.OnTweenCompleteHandler != null)
        {
            functionNoticeBase.OnTweenCompleteHandler(functionNoticeBase.FunctionNoticeType);
        }
        // The panel-level callback fires each time a notice finishes appearing, not only for the
        // first one.
        if (OnAddToStageHandler != null)
        {
            OnAddToStageHandler();
        }
    }
    #endregion
}
