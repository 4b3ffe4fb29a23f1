/*
 * A bag tab for one BagMenuType. InternalData picks an icon sprite prefix from the type, and the
 * selected state adds suffix 2 when selected or 1 otherwise. Selecting a tab also shows the top
 * highlight and disables its button. Clicking an enabled, unselected tab reports its index through
 * _onSelectMenuHandler. Pressing shows a tooltip with the label name, and releasing clears it.
 * Every override calls its TabMenuBase counterpart first.
 */
using UnityEngine;

/// <summary>
/// 背包菜单选项
/// </summary>
public class BgTabMenu : TabMenuBase
{
	public UISprite Spr_Bg;
	public UISprite Spr_Top;
	public UISprite Spr_Icon;

	private BagMenuType _bagMenuType;
	private string _spriteName = string.Empty;

	internal override void InternalInitUI (Callback<int> onSelectMenuHandler, Callback<TabMenuParamer> onItemHandler,int index, string labelName, int menuUpDepath = 1, int menuDownDepath = 2)
	{
		base.InternalInitUI (onSelectMenuHandler,onItemHandler, index, labelName, menuUpDepath, menuDownDepath);

		// These fields are read later by the click, press and select handlers.
		_onSelectMenuHandler = onSelectMenuHandler;
		_onItemHandler = onItemHandler;
		_index = index;
		_labelName = labelName;
		_menuUpDepath = menuUpDepath;
		_menuDownDepath = menuDownDepath;
	}

	internal override void InternalData(object data)
	{
		base.InternalData (data);

		_data = data;
		// data is expected to box a BagMenuType.
		_bagMenuType = (BagMenuType)_data;
		// A type not listed keeps the previous prefix, which starts as an empty string.
		switch(_bagMenuType)
		{
		case BagMenuType.All:
			_spriteName = "ICON_quanbu_";
			break;
		case BagMenuType.Equip:
			_spriteName = "ICON_zhuangbei_";
			break;
		case BagMenuType.Consume:
			_spriteName = "ICON_xiaohaopin_";
			break;
		case BagMenuType.SoulStone:
			_spriteName = "ICON_linghunshi_";
			break;
		case BagMenuType.Scroll:
			_spriteName = "ICON_juanzhou_";
			break;
		}

		if(_isSelected) 
		{
			// For example, a selected Equip tab shows "ICON_zhuangbei_2", and an unselected one
			// shows "ICON_zhuangbei_1".
			Spr_Icon.spriteName = _spriteName+2;
		}
		else 
		{
			Spr_Icon.spriteName = _spriteName+1;
		}
	}

	internal override void InternalSetSelected (int selectedIndex)
	{
		base.InternalSetSelected (selectedIndex);

		// Only the tab whose index matches selectedIndex is marked selected. All the others are
		// deselected.
		_isSelected = _index == selectedIndex ? true : false;

		if(_isSelected) 
		{
			// The selected tab's button is switched off. Deselected tabs get the button state back
			// from _isEnabled through SetEnabled.
			_button.enabled = false;
			Spr_Top.gameObject.SetActive(true);
			Spr_Icon.spriteName = _spriteName+2;
		}
		else
		{
			SetEnabled();
			Spr_Top.gameObject.SetActive(false);
			Spr_Icon.spriteName = _spriteName+1;
		}
	}

	internal override void InternalSpUI(UISprite panelBg, TabMenuDepth tabMenuDepth)
	{
		base.InternalSpUI (panelBg, tabMenuDepth);
	}
	
	internal override void InternalUpdateMenu()
	{
		base.InternalUpdateMenu ();
	}


	internal override void InternalSetTabMenuWidthHeight(int width, int height)
	{
		base.InternalSetTabMenuWidthHeight (width, height);

		SetTabMenuWidth (width);
		SetTabMenuHeight (height);
		
		//更改碰撞体尺寸
		_boxCollider.size = new Vector3(Spr_Top.width,Spr_Top.height,0);
	}

	internal override void InternalSetTabMenuLabWidthHeight (int width, int height)
	{
		base.InternalSetTabMenuLabWidthHeight (width, height);
	}

	internal override void OnClickHandler(GameObject target)
	{
		base.OnClickHandler (target);

		// Disabled tabs, and the tab already selected, ignore clicks, so clicking the current tab
		// again fires nothing.
		if(_isEnabled == false || _isSelected == true) 
		{
			return;
		}

		if(_onSelectMenuHandler != null) _onSelectMenuHandler(_index);
	}

	internal override void OnPressHandler (GameObject target, bool state)
	{
		base.OnPressHandler (target, state);
		
		if (state) 
		{
			// The tooltip is centred above the tab, offset 10 units upward.
			Singleton<ItemTipsManager>.Instance.Show(_labelName,transform,TipsPositionType.TopCenter,new Vector2(0,10));
		} 
		else 
		{
			Singleton<ItemTipsManager>.Instance.Clear();
		}
	}

	internal override void SetEnabled()
	{
		base.SetEnabled ();
		_button.enabled = _isEnabled;
	}

	protected override void InitOnEnable()
	{
		base.InitOnEnable ();
		// Each enable starts with the button off. InternalSetSelected then turns it back on for
		// tabs that are unselected and enabled.
		_button.enabled = false;
	}


	protected void SetTabMenuWidth(int width)
	{
		// Sizes of 0 or less are ignored, keeping the current sprite sizes.
		if(width <= 0) return;
		Spr_Bg.width = width;
		Spr_Top.width = width;
	}
	
	protected void SetTabMenuHeight(int height)
	{
		if(height <= 0) return;
		Spr_Bg.height = height;
		Spr_Top.height = height;
	}
}
