/*
 * A stage-type tab. It stores its callbacks, index and label, and colours its background by index:
 * yellow for 0 and 2, blue for 1. While selected it disables its button, and it forwards clicks to
 * the select handler only when enabled and not selected. Disabled tabs are drawn gray.
 */
using UnityEngine;

public class StageTypeTabMenu : TabMenuBase
{
	public UISprite Spr_Bg;
	public UILabel Lab_Name;

	internal override void InternalInitUI(Callback<int> onSelectMenuHandler, Callback<TabMenuParamer> onItemHandler, int index, string labelName, int menuUpDepath = 1, int menuDownDepath = 2)
	{
		base.InternalInitUI(onSelectMenuHandler, onItemHandler, index, labelName, menuUpDepath, menuDownDepath);

		_onSelectMenuHandler = onSelectMenuHandler;
		_onItemHandler = onItemHandler;
		_index = index;
		_labelName = labelName;
		
		Lab_Name.text = labelName;
		
		if (_index == 0)
		{
			Spr_Bg.spriteName = "buttonChoose_yellowLight";
		}
		else if (_index == 1)
		{
			Spr_Bg.spriteName = "buttonChoose_blueLight";
		}
		else if (_index == 2)
		{
			Spr_Bg.spriteName = "buttonChoose_yellowLight";
		}
	}
	/// <summary>
	/// disable the button of the selected menu
	/// </summary>
	/// <param name="selectedIndex">Selected index.</param>
	internal override void InternalSetSelected(int selectedIndex)
	{
		base.InternalSetSelected(selectedIndex);

		// A tab is selected only when its own index matches selectedIndex.
		_isSelected = _index == selectedIndex ? true : false;
		
		if (_isSelected)
		{
			_button.enabled = false;
		}
		else
		{
			_button.enabled = true;
		}
	}
	
	internal override void OnClickHandler (GameObject target)
	{
		base.OnClickHandler (target);
		// This guard stops a click on a disabled tab, or on the selected tab, from firing the
		// select handler again.
		if (!_isEnabled || _isSelected)
		{
			return;
		}
		
		if (_onSelectMenuHandler != null)
		{
			_onSelectMenuHandler(_index);
		}
	}

	internal override void SetEnabled()
	{
		base.SetEnabled();

		// Set gray
		if (!_isEnabled)
		{
			PictureGrayOrBright.Gray(gameObject);
		}
		else
		{
			PictureGrayOrBright.Normal(gameObject);
		}
	}
}
