/*
 * Builds a strip of tabs by cloning modelTabMenu under parent, one per label, and lays them out in
 * a row or column spaced by each tab's collider size plus gap. It keeps at most one tab selected.
 * InitUI rebuilds the tabs and registers with TabMenuManager under the given PartType, and
 * OnDisable destroys them and unregisters. Each clone reports clicks, presses and selection
 * requests back through callbacks. Every index passed outward has _offsetIndex added, while
 * SelectByIndex and the lookup methods take local indexes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 页签菜单栏
/// </summary>
public class TabMenu : MonoBehaviour {
    public UISprite panelBg; //背景

    public UnityEngine.Transform parent;
    public TabMenuBase modelTabMenu;
    public int defaultIndex;
    public TabMenuDepth tabMenuDepth;
    public TabMenuArrangement arrangement = TabMenuArrangement.Vertical;
    public bool defaultSelected = true;
    public int gap = 10;

    /// <summary>
    /// Each tab adds this to, or subtracts menuDownDepath from, panelBg's depth to draw its
    /// background above or below the panel.
    /// </summary>
    public int menuUpDepath = 3;
    public int menuDownDepath = 2;
    public bool positionReverse;
    public int tabWidth;
    public int tabHeight;
    /// <summary>
    /// Label width (x) and height (y) per tab position; tabs beyond the list keep the prefab label
    /// size.
    /// </summary>
    public List<Vector2> tabLabWHList = new List<Vector2>();
    private List<TabMenuBase> _tabMenuList = new List<TabMenuBase>();
    /// <summary>
    /// Kept across rebuilds, so tabs recreated by InitUI receive the same data again.
    /// </summary>
    private List<object> _dataList = new List<object>();

    public Callback<int> OnTabMenuClickHandler;
    public Callback<int, bool> OnTabMenuPressedHandler;


    /// <summary>
    /// Scratch reference reused by the lookup methods and by CreateItemList.
    /// </summary>
    private TabMenuBase _tabMenu;
    private TabMenuBase _selectedTabMenu;
    private int _selectedIndex;
    private int _offsetIndex;
    /// <summary>
    /// Becomes true on the first tab click after InitUI, even if that click selects nothing, and
    /// stays true until the next InitUI or OnDisable.
    /// </summary>
    private bool _isHandSeclected;

    private string[] _labelNames;
    private Callback<int> _onSelectedHandler;
    private Callback<TabMenuParamer> _onItemHandler;
    private PartType _partType;
    private int _index;
    private void OnEnable() {
    }

    private void OnDisable() {
        _isHandSeclected = false;
        ClearItemList();
        TabMenuManager.Instance.Unregister(_partType, this);
    }

    /// <summary>
    /// The tabs are built, and the default tab may already be selected and reported to
    /// onSelectedHandler, before registration. Register can then run a pending auto jump that
    /// selects a different tab. Calling InitUI again destroys the previous tabs first.
    /// </summary>
    public void InitUI(PartType partType, int index, string[] labelNames, Callback<int> onSelectedHandler, Callback<TabMenuParamer> onItemHandler = null, int offsetIndex = 0) {
        this._labelNames = labelNames;
        this._onSelectedHandler = onSelectedHandler;
        this._onItemHandler = onItemHandler;
        this._offsetIndex = offsetIndex;
        ClearItemList();
        CreateItemList();
        _partType = partType;
        _index = index;
        _isHandSeclected = false;
        TabMenuManager.Instance.Register(partType, index, this);
    }

    public void ResetSelectedIndex() {
        _selectedIndex = defaultIndex;
    }

    public PartType PartType {
        get { return _partType; }
    }

    public int Index {
        get { return _index; }
    }
    public bool IsHandSeclected {
        get {
            return _isHandSeclected;
        }
    }

    /// <summary>
    /// Walks the tabs from last to first and gives tab i item i; with 3 tabs and 2 items, tab 2
    /// keeps whatever data it had. Items beyond the tab count are stored but go to no tab.
    /// </summary>
    public void ChangeData(List<object> dataList) {
        _dataList = dataList;
        for (int i = _tabMenuList.Count - 1; i >= 0; --i) {
            if (i >= _dataList.Count) {
                continue;
            }
            _tabMenuList[i].InternalData(dataList[i]);
        }
    }

    public TabMenuBase GetTabMenu(int index) {
        if (index >= _tabMenuList.Count || index < 0) {
            return null;
        }
        return _tabMenuList[index];
    }

    public object GetTabMenuData(int index) {
        if (index >= _tabMenuList.Count || index < 0) {
            return null;
        }
        return _tabMenuList[index].Data;
    }

    public TabMenuBase SelectedTabMenu {
        get {
            return _selectedTabMenu;
        }
    }
    public int SelectedIndex {
        get {
            return _selectedIndex;
        }
    }

    public int OffsetIndex {
        get { return _offsetIndex; }
    }

    public void SelectByIndex(int index) {
        OnSelectMenuHandler(index);
    }

    /// <summary>
    /// Compares with object ==, which is reference equality, so a boxed value only matches the very
    /// same box. The last matching tab wins, and with no match tab 0 is selected.
    /// </summary>
    public void SelectByData(object data) {
        _selectedIndex = 0;
        for (int i = 0; i < _tabMenuList.Count; i++) {
            if (_tabMenuList[i].Data == data) {
                _selectedIndex = _tabMenuList[i].Index;
            }
        }

        OnSelectMenuHandler(_selectedIndex);
    }

    public void UpdateAllMenu() {
        for (int i = 0; i < _tabMenuList.Count; i++) {
            _tabMenuList[i].InternalUpdateMenu();
        }
    }
    /// <summary>
    /// enabled defaults to false, so passing only an index disables that tab.
    /// </summary>
    public void SetEnabled(int index, bool enabled = false) {
        _tabMenu = GetTabMenu(index);
        if (_tabMenu == null) {
            return;
        }
        _tabMenu.SetEnabled(enabled);
    }

    /// <summary>
    /// Repositioning by default closes the gap left by a hidden tab, since ResetItemsPosition skips
    /// inactive ones.
    /// </summary>
    public void SetTabMeunActive(int index, bool active, bool resetPosition = true) {
        _tabMenu = GetTabMenu(index);
        if (_tabMenu == null) {
            return;
        }
        _tabMenu.gameObject.SetActive(active);
        if (resetPosition) {
            ResetItemsPosition();
        }
    }


    public void SetTipCircle(int index, bool isActive) {
        _tabMenu = GetTabMenu(index);
        if (_tabMenu == null) {
            return;
        }
        _tabMenu.SetTipCircle(isActive);
    }

    public void SetTip(int index, object param) {
        _tabMenu = GetTabMenu(index);
        if (_tabMenu == null) {
            return;
        }
        _tabMenu.SetTip(param);
    }
    /// <summary>
    /// Tab setup relies on the UIButton and BoxCollider fetched in TabMenuBase.OnEnable, which runs
    /// only once the clone is active in the hierarchy. InternalSpUI must come before
    /// InternalInitUI, because the subclasses read the panel sprite there. Once all tabs exist,
    /// stored data is reapplied, the tabs are laid out and all are set unselected, and the default
    /// is selected if requested.
    /// </summary>
    private void CreateItemList() {
        for (int i = 0; i < _labelNames.Length; i++) {
            GameObject go = Instantiate(modelTabMenu.gameObject) as GameObject;
            go.SetActive(true);
            go.layer = parent.gameObject.layer;
            Transform t = go.transform;
            t.parent = parent;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;

            _tabMenu = go.GetComponent<TabMenuBase>();
            _tabMenu.OnMenuClcikHandler = OnMenuClcikHandler;
            _tabMenu.OnMenuPressedHandler = OnMenuPressedHandler;
            _tabMenu.InternalSetTabMenuWidthHeight(tabWidth, tabHeight);
            _tabMenu.InternalSpUI(panelBg, tabMenuDepth);
            _tabMenu.InternalInitUI(OnSelectMenuHandler, _onItemHandler, i, _labelNames[i], menuUpDepath, menuDownDepath);
            if (i < tabLabWHList.Count) {
                _tabMenu.InternalSetTabMenuLabWidthHeight((int)tabLabWHList[i].x, (int)tabLabWHList[i].y);
            }

            _tabMenuList.Add(_tabMenu);
        }
        ChangeData(_dataList);
        ResetItemsPosition();
        InitTabMenu();
        if (defaultSelected) {
            SelectByIndex(defaultIndex);
        }
    }

    private void InitTabMenu() {
        for (int i = 0; i < _tabMenuList.Count; i++) {
            _tabMenuList[i].InternalSetSelected(-1);
        }
    }

    /// <summary>
    /// Only active tabs take a slot. Horizontal example with collider width 100 and gap 10:
    /// positions are 0, 110 and 220, or 0, -110 and -220 with positionReverse. Vertical steps go
    /// downward, and upward when reversed. Each offset multiplies the slot number by the current
    /// tab's own collider size plus gap.
    /// </summary>
    private void ResetItemsPosition() {
        GameObject go = null;
        int index = 0;
        int b = 1;
        for (int i = 0; i < _tabMenuList.Count; i++) {
            if (!_tabMenuList[i].gameObject.activeSelf) {
                continue;
            }
            go = _tabMenuList[i].gameObject;
            var w = go.GetComponent<BoxCollider>();
            b = positionReverse ? -1 : 1;
            if (arrangement == TabMenuArrangement.Horizontal) {
                go.transform.localPosition = new Vector3(index * (w.size.x  + gap) * b, 0, 0);
            }
            else {
                go.transform.localPosition = new Vector3(0, -index * (w.size.y + gap) * b, 0);
                
            }
            index++;
        }
    }

    /// <summary>
    /// Unity defers Destroy to the end of the frame, but the list is emptied at once, so new tabs
    /// can be added in the same call.
    /// </summary>
    private void ClearItemList() {
        for (int i = 0; i < _tabMenuList.Count; i++) {
            if (_tabMenuList[i] != null) {
                Destroy(_tabMenuList[i].gameObject);
            }
        }
        _tabMenuList.Clear();
    }

    /// <summary>
    /// Reached from SelectByIndex, SelectByData and each tab's own click. Out-of-range indexes are
    /// ignored and fire no callback. Every tab re-evaluates its selected state, and the external
    /// handler gets the offset index: for example, local 1 with offset 3 reports 4.
    /// </summary>
    private void OnSelectMenuHandler(int index) {
        if (index < 0 || index > _tabMenuList.Count - 1) {
            return;
        }

        _selectedIndex = index;

        for (int i = 0; i < _tabMenuList.Count; i++) {
            _tabMenuList[i].InternalSetSelected(index);
            if (_tabMenuList[i].IsSelected) {
                _selectedTabMenu = _tabMenuList[i];
            }
        }


        if (_onSelectedHandler != null) {
            _onSelectedHandler(index + _offsetIndex);
        }
    }

    /// <summary>
    /// The hand-selected flag is set before the range check, so even an ignored click sets it. Tabs
    /// call this on every click, including disabled or already selected ones.
    /// </summary>
    private void OnMenuClcikHandler(int index) {
        _isHandSeclected = true;
        if (index < 0 || index > _tabMenuList.Count - 1) {
            return;
        }

        if (OnTabMenuClickHandler != null) {
            OnTabMenuClickHandler(index + _offsetIndex);
        }
    }

    /// <summary>
    /// Press and release both arrive here from any tab, whatever its enabled or selected state.
    /// </summary>
    private void OnMenuPressedHandler(int index, bool isPressed) {
        if (index < 0 || index > _tabMenuList.Count - 1) {
            return;
        }
        if (OnTabMenuPressedHandler != null) {
            OnTabMenuPressedHandler(index + _offsetIndex, isPressed);
        }
    }
}
