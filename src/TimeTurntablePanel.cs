/*
 * Runs the turntable screen. Open fades out any turntable views, clears effects, then fades in the
 * view for the requested type. Each view is created once per type and cached. Draw results appear
 * in a result panel that is created on first use and filled after half a second. Its callbacks
 * send close-button visibility and repeat draws back here, and a repeat draw goes through the
 * current view's SendOpenBoxPanel with its last count and price. The close button either dismisses
 * the result panel and invokes OnResetHandler, or returns to the lobby.
 */
using game.module.question;
using System.Collections.Generic;
using UnityEngine;

/// 转盘界面
public class TimeTurntablePanel : BasePanelScript
{
    /// <summary>
    /// Invoked when the close button dismisses a visible result panel.
    /// </summary>
    public Callback OnResetHandler;
    public UIButton Spr_Close;

    public Transform Obj_TurntableItem;
    public Transform Obj_CallResult;

    private TurntableType _TurntableType;
    private TurntableItemBase _TurntableItemBase;
    private CallResultPanel _CallResultPanel;

    private Vector3 _effectPosition = new Vector3(0, 0.4f, -1.5f);
    /// <summary>
    /// Holds at most one effect per turntable type; CloseEffect removes all of them and empties the
    /// pool.
    /// </summary>
    private Dictionary<TurntableType, FXBase> _effectPool = new Dictionary<TurntableType, FXBase>();

    private List<TurntableItemBase> _TurntableItemList = new List<TurntableItemBase>();

    public override void OnBaseEnable()
    {
        base.OnBaseEnable();
    }

    public override void OnBaseStart()
    {
        base.OnBaseStart();
        UIEventListener.Get(Spr_Close.gameObject).onClick = OnCloseHandler;
    }

    public override void OnBaseDisable()
    {
        base.OnBaseDisable();
        // Fades out every cached turntable view when the panel is disabled.
        CloseAllTurntableItem();
    }

    void OnCloseHandler(GameObject go)
    {
        // While results are on screen, the close button only closes them; otherwise it leaves for
        // the lobby.
        if (_CallResultPanel != null && _CallResultPanel.gameObject.activeSelf) // 结果界面
        {
            _CallResultPanel.gameObject.SetActive(false);
            if (OnResetHandler != null)
            { OnResetHandler(); }
        }
        else
        {
            Singleton<GameStatus>.Instance.Go(PartType.Lobby);
        }
    }

    public void Open(TurntableType turntableType)
    {
        _TurntableType = turntableType;
        CloseAllTurntableItem();
        CloseEffect();
        _TurntableItemBase = GetTurntableItem(turntableType);
        _TurntableItemBase.ChangeData(turntableType);
        _TurntableItemBase.OpenTween();
    }

    private TurntableItemBase GetTurntableItem(TurntableType turntableType)
    {
        // Linear search, which keeps one cached view per type.
        for (int i = 0; i < _TurntableItemList.Count; i++)
        {
            if (_TurntableItemList[i].mTurntableType == turntableType)
            { return _TurntableItemList[i]; }
        }
        // The prefab path is built from the enum name, for example Turntable_Blue for
        // TurntableType.Blue.
        TurntableItemBase mTurntableItemBase = Singleton<HudManager>.Instance.Create<TurntableItemBase>("TimeTurntable/Turntable_" + turntableType, Obj_TurntableItem);
        // Lets the view hide the close button while a draw request is pending and show it again
        // from its fail timer.
        mTurntableItemBase.OnTweenHandler = OnTurntableItemTweenHandler;
        _TurntableItemList.Add(mTurntableItemBase);
        return mTurntableItemBase;
    }

    private void CloseAllTurntableItem(TurntableType turntableType = TurntableType.None)
    {
        for (int i = 0; i < _TurntableItemList.Count; i++)
        {
            // TurntableType.None means every type.
            if (turntableType == TurntableType.None || turntableType == _TurntableItemList[i].mTurntableType)
            { _TurntableItemList[i].CloseTween(); }
        }
    }

    void OnTurntableItemTweenHandler(bool isShow)
    {
        SetCloseBtn(isShow);
    }

    public void UpdateUI()
    {
        // Reloads each cached view from current core data, which reruns its InitUI.
        for (int i = 0; i < _TurntableItemList.Count; i++)
        { _TurntableItemList[i].ChangeData(_TurntableItemList[i].mTurntableType); }
    }

    public void SetCloseBtn(bool show)
    {
        Spr_Close.gameObject.SetActive(show);
        // The name is set only when the button is shown.
        if (show)
        { Singleton<NameManager>.Instance.SetName(Spr_Close.gameObject, "back_btn"); }
    }

    public void OpenEffect()
    {
        CloseEffect();
        // Each colored type has its own effect id; any other type, including None, gets no effect.
        if (_TurntableType == TurntableType.Green)
        {
            ChangeEffectAndData(9013, _effectPosition);
        }
        else if (_TurntableType == TurntableType.Blue)
        {
            ChangeEffectAndData(9014, _effectPosition);
        }
        else if (_TurntableType == TurntableType.Purple)
        {
            ChangeEffectAndData(9015, _effectPosition);
        }
    }

    public void CloseEffect()
    {
        foreach (KeyValuePair<TurntableType, FXBase> item in _effectPool)
        {
            item.Value.RemoveFx();
        }
        _effectPool.Clear();
    }

    /// 清除掉老的奖励的物品列表
    public void ClearOldBoxList()
    {
        if (_CallResultPanel != null)
        { _CallResultPanel.ClearBoxList(); }
    }

    private void ChangeEffectAndData(int id, Vector3 position)
    {
        FXBase mFXBase;
        // An effect is created and played only the first time for the current type; after that the
        // pooled one is reactivated.
        if (!_effectPool.ContainsKey(_TurntableType))
        {
            mFXBase = Singleton<FXmanager>.Instance.Play(id, position, position, 100000);
            mFXBase.Play(position, 100000);
            _effectPool.Add(_TurntableType, mFXBase);
        }
        else
        {
            mFXBase = _effectPool[_TurntableType];
        }
        mFXBase.gameObject.SetActive(true);
    }

    /// 英雄获取结果显示
    public void ShowCallResult()
    {
        // The result panel and its callbacks are set up once and reused.
        if (_CallResultPanel == null)
        {
            _CallResultPanel = Singleton<HudManager>.Instance.Create<CallResultPanel>("TimeTurntable/CallResultPanel", Obj_CallResult);
            _CallResultPanel.OnShowCloseBtnHandler = new Callback<bool>(OnShowCloseBtnHandler);
            _CallResultPanel.OnOnceAgainHandler = new Callback(OnOnceAgainHandler);
        }
        // After half a second, fills the results from the current view's type and last draw count,
        // read when the timer fires, then shows the panel.
        SingletonUnity<TimerAction>.Instance.DoAction(0.5f, () => { _CallResultPanel.ChangeData(_TurntableItemBase.mTurntableType, _TurntableItemBase.mCallCount); _CallResultPanel.gameObject.SetActive(true); });
    }

    void OnShowCloseBtnHandler(bool isClose)
    {
        SetCloseBtn(isClose);
    }

    void OnOnceAgainHandler()
    {
        // Does nothing if no turntable has been opened yet.
        if (_TurntableItemBase == null)
        { return; }
        _TurntableItemBase.SendOpenBoxPanel(_TurntableItemBase.mCallCount, _TurntableItemBase.mMoney);
    }
}
