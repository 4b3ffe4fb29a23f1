/// <summary>
/// 道具详细信息
/// </summary>
using UnityEngine;
using System.Collections.Generic;
using game.module.question;

/// <summary>
/// Detail pane for one bag item. ChangeData fills the top, centre and bottom sections from the
/// ItemBox's table data. The two buttons either open ItemFunctionPanel or route the item to its use
/// action.
/// </summary>
public class ItemDetail : MonoBehaviour
{
	public UILabel Lab_Name;
	public UILabel Lab_Num;
	public UILabel Lab_Price;
	public UILabel Lab_Attribute;
	public UILabel Lab_Desc;
	public UILabel Lab_Vent;
	public GameObject Obj_Desc;

	public Transform Obj_BtnContent;
	
	public UIButton Btn_Custom0;
	public UILabel Lbl_Custom0;
	public UIButton Btn_Custom1;
	public UILabel Lbl_Custom1;

	public Callback OnSelectedOldTabMenuHandler;

	private ItemBox _itemBox;
	private ProtoItemInfo _protoItemInfo;
	private ItemsTableData _itemsTableData;
	private bool _IsItemUse = false;

	/// <summary>
	/// Item types whose second button means use. These are exactly the types SetItemUse handles.
	/// Other types open the detail view instead.
	/// </summary>
	private List<int> useBtnList = new List<int>()
	{
		5,6,12,14,16
	};
	 
	 
	private void OnEnable()
	{
	}

	private void Start()
	{
		UIEventListener.Get(Btn_Custom0.gameObject).onClick = OnBtn_Custom0Handler;
		UIEventListener.Get(Btn_Custom1.gameObject).onClick = OnBtn_Custom1Handler;
	}

	private void OnDisable()
	{
	}

	public void ChangeData(ProtoItemInfo itemInfo)
	{
		if(_itemBox == null)
		{
			// The ItemBox is created once and reused by later ChangeData calls.
			_itemBox = Singleton<HudManager>.Instance.CreateItemBox(transform,new Vector3(-147,259,0),false);
		}
		_itemBox.ChangeData(itemInfo,GridItemNumType.None);

		// Table data and item info are read back from the ItemBox, not taken from the argument, so
		// every section uses what the box resolved.
		_itemsTableData = _itemBox.ItemsTableData;
		_protoItemInfo = _itemBox.ProtoItemInfo;

		InitTopUI();
		InitCenterUI();
		InitBottomUI();
	}

	private void InitTopUI()
	{
		Lab_Name.text = Locallanguage.Get(_itemsTableData.items.name);
		// NGUI colour tags give the caption and the count separate colours.
		Lab_Num.text = "[BBC7D8]"+Locallanguage.Get("sy_bag_01")+"[-] [FFFF00]"+_protoItemInfo.count+"[-]";
		Lab_Price.text = (_itemsTableData.items.price)+"";
	}

	private void InitCenterUI()
	{

		string attrContent = string.Empty;
		int index = 0;
		foreach(var item in _itemsTableData.attribute)
		{
			// Only attributes above zero are listed, one per line. The newline goes before every
			// entry except the first.
			if(item.Value > 0)
			{
				if(index > 0)
				{
					attrContent += "\n";
				}

				// Values below 1 are shown as percentages: 0.5 becomes "50%" and 12 stays "12".
				string value = item.Value < 1 ? (item.Value*100)+"%" : item.Value+"";

				attrContent += "[BBC7D8]"+GameAssistManager.GetAttributeName(item.Key)+"[-] [FFFF00]"+value+"[-]";
				index++;
			}
		}

		// With no positive attributes, the tips text is shown, replaced for types 3 and 13, and
		// the description block is hidden.
		if(attrContent ==  string.Empty)
		{
			Lab_Attribute.text = "[BBC7D8]"+Locallanguage.Get (_itemsTableData.items.tips)+"[-]";
			if(_itemsTableData.items.type == 3)
			{
				List<int> functionList = CFTools.AddIntList (_itemsTableData.items.function);
				// Type 3 reads the hero id from element 0 and the count from element 2 of the
				// function list, so the list needs at least three entries and FindHeroCore must
				// find that hero.
				int heroId =  functionList[0];
				int num = functionList[2];
				HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(heroId);
				string HeroName = Locallanguage.Get(heroCore.heroModel.name_id);
				Lab_Attribute.text = Locallanguage.GetFormat("it_11031001_03",HeroName,num,HeroName);
				Lab_Attribute.text = "[BBC7D8]"+Lab_Attribute.text+"[-]";
			}else if(_itemsTableData.items.type == 13)
			{
				Lab_Attribute.text = "[BBC7D8]"+Locallanguage.GetFormat("item_"+_itemsTableData.items.id+"_1",PlayerHeadFrameCore.GetFragmentNumberByFragmentId(_itemsTableData.items.id))+"[-]";
			}
			NGUITools.SetActive(Obj_Desc.gameObject,false);
			Lab_Vent.text = string.Empty;
		}
		else
		{
			Lab_Attribute.text = attrContent;
			// When tips text exists, the description shows tips and the vent line shows vent.
			// Otherwise the description shows vent and the vent line shows the item level.
			if(_itemsTableData.items.tips != string.Empty)
			{
				Lab_Desc.text = "[BBC7D8]"+Locallanguage.Get(_itemsTableData.items.tips)+"[-]";
				Lab_Vent.text = "[BBC7D8]"+Locallanguage.Get (_itemsTableData.items.vent)+"[-]";
			}
			else
			{
				Lab_Desc.text = "[BBC7D8]"+Locallanguage.Get (_itemsTableData.items.vent)+"[-]";
				Lab_Vent.text = "[BBC7D8]"+Locallanguage.Get("sy_bag_07")+_itemsTableData.items.lv+"[-]";
			}

			if(_itemsTableData.items.type == 15)
			{
				Obj_Desc.gameObject.SetActive(false);
			}
			else
			{
				Obj_Desc.gameObject.SetActive(true);
			}


		}

		float descY = 0;
		// Labels shorter than 210 put the description at y -80. Taller labels put it just below
		// the attribute text. For example, a label at y 100 with height 250 gives -150.
		if(Lab_Attribute.localSize.y < 210)
		{
			descY = -80;
		}
		else
		{
			descY = -Lab_Attribute.localSize.y + Lab_Attribute.transform.localPosition.y;
		}

        Obj_Desc.transform.localPosition = new Vector3(Obj_Desc.transform.localPosition.x,descY,Obj_Desc.transform.localPosition.z); 
	}

	private void InitBottomUI()
	{
		Lbl_Custom0.text = Locallanguage.Get("sy_bag_06");

		// The second button's caption and action depend on whether the item type is in useBtnList.
		if(useBtnList.Contains(_itemsTableData.items.type))
		{
			_IsItemUse = true;
			Lbl_Custom1.text = Locallanguage.Get("sy_bag_03");
		}
		else
		{
			_IsItemUse = false;
			Lbl_Custom1.text = Locallanguage.Get("sy_bag_02");
		}
	}

	private void OnBtn_Custom0Handler(GameObject go)
	{
		//出售
		ItemFunctionPanel.Instance.Show(_protoItemInfo,ItemFuncType.SellContent,false,true);
	}

	private void OnBtn_Custom1Handler(GameObject go)
	{
		//派遣按钮or赠送按钮
		if(_IsItemUse)
		{
			SetItemUse();
		}
		else
		{
			ItemFunctionPanel.Instance.Show(_protoItemInfo,ItemFuncType.DetailContent,false,true);
		}
	}

	private void SetItemUse() 
	{
		//点击派遣（使用）按钮
		switch(_itemsTableData.items.type)
		{
		case 5://自定义称号
			UnityEngine.Debug.Log("打开英雄面板");
			UIManager.mInstance.Close(HudType.BagPanel,PanelCloseType.None);

			// The Bag module's backtrack callback is set before switching parts, so
			// OnSelectedOldTabMenuHandler is attached to the return to the bag.
			Singleton<BacktrackManager>.Instance.GetModuleStatus(PartType.Bag).OnCallbackHanlder = OnSelectedOldTabMenuHandler;

			Singleton<GameStatus>.Instance.Go(PartType.HeroTavern,_protoItemInfo);
			break;
		case 6://好友度礼包
		{
			int level = Singleton<OtherCore>.Instance.GetInt(OtherRatioType.heroAssist_lock);
			// Players below the configured level get a floating tip, and the bag stays open.
			if(level > NetData.mPlayerData.mLevel)
			{
				Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.GetFormat("st_help_01_8",level));
				return;
			}

			UnityEngine.Debug.Log("打开好友度面板");
			UIManager.mInstance.Close(HudType.BagPanel,PanelCloseType.None);
			Singleton<BacktrackManager>.Instance.GetModuleStatus(PartType.Bag).OnCallbackHanlder = OnSelectedOldTabMenuHandler;
			Singleton<GameStatus>.Instance.Go(PartType.HeroAssist,_protoItemInfo);
		}
			break;
		case 12://体力卷
			// Using the item would push energy over the limit, for example 110 + 50 against 150,
			// so a confirmation appears and only Yes uses it. Both paths use the item's whole
			// count at once.
			if((NetData.mPlayerData.mEnergy + _itemsTableData.items.value) > Singleton<OtherCore>.Instance.GetInt(OtherRatioType.TiliMaxLimit))
			{
				Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("co_153"),
				                                            (AlertBtnType alertBtnType) =>
				                                            {
					if(alertBtnType != AlertBtnType.Yes)
					{
						return;
					}
					Singleton<ItemsCore>.Instance.ItemUsedHandler(_protoItemInfo.template_id,_protoItemInfo.count,-1);
				});
			}
			else
			{
				Singleton<ItemsCore>.Instance.ItemUsedHandler(_protoItemInfo.template_id,_protoItemInfo.count,-1);
			}
			break;
		case 14:
			// Type 14 is used straight away, with no check, for its whole count.
			Singleton<ItemsCore>.Instance.ItemUsedHandler(_protoItemInfo.template_id,_protoItemInfo.count,-1);
			break;
		case 16://符文药水
		{
			int level = Singleton<OtherCore>.Instance.GetInt(OtherRatioType.RunePotionLV);
			// The same level gate as type 6, but against the rune potion level and with its own
			// tip.
			if(level > NetData.mPlayerData.mLevel)
			{
				Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.GetFormat("sy_fw_10",level));
				return;
			}
			UIManager.mInstance.Close(HudType.BagPanel,PanelCloseType.None);
			Singleton<BacktrackManager>.Instance.GetModuleStatus(PartType.Bag).OnCallbackHanlder = OnSelectedOldTabMenuHandler;
			Singleton<GameStatus>.Instance.Go(PartType.RuneFusion,_protoItemInfo);	
		}
			break;
		}
	}
}
