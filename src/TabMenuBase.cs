/*
 * Base component for a single tab. It wires NGUI click and press events on its own GameObject and
 * holds the index, data, selected and enabled state. It also exposes empty virtual hooks that
 * TabMenu calls and subclasses fill in. Unity lifecycle messages are forwarded to protected Init*
 * hooks for subclasses to override. The base click and press handlers report the tab's index to
 * TabMenu before any subclass logic runs.
 */
using System;
using UnityEngine;

/// <summary>
/// 页签菜单
/// </summary>
public class TabMenuBase : MonoBehaviour {
    public UISprite Spr_TipCircle; //红点
    protected string _labelName;
    protected UIButton _button;
    protected int _index; //下标索引
    protected object _data; //数据
    protected bool _isSelected; //选中状态
    protected BoxCollider _boxCollider;

    protected bool _isEnabled = true;
    protected Callback<TabMenuParamer> _onItemHandler;
    protected Callback<int> _onSelectMenuHandler;
    /// <summary>
    /// TabMenu.CreateItemList assigns these; they receive the tab's local index, without offset.
    /// </summary>
    internal Callback<int> OnMenuClcikHandler;
    internal Callback<int, bool> OnMenuPressedHandler;

    protected int _menuUpDepath = 1;
    protected int _menuDownDepath = 2;
    private void Awake() {
        InitAwake();
    }

    /// <summary>
    /// Handlers are assigned with =, not added, so enabling the tab again does not stack them. A
    /// UIButton is added when missing, so subclasses can toggle _button; _boxCollider stays null if
    /// the object has none. The tip circle is hidden on every enable.
    /// </summary>
    private void OnEnable() {
        UIEventListener.Get(gameObject).onClick = OnClickHandler;
        UIEventListener.Get(gameObject).onPress = OnPressHandler;
        _button = gameObject.GetComponent<UIButton>();
        if (_button == null) {
            _button = gameObject.AddComponent<UIButton>();
        }
        _boxCollider = gameObject.GetComponent<BoxCollider>();
        InitOnEnable();
        SetTipCircle(false);
    }

    private void Start() {
        InitStart();
    }

    private void Update() {
        InitUpdate();
    }
    private void OnDisable() {
        InitOnDisable();
    }

    /// <summary>
    /// Empty hooks that TabMenu calls on each tab; HTabMenu and VTabMenu override them.
    /// </summary>
    internal virtual void InternalInitUI(Callback<int> onSelectMenuHandler, Callback<TabMenuParamer> onItemHandler, int index, string labelName, int menuUpDepath = 1, int menuDownDepath = 2) {
    }
    internal virtual void InternalData(object data) { }

    internal virtual void InternalSetSelected(int selectedIndex) {

    }
    internal virtual void InternalSpUI(UISprite panelBg, TabMenuDepth tabMenuDepth) {

    }

    internal virtual void InternalUpdateMenu() {

    }

    internal virtual void InternalSetTabMenuWidthHeight(int width, int height) {

    }
    internal virtual void InternalSetTabMenuLabWidthHeight(int width, int height) {

    }

    internal virtual void SetEnabled() {
        
    }


    /// <summary>
    /// Raised for every click whatever _isEnabled or _isSelected is; the overrides decide on their
    /// own whether to request selection.
    /// </summary>
    internal virtual void OnClickHandler(GameObject target) {
        if (OnMenuClcikHandler != null) {
            OnMenuClcikHandler(_index);
        }
    }

    internal virtual void OnPressHandler(GameObject target, bool isPressed) {
        if (OnMenuPressedHandler != null) {
            OnMenuPressedHandler(_index, isPressed);
        }
    }

    protected virtual void InitAwake() { }

    protected virtual void InitOnEnable() { }

    protected virtual void InitStart() { }

    protected virtual void InitUpdate() { }

    protected virtual void InitOnDisable() { }

    


    public object Data {
        get {
            return _data;
        }
    }
    public int Index {
        get {
            return _index;
        }
    }
    public bool IsSelected {
        get {
            return _isSelected;
        }
    }
    public bool IsEnabled {
        get {
            return _isEnabled;
        }
    }
    public string LabelName {
        get {
            return _labelName;
        }
    }


    /// <summary>
    /// Stores the flag first, then runs the virtual SetEnabled so the subclass redraws from it.
    /// </summary>
    public void SetEnabled(bool isEnabled) {
        _isEnabled = isEnabled;
        SetEnabled();
    }

    public void SetTipCircle(bool isActive) {
        if (Spr_TipCircle == null) {
            return;
        }
        Spr_TipCircle.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// Forwards to InternalSetSetTip, which does nothing unless a subclass overrides it.
    /// </summary>
    public void SetTip(object param) {
        InternalSetSetTip(param);
    }

    protected virtual void InternalSetSetTip(object param) { }
}
