/*
 * Displays one attribute row: the attribute's name, the hero's base value and the
 * equipment-plus-rune bonus. The row hides itself when both values are zero or below, and it
 * builds the tooltip text shown while the row is pressed. ChangeData clears the labels and stores
 * the type and hero; when the hero is not null, it computes the values through RefreshData and
 * InitUI. The owning list can call RefreshData again to recompute from the hero's current
 * attributes.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroBaseAttributeItem : MonoBehaviour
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

	private void Awake()
	{
	}

	private void OnEnable()
	{
		// Pressing the row shows _tips, and releasing it clears that tip.
		UIEventListener.Get(base.gameObject).onPress = new UIEventListener.BoolDelegate(this.OnPressItemHandler);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnDisable()
	{
	}

	private void OnPressItemHandler(GameObject go, bool isPressed)
	{
		if (isPressed)
		{
			// The tip and its mask use the same (182, −20) offset.
			Singleton<ItemTipsManager>.Instance.Show(this._tips, base.transform, TipsPositionType.CenterLeft, new Vector2(182f, -20f));
			Singleton<ItemTipsManager>.Instance.SetMaskOffsetPosition(new Vector2(182f, -20f));
		}
		else
		{
			Singleton<ItemTipsManager>.Instance.Clear(base.transform);
		}
	}

	public void ChangeData(AttributeType attributeType, HeroCore heroCore, int index, int totalNumber)
	{
		this._attributeType = attributeType;
		this._heroCore = heroCore;
		this._index = index;
		this._totalNumber = totalNumber;
		this.InitDefault();
		// With a null hero the row stays blank and _tips keeps its previous text.
		if (this._heroCore == null)
		{
			return;
		}
		this.RefreshData();
	}

	public void RefreshData()
	{
		this._attributeDic = this._heroCore.attribute;
		// The equipment bonus dictionary is passed to GetRuneAllAttribute, whose result becomes
		// the combined bonus.
		this._attributePlusDic = ValueTool.GetAllEquipAttribute(this._heroCore);
		this._attributePlusDic = ValueTool.GetRuneAllAttribute(this._heroCore, this._attributePlusDic);
		this.InitUI();
	}

	private void InitUI()
	{
		this.Lab_Name.text = GameAssistManager.GetAttributeName(this._attributeType) + ":";
		this._attributeValue = 0f;
		this._attributePlusValue = 0f;
		// Growth types read per-star arrays indexed by mStar − 1, so 3 stars reads index 2. This
		// requires mStar to be at least 1.
		if (this._attributeType == AttributeType.Power_growth)
		{
			this._attributeValue = (float)this._heroCore.power[this._heroCore.mStar - 1];
			this.Lab_Name.color = new Color(0.8392157f, 0.2784314f, 1f, 1f);
		}
		if (this._attributeType == AttributeType.Agile_growth)
		{
			this._attributeValue = (float)this._heroCore.agile[this._heroCore.mStar - 1];
			this.Lab_Name.color = new Color(0.8392157f, 0.2784314f, 1f, 1f);
		}
		if (this._attributeType == AttributeType.Intelligence_growth)
		{
			this._attributeValue = (float)this._heroCore.intelligence[this._heroCore.mStar - 1];
			this.Lab_Name.color = new Color(0.8392157f, 0.2784314f, 1f, 1f);
		}
		// A value in the hero's attribute dictionary overrides the growth value and is rounded up,
		// e.g. 12.2 becomes 13.
		if (this._attributeDic.ContainsKey(this._attributeType))
		{
			this._attributeValue = (float)Mathf.CeilToInt(this._attributeDic[this._attributeType]);
		}
		if (this._attributePlusDic.ContainsKey(this._attributeType))
		{
			this._attributePlusValue = (float)Mathf.CeilToInt(this._attributePlusDic[this._attributeType]);
		}
		LocalSetting.addBold(this.Lab_Value, this._attributeValue + string.Empty);
		LocalSetting.addBold(this.Lab_PlusValue, (this._attributePlusValue <= 0f) ? string.Empty : (" +" + this._attributePlusValue + string.Empty));
		// The row stays active if either the base value or the bonus is positive.
		NGUITools.SetActive(base.gameObject, !(this._attributeValue <= 0f) || !(this._attributePlusValue <= 0f));
		float value = 0f;
		float value2 = 0f;
		float num = 0f;
		// Divides the total by the battle ratio for the hero's level; a ratio of 0 or below gives
		// 0 instead.
		BattleRatioModel battleRatioModel = CTable<int, BattleRatioModel, BattleRatioList>.Find(this._heroCore.mLevel);
		if (battleRatioModel.value > 0f)
		{
			value = (this._attributeValue + this._attributePlusValue) / battleRatioModel.value;
		}
		else
		{
			value = 0f;
		}
		switch (this._attributeType)
		{
		case AttributeType.Power:
		case AttributeType.Intelligence:
		case AttributeType.Agile:
		case AttributeType.Hp:
		case AttributeType.Attack:
		case AttributeType.Magic:
		case AttributeType.Power_growth:
		case AttributeType.Agile_growth:
		case AttributeType.Intelligence_growth:
			this._tips = GameAssistManager.GetAttributeName(this._attributeType);
			break;
		// Crit, armor and resistance tips add a percentage equal to the smaller of the ratio
		// result and a limit read from OtherCore, times 100 and rounded to 2 places. For example,
		// 150 base plus 50 bonus over a ratio of 1000 gives 0.2, which shows as "+20%" when the
		// limit is 0.5. A percentage of 0 adds nothing.
		case AttributeType.Physicalcrit:
			value2 = Singleton<OtherCore>.Instance.GetFloat(1443);
			num = Mathf.Min(value, value2) * 100f;
			this._tips = GameAssistManager.GetAttributeName(this._attributeType) + ((num != 0f) ? (" +" + System.Math.Round((double)num, 2) + "%") : string.Empty);
			break;
		case AttributeType.Magiccrit:
			value2 = Singleton<OtherCore>.Instance.GetFloat(1450);
			num = Mathf.Min(value, value2) * 100f;
			this._tips = GameAssistManager.GetAttributeName(this._attributeType) + ((num != 0f) ? (" +" + System.Math.Round((double)num, 2) + "%") : string.Empty);
			break;
		case AttributeType.Armor:
			value2 = Singleton<OtherCore>.Instance.GetFloat(1451);
			num = Mathf.Min(value, value2) * 100f;
			this._tips = GameAssistManager.GetAttributeName(this._attributeType) + ((num != 0f) ? (" +" + System.Math.Round((double)num, 2) + "%") : string.Empty);
			break;
		case AttributeType.Resistance:
			value2 = Singleton<OtherCore>.Instance.GetFloat(1452);
			num = Mathf.Min(value, value2) * 100f;
			this._tips = GameAssistManager.GetAttributeName(this._attributeType) + ((num != 0f) ? (" +" + System.Math.Round((double)num, 2) + "%") : string.Empty);
			break;
		// Any other type gets empty tip text.
		default:
			this._tips = string.Empty;
			break;
		}
	}

	private void InitDefault()
	{
		this.Lab_Name.text = string.Empty;
		this.Lab_Value.text = string.Empty;
		this.Lab_PlusValue.text = string.Empty;
	}
}
