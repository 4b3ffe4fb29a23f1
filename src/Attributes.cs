/*
 * Shows a hero's attributes under two tabs: tab 0 builds one row per base attribute type, and tab
 * 1 shows the hero's background and introduction text. ChangeData stores the hero, fills the
 * attribute type lists once, sets up the tab menu with its selection callback, and resets the
 * scroll views. Each tab switch destroys the rows created earlier before building the selected
 * tab's content. RefreshData resets the list scroll view and asks every existing row to recompute.
 */
using System.Collections.Generic;
using UnityEngine;

public class Attributes : MonoBehaviour
{
	public TabMenu tabMenuManager;

	public GameObject attributeContent;

	public GameObject heroIntroduce;

	public HeroBaseAttributeItem modelHeroBaseAttributeItem;

	public HeroSpecialAttributeItem modelHeroSpecialAttributeItem;

	public UIPanel root;

	public UIPanel scrollView;

	public UIPanel heroIntro;

	public UIScrollView UISV;

	public UIScrollView UIherobg;

	public UILabel _heroType;

	public UILabel _heroIntroduce;

	public UILabel _herobgData;

	private game.module.equip.HeroInfo _heroInfo;

	private HeroCore _heroCore;

	private HeroBaseAttributeItem _heroBaseAttributeItem;

	private HeroSpecialAttributeItem _heroSpecialAttributeItem;

	private List<GameObject> _heroBaseAttributeItemList = new List<GameObject>();

	private List<GameObject> _heroSpecialAttributeItemList = new List<GameObject>();

	private List<AttributeType> _baseAttributeTypeList = new List<AttributeType>();

	private List<AttributeType> _specialAttributeTypeList = new List<AttributeType>();

	private void Awake()
	{
	}

	private void OnEnable()
	{
		// Keeps the attribute list panel drawn one depth above the root panel.
		this.scrollView.depth = this.root.depth + 1;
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

	/// <summary>
	/// The rows and the introduction text read only from _heroCore.
	/// </summary>
	public void ChangeData(game.module.equip.HeroInfo heroInfo, HeroCore heroCore)
	{
		this._heroInfo = heroInfo;
		this._heroCore = heroCore;
		this.InitAttributeTypeList();
		this.InitUI();
	}

	public void RefreshData()
	{
		this.UISV.ResetPosition();
		this.scrollView.transform.localPosition = new Vector3(20f, -75f, 0f);
		this.scrollView.clipOffset = new Vector2(0f, 0f);
		for (int i = 0; i < this._heroBaseAttributeItemList.Count; i++)
		{
			this._heroBaseAttributeItemList[i].GetComponent<HeroBaseAttributeItem>().RefreshData();
		}
		for (int j = 0; j < this._heroSpecialAttributeItemList.Count; j++)
		{
			this._heroSpecialAttributeItemList[j].GetComponent<HeroSpecialAttributeItem>().RefreshData();
		}
	}

	private void InitAttributeTypeList()
	{
		// The type lists are filled once per component; later ChangeData calls reuse them.
		if (this._baseAttributeTypeList.Count > 0)
		{
			return;
		}
		this._baseAttributeTypeList.Clear();
		// Insertion order is the row order from top to bottom.
		this._baseAttributeTypeList.Add(AttributeType.Power_growth);
		this._baseAttributeTypeList.Add(AttributeType.Agile_growth);
		this._baseAttributeTypeList.Add(AttributeType.Intelligence_growth);
		this._baseAttributeTypeList.Add(AttributeType.Power);
		this._baseAttributeTypeList.Add(AttributeType.Agile);
		this._baseAttributeTypeList.Add(AttributeType.Intelligence);
		this._baseAttributeTypeList.Add(AttributeType.Hp);
		this._baseAttributeTypeList.Add(AttributeType.Attack);
		this._baseAttributeTypeList.Add(AttributeType.Magic);
		this._baseAttributeTypeList.Add(AttributeType.Physicalcrit);
		this._baseAttributeTypeList.Add(AttributeType.Magiccrit);
		this._baseAttributeTypeList.Add(AttributeType.Armor);
		this._baseAttributeTypeList.Add(AttributeType.Resistance);
		this._specialAttributeTypeList.Clear();
		this._specialAttributeTypeList.Add(AttributeType.Hp_recovery);
		this._specialAttributeTypeList.Add(AttributeType.En_recovery);
		this._specialAttributeTypeList.Add(AttributeType.Treatment);
		this._specialAttributeTypeList.Add(AttributeType.Hit);
		this._specialAttributeTypeList.Add(AttributeType.Dodge);
		this._specialAttributeTypeList.Add(AttributeType.Blood);
		this._specialAttributeTypeList.Add(AttributeType.Ar_penetration);
		this._specialAttributeTypeList.Add(AttributeType.Re_penetration);
		this._specialAttributeTypeList.Add(AttributeType.En_reduce);
		this._specialAttributeTypeList.Add(AttributeType.attack_speed);
		this._specialAttributeTypeList.Add(AttributeType.hurt_reduce);
		this._specialAttributeTypeList.Add(AttributeType.init_sp);
	}

	private void InitUI()
	{
		// Sets up two tabs with localised labels; a tab selection calls
		// OnAttributeTabSelectedHandler with the tab index.
		this.tabMenuManager.InitUI(PartType.HeroTavern, 2, new string[]
		{
			Locallanguage.Get("at_003"),
			Locallanguage.Get("at_004")
		}, new Callback<int>(this.OnAttributeTabSelectedHandler), null, 0);
		this.RefreshData();
	}

	private void OnAttributeTabSelectedHandler(int index)
	{
		// Both row lists are emptied first so that switching tabs never stacks duplicate rows.
		this.HideAllList(this._heroBaseAttributeItemList);
		this.HideAllList(this._heroSpecialAttributeItemList);
		if (index == 0)
		{
			this.CreateAttributeItem();
			this.ClearHeroIntroduce();
		}
		else
		{
			this.CreateHeroIntroduce();
		}
	}

	/// <summary>
	/// Destroys the GameObjects rather than hiding them, then empties the list so nothing refers to
	/// destroyed objects.
	/// </summary>
	private void HideAllList(List<GameObject> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			UnityEngine.Object.Destroy(list[i]);
		}
		list.Clear();
	}

	private void CreateAttributeItem()
	{
		for (int i = 0; i < this._baseAttributeTypeList.Count; i++)
		{
			// Each row is a copy of the template, placed under attributeContent at the origin. It
			// receives its 1-based index and the total row count.
			GameObject gameObject = UnityEngine.Object.Instantiate(this.modelHeroBaseAttributeItem.gameObject) as GameObject;
			gameObject.transform.parent = this.attributeContent.transform;
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.localPosition = Vector3.zero;
			this._heroBaseAttributeItem = gameObject.GetComponent<HeroBaseAttributeItem>();
			this._heroBaseAttributeItemList.Add(gameObject);
			this._heroBaseAttributeItem.ChangeData(this._baseAttributeTypeList[i], this._heroCore, i + 1, this._baseAttributeTypeList.Count);
		}
		// Rows that deactivated themselves inside ChangeData are skipped here, so the rows still
		// shown stack without gaps.
		this.ResetPosition(this._heroBaseAttributeItemList);
	}

	private void CreateHeroIntroduce()
	{
		this.UIherobg.ResetPosition();
		this.heroIntro.transform.localPosition = new Vector3(20f, -75f, 0f);
		this.heroIntro.clipOffset = new Vector2(0f, 0f);
		if (!this.heroIntroduce.gameObject.activeSelf)
		{
			this.heroIntroduce.gameObject.SetActive(true);
		}
		// Fills the background, introduction and type labels from the hero model's localisation
		// keys.
		LocalSetting.addBold(this._herobgData, Locallanguage.Get(this._heroCore.heroModel.bg_data));
		LocalSetting.addBold(this._heroIntroduce, Locallanguage.Get(this._heroCore.heroModel.hero_introduce));
		// The position key appends position + 1 to "la_00", so position 2 gives "la_003". The type
		// key is "hero_type_" followed by hero_type.
		LocalSetting.addBold(this._heroType, Locallanguage.Get("la_00" + (this._heroCore.heroModel.position + 1)) + "  " + Locallanguage.Get("hero_type_" + this._heroCore.heroModel.hero_type));
		// Each collider is sized to its label and offset right and down from the label's origin.
		// For example, a 300×80 label gets size (300, 80, 0) and center (150, −40, 0).
		BoxCollider boxCollider = this._herobgData.GetComponent<BoxCollider>();
		boxCollider.size = new Vector3(this._herobgData.localSize.x, this._herobgData.localSize.y, 0f);
		boxCollider.center = new Vector3(this._herobgData.localSize.x / 2f, -(this._herobgData.localSize.y / 2f), 0f);
		boxCollider = this._heroIntroduce.GetComponent<BoxCollider>();
		boxCollider.size = new Vector3(this._heroIntroduce.localSize.x, this._heroIntroduce.localSize.y, 0f);
		boxCollider.center = new Vector3(this._heroIntroduce.localSize.x / 2f, -(this._heroIntroduce.localSize.y / 2f), 0f);
	}

	private void ClearHeroIntroduce()
	{
		if (this.heroIntroduce.gameObject.activeSelf)
		{
			this.heroIntroduce.gameObject.SetActive(false);
		}
	}

	private void CreateSpecialAttributeItem()
	{
		for (int i = 0; i < this._specialAttributeTypeList.Count; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(this.modelHeroSpecialAttributeItem.gameObject) as GameObject;
			gameObject.transform.parent = this.attributeContent.transform;
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.localPosition = Vector3.zero;
			this._heroSpecialAttributeItem = gameObject.GetComponent<HeroSpecialAttributeItem>();
			this._heroSpecialAttributeItemList.Add(gameObject);
			this._heroSpecialAttributeItem.ChangeData(this._specialAttributeTypeList[i], this._heroCore, i + 1, this._specialAttributeTypeList.Count);
		}
		this.ResetPosition(this._heroSpecialAttributeItemList);
	}

	/// <summary>
	/// Stacks the active rows 45 units apart going down, so the third active row sits at y = −90.
	/// Inactive rows are skipped and do not take up a slot.
	/// </summary>
	private void ResetPosition(List<GameObject> list)
	{
		int num = 0;
		for (int i = 0; i < list.Count; i++)
		{
			GameObject gameObject = list[i];
			if (gameObject.activeSelf)
			{
				gameObject.transform.localPosition = new Vector3(0f, (float)(-(float)num * 45), 0f);
				num++;
			}
		}
	}
}
