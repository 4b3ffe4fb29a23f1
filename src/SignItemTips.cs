/*
 * Shows a sign-in reward tip built from a SignModel; its item field is split on '|' and the first
 * value is taken as the item id. The flow mirrors the item tip: InitUI clears the labels, loads
 * the item's table data, reuses or creates the icon box and fills the name, count and price.
 * DifferentTypeItem then writes the type-specific text. It also appends a highlighted line with
 * the day from AwardCore and records Width and Height for the manager, but leaves the background
 * sprite's size untouched.
 */
using UnityEngine;
using System.Collections.Generic;

public class SignItemTips : ItemTipsBase ,IItemTips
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

    private SignModel _signModel;
    private int _id;
    private int _targetId;
    private int _totalCount;
    private ItemBox _itemBox;
    private ItemsTableData _ItemsTableData;
    private float _Height;
    private float _Width;

    public override float Height
    {
        get { return _Height; }
    }
    
    public override float Width
    {
        get { return _Width; }
    }

    public override void ChangeData(object info)
    {
        base.ChangeData(info);
        // The object passed in must be a SignModel, or the cast throws.
        ChangeData((SignModel)info);
    }

    public void ChangeData(SignModel signModel)
    {
        _signModel = signModel;
        // Only the first '|'-separated value is used, e.g. "1001|5" gives item id 1001.
        List<int> param = CFTools.AddIntList(_signModel.item, '|');
        _id = param[0];
        InitUI();
    }
    
   
	private void InitUI() 
    {     
        InitDefault();
        
        _ItemsTableData = Singleton<ItemsCore>.Instance.GetData(_id);

        // The icon box is created once and re-filled on later calls.
        if(_itemBox == null)
        {
            _itemBox = HudManager.Instance.CreateItemBox(this.transform,new Vector3(50,-55,0), true);
        }
        
        _itemBox.ChangeData(_id,0, GridItemNumType.None);

        Lab_Name.text = GetColorStr(Locallanguage.Get(_ItemsTableData.items.name));
        Lab_Count.text = GetColorStr(Locallanguage.Get("sy_bag_01")+ Singleton<ItemsCore>.Instance.GetItemCount(_id));
        Lab_Money.text = GetColorStr(_ItemsTableData.items.price+"","ffd118");

        DifferentTypeItem();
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
                // Names the first material. With no materials, the description holds only the day
                // line.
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
                // The function field must parse to at least three ints: index 0 is the hero id and
                // index 2 is the count shown.
                intList = CFTools.AddIntList(_ItemsTableData.items.function);
                _targetId = intList[0];
                _totalCount = intList[2];

                HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(_targetId);
                string heroName = Locallanguage.Get(heroCore.heroModel.name_id);

                descStr = Locallanguage.GetFormat("it_11031001_03", heroName, _totalCount, heroName);
                break;
            case 5:  // 钻石
                descStr = Locallanguage.GetFormat("item_003", _ItemsTableData.items.value);
                break;
            case 13:
                // The same function layout is used here, but only index 2 reaches the text, filled
                // into the key "item_" plus the item id.
                intList = CFTools.AddIntList(_ItemsTableData.items.function);
                _targetId = intList[0];
                _totalCount = intList[2];

                descStr = Locallanguage.GetFormat("item_"+_id, _totalCount);
                break;
            case 4: //金币
            case 6: //钥匙
            case 8: //爬塔
            case 12://衣服
            case 14: // 改名卡
                descStr = Locallanguage.Get(_ItemsTableData.items.tips);
                break;
            case 9: //装备
                Lab_Lv.text = GetColorStr(Locallanguage.GetFormat("sy_tower_04",  " " + _ItemsTableData.items.lv), "ffd118");


                EquipUse oldEquip = Singleton<PlayerCore>.Instance.GetEquipUse(_ItemsTableData.items.id);
                // The status line appears only when the equipment is used by at least one hero; a
                // null lookup leaves it blank.
                if (oldEquip != null && oldEquip.heroIdList.Count > 0)
                {
                    Lab_Status.text = GetColorStr(Locallanguage.Get("co_027"));
                }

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

                Lab_Money.gameObject.SetActive(false);
                Spr_Money.gameObject.SetActive(false);
                descStr = Locallanguage.Get(_ItemsTableData.items.tips);
                break;
            default:
                descStr = Locallanguage.Get(_ItemsTableData.items.tips);
                break;
        }

        // The day line is added after the switch, so every item type shows it.
        descStr += GetColorStr("\n" + Locallanguage.GetFormat("award_04", Singleton<AwardCore>.Instance.getWhichDay(_signModel)), "ffd118");

        Lab_Desc.text = GetColorStr(descStr, "FFFFFF") ;

        // When there is no level line and no status line, the price icon moves up to the level
        // label's spot, 8 units lower.
        if (Lab_Lv.text == string.Empty && Lab_Status.text == string.Empty) {
            Spr_Money.transform.localPosition = new Vector3(Lab_Lv.transform.localPosition.x, Lab_Lv.transform.localPosition.y - 8, Lab_Lv.transform.localPosition.z);
        }


        // The width covers whichever right edge of name or price reaches further, plus 10, and is
        // at least 400.
        _Width = Mathf.Max(Lab_Name.transform.localPosition.x + Lab_Name.width, Lab_Money.transform.localPosition.x + Lab_Money.width) + 10;
        _Width = Mathf.Max(_Width, 400);

        // The height runs from the origin to the bottom of the description plus 20, e.g. y -120
        // and height 80 give 220. The description is then set 30 narrower than the tip.
        _Height  = -Lab_Desc.transform.localPosition.y +Lab_Desc.height+20;
        Lab_Desc.width =(int)_Width-30;
    }

	private string GetColorStr(string source, string color="d5e3ff") {
        source = "[" + color + "]" + source + "[-]";
        return source;
	}

}
