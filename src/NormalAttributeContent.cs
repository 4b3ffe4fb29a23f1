/*
 * Shows details for one item id: name, owned count, price, and then either the positive attribute
 * values or tip text. A description block sits below and is positioned from the attribute label's
 * height. While enabled it listens for BagItemsChanged so the owned count stays current. The
 * custom button only closes the panel.
 */
using System.Collections.Generic;
using game.module.question;
using UnityEngine;

public class NormalAttributeContent : ItemFuncBase, IItemFunc
{
    public Callback<ProtoItemInfo> OnCallbackHandler;

    public UILabel Lab_Name;

    public UILabel Lab_Num;

    public UILabel Lab_Price;

    public UILabel Lab_Attribute;

    public UILabel Lab_Desc;

    public UILabel Lab_Vent;

    public GameObject Obj_Desc;

    public UIButton Btn_Custom0;

    public UILabel Lbl_Custom0;

    private ItemBox _itemBox;

    private ItemsTableData _itemsTableData;

    private EquipAttributeStatus _EquipAttributeStatus;

    private HeChengContent _HeChengContent;

    public NormalAttributeContent()
    {
    }

    #region 基础模板

    public override void InitEnable()
    {
        base.InitEnable();
        // Added on enable and removed on disable, so a hidden panel gets no bag updates and
        // enabling again does not add a second listener.
        Messenger.AddListener(MainChannel.Get("BagItemsChanged"), OnBagItemsChangedHandler);
    }

    public override void InitStart()
    {
        base.InitStart();

        UIEventListener.Get(Btn_Custom0.gameObject).onClick = this.OnCustomBtnHandler;

    }

    public override void InitDisable()
    {
        base.InitDisable();
        Messenger.RemoveListener(MainChannel.Get("BagItemsChanged"), OnBagItemsChangedHandler);
    }

    #endregion

    #region 自定义按钮

    private void OnCustomBtnHandler(GameObject go)
    {
        Close();
    }

    #endregion

    #region IItemFunc 成员

    public override GameObject Content
    {
        get
        {
            return this.gameObject;
        }
    }

    public override ItemFuncType ItemFuncType
    {
        get
        {
            return ItemFuncType.NormalAttributeContent;
        }
    }

    public override int Width
    {
        get
        {
            return 444;
        }
    }

    public override int offsetY
    {
        get
        {
            return 0;
        }
    }

    #endregion

    public void ChangeData(int id)
    {
        _itemsTableData = Singleton<ItemsCore>.Instance.GetData(id);
        InitUI();
    }

    public override void ChangeData(params object[] args)
    {
        base.ChangeData(args);
        // args[0] must be a boxed int item id.
        _itemsTableData = Singleton<ItemsCore>.Instance.GetData((int)args[0]);
        InitUI();
    }

    private void InitUI()
    {
        if (_itemBox == null)
        {
            // Created once and reused on later ChangeData calls.
            _itemBox = Singleton<HudManager>.Instance.CreateItemBox(transform, new Vector3(-150, 210, 0), false);
        }
        _itemBox.ChangeData(_itemsTableData.items.id, 0, GridItemNumType.None);
        // After loading, the table data is replaced with the item box's own data, and every later
        // step reads that.
        _itemsTableData = _itemBox.ItemsTableData;
        InitTopUI();
        InitCenterUI();
        InitBottomUI();
    }

    private void InitTopUI()
    {
        Lab_Name.text = Locallanguage.Get(_itemsTableData.items.name);
        Lab_Num.text = "[BBC7D8]" + Locallanguage.Get("sy_bag_01") + "[-] [FFFF00]" + Singleton<ItemsCore>.Instance.GetItemCount(_itemsTableData.items.id) + "[-]";
        Lab_Price.text = _itemsTableData.items.price + string.Empty;
    }

    private void InitCenterUI()
    {
        string attributeStr = string.Empty;
        int count = 0;
        // Only attributes with a value above zero are listed, one per line.
        foreach (KeyValuePair<AttributeType, float> item in _itemsTableData.attribute)
        {
            if (item.Value > 0)
            {
                if (count > 0)
                {
                    attributeStr += "\n";
                }
                // Values below 1 are shown as percentages, so 0.5 becomes "50%" and 12 becomes
                // "12". A value of exactly 1 is shown as "1".
                string floatStr = item.Value < 1 ? item.Value * 100 + "%" : item.Value + string.Empty;
                attributeStr += "[BBC7D8]" + GameAssistManager.GetAttributeName(item.Key) + "[-]" + " [FFFF00]+" + floatStr + "[-]";
                count++;
            }
        }
        // With no positive attributes, the tip text is shown in place of attributes. Two fragment
        // types then replace it with their own text, and the description block is hidden.
        if (attributeStr == string.Empty)
        {
            Lab_Attribute.text = "[BBC7D8]" + Locallanguage.Get(_itemsTableData.items.tips) + "[-]";
            if (_itemsTableData.items.type == (int)ItemType.HeroFragment)
            {
                // The function field is split into ints: entry 0 is the hero id and entry 2 is the
                // total number. The list needs at least three entries, and PlayerCore must find
                // the hero.
                List<int> funcList = CFTools.AddIntList(_itemsTableData.items.function);
                int heroId = funcList[0];
                int totalNum = funcList[2];

                HeroCore hero = Singleton<PlayerCore>.Instance.FindHeroCore(heroId);
                string heroName = Locallanguage.Get(hero.heroModel.name_id);
                Lab_Attribute.text = "[BBC7D8]" + Locallanguage.GetFormat("it_11031001_03", heroName, totalNum, heroName) + "[-]";
            }
            else if (_itemsTableData.items.type == (int)ItemType.HeadFrameFragment)
            {
                // The text key is built from the item id; for example, id 5001 gives
                // "item_5001_1".
                Lab_Attribute.text = "[BBC7D8]" + Locallanguage.GetFormat("item_" + _itemsTableData.items.id + "_1", PlayerHeadFrameCore.GetFragmentNumberByFragmentId(_itemsTableData.items.id)) + "[-]";
            }
            NGUITools.SetActive(Obj_Desc.gameObject, false);
            Lab_Vent.text = string.Empty;
        }
        else
        {
            Lab_Attribute.text = attributeStr;

            // With tips, the description shows the tips and the second label shows vent. Without
            // tips, the description shows vent and the second label shows the "sy_bag_07" text
            // followed by the item level.
            if (_itemsTableData.items.tips != string.Empty)
            {
                Lab_Desc.text = "[BBC7D8]" + Locallanguage.Get(_itemsTableData.items.tips) + "[-]";
                Lab_Vent.text = "[BBC7D8]" + Locallanguage.Get(_itemsTableData.items.vent) + "[-]";
            }
            else
            {
                Lab_Desc.text = "[BBC7D8]" + Locallanguage.Get(_itemsTableData.items.vent) + "[-]";
                Lab_Vent.text = "[BBC7D8]" + Locallanguage.Get("sy_bag_07") + _itemsTableData.items.lv + "[-]";
            }

            Obj_Desc.gameObject.SetActive(true);
        }

        float attributeY = 0;
        // Short attribute text leaves the description at y -60. Taller text places it just below
        // the label; for example, a label at y 100 with height 250 gives -150.
        if (Lab_Attribute.localSize.y < 190)
        {
            attributeY = -60;
        }
        else
        {
            attributeY = -Lab_Attribute.localSize.y + Lab_Attribute.transform.localPosition.y;
        }

        Obj_Desc.transform.localPosition = new Vector3(Obj_Desc.transform.localPosition.x, attributeY, Obj_Desc.transform.localPosition.z);
    }

    private void InitBottomUI()
    {
        Lbl_Custom0.text = Locallanguage.Get("bu_001");
    }

    private void OnBagItemsChangedHandler()
    {
        // Builds the same count text as InitTopUI, using the current count from ItemsCore.
        Lab_Num.text = "[BBC7D8]" + Locallanguage.Get("sy_bag_01") + "[-] [FFFF00]" + Singleton<ItemsCore>.Instance.GetItemCount(_itemsTableData.items.id) + "[-]";
    }
}
