/*
 * Shows an item's tip from its item id: an icon box, the name, the owned count, the sell price and
 * a description chosen by item type. Either ChangeData overload stores the id and calls InitUI.
 * InitUI clears the labels, loads the item's table data, reuses or creates the icon box, fills the
 * common labels and hands off to DifferentTypeItem. That method writes the type-specific text and
 * then works out the width and height that the manager reads through Width and Height when placing
 * the tip.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemTips : ItemTipsBase ,IItemTips
{
	public UISprite Spr_Bg;
	public UILabel Lab_Name;
	public UILabel Lab_Count;
	public UILabel Lab_Money;
    public UISprite Spr_Money;
	public UILabel Lab_Lv;
	public UILabel Lab_Status;
	public UISprite Spr_Line;
	public UILabel Lab_Desc;
	public Transform Obj_Items;
    
    private int _id;
    private int _heroId;
    private int _totalCount;
    private ItemBox _itemBox;
    private ItemsTableData _ItemsTableData;


    /// <summary>
    /// These are set only at the end of DifferentTypeItem, so Width and Height read 0 until the
    /// first ChangeData.
    /// </summary>
    private float _Height;
    private float _width;

   
    public override void ChangeData(object info)
    {
        base.ChangeData(info);
        _id = (int)info;


        InitUI();
    }

    public override float Height
    {
        get { return _Height; }
    }

    public override float Width
    {
        get { return _width; }
    }

    /// <summary>
    /// Does the same as the object overload but skips the base call, for callers that already hold
    /// the id as an int.
    /// </summary>
    public void ChangeData(int id)
    {
        _id = id;
        InitUI();
    }

    public override void OnBaseStart()
    {
        base.OnBaseStart();

    }

	private void InitUI() 
    {      
        InitDefault();
        
        _ItemsTableData = Singleton<ItemsCore>.Instance.GetData(_id);

        // The icon box is created once per tip and re-filled on later calls.
        if (_itemBox == null)
        {
            _itemBox = HudManager.Instance.CreateItemBox(this.transform, new Vector3(45, -55, 0), true);
        }

        _itemBox.ChangeData(_id, 0, GridItemNumType.None);

        Lab_Name.text = GetColorStr(Locallanguage.Get(_ItemsTableData.items.name));
        Lab_Count.text = GetColorStr(Locallanguage.Get("sy_bag_01")+ Singleton<ItemsCore>.Instance.GetItemCount(_id));
        Lab_Money.text = GetColorStr(_ItemsTableData.items.price + "", "ffd118");

        DifferentTypeItem();
        SetPosition();
	}

    private void InitDefault()
    {
        Lab_Name.text = string.Empty;
        Lab_Count.text = string.Empty;
        Lab_Money.text = string.Empty;
        Lab_Lv.text = string.Empty;
        Lab_Status.text = string.Empty;
        Lab_Desc.text = string.Empty;
    }

    private void DifferentTypeItem() 
    {
        List<int> intList = new List<int>();

        string descStr = string.Empty;

        switch (_ItemsTableData.items.type)
        {                
            case 1://材料    
            case 2://消耗品
            case 10:  //合成
                // Material, consumable and synthesis items name the first item in their material
                // map. An empty map leaves the description blank.
                List<int> matList = Singleton<HeChengCore>.Instance.FindMaterialMap(_id);
                if (matList.Count == 0)
                {
                    break;
                }
                int matId = matList[0];
                
                ItemsTableData itemData = Singleton<ItemsCore>.Instance.GetData(matId);

                descStr = Locallanguage.GetFormat("item_001", Locallanguage.Get(itemData.items.name));
                break;
                
            case 3:   //伙伴
                // The function field must parse to at least three ints: index 0 is the hero id
                // looked up here and index 2 is the count inserted into the text.
                intList = CFTools.AddIntList(_ItemsTableData.items.function);
                _heroId = intList[0];
                _totalCount = intList[2];

                HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(_heroId);
                string heroName = Locallanguage.Get(heroCore.heroModel.name_id);

                descStr = Locallanguage.GetFormat("it_11031001_03", heroName, _totalCount, heroName);
                break;
            case 5:  // 钻石
                descStr = Locallanguage.GetFormat("item_003", _ItemsTableData.items.value);
                break;
            case 13:
                // The localization key is built from the item id, e.g. id 42 reads "item_42_1",
                // and is filled with the fragment number for that id.
                descStr = Locallanguage.GetFormat("item_" + _id+"_1", PlayerHeadFrameCore.GetFragmentNumberByFragmentId(_id));
                break;
                
            case 4: //金币
            case 6: //钥匙
            case 8: //爬塔
            case 12://衣服
            case 14: // 改名卡
                descStr = Locallanguage.Get(_ItemsTableData.items.tips);
                break;
            case 16:// 头像框
                descStr = Locallanguage.Get(_ItemsTableData.items.tips);
                break;
            case 15: //远古装备
                // Both equipment cases fill the level label, and a filled level label keeps the
                // price icon where it is further down.
                Lab_Lv.text = GetColorStr(Locallanguage.GetFormat("co_100", string.Empty + _ItemsTableData.items.lv), "ffd118");


                EquipUse equip = Singleton<PlayerCore>.Instance.GetEquipUse(_ItemsTableData.items.id);

                List<AttributeType> attList = _ItemsTableData.GetAttributeList(true);
                string attStr = string.Empty;
                for (int i = 0; i < attList.Count; i++)
                {
                    // Attribute values here are fractions shown as percentages, e.g. 0.05 becomes
                    // "5%"; case 9 prints the raw values instead.
                    attStr += GetColorStr(GameAssistManager.GetAttributeName(attList[i]) + ": ")
                        + _ItemsTableData.GetAttributeValue(attList[i]) * 100 + "%" + (i == attList.Count - 1 ? string.Empty : "\n");
                }
                descStr = attStr;
                break;
            case 9: //装备
                Lab_Lv.text = GetColorStr(Locallanguage.GetFormat("co_100", string.Empty + _ItemsTableData.items.lv), "ffd118");


                EquipUse oldEquip = Singleton<PlayerCore>.Instance.GetEquipUse(_ItemsTableData.items.id);

                List<AttributeType> atttypeList = _ItemsTableData.GetAttributeList(true);
                string value = string.Empty;
                for (int i = 0; i < atttypeList.Count; i++)
                {
                    value += GetColorStr(GameAssistManager.GetAttributeName(atttypeList[i]) + ": ")
                        + _ItemsTableData.GetAttributeValue(atttypeList[i])  + (i == atttypeList.Count - 1 ? string.Empty : "\n");
                }
                descStr = value;
                break;
            case 0: // 金币替换


                // Items of type 0 hide the price label and its icon.
                Lab_Money.gameObject.SetActive(false);
                Spr_Money.gameObject.SetActive(false);
                descStr = Locallanguage.Get(_ItemsTableData.items.tips);
                break;
            default:
                descStr = Locallanguage.Get(_ItemsTableData.items.tips);
                break;
        }

        Lab_Desc.text = GetColorStr(descStr+"   ", "FFFFFF") ;

        // When there is no level line and no status line, the price icon moves up to the level
        // label's spot, 8 units lower.
        if (Lab_Lv.text == string.Empty && Lab_Status.text == string.Empty) {
            Spr_Money.transform.localPosition = new Vector3(Lab_Lv.transform.localPosition.x, Lab_Lv.transform.localPosition.y - 8, Lab_Lv.transform.localPosition.z);
        }


        // The width covers whichever right edge of name or price reaches further, plus 15, and is
        // never under 400. For example, edges at 310 and 360 give 375, which is raised to 400.
        _width = Mathf.Max(Lab_Name.transform.localPosition.x + Lab_Name.width, Lab_Money.transform.localPosition.x + Lab_Money.width) + 15;
        _width = Mathf.Max(_width, 400);

        // The height runs from the tip's origin down to the bottom of the description plus 20,
        // e.g. a description at y -120 that is 80 tall gives 220.
        _Height  =  -Lab_Desc.transform.localPosition.y + Lab_Desc.localSize.y +20;

        Spr_Line.width = (int)_width-30;
        Spr_Bg.width = (int)_width;
    }

	/// <summary>
	/// Wraps text in NGUI color markup, [rrggbb] … [-], using the usual tip text color by default.
	/// </summary>
	private string GetColorStr(string source, string color="d5e3ff") {
        source = "[" + color + "]" + source+ "[-]";
        return source;
	}

    private void  SetPosition()
    { 
    }
}
