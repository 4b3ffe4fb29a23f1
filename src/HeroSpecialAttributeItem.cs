/*
 * Fills one row with a hero's base attribute value and the bonus from equipment. It reads these
 * from HeroCore.attribute and ValueTool.GetAllEquipAttribute. Four attribute types show as
 * percentages and the rest as whole numbers. The row hides itself when both values are zero or
 * below. Pressing the row shows a tip string built from the displayed values, scaled by the battle
 * ratio for the hero's level and capped for some types.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HeroSpecialAttributeItem : MonoBehaviour
{
	public UILabel Lab_Name;
	public UILabel Lab_Value;
	public UILabel Lab_PlusValue;
	private AttributeType _attributeType;
	private HeroCore _heroCore;
	private int _index;
	private int _totalNumber;
	private float _attributeValue;
	private float _attributePlusValue;
	private Dictionary<AttributeType, float> _attributeDic = new Dictionary<AttributeType, float>();
	private Dictionary<AttributeType, float> _attributePlusDic = new Dictionary<AttributeType, float>();

	private string _tips = string.Empty;

	void Awake() {}

	void OnEnable() {
		// Plain assignment, so re-enabling replaces the press handler rather than stacking
		// another.
		UIEventListener.Get(this.gameObject).onPress = new UIEventListener.BoolDelegate(OnPressItemHandler);
	}

	void Start() {}

	void Update() {}

	void OnDisable() {}

	private void OnPressItemHandler(GameObject go, bool isPressed) {
		if (isPressed) {
			// Shows the tip while pressed and clears it on release. The same offset is used for
			// the tip and its mask.
			Singleton<ItemTipsManager>.Instance.Show(_tips, this.transform, TipsPositionType.CenterLeft, new Vector2(182f, -20f));
			Singleton<ItemTipsManager>.Instance.SetMaskOffsetPosition(new Vector2(182f, -20f));
		}
		else
		{
			Singleton<ItemTipsManager>.Instance.Clear(this.transform);
		}
	}

	/// <summary>
	/// Labels are cleared first. With a null HeroCore the method returns there, leaving _tips and
	/// the row's active state as they were.
	/// </summary>
	public void ChangeData(AttributeType attributeType, HeroCore heroCore, int index, int totalNumber) {
		_attributeType = attributeType;
		_heroCore = heroCore;
		_index = index;
		_totalNumber = totalNumber;

		InitDefault();

		if (_heroCore == null) {
			return;
		}
		RefreshData();
	}

	/// <summary>
	/// Needs _heroCore to be set by a prior ChangeData; it is dereferenced without a check.
	/// </summary>
	public void RefreshData() {
		_attributeDic = _heroCore.attribute;
		_attributePlusDic = ValueTool.GetAllEquipAttribute(_heroCore);
		InitUI();
	}

	private void InitUI() {
		SetNameLabStr();
		InitAttribute();
		InitTips();
		// Must follow InitAttribute, which sets the two values tested here.
		NGUITools.SetActive(this.gameObject, _attributeValue <= 0 && _attributePlusValue <= 0 ? false : true);
	}

	private void InitAttribute() {
		_attributeValue = 0;
		_attributePlusValue = 0;
		
		// Percent types round to two decimals and then multiply by 100; for example, 0.153 rounds
		// to 0.15 and shows about 15%. Others use the ceiling, so 12.2 shows as 13. The bonus
		// label is empty when the bonus is 0 or below.
		switch (_attributeType) {
			case AttributeType.Treatment:
			case AttributeType.En_reduce:
			case AttributeType.attack_speed:
			case AttributeType.hurt_reduce:
				if (_attributeDic.ContainsKey(_attributeType)) {
					_attributeValue = (float)Math.Round(_attributeDic[_attributeType], 2);
				}
				if (_attributePlusDic.ContainsKey(_attributeType)) {
					_attributePlusValue = (float)Math.Round(_attributePlusDic[_attributeType], 2);
				}
				Lab_Value.text = _attributeValue * 100 + "%";
				Lab_PlusValue.text = _attributePlusValue <= 0 ? string.Empty : " +" + _attributePlusValue * 100 + "%";
				break;
			default:
				if (_attributeDic.ContainsKey(_attributeType)) {
					_attributeValue = Mathf.CeilToInt(_attributeDic[_attributeType]);
				}
				if (_attributePlusDic.ContainsKey(_attributeType)) {
					_attributePlusValue = Mathf.CeilToInt(_attributePlusDic[_attributeType]);
				}
				Lab_Value.text = _attributeValue + string.Empty;
				Lab_PlusValue.text = _attributePlusValue <= 0 ? string.Empty : " +" + _attributePlusValue + string.Empty;
				break;
		}
	}

	private void SetNameLabStr() {
		// Seven types show their bare name, En_reduce has its own text, and all other types wrap
		// the name in the "at_001" format.
		switch (_attributeType) {
			case AttributeType.Hp_recovery:
			case AttributeType.En_recovery:
			case AttributeType.Ar_penetration:
			case AttributeType.Re_penetration:
			case AttributeType.Hit:
			case AttributeType.Dodge:
			case AttributeType.Blood:
				Lab_Name.text = GameAssistManager.GetAttributeName(_attributeType) + ":";
				break;
			case AttributeType.En_reduce:
				Lab_Name.text = Locallanguage.Get("at_002") + ":";
				break;
			default:
				Lab_Name.text = Locallanguage.GetFormat("at_001", GameAssistManager.GetAttributeName(_attributeType)) + ":";
				break;
		}
	}

	private void InitTips() {
		float _maxValue = 0;
		float _capValue = 0;
		float _realValue = 0;

		// Uses the already rounded or ceiled values from InitAttribute. A ratio of 0 or less gives
		// 0 instead of dividing by it, which leaves the tip without a percentage.
		BattleRatioModel ratioModel = CTable<int, BattleRatioModel, BattleRatioList>.Find(_heroCore.mLevel);
		if (ratioModel.value > 0) {
			_maxValue = (_attributeValue + _attributePlusValue) / ratioModel.value;
		} else {
			_maxValue = 0;
		}
		switch (_attributeType) {
			case AttributeType.Hp_recovery:
			case AttributeType.En_recovery:
			case AttributeType.Treatment:
			case AttributeType.En_reduce:
				_tips = GameAssistManager.GetAttributeName(_attributeType);
				break;
			// Example: base 40 plus bonus 10 with a ratio of 500 gives 0.1, shown as "+10%".
			case AttributeType.Hit:
				_realValue = _maxValue * 100;
				_tips = GameAssistManager.GetAttributeName(_attributeType) + (_realValue == 0 ? string.Empty : "+" + Math.Round(_realValue, 2) + "%");
				break;
			case AttributeType.Dodge:
				_realValue = _maxValue * 100;
				_tips = GameAssistManager.GetAttributeName(_attributeType) + (_realValue == 0 ? string.Empty : "+" + Math.Round(_realValue, 2) + "%");
				break;
			case AttributeType.Ar_penetration:
				// The penetration and Blood cases clamp the ratio result to a configured ceiling
				// before turning it into a percentage. For example, 0.1 with a cap of 0.08 shows
				// "+8%".
				_capValue = Singleton<OtherCore>.Instance.GetFloat(1451);
				_realValue = Math.Min(_maxValue, _capValue) * 100;
				_tips = GameAssistManager.GetAttributeName(_attributeType) + (_realValue == 0 ? string.Empty : "+" + Math.Round(_realValue, 2) + "%");
				break;
			case AttributeType.Re_penetration:
				_capValue = Singleton<OtherCore>.Instance.GetFloat(1452);
				_realValue = Math.Min(_maxValue, _capValue) * 100;
				_tips = GameAssistManager.GetAttributeName(_attributeType) + (_realValue == 0 ? string.Empty : "+" + Math.Round(_realValue, 2) + "%");
				break;
			case AttributeType.Blood:
				_capValue = Singleton<OtherCore>.Instance.GetFloat(1453);
				_realValue = Math.Min(_maxValue, _capValue) * 100;
				_tips = GameAssistManager.GetAttributeName(_attributeType) + (_realValue == 0 ? string.Empty : "+" + Math.Round(_realValue, 2) + "%");
				break;
			default:
				// Types not listed get an empty tip.
				_tips = string.Empty;
				break;
		}
	}

	private void InitDefault() {
		Lab_Name.text = string.Empty;
		Lab_Value.text = string.Empty;
		Lab_PlusValue.text = string.Empty;
	}
}
