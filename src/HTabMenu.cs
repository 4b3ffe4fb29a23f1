/*
 * Horizontal-style tab that TabMenu clones and drives. TabMenu first sizes it, then passes the
 * panel background and depth mode through InternalSpUI, then calls InternalInitUI, which reads
 * that panel sprite to layer the label, background and border. After that, InternalSetSelected and
 * SetEnabled swap the background sprite name and tint. In TopBottomSwitch mode they also move the
 * background above or below the panel. The base class reports clicks and presses to TabMenu, and
 * this class only requests selection and shows the pressed sprite for an enabled, unselected tab.
 */
using UnityEngine;

public class HTabMenu : TabMenuBase {
    public UISprite Spr_BgBorderBg; //边框底图
    public UISprite Spr_BgBorder; //边框
    public UISprite Spr_Bg;
    public UILabel Lab_Name;
    public Color maskLineColor = new Color(213f / 255f, 226f / 255f, 1);
    public Color labelSelectedColor = new Color(12f / 255f, 35f / 255f, 81f / 255f);
    public Color labelNormalColor = new Color(64f / 255f, 43f / 255f, 12f / 255f);
    public Color labelDisabledColor = new Color(12f / 255f, 35f / 255f, 81f / 255f);

    public string selectedSpName = "diban 3";
    public string normalSpName = "diban 3";
    public string pressedSpName = "diban 3";
    public string disabledSpName = "diban 3";

    public Color bgSelectColor = new Color(1, 1, 1);
    public Color bgNormalColor = new Color(1, 1, 1);
    public Color bgDisabledColor = new Color(1, 1, 1);
    protected UISprite _panelBg;
    protected TabMenuDepth _tabMenuDepth;

    /// <summary>
    /// Depth example with panel depth 10, up 3 and down 2: the label gets 15. The background gets
    /// 13 for AlwaysTop, or 8 for AlwaysBottom and TopBottomSwitch. The border matches the
    /// background, and the border backing sits one below it. InternalSpUI must have run first,
    /// because _panelBg is read here.
    /// </summary>
    internal override void InternalInitUI(Callback<int> onSelectMenuHandler, Callback<TabMenuParamer> onItemHandler, int index, string labelName, int menuUpDepath = 1, int menuDownDepath = 2) {
        base.InternalInitUI(onSelectMenuHandler, onItemHandler, index, labelName, menuUpDepath, menuDownDepath);

        this._onSelectMenuHandler = onSelectMenuHandler;
        this._onItemHandler = onItemHandler;
        this._index = index;
        this._labelName = labelName;
        this._menuUpDepath = menuUpDepath;
        this._menuDownDepath = menuDownDepath;

        LocalSetting.addBold(Lab_Name, _labelName);
        Lab_Name.depth = _panelBg.depth + menuUpDepath + 2;
        if (_tabMenuDepth == TabMenuDepth.AlwaysTop) {
            Spr_Bg.depth = _panelBg.depth + _menuUpDepath;
        }
        else if (_tabMenuDepth == TabMenuDepth.AlwaysBottom) {
            Spr_Bg.depth = _panelBg.depth - _menuDownDepath;
        }
        else if (_tabMenuDepth == TabMenuDepth.TopBottomSwitch) {
            // TopBottomSwitch starts below the panel. InternalSetSelected lifts only the selected tab above
            // it.
            Spr_Bg.depth = _panelBg.depth - _menuDownDepath;
        }


        // Keeps the border drawn with the background and its backing just beneath it, whatever
        // depth the branch above chose.
        Spr_BgBorder.depth = Spr_Bg.depth;
        Spr_BgBorderBg.depth = Spr_BgBorder.depth - 1;
    }
    internal override void InternalData(object data) {
        base.InternalData(data);
        _data = data;
    }

    /// <summary>
    /// TabMenu calls this with -1 on every tab at creation to put all of them in the unselected
    /// state, then with the chosen index on each selection, so at most one tab matches.
    /// </summary>
    internal override void InternalSetSelected(int selectedIndex) {
        base.InternalSetSelected(selectedIndex);
        _isSelected = _index == selectedIndex ? true : false;
        if (_isSelected) {
            transform.localPosition = new Vector3(transform.localPosition.x, 0, 0);
            // The selected tab's button is switched off; SetEnabled turns it back on once the tab
            // is deselected while enabled.
            _button.enabled = false;
            Spr_Bg.spriteName = selectedSpName;
            Spr_Bg.color = bgSelectColor;
            if (_tabMenuDepth == TabMenuDepth.TopBottomSwitch) {
                Spr_Bg.depth = _panelBg.depth + _menuUpDepath;
            }
        }
        else {
            Spr_Bg.color = bgNormalColor;
            if (_tabMenuDepth == TabMenuDepth.TopBottomSwitch) {
                Spr_Bg.depth = _panelBg.depth - _menuDownDepath;
            }
            // SetEnabled runs after the tint above, so an enabled tab ends with the normal sprite
            // and tint and a disabled one with the disabled sprite.
            SetEnabled();
        }
        Spr_Bg.MakePixelPerfect();
        // The border ordering is repeated here because the background depth may have just changed.
        Spr_BgBorder.depth = Spr_Bg.depth;
        Spr_BgBorderBg.depth = Spr_BgBorder.depth - 1;
    }

    internal override void InternalSpUI(UISprite panelBg, TabMenuDepth tabMenuDepth) {
        base.InternalSpUI(panelBg, tabMenuDepth);
        this._panelBg = panelBg;
        this._tabMenuDepth = tabMenuDepth;
    }

    internal override void InternalUpdateMenu() {
        base.InternalUpdateMenu();
    }
    /// <summary>
    /// A non-positive size keeps the prefab's sprite size. The collider is then matched to the
    /// background, because TabMenu.ResetItemsPosition spaces tabs by collider size.
    /// </summary>
    internal override void InternalSetTabMenuWidthHeight(int width, int height) {
        base.InternalSetTabMenuWidthHeight(width, height);
        SetTabMenuWidth(width);
        SetTabMenuHeight(height);
        _boxCollider.size = new Vector3(Spr_Bg.width, Spr_Bg.height, 0);
    }

    internal override void InternalSetTabMenuLabWidthHeight(int width, int height) {
        base.InternalSetTabMenuLabWidthHeight(width, height);
        // Zero or negative leaves the label's prefab dimension, so a tabLabWHList entry can set a
        // single axis.
        if (width > 0) {
            this.Lab_Name.width = width;
        }
        if (height > 0) {
            this.Lab_Name.height = height;
        }
    }
    /// <summary>
    /// The button component follows _isEnabled. A disabled tab takes the select tint and the
    /// disabled sprite.
    /// </summary>
    internal override void SetEnabled() {
        base.SetEnabled();
        _button.enabled = _isEnabled;
        if (_isEnabled) {
            Spr_Bg.color = bgNormalColor;
            Spr_Bg.spriteName = normalSpName;
        }
        else {
            Spr_Bg.color = bgSelectColor;
            Spr_Bg.spriteName = disabledSpName;
        }
    }


    internal override void OnClickHandler(GameObject target) {
        base.OnClickHandler(target);

        // The base call has already reported this click to TabMenu for OnTabMenuClickHandler.
        // Selection is requested only for an enabled tab that is not yet selected, so clicking the
        // selected tab again changes nothing here.
        if (!_isEnabled || _isSelected) {
            return;
        }

        if (_onSelectMenuHandler != null) {
            _onSelectMenuHandler(_index);
        }
    }

    internal override void OnPressHandler(GameObject target, bool state) {
        base.OnPressHandler(target, state);
        if (!_isEnabled || _isSelected) {
            return;
        }
        // Release restores the normal sprite; the tint stays as SetEnabled left it.
        if (state) {
            Spr_Bg.spriteName = pressedSpName;
        }
        else {
            Spr_Bg.spriteName = normalSpName;
        }
    }

    protected void SetTabMenuWidth(int width) {
        if (width <= 0) {
            return;
        }
        Spr_Bg.width = width;
    }
    protected void SetTabMenuHeight(int height) {
        if (height <= 0) {
            return;
        }
        Spr_Bg.height = height;
    }
}
