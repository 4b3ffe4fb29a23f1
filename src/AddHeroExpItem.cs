/*
 * Shows a hero's name, quality frame, stars, level and experience bar beside a grid of
 * experience-potion item boxes, and lets the player feed those potions to the hero. ChangeData
 * stores the hero and builds the whole panel, including one box per potion. ChangeShowData later
 * updates the level, the bar and the existing boxes in place. A click uses one potion at once. A
 * press-and-hold instead counts potions into m_nCount while previewing the gained levels directly
 * on the shared HeroCore, then sends the whole count as one use when the press ends. OnDisable
 * destroys the boxes and removes the item-change listener that Init adds.
 */
using System;
using System.Collections.Generic;
using game;
using game.module.question;
using UnityEngine;

public class AddHeroExpItem : MonoBehaviour
{
	/// <summary>
	/// Star sprites in display order; Init shows the first mStar of them and hides the rest.
	/// </summary>
	public List<UISprite> m_pStars;

	public UISprite m_pHeadFrame;

	public UISprite m_pIcon;

	public UILabel m_pLevel;

	public UILabel m_pName;

	public UISlider m_pExpBar;

	public UISprite m_pClose;

	public UIScrollView m_pScrollview;

	public UIGrid m_pGrid;

	/// <summary>
	/// Potions counted during the current hold that have not yet been sent through
	/// ItemsCore.ItemUsedHandler; it is reset to 0 after each send.
	/// </summary>
	public int m_nCount;

	/// <summary>
	/// Hero being fed; the hold preview writes mLevel, mExp and mExpMax straight into this object.
	/// </summary>
	private HeroCore m_pHerocore;

	/// <summary>
	/// Grid entries: owned bag items of type LevelExp, plus zero-count placeholders for potion ids
	/// the player does not own, sorted by table quality.
	/// </summary>
	private List<ProtoItemInfo> m_pInfoList = new List<ProtoItemInfo>();

	/// <summary>
	/// Boxes created by CreateExpPotion, kept so RefreshPotion can update them and ClearExpPotion
	/// can destroy them.
	/// </summary>
	private List<ItemBox> m_pPotionList = new List<ItemBox>();

	/// <summary>
	/// Template ids of every table item whose type is 5, gathered in Init so such potions get a box
	/// even when none are owned.
	/// </summary>
	private List<int> m_pPotionid = new List<int>();

	/// <summary>
	/// Remaining count (owned minus pending) of the box last updated in SetHeroData.
	/// </summary>
	private int itemcount;

	private float m_fExpBar;

	private void OnDisable()
	{
		this.ClearExpPotion();
		MessageDispatcher.RemoveEvent(ServerNetEvent.PushItemChange, new Callback<object>(this.ReceivePushItemChange));
	}

	/// <summary>
	/// Full rebuild entry point; Init reads m_pHerocore, so the hero must be assigned before Init
	/// runs.
	/// </summary>
	public void ChangeData(HeroCore _herocore)
	{
		this.m_pHerocore = _herocore;
		this.Init();
	}

	private void Init()
	{
		// Cleared first so that repeated ChangeData calls do not collect the same ids twice.
		this.m_pPotionid.Clear();
		List<ItemsModel> list = CTable<int, ItemsModel, ItemsList>.list;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].type == 5)
			{
				this.m_pPotionid.Add(list[i].id);
			}
		}
		// Assigning onClick replaces any earlier delegate, so calling Init again still leaves a
		// single close handler.
		UIEventListener.Get(this.m_pClose.gameObject).onClick = new UIEventListener.VoidDelegate(this.Close_OnClickHandler);
		MessageDispatcher.AddEvent(ServerNetEvent.PushItemChange, new Callback<object>(this.ReceivePushItemChange));
		// Quality 10 gets only the coloured name; every other quality also appends
		// GetQulityTypeAdd after four spaces. Both branches close the colour tag with "[-]".
		if (this.m_pHerocore.mQuality == 10)
		{
			this.m_pName.text = CFTools.HeroQualityColorStr(this.m_pHerocore.mQuality) + Locallanguage.Get(this.m_pHerocore.heroModel.name_id) + " [-]";
		}
		else
		{
			this.m_pName.text = CFTools.HeroQualityColorStr(this.m_pHerocore.mQuality) + Locallanguage.Get(this.m_pHerocore.heroModel.name_id) + "    " + CFTools.GetQulityTypeAdd(this.m_pHerocore.mQuality) + "[-]";
		}
		this.m_pHeadFrame.spriteName = "quality" + this.m_pHerocore.mQuality.ToString();
		this.m_pIcon.spriteName = this.m_pHerocore.heroModel.icon;
		this.m_pLevel.text = this.m_pHerocore.mLevel.ToString();
		for (int j = 0; j < this.m_pStars.Count; j++)
		{
			if (j < this.m_pHerocore.mStar)
			{
				this.m_pStars[j].gameObject.SetActive(true);
			}
			else
			{
				this.m_pStars[j].gameObject.SetActive(false);
			}
		}
		// Fraction of the current level, e.g. mExp 30 of mExpMax 120 gives a bar value of 0.25.
		float value = (float)this.m_pHerocore.mExp / (float)this.m_pHerocore.mExpMax;
		this.m_pExpBar.value = value;
		this.CreateExpPotion();
	}

	private void ReceivePushItemChange(object obj)
	{
	}

	/// <summary>
	/// Lighter update that does not rebuild boxes; it relies on m_pPotionList having been filled by
	/// an earlier CreateExpPotion.
	/// </summary>
	public void ChangeShowData(HeroCore _herocore)
	{
		this.m_pHerocore = _herocore;
		this.RefreshData();
	}

	private void RefreshData()
	{
		this.m_pLevel.text = this.m_pHerocore.mLevel.ToString();
		float value = (float)this.m_pHerocore.mExp / (float)this.m_pHerocore.mExpMax;
		this.m_pExpBar.value = value;
		this.RefreshPotion();
	}

	private void RefreshPotion()
	{
		// Builds the entry list exactly as CreateExpPotion does, so the counts match the boxes
		// already on screen.
		this.m_pInfoList = NetData.mPlayerData.list_Bags.FindAll((ProtoItemInfo A) => {
			ItemsTableData itemsData = Singleton<ItemsCore>.Instance.GetData(A.template_id);
			ItemType itemType = (ItemType)itemsData.items.type;
			if (itemType == ItemType.LevelExp)
			{
				return true;
			}
			return false;
		});
		bool flag = false;
		for (int i = 0; i < this.m_pPotionid.Count; i++)
		{
			flag = false;
			for (int j = 0; j < this.m_pInfoList.Count; j++)
			{
				if (this.m_pInfoList[j].template_id == this.m_pPotionid[i])
				{
					flag = true;
				}
			}
			if (!flag)
			{
				ProtoItemInfo actorItemInfo = new ProtoItemInfo();
				actorItemInfo.template_id = this.m_pPotionid[i];
				actorItemInfo.count = 0;
				this.m_pInfoList.Add(actorItemInfo);
			}
		}
		this.m_pInfoList.Sort(delegate(ProtoItemInfo box1, ProtoItemInfo box2)
		{
			ItemsModel itemsModel = CTable<int, ItemsModel, ItemsList>.Find(box1.template_id);
			ItemsModel itemsModel2 = CTable<int, ItemsModel, ItemsList>.Find(box2.template_id);
			return itemsModel.quality.CompareTo(itemsModel2.quality);
		});
		// Each box looks for the new entry with its own template id; a box updates only when such
		// an entry is found.
		for (int k = 0; k < this.m_pPotionList.Count; k++)
		{
			for (int l = 0; l < this.m_pInfoList.Count; l++)
			{
				if (this.m_pPotionList[k].ProtoItemInfo.template_id == this.m_pInfoList[l].template_id)
				{
					this.m_pPotionList[k].ChangeData(this.m_pInfoList[l], GridItemNumType.Custom);
					// Boxes with zero count, including placeholders, are disabled; boxes with a
					// positive count are re-enabled.
					if (this.m_pInfoList[l].count <= 0)
					{
						this.m_pPotionList[k].SetEnabled(false);
					}
					else
					{
						this.m_pPotionList[k].SetEnabled(true);
					}
				}
			}
		}
	}

	private void CreateExpPotion()
	{
		// Keeps the bag entries whose item table type maps to ItemType.LevelExp.
		this.m_pInfoList = NetData.mPlayerData.list_Bags.FindAll((ProtoItemInfo A) => {
			ItemsTableData itemsData = Singleton<ItemsCore>.Instance.GetData(A.template_id);
			ItemType itemType = (ItemType)itemsData.items.type;
			if (itemType == ItemType.LevelExp)
			{
				return true;
			}
			return false;
		});
		bool flag = false;
		// Adds a count-0 placeholder for each potion id missing from the bag. For example, with
		// potion ids A, B and C and only B owned, the list becomes B plus placeholders for A and
		// C.
		for (int i = 0; i < this.m_pPotionid.Count; i++)
		{
			flag = false;
			for (int j = 0; j < this.m_pInfoList.Count; j++)
			{
				if (this.m_pInfoList[j].template_id == this.m_pPotionid[i])
				{
					flag = true;
				}
			}
			if (!flag)
			{
				ProtoItemInfo actorItemInfo = new ProtoItemInfo();
				actorItemInfo.template_id = this.m_pPotionid[i];
				actorItemInfo.count = 0;
				this.m_pInfoList.Add(actorItemInfo);
			}
		}
		// Sorts ascending by table quality. List.Sort is not stable, so entries of equal quality
		// may appear in any order.
		this.m_pInfoList.Sort(delegate(ProtoItemInfo box1, ProtoItemInfo box2)
		{
			ItemsModel itemsModel = CTable<int, ItemsModel, ItemsList>.Find(box1.template_id);
			ItemsModel itemsModel2 = CTable<int, ItemsModel, ItemsList>.Find(box2.template_id);
			return itemsModel.quality.CompareTo(itemsModel2.quality);
		});
		for (int k = 0; k < this.m_pInfoList.Count; k++)
		{
			// Each box is created under the grid and reset to unit scale at the origin. Item tips
			// are turned off because pressing a box uses potions.
			ItemBox itemBox = Singleton<HudManager>.Instance.CreateItemBox(this.m_pGrid.transform, default(Vector3), false);
			itemBox.transform.localScale = Vector3.one;
			itemBox.transform.localPosition = Vector3.zero;
			itemBox.ChangeData(this.m_pInfoList[k], GridItemNumType.Custom);
			itemBox.SetCanShowItemTip = false;
			// The press manager reports both clicks and presses on this box to
			// Item_OnPressHandler.
			Singleton<PressManager>.Instance.Register(itemBox.gameObject, new Callback<GameObject, bool, MouseAction>(this.Item_OnPressHandler), 0.05f, 0.2f, null, ExecuteType.PressOrClick);
			if (this.m_pInfoList[k].count <= 0)
			{
				itemBox.SetEnabled(false);
			}
			else
			{
				itemBox.SetEnabled(true);
			}
			this.m_pPotionList.Add(itemBox);
		}
		// Returns the scroll view and its panel clip to the start before the grid lays out the new
		// boxes.
		this.m_pScrollview.ResetPosition();
		this.m_pScrollview.transform.localPosition = Vector3.zero;
		this.m_pScrollview.GetComponent<UIPanel>().clipOffset = Vector2.zero;
		this.m_pGrid.Reposition();
	}

	private void ClearExpPotion()
	{
		for (int i = 0; i < this.m_pPotionList.Count; i++)
		{
			// Unregisters each box from the press manager, pairing the Register call in
			// CreateExpPotion, before destroying it.
			Singleton<PressManager>.Instance.Unregister(this.m_pPotionList[i].gameObject, null);
			UnityEngine.Object.Destroy(this.m_pPotionList[i].gameObject);
		}
		this.m_pPotionList.Clear();
	}

	private void Close_OnClickHandler(GameObject target)
	{
		if (null == target)
		{
			return;
		}
		// Hiding the panel runs OnDisable, which clears the boxes and the listener.
		base.gameObject.SetActive(false);
	}

	private void Item_OnPressHandler(GameObject target, bool ispress, MouseAction mouseAction)
	{
		if (null == target)
		{
			return;
		}
		ItemBox component = target.GetComponent<ItemBox>();
		if (null == component)
		{
			return;
		}
		// The hero is at or above the player's level with a full bar, so no more experience can be
		// applied. The handler shows a tip and sends any count still pending from a hold.
		if (this.m_pHerocore.mLevel >= NetData.mPlayerData.mLevel && this.m_pHerocore.mExp >= this.m_pHerocore.mExpMax)
		{
			Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_message_012"), default(Vector2), default(Vector3), true, 1f, true, 0, 100, string.Empty, DirType.Up);
			if (this.m_nCount > 0)
			{
				Singleton<ItemsCore>.Instance.ItemUsedHandler(component.ProtoItemInfo.template_id, this.m_nCount, this.m_pHerocore.mHeroInfo.template_id);
				this.m_nCount = 0;
			}
			return;
		}
		// A plain click uses exactly one potion, with no preview.
		if (mouseAction == MouseAction.Click)
		{
			Singleton<ItemsCore>.Instance.ItemUsedHandler(component.ProtoItemInfo.template_id, 1, this.m_pHerocore.mHeroInfo.template_id);
			return;
		}
		Debug.Log(ispress + "=================");
		if (ispress && mouseAction == MouseAction.Press)
		{
			// Holding adds a potion only while the pending count is below the owned count;
			// otherwise a tip is shown.
			if (this.m_nCount < component.ProtoItemInfo.count && component.ProtoItemInfo.count > 0)
			{
				if (this.m_pHerocore.mLevel <= NetData.mPlayerData.mLevel && this.m_pHerocore.mExp < this.m_pHerocore.mExpMax)
				{
					ItemsModel itemsModel = CTable<int, ItemsModel, ItemsList>.Find(component.ProtoItemInfo.template_id);
					this.m_nCount++;
					// Example: level 5, mExp 90, mExpMax 100 and a potion value of 30 give mExp
					// 120. The loop then moves the hero to level 6 with mExp 20 and loads mExpMax
					// for level 6 from ExpList.
					this.m_pHerocore.mExp += itemsModel.value;
					// Levels keep rolling over until experience no longer fills the bar, the level
					// is 60, or the level reaches the player's level.
					while (this.m_pHerocore.mExp >= this.m_pHerocore.mExpMax && this.m_pHerocore.mLevel != 60 && this.m_pHerocore.mLevel < NetData.mPlayerData.mLevel)
					{
						this.m_pHerocore.mLevel++;
						this.m_pHerocore.mExp -= this.m_pHerocore.mExpMax;
						this.m_pHerocore.mExpMax = CTable<int, ExpModel, ExpList>.Find(this.m_pHerocore.mLevel).hero_exp;
						// Caps the preview at the player's level and fills the bar at most to the
						// new maximum.
						if (this.m_pHerocore.mLevel >= NetData.mPlayerData.mLevel)
						{
							this.m_pHerocore.mLevel = NetData.mPlayerData.mLevel;
							if (this.m_pHerocore.mExp >= this.m_pHerocore.mExpMax)
							{
								this.m_pHerocore.mExp = this.m_pHerocore.mExpMax;
							}
						}
					}
					// Final clamp so the previewed bar never goes past full.
					if (this.m_pHerocore.mExp >= this.m_pHerocore.mExpMax)
					{
						this.m_pHerocore.mExp = this.m_pHerocore.mExpMax;
					}
					this.SetHeroData(component);
				}
			}
			else
			{
				Singleton<SystemTipsManager>.Instance.FloatTip("道具数量不足", default(Vector2), default(Vector3), true, 1f, true, 0, 100, string.Empty, DirType.Up);
			}
		}
		else
		{
			// Release path: sends the pending count as one use and then resets it. It does nothing
			// when nothing is pending or when the pending count exceeds the owned count.
			if (this.m_nCount == 0)
			{
				return;
			}
			if (this.m_nCount > component.ProtoItemInfo.count)
			{
				return;
			}
			Singleton<ItemsCore>.Instance.ItemUsedHandler(component.ProtoItemInfo.template_id, this.m_nCount, this.m_pHerocore.mHeroInfo.template_id);
			this.m_nCount = 0;
		}
	}

	/// <summary>
	/// Shows the previewed level and bar, plus the box's remaining count, which is owned minus
	/// pending.
	/// </summary>
	private void SetHeroData(ItemBox itembox)
	{
		this.m_pLevel.text = this.m_pHerocore.mLevel.ToString();
		// When mExpMax is 0, the bar keeps its previous m_fExpBar value.
		if (this.m_pHerocore.mExpMax != 0)
		{
			this.m_fExpBar = (float)this.m_pHerocore.mExp / (float)this.m_pHerocore.mExpMax;
		}
		if (this.m_fExpBar >= 1f)
		{
			this.m_fExpBar = 1f;
		}
		this.m_pExpBar.value = this.m_fExpBar;
		this.itemcount = itembox.ProtoItemInfo.count - this.m_nCount;
		// At zero or below, the label is emptied and the box is disabled; this method never
		// re-enables it.
		itembox.Lab_Num.text = ((this.itemcount <= 0) ? string.Empty : this.itemcount.ToString());
		if (this.itemcount <= 0)
		{
			itembox.SetEnabled(false);
		}
	}
}
