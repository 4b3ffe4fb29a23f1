/*
 * Tab variant that shows state through the background sprite and the label colour. Selected,
 * normal, pressed and disabled each have their own sprite name, and the label takes the matching
 * colour. TabMenu sizes it, passes the panel and depth mode through InternalSpUI, then calls
 * InternalInitUI, which needs that panel to layer the label above the background. Pressing also
 * nudges the label down, and SetEnabled does nothing until OnEnable has supplied the UIButton.
 */
using UnityEngine;

public class VTabMenu : TabMenuBase {
    public UISprite Spr_Bg;
    public UILabel Lab_name;
    public Color selectedLabelColor = new Color(48f / 255f, 17f / 255f, 0f);
    public Color normalLabelColor = new Color(181f / 255f, 206f / 255f, 1);
    public Color disabledLabelColor = new Color(0, 0, 0);

    public string selectedSpName = "qieye 2";
    public string normalSpName = "qieye 1_1";
    public string pressedSpName = "qieye 1";
    public string disabledSpName = "qieye 1_2";
    protected UISprite _panelBg;
    protected TabMenuDepth _tabMenuDepth;
    private int _width;

    /// <summary>
    /// With panel depth 10, up 3 and down 2, the label gets 15. The background gets 13 for
    /// AlwaysTop, or 8 for AlwaysBottom and TopBottomSwitch. There is no border, so only these two
    /// depths are set.
    /// </summary>
    internal override void InternalInitUI(Callback<int> onSelectMenuHandler, Callback<TabMenuParamer> onItemHandler, int index, string labelName, int menuUpDepath = 1, int menuDownDepath = 2) {
        base.InternalInitUI(onSelectMenuHandler, onItemHandler, index, labelName, menuUpDepath, menuDownDepath);

        this._onSelectMenuHandler = onSelectMenuHandler;
        this._onItemHandler = onItemHandler;
        this._index = index;
        this._labelName = labelName;
        this._menuUpDepath = menuUpDepath;
        this._menuDownDepath = menuDownDepath;

        LocalSetting.addBold(Lab_name, _labelName);
        Lab_name.depth = _panelBg.depth + menuUpDepath + 2;
        if (_tabMenuDepth == TabMenuDepth.AlwaysTop) {
            Spr_Bg.depth = _panelBg.depth + _menuUpDepath;
        }
        else if (_tabMenuDepth == TabMenuDepth.AlwaysBottom) {
            Spr_Bg.depth = _panelBg.depth - _menuDownDepath;
        }
        else if (_tabMenuDepth == TabMenuDepth.TopBottomSwitch) {
            Spr_Bg.depth = _panelBg.depth - _menuDownDepath;
        }
        _width = Spr_Bg.width;
    }

    internal override void InternalData(object data) {
        base.InternalData(data);
        _data = data;
    }
    /// <summary>
    /// A deselected tab takes its look from SetEnabled, so a disabled one shows the disabled sprite
    /// and colour. The selected tab switches off its button and uses the selected sprite and label
    /// colour regardless of _isEnabled.
    /// </summary>
    internal override void InternalSetSelected(int selectedIndex) {
        base.InternalSetSelected(selectedIndex);
        _isSelected = _index == selectedIndex ? true : false;
        if (_isSelected) {
            _button.enabled = false;
            Lab_name.color = selectedLabelColor;
            Spr_Bg.spriteName = selectedSpName;
            if (_tabMenuDepth == TabMenuDepth.TopBottomSwitch) {
                Spr_Bg.depth = _panelBg.depth + _menuUpDepath;
            }
        }
        else {
            SetEnabled();
            if (_tabMenuDepth == TabMenuDepth.TopBottomSwitch) {
                Spr_Bg.depth = _panelBg.depth - _menuDownDepath;
            }
        }
        Spr_Bg.MakePixelPerfect();
    }

    internal override void InternalSpUI(UISprite panelBg, TabMenuDepth tabMenuDepth) {
        base.InternalSpUI(panelBg, tabMenuDepth);
        this._panelBg = panelBg;
        this._tabMenuDepth = tabMenuDepth;
    }

    internal override void InternalUpdateMenu() {
        base.InternalUpdateMenu();
    }
    internal override void InternalSetTabMenuWidthHeight(int width, int height) {
        base.InternalSetTabMenuWidthHeight(width, height);
        SetTabMenuWidth(width);
        SetTabMenuHeight(height);
        _boxCollider.size = new Vector3(Spr_Bg.width, Spr_Bg.height, 0);
    }

    internal override void InternalSetTabMenuLabWidthHeight(int width, int height) {
        base.InternalSetTabMenuLabWidthHeight(width, height);
        if (width > 0) {
            this.Lab_name.width = width;
        }
        if (height > 0) {
            this.Lab_name.height = height;
        }
    }

    /// <summary>
    /// Returns early while _button is unset, which is before the first OnEnable, and leaves the
    /// visuals unchanged until the next call.
    /// </summary>
    internal override void SetEnabled() {
        base.SetEnabled();
        if(_button == null)
        {
            return;
        }
        _button.enabled = _isEnabled;
        if (_isEnabled) {
            Lab_name.color = normalLabelColor;
            Spr_Bg.spriteName = normalSpName;
        }
        else {
            Lab_name.color = disabledLabelColor;
            Spr_Bg.spriteName = disabledSpName;
        }
    }

    /// <summary>
    /// The base call has already told TabMenu of the click; only an enabled, unselected tab goes on
    /// to request selection.
    /// </summary>
    internal override void OnClickHandler(GameObject target) {
        base.OnClickHandler(target);

        if (!_isEnabled || _isSelected) {
            return;
        }

        if (_onSelectMenuHandler != null) {
            _onSelectMenuHandler(_index);
        }
    }

    internal override void OnPressHandler(GameObject target, bool isPressed) {
        base.OnPressHandler(target, isPressed);

        if (!_isEnabled || _isSelected) {
            return;
        }
        // The label drops 2 units while held and comes back on release. In both cases x is set to
        // a fixed value instead of keeping the label's previous x.
        if (isPressed) {
            Spr_Bg.spriteName = pressedSpName;
            Lab_name.transform.localPosition = new Vector3(23.5f, -2, 0);
        }
        else {
            Spr_Bg.spriteName = normalSpName;
            Lab_name.transform.localPosition = new Vector3(23.5f, 0, 0);
        }
    }

    /// <summary>
    /// Non-positive widths keep the prefab width; _width follows the new sprite width.
    /// </summary>
    protected void SetTabMenuWidth(int width) {
        if (width <= 0) {
            return;
        }
        Spr_Bg.width = width;
        _width = Spr_Bg.width;
    }
    protected void SetTabMenuHeight(int height) {
        if (height <= 0) {
            return;
        }
        Spr_Bg.height = height;
    }
}
