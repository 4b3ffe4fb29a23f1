/*
 * Shows a panel of bag fragments that can be composed, lets the player pick one and a quantity,
 * and sends a compose request. ChangeData builds three tabs (all, equipment fragments, scroll
 * fragments), and each tab rebuilds the icon grid through CreateMaterial. CreateMaterial filters
 * the bag, sorts it, and splits large stacks. Clicking an icon fills the chip fields,
 * GetNameNumber computes totals, and SetNameNumber refreshes the labels and buttons 0.05 seconds
 * later. After the server's compose message, ResetUIOnHandler plays the result animation and
 * reselects an icon. FuMoCore.goMaterialList is filled in the same order as infoList, so index i
 * in one matches index i in the other.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using game.module.question;
using game.module.equip;

public class Synthesis : MonoBehaviour
{
	public GameObject GoEffect;
	public TabMenu tabMenuManager;
	
	// 材料显示管理
	public HeChengMaterial goMaterialIcon;
	public UIGrid materialGrid;
	
	// 材料相关:名字+所拥有数量/所需要数量
	public UILabel lbl_Name;
	public UILabel lbl_CountHave;
	public UILabel lbl_CountNeed;
	public UILabel lbl_GoldCount;
	public UILabel lbl_SelectedCount;
	public UISprite Spr_Gold;
	
	// 装备图标显示
	public GameObject GoEquip;
    public ItemBox _itemBox;
	public GameObject Effect_UI_Piececombine;

	// 物品图标ProtoItemInfo
	private ProtoItemInfo itemInfo;			// 图标ProtoItemInfo
	private HeChengMaterial _goMaterialIcon;// 点击的物品图标
	// 名称+数量
	private string name;					// 附魔出品名称
	private int chipTemplate_id;			// 加成卷轴
	private int chipCountHave;				// 加成卷轴所拥有
	private int OneChipCountNeed;			// 可以合成一件出品所需要的加成卷轴数量
	private int chipCountNeed;				// 加成卷轴所需要
	private int OneHeChengGold;				// 可以合成一件出品所需要的金币数量
	private int heChengGold;				// 金币数量
	/// <summary>
	/// Template id of the finished item, taken from the first entry that
	/// HeChengCore.FindMaterialMap returns for the selected fragment; it keys both the item table
	/// and the compose table.
	/// </summary>
	private int intactTemplate_id;			// 附炼出品
	// 选择个数
	private int chipSelectedCount;			// 附炼第几个材料
	// 记录材料
	private int _index;
	
	// 附魔个数
	public UIButton Btn_Jian;
	public UIButton Btn_Jia;
	public UIButton Btn_Max;
	public UIButton Btn_HeCheng;
	
	// 物品列表是否超过4行
	public UIPanel scrollView;
	public UIScrollView UISV;
	
	// 点击附魔材料引发bug
	public bool isCountLeave;
	// 防止连续点击合成按键
	public bool canHeChengBtnClick;
	// 点击的装备材料是否存在
	private int equipTemplate_id;
	/// <summary>
	/// Seconds left in the compose animation, counted down by SetEffectTIme; MaterialOnHandler uses
	/// it as the delay before hiding GoEquip.
	/// </summary>
	public float EffectTimeLeft;
	
	// 第一次选择材料
	public bool isFirstTime;

	// 临时容器
	List<ProtoItemInfo> infoList = new List<ProtoItemInfo>();
	/// <summary>
	/// Fragments owned in at least the recipe's per-item amount; they are listed before
	/// infoNoCompoundList.
	/// </summary>
	List<ProtoItemInfo> infoCompoundList = new List<ProtoItemInfo>();		// 可合成的
	List<ProtoItemInfo> infoNoCompoundList = new List<ProtoItemInfo>();	// 不可合成的
	List<ProtoItemInfo> equipmentList = new List<ProtoItemInfo>();
	List<ProtoItemInfo> scrollList = new List<ProtoItemInfo>();
	List<ProtoItemInfo> tempList = new List<ProtoItemInfo>();
	
	List<ProtoItemInfo> orangeList = new List<ProtoItemInfo>();
	List<ProtoItemInfo> purpleList = new List<ProtoItemInfo>();
	List<ProtoItemInfo> blueList = new List<ProtoItemInfo>();
	List<ProtoItemInfo> greenList = new List<ProtoItemInfo>();
	List<ProtoItemInfo> whiteList = new List<ProtoItemInfo>();
	/// <summary>
	/// Live compose effect instances; they are reused across compose results and destroyed in
	/// OnDisable.
	/// </summary>
	List<GameObject> m_pEffectList = new List<GameObject>();
	
	void Start()
	{
		UIEventListener.Get(Btn_Jian.gameObject).onClick = BtnJian_OnClickHandler;
		UIEventListener.Get(Btn_Jia.gameObject).onClick = BtnJia_OnClickHandler;
		UIEventListener.Get(Btn_Max.gameObject).onClick = BtnMax_OnClickHandler;
		UIEventListener.Get(Btn_HeCheng.gameObject).onClick = BtnHeCheng_OnClickHandler;
	}
	
	void Update()
	{
	}

	void OnEnable()
	{
		// Subscriptions are paired with removals in OnDisable, so a hidden panel does not react to
		// bag or compose messages.
		Messenger.AddListener(MainChannel.Get("BagItemsChanged"), RefreshBagItemsOnHandler);
		Messenger<FuMoHeChengMsg>.AddListener(FuMoChannel.Get(FuMoMsg.FuMoHeCheng), ResetUIOnHandler);
		// All four buttons start disabled until an icon is clicked.
		SetButtonShow();
		
		GoEquip.SetActive(false);
    }
    
    void OnDisable()
    {
		Messenger.RemoveListener(MainChannel.Get("BagItemsChanged"), RefreshBagItemsOnHandler);
		Messenger<FuMoHeChengMsg>.RemoveListener(FuMoChannel.Get(FuMoMsg.FuMoHeCheng), ResetUIOnHandler);

		ClearFuMoEffect();
	}

	public void ChangeData(int tabMenuIndex)
    {
		// A nonzero tab index is forwarded to SelectByIndex below; for index 0 this method makes
		// no selection call of its own.
		tabMenuManager.InitUI(PartType.Compose, 1, new string[] { Locallanguage.Get("sy_tower_11"), Locallanguage.Get("sy_bag_11"), Locallanguage.Get("sy_bag_21") },
			SetSelectedTabMenu);
		if (tabMenuIndex != 0)
		{
			tabMenuManager.SelectByIndex(tabMenuIndex);
		}
    }

	void SetButtonShow()
	{
		Btn_Jia.isEnabled = false;
		PictureGrayOrBright.GrayNoBlue(Btn_Jia.gameObject);
		Btn_Jian.isEnabled = false;
		PictureGrayOrBright.GrayNoBlue(Btn_Jian.gameObject);
		Btn_Max.isEnabled = false;
		PictureGrayOrBright.GrayNoBlue(Btn_Max.gameObject);
		Btn_HeCheng.isEnabled = false;
		PictureGrayOrBright.GrayNoBlue(Btn_HeCheng.gameObject);
	}

	void SetSelectedTabMenu(int index)
	{
		switch (index)
		{
			// 全部材料
			case 0:
				isFirstTime = true;
				
				// 创建材料
				CreateMaterial(0);

				// Clears the highlight on every freshly created icon so only the auto-click that
				// follows can mark one.
				for (int i = 0; i < Singleton<FuMoCore>.Instance.goMaterialList.Count; i++)
				{
					Singleton<FuMoCore>.Instance.goMaterialList[i].SetSelected(false);
				}
				// Runs the grid reset through TimerAction first, then the default click after 0.05
				// seconds, so the icons exist and are positioned before one is clicked.
				SingletonUnity<TimerAction>.Instance.DoAction(0f, SetScrollView);
				SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetFirstShowMaterialClick);
				
				break;
			// 装备材料
			case 1:
				isFirstTime = true;
				
				CreateMaterial(1);
				for (int i = 0; i < Singleton<FuMoCore>.Instance.goMaterialList.Count; i++)
				{
					Singleton<FuMoCore>.Instance.goMaterialList[i].SetSelected(false);
				}
				SingletonUnity<TimerAction>.Instance.DoAction(0f, SetScrollView);
				SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetFirstShowMaterialClick);
				break;
			// 附魔材料
			case 2:
				isFirstTime = true;
				
				CreateMaterial(2);
				for (int i = 0; i < Singleton<FuMoCore>.Instance.goMaterialList.Count; i++)
				{
					Singleton<FuMoCore>.Instance.goMaterialList[i].SetSelected(false);
				}
				SingletonUnity<TimerAction>.Instance.DoAction(0f, SetScrollView);
				SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetFirstShowMaterialClick);
				break;
			default:
				break;
		}
	}
	
	void SetScrollView()
	{
		// Puts the clipped panel back at its fixed start position with zero clip offset, so a new
		// list always opens scrolled to the top.
		UISV.ResetPosition();
		
		scrollView.transform.localPosition = new Vector3(-252f, 184f, 0);
		scrollView.clipOffset = new Vector2(0, 0);
		
		materialGrid.Reposition();
	}

	void CreateMaterial(int index)
	{
		// _index is remembered so RefreshBagItemsOnHandler can rebuild the same tab after the bag
		// changes.
		_index = index;
		// Old icons are destroyed before new ones are added, keeping goMaterialList aligned
		// one-to-one with the new infoList.
		ClearMaterial();
		switch (index)
		{
			// 全部材料
			case 0:
				// FindAll returns a new list, so the later sorting and splitting never reorder the
				// player's bag list itself.
				infoList = NetData.mPlayerData.list_Bags.FindAll(A =>
				{
					ItemsTableData item = Singleton<ItemsCore>.Instance.GetData(A.template_id);
					ItemType type = (ItemType)item.items.type;
					if (type == ItemType.ScrollFragment || type == ItemType.EquipFragment)
						return true;
					return false;
				});
				
				// 全部材料排序
				SortByMaterialNumberAll(0);
				break;
			// 装备材料
			case 1:
				infoList = NetData.mPlayerData.list_Bags.FindAll(A =>
				{
					ItemsTableData item = Singleton<ItemsCore>.Instance.GetData(A.template_id);
					ItemType type = (ItemType)item.items.type;
					if (type == ItemType.EquipFragment)
						return true;
					return false;
				});
				
				// 全部材料排序
				SortByMaterialNumberAll(1);
				break;
			// 附魔材料
			case 2:
				infoList = NetData.mPlayerData.list_Bags.FindAll(A =>
				{
					ItemsTableData item = Singleton<ItemsCore>.Instance.GetData(A.template_id);
					ItemType type = (ItemType)item.items.type;
					if (type == ItemType.ScrollFragment)
						return true;
					return false;
				});
				
				// 全部材料排序
				SortByMaterialNumberAll(2);
				break;
			default:
				break;
		}
		
		// 材料个数大于999而产生的bug.一个材料列9个材料显示
		MaterialPilingSeparately(infoList);

		for (int i = 0; i < infoList.Count; i++)
		{
			// Each icon gets its position i, and MaterialOnHandler is attached so that clicks come
			// back to this panel.
			HeChengMaterial chengMaterial = Instantiate(goMaterialIcon) as HeChengMaterial;
			chengMaterial.ChangeData(infoList[i], i);
			chengMaterial.MaterialOnHandler = MaterialOnHandler;
			chengMaterial.transform.parent = materialGrid.transform;
			chengMaterial.transform.localScale = Vector3.one;
			chengMaterial.gameObject.SetActive(true);
			
			Singleton<FuMoCore>.Instance.goMaterialList.Add(chengMaterial);
		}
		materialGrid.Reposition();

		// The count labels and gold sprite stay hidden until MaterialOnHandler shows them for a
		// selection.
		lbl_CountHave.gameObject.SetActive(false);
		lbl_CountNeed.gameObject.SetActive(false);
		lbl_SelectedCount.gameObject.SetActive(false);
		Spr_Gold.gameObject.SetActive(false);
	}

	// 第一次进入时默认的材料点击
	void SetFirstShowMaterialClick()
	{
		// On an empty list nothing is selected and the buttons stay disabled.
		if( infoList.Count <= 0 )
			return;
		
		// If FindMaterial is false, equipTemplate_id keeps its value from an earlier call.
		if( Singleton<HeChengCore>.Instance.FindMaterial(infoList[0].template_id) )
		{
			List<int> list = null;
			list = Singleton<HeChengCore>.Instance.FindMaterialMap(infoList[0].template_id);
			equipTemplate_id = list[0];
		}
		
		// 排序第一个为符合合成条件的
		if (infoList[0].count >= CTable<int, HeChengModel, HeChengList>.Find(equipTemplate_id).number)
		{
			Singleton<FuMoCore>.Instance.goMaterialList[0].Material_OnClickAuto();
		}
	}
	
	// 0全部材料排序
	void SortByMaterialNumberAll(int index)
	{
		// Both lists are fields, so they are cleared on every call.
		infoCompoundList.Clear();
		infoNoCompoundList.Clear();
		for (int i = 0; i < infoList.Count; i++)
		{
			// A fragment for which FindMaterial is false goes into neither list, so it does not
			// appear in the rebuilt infoList.
			if (Singleton<HeChengCore>.Instance.FindMaterial(infoList[i].template_id))
			{
				List<int> list = null;
				list = Singleton<HeChengCore>.Instance.FindMaterialMap(infoList[i].template_id);
				int index1 = list[0];

				// Example: recipe number 10 with count 12 puts the fragment in the composable
				// list, while count 7 puts it in the other list.
				if (infoList[i].count >= CTable<int, HeChengModel, HeChengList>.Find(index1).number)
				{
					infoCompoundList.Add(infoList[i]);
				}
				else
				{
					infoNoCompoundList.Add(infoList[i]);
				}
			}
		}

		// Tab 0 mixes both fragment kinds, so it groups them by type before quality; tabs 1 and 2
		// hold one kind each and sort by quality only.
		switch (index)
		{
			case 0:
				SortByMaterialTypeAll(infoCompoundList);
				SortByMaterialTypeAll(infoNoCompoundList);
				break;
			case 1:
				SortByMaterialQualityAll(infoCompoundList);
				SortByMaterialQualityAll(infoNoCompoundList);
				break;
			case 2:
				SortByMaterialQualityAll(infoCompoundList);
				SortByMaterialQualityAll(infoNoCompoundList);
				break;
			default:
				break;
		}

		// infoList is rebuilt in place: composable fragments first, then the rest.
		infoList.Clear();
		for (int i = 0; i < infoCompoundList.Count; i++)
		{
			infoList.Add(infoCompoundList[i]);
		}
		for (int i = 0; i < infoNoCompoundList.Count; i++)
		{
			infoList.Add(infoNoCompoundList[i]);
		}
	}
	
	// 材料个数大于999.分开
	void MaterialPilingSeparately(List<ProtoItemInfo> protoItemList)
	{
		// This local list shadows the field of the same name. PilingSeparately appends to the
		// field, and the field is cleared after each AddRange so the next stack does not repeat
		// earlier pieces.
		List<ProtoItemInfo> tempList = new List<ProtoItemInfo>();
		for (int i = 0; i < protoItemList.Count; i++)
		{
			tempList.AddRange( PilingSeparately(protoItemList[i]) );
			this.tempList.Clear();
		}
		protoItemList.Clear();
		// The input list is replaced in place, so the caller's infoList now holds the split
		// copies.
		protoItemList.AddRange(tempList);
		tempList = null;
	}
	
	List<ProtoItemInfo> PilingSeparately(ProtoItemInfo protoItemInfo)
	{
		// Builds new ProtoItemInfo objects that copy only count, id and template_id.
		ProtoItemInfo ProtoItemInfo = new ProtoItemInfo();
		ProtoItemInfo.count = protoItemInfo.count;
		ProtoItemInfo.id = protoItemInfo.id;
		ProtoItemInfo.template_id = protoItemInfo.template_id;
		// Example: a count of 2500 becomes pieces of 999 and 999 followed by the remainder 502,
		// all with the same id and template_id.
		while(ProtoItemInfo.count > 999)
		{
			ProtoItemInfo _ProtoItemInfo = new ProtoItemInfo();
			
			ProtoItemInfo.count -= 999;
			_ProtoItemInfo.count = 999;
			_ProtoItemInfo.id = ProtoItemInfo.id;
			_ProtoItemInfo.template_id = ProtoItemInfo.template_id;
			tempList.Add(_ProtoItemInfo);
		}
		tempList.Add(ProtoItemInfo);
		
		return tempList;
	}
	
	// 全部材料.通过类型排序
	void SortByMaterialTypeAll(List<ProtoItemInfo> templateInfoList)
	{
		equipmentList.Clear();
		scrollList.Clear();
		for (int i = 0; i < templateInfoList.Count; i++)
		{
			// Entries whose table type is 10 go in the first group; every other type goes in the
			// second.
			if (CTable<int, ItemsModel, ItemsList>.Find(templateInfoList[i].template_id).type == 10)
			{
				equipmentList.Add(templateInfoList[i]);
			}
			else
			{
				scrollList.Add(templateInfoList[i]);
			}
		}
		// Each type group is sorted by quality before the groups are joined.
		SortByMaterialQualityAll(equipmentList);
		SortByMaterialQualityAll(scrollList);

		templateInfoList.Clear();
		for (int i = 0; i < equipmentList.Count; i++)
		{
			templateInfoList.Add(equipmentList[i]);
		}
		for (int i = 0; i < scrollList.Count; i++)
		{
			templateInfoList.Add(scrollList[i]);
		}
	}
	
	// 全部材料.通过品质排序
	void SortByMaterialQualityAll(List<ProtoItemInfo> templateInfoList)
	{
		// These buckets are shared fields, so a nested call would overwrite them; each call clears
		// them first.
		orangeList.Clear();
		purpleList.Clear();
		blueList.Clear();
		greenList.Clear();
		whiteList.Clear();
		for (int i = 0; i < templateInfoList.Count; i++)
		{
			// Buckets run from quality 4 down to 0; an entry with any other quality value is put
			// in no bucket and is not added back to the list.
			if (CTable<int, ItemsModel, ItemsList>.Find(templateInfoList[i].template_id).quality == 4)
			{
				orangeList.Add(templateInfoList[i]);
			}
			if (CTable<int, ItemsModel, ItemsList>.Find(templateInfoList[i].template_id).quality == 3)
			{
				purpleList.Add(templateInfoList[i]);
			}
			if (CTable<int, ItemsModel, ItemsList>.Find(templateInfoList[i].template_id).quality == 2)
			{
				blueList.Add(templateInfoList[i]);
			}
			if (CTable<int, ItemsModel, ItemsList>.Find(templateInfoList[i].template_id).quality == 1)
			{
				greenList.Add(templateInfoList[i]);
			}
			if (CTable<int, ItemsModel, ItemsList>.Find(templateInfoList[i].template_id).quality == 0)
			{
				whiteList.Add(templateInfoList[i]);
			}
		}
		
		// 根据template_id进行排序
		SortByMaterialIdAll(orangeList);
		SortByMaterialIdAll(purpleList);
		SortByMaterialIdAll(blueList);
		SortByMaterialIdAll(greenList);
		SortByMaterialIdAll(whiteList);
		
		templateInfoList.Clear();
		for (int i = 0; i < orangeList.Count; i++)
		{
			templateInfoList.Add(orangeList[i]);
		}
		for (int i = 0; i < purpleList.Count; i++)
		{
			templateInfoList.Add(purpleList[i]);
		}
		for (int i = 0; i < blueList.Count; i++)
		{
			templateInfoList.Add(blueList[i]);
		}
		for (int i = 0; i < greenList.Count; i++)
		{
			templateInfoList.Add(greenList[i]);
		}
		for (int i = 0; i < whiteList.Count; i++)
		{
			templateInfoList.Add(whiteList[i]);
		}
	}
	
	// 全部材料.通过id排序
	void SortByMaterialIdAll(List<ProtoItemInfo> templateInfoList)
	{
		// Selection sort on ascending template_id. Example: ids 30, 10, 20 become 10, 20, 30 after
		// two swaps. Entries with equal ids may change order.
		if(templateInfoList.Count != 0)
		{
			int index;
			for(int i = 0; i < templateInfoList.Count - 1; i++)
			{
				index = i;
				for(int j = i + 1; j < templateInfoList.Count; j++)
				{
					if(templateInfoList[j].template_id < templateInfoList[index].template_id)
					{
						index = j;
					}
				}
				
				ProtoItemInfo temp = templateInfoList[index];
				templateInfoList[index] = templateInfoList[i];
				templateInfoList[i] = temp;
			}
		}
	}
	
	// 清除材料
	public void ClearMaterial()
	{
		// Destroys the icon objects that goMaterialList holds, then empties the list, so a rebuild
		// never leaves stale icons in the grid.
		for (int i = 0; i < Singleton<FuMoCore>.Instance.goMaterialList.Count; i++)
		{
			Destroy(Singleton<FuMoCore>.Instance.goMaterialList[i].gameObject);
		}
		Singleton<FuMoCore>.Instance.goMaterialList.Clear();
		
		// Resets the shared bag order counter in FuMoCore each time the list is cleared.
		Singleton<FuMoCore>.Instance.heChengBagOrder = 0;
	}
	
	// 点击列表材料引发的事务
	void MaterialOnHandler(HeChengMaterial goMaterialIcon)
	{
		lbl_Name.gameObject.SetActive(true);
		lbl_CountHave.gameObject.SetActive(true);
		lbl_CountNeed.gameObject.SetActive(true);
		lbl_SelectedCount.gameObject.SetActive(true);
		Spr_Gold.gameObject.SetActive(true);

		// Any click enables all four buttons; SetNameNumber then disables the ones that do not
		// apply.
		Btn_HeCheng.isEnabled = true;
		PictureGrayOrBright.Normal(Btn_HeCheng.gameObject);
		Btn_Jia.isEnabled = true;
		PictureGrayOrBright.Normal(Btn_Jia.gameObject);
		Btn_Jian.isEnabled = true;
		PictureGrayOrBright.Normal(Btn_Jian.gameObject);
		Btn_Max.isEnabled = true;
		PictureGrayOrBright.Normal(Btn_Max.gameObject);
		
		// 重新选择材料时，材料小图标延时消失
		if (!isFirstTime)
		{
			if (_goMaterialIcon.ItemInfo.template_id != goMaterialIcon.ItemInfo.template_id)
			{
				// Switching to a different fragment hides the result icon after the time left in
				// the current effect, rather than at once.
				SingletonUnity<TimerAction>.Instance.DoAction(EffectTimeLeft, SetGoEquipUnShow);
			}
		}
		_goMaterialIcon = goMaterialIcon;
		isFirstTime = false;
		
		chipTemplate_id = _goMaterialIcon.ItemInfo.template_id;
		chipCountHave = _goMaterialIcon.ItemInfo.count;
		if( Singleton<HeChengCore>.Instance.FindMaterial(chipTemplate_id) )
		{
			List<int> list = null;
			list = Singleton<HeChengCore>.Instance.FindMaterialMap(chipTemplate_id);
			intactTemplate_id = list[0];
		}
		// Each new selection starts at a quantity of 1.
		chipSelectedCount = 1;
		
		GetNameNumber();
		// The labels update 0.05 seconds later; the totals are already computed by GetNameNumber.
		SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetNameNumber);
	}

	// 为啥不直接关闭?因为要延时.
	void SetGoEquipUnShow()
	{
		GoEquip.SetActive(false);
	}

	// 生成装备
	void CreateEquip()
	{
		// Cancels any pending hide, so a new result is not hidden by a delay scheduled earlier.
		SingletonUnity<TimerAction>.Instance.RemoveAction(SetGoEquipUnShow);
		if (_itemBox == null)
        {
            // The item box is created once, under GoEquip, and reused for later results.
            _itemBox = Singleton<HudManager>.Instance.CreateItemBox(GoEquip.transform, new Vector3(), false);
        }
		// itemInfo is the selected fragment entry that RefreshBagItemsOnHandler looks for in the
		// rebuilt list.
		itemInfo = _goMaterialIcon.ItemInfo;
        _itemBox.ChangeData(intactTemplate_id, chipSelectedCount, GridItemNumType.Custom);
	}

	// 名称+个数.复合加成从CTable中取数值;复合装备、第二次点击后从消息中拿回来的数据中取数值
	void GetNameNumber()
	{
		// 装备名称+个数
		ItemsModel itemsModel = CTable<int, ItemsModel, ItemsList>.Find(intactTemplate_id);
		// 加成+个数
		HeChengModel heChengModel = CTable<int, HeChengModel, HeChengList>.Find(intactTemplate_id);
		// Example: gold 500 and number 10 per item with 3 selected give heChengGold 1500 and
		// chipCountNeed 30.
		OneHeChengGold = heChengModel.gold;
		OneChipCountNeed = heChengModel.number;
		heChengGold = OneHeChengGold * chipSelectedCount;
		chipCountNeed = OneChipCountNeed * chipSelectedCount;

		name = Locallanguage.Get(itemsModel.name);
	}
	
	// 设置名称+个数
	void SetNameNumber()
	{
		lbl_Name.text = name;
		lbl_CountHave.text = chipCountHave.ToString();
		// The label shows the per-item requirement, while the red/green colour below compares
		// against the total for the whole selected quantity.
		lbl_CountNeed.text = "/" + OneChipCountNeed.ToString();
		lbl_GoldCount.text = heChengGold.ToString();
		lbl_SelectedCount.text = chipSelectedCount.ToString();
		
		// 数量不够.红色
		if (chipCountHave < chipCountNeed)
			lbl_CountHave.color = new Color(1f, 44f/255f, 28f/255f);
		else
			lbl_CountHave.color = new Color(168f/255f, 1f, 17f/255f);
		
		// 点击+按钮以后
		if ((chipSelectedCount + 1) * OneChipCountNeed > chipCountHave)
        {
			// 材料足够合成一次
			Btn_Jia.isEnabled = false;
			PictureGrayOrBright.GrayNoBlue(Btn_Jia.gameObject);
			Btn_Max.isEnabled = false;
			PictureGrayOrBright.GrayNoBlue(Btn_Max.gameObject);
        }
		else
		{
			Btn_Jia.isEnabled = true;
			PictureGrayOrBright.Normal(Btn_Jia.gameObject);
			Btn_Max.isEnabled = true;
			PictureGrayOrBright.Normal(Btn_Max.gameObject);
		}
			
		// A quantity of 1 is the minimum, so minus is disabled there.
		if (chipSelectedCount == 1)
		{
			Btn_Jian.isEnabled = false;
			PictureGrayOrBright.GrayNoBlue(Btn_Jian.gameObject);
		}
		else
		{
			Btn_Jian.isEnabled = true;
			PictureGrayOrBright.Normal(Btn_Jian.gameObject);
		}
	}

	// Btn_Jian引发的事务
	void BtnJian_OnClickHandler(GameObject go)
	{
		// Never lets the quantity drop below 1.
		if (chipSelectedCount > 1)
		{
			chipSelectedCount--;
			GetNameNumber();
			SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetNameNumber);
		}
	}

	// Btn_Jia引发的事务
	void BtnJia_OnClickHandler(GameObject go)
	{
		// Allows an increase while the current total requirement is still below the amount owned;
		// otherwise a tip is shown.
		if (chipSelectedCount * OneChipCountNeed < chipCountHave)
		{
			chipSelectedCount++;
			GetNameNumber();
			SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetNameNumber);
		}
		else
		{
			Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_fm_16"));
		}
	}

	// Btn_Max引发的事务
	void BtnMax_OnClickHandler(GameObject go)
	{
		// Integer division: owning 25 with 10 needed each gives 2; owning 7 gives 0, which is
		// raised to 1.
		chipSelectedCount = chipCountHave / OneChipCountNeed;
		if (chipSelectedCount == 0)
		{
			chipSelectedCount = 1;
		}
		GetNameNumber();
		SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetNameNumber);
	}
	
	// Btn_HeCheng引发的事务
	void BtnHeCheng_OnClickHandler(GameObject go)
	{
		// 防止连续点击合成
		if (canHeChengBtnClick)
		{
			// Materials are checked before gold, so a player short on both sees only the material
			// tip.
			if (chipCountHave < chipCountNeed)
			{
				SingletonUnity<GenerateTip>.Instance.ShowTip(Locallanguage.Get("sy_fm_16"), 1f, true, 1.0f, 28, true, true);
				Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_fm_16"));
			}
			else if (heChengGold > NetData.mPlayerData.mGold)
			{
				Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("807"));
			}
			else
			{
				Debug.Log("2");
				// The request carries only the quantity and the finished item's template id; the
				// reply arrives through the FuMoHeCheng message handled by ResetUIOnHandler.
				C2SHechengEquip c2SHeChengEquip = new C2SHechengEquip();
				c2SHeChengEquip.count = chipSelectedCount;
				c2SHeChengEquip.target_template_id = intactTemplate_id;
				Messenger<C2SHechengEquip>.Invoke(ClientNetEvent.C2SHechengEquip.ToString(), c2SHeChengEquip);
			}
			
			canHeChengBtnClick = false;
			SingletonUnity<TimerAction>.Instance.DoAction(0.5f, SetHeChengClick);
		}
	}
	void SetHeChengClick()
	{
		canHeChengBtnClick = true;
	}
	
	// 重新创建列表
	void RefreshBagItemsOnHandler()
	{
		
		// Rebuilds the current tab, then repositions the grid again 0.05 seconds later.
		CreateMaterial(_index);
		SingletonUnity<TimerAction>.Instance.DoAction(0.05f, materialGrid.Reposition);
		
		lbl_CountHave.gameObject.SetActive(true);
		lbl_CountNeed.gameObject.SetActive(true);
		lbl_SelectedCount.gameObject.SetActive(true);
		Spr_Gold.gameObject.SetActive(true);
		
		Btn_HeCheng.isEnabled = true;
		PictureGrayOrBright.Normal(Btn_HeCheng.gameObject);
		
		// The rebuilt infoList holds new copies from the split step; the stored itemInfo is looked
		// up in it, and the owned count becomes 0 when it is not found.
		if (!infoList.Contains(itemInfo))
		{
			chipCountHave = 0;
		}
		else
		{
			chipCountHave = itemInfo.count;
		}
	}
	
	// 找到点击后的物品(如果没找到默认选择第一个材料)
	void FindClickedMaterial()
	{
		if (infoList.Count <= 0)
			return;

		// equipTemplate_id is set from the first entry and used in the fallback checks below.
		if( Singleton<HeChengCore>.Instance.FindMaterial(infoList[0].template_id) )
		{
			List<int> list = null;
			list = Singleton<HeChengCore>.Instance.FindMaterialMap(infoList[0].template_id);
			equipTemplate_id = list[0];
		}

		isCountLeave = false;
		for (int i = 0; i < infoList.Count; i++)
		{
			// Matches the old selection by template_id, and goMaterialList[i] is clicked because
			// its index matches infoList[i].
			if (_goMaterialIcon.ItemInfo.template_id == infoList[i].template_id)
			{
				// 之前点击的物品还存在于背包中.刷新直接点击
				isCountLeave = true;
				// OneChipCountNeed here still holds the requirement of the selection made before
				// the rebuild.
				if (infoList[i].count >= OneChipCountNeed)
				{
					Singleton<FuMoCore>.Instance.goMaterialList[i].Material_OnClickAuto();
				}
				else
				{
					// 排第一个效果
					if (infoList[0].count >= CTable<int, HeChengModel, HeChengList>.Find(equipTemplate_id).number)
					{
						Singleton<FuMoCore>.Instance.goMaterialList[0].Material_OnClickAuto();
					}
					else
					{
						// Clicking and then deselecting the first icon fills the selection fields;
						// SetUnclick then blanks the labels and disables the buttons.
						Singleton<FuMoCore>.Instance.goMaterialList[0].Material_OnClickAuto();
						Singleton<FuMoCore>.Instance.goMaterialList[0].SetSelected(false);
						SingletonUnity<TimerAction>.Instance.DoAction(0.1f, SetUnclick);
					}
				}
				return;
			}
		}

		// 背包中不存在
		if (!isCountLeave)
		{
			if (infoList[0].count >= CTable<int, HeChengModel, HeChengList>.Find(equipTemplate_id).number)// 排第一个效果
			{
				Singleton<FuMoCore>.Instance.goMaterialList[0].Material_OnClickAuto();
			}
			else
			{
				Singleton<FuMoCore>.Instance.goMaterialList[0].Material_OnClickAuto();
				Singleton<FuMoCore>.Instance.goMaterialList[0].SetSelected(false);
				SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetUnclick);
			}
		}
	}
	
	// 取消点击状态
	void SetUnclick()
	{
		// Blanks the text instead of hiding the name and count labels; only the selected-count
		// label and gold sprite are hidden.
		lbl_Name.text = string.Empty;
		lbl_CountHave.text = string.Empty;
		lbl_CountNeed.text = string.Empty;
		lbl_SelectedCount.gameObject.SetActive(false);
		
		Btn_Jian.isEnabled = false;
        PictureGrayOrBright.GrayNoBlue(Btn_Jian.gameObject);
		Btn_Jia.isEnabled = false;
		PictureGrayOrBright.GrayNoBlue(Btn_Jia.gameObject);
		Btn_Max.isEnabled = false;
		PictureGrayOrBright.GrayNoBlue(Btn_Max.gameObject);
		Btn_HeCheng.isEnabled = false;
		PictureGrayOrBright.GrayNoBlue(Btn_HeCheng.gameObject);

		Spr_Gold.gameObject.SetActive(false);
	}

	// 合成附魔引发的事务
	void ResetUIOnHandler(FuMoHeChengMsg fuMoHeChengMsg)
	{
		// Recomputes totals before CreateEquip so that the item box uses the current template id
		// and quantity.
		GetNameNumber();
		
		// 装备图集显示.会延时消失
		CreateEquip();
		// 界面特效.附魔石...
		FuMoStarEffect();
		// 显示装备
		ShowEquipment();
		TimerCount();
		// 延迟已解决附魔服务器回来在做
		SingletonUnity<TimerAction>.Instance.DoAction(0.3f, FindClickedMaterial);
	}
	
	
	void TimerCount()
	{
		EffectTimeLeft = 3;
		// Ticks every 0.1 seconds, so the 3 seconds run out after about 30 ticks.
		Singleton<TimerInterval>.Instance.Add("TimerCountOnHandler", SetEffectTIme, 0.1f, 0f);
	}
	
	void SetEffectTIme()
	{
		// Once less than 0.1 is left, the interval timer is cleared instead of letting the value
		// go below zero.
		if (EffectTimeLeft >= 0.1f)
		{
			EffectTimeLeft -= 0.1f;
		}
		else
		{
			Singleton<TimerInterval>.Instance.Clear(SetEffectTIme);
		}
	}
	
	// 显示装备
	void ShowEquipment()
	{
		// Starts at 1.5 times size and shrinks to normal over 3 seconds, the same length as
		// EffectTimeLeft.
		GoEquip.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		GoEquip.SetActive(true);
		
		iTween.ScaleTo(GoEquip.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 3f));
	}
	
	// 销毁附魔特效
	void ClearFuMoEffect()
	{
		if (m_pEffectList.Count > 0)
		{
			for (int i = 0; i < m_pEffectList.Count; i++)
			{
				Destroy(m_pEffectList[i]);
			}
			m_pEffectList.Clear();
		}
	}
	
	// 附魔特效
	void FuMoStarEffect()
	{

		// Existing effects are replayed by resetting their FXBase time to 3. A destroyed entry
		// clears the whole list, which also ends the loop, so a new effect is created below.
		if (m_pEffectList.Count > 0)
		{
			for (int i = 0; i < m_pEffectList.Count; i++)
			{
				if (null != m_pEffectList[i])
				{
					FXBase singleFx = m_pEffectList[i].GetComponent<FXBase>();
					singleFx.time = 3f;
					singleFx.Reset();
				}
				else
				{
					m_pEffectList.Clear();
				}
			}
		}

		if (m_pEffectList.Count <= 0)
		{
			GameObject fuMoStarEffect = Instantiate(Effect_UI_Piececombine) as GameObject;
			fuMoStarEffect.transform.parent = GoEffect.transform.parent;
			// The new effect is placed under GoEffect's parent at GoEffect's local position and
			// given ChangeChildrenRenderQ and an FXBase with a 3-second time.
			fuMoStarEffect.transform.localScale = new Vector3(300f, 300f, 300f);
			fuMoStarEffect.transform.localPosition = GoEffect.transform.localPosition;
			fuMoStarEffect.AddComponent<ChangeChildrenRenderQ>();
			FXBase singleFx = fuMoStarEffect.AddComponent<FXBase>();
			singleFx.time = 3f;
			fuMoStarEffect.SetActive(true);
			m_pEffectList.Add(fuMoStarEffect);
		}
	}
}
