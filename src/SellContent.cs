/*
 * Lets the player sell part of an item stack. The quantity is kept between 1 and the stack's
 * count, and the total price is shown as quantity times unit price. Selling sends a C2SSellItem
 * message and then closes the panel. ChangeData must run before the buttons are used, because
 * InitUI sets the maximum and the price data they read.
 */
using UnityEngine;
using game.module.question;

public class SellContent : ItemFuncBase, IItemFunc
{
    public UIButton Btn_Minus;

    public UIButton Btn_Plus;

    public UIButton Btn_Max;

    public UIButton Btn_Sell;

    public UILabel Lab_Name;

    public UILabel Lab_Num;

    public UILabel Lab_Price;

    public UILabel Lab_SellNum;

    public UILabel Lab_Harvest;

    private ItemBox _itemBox;

    private ProtoItemInfo _protoItemInfo;

    private ItemsTableData _itemsTableData;

    private int _maxCount;

    private int _curCount = 1;

    public SellContent()
    {
    }

    #region 基础模板

    public override void InitEnable()
    {
        base.InitEnable();
    }

    public override void InitStart()
    {
        base.InitStart();

        UIEventListener.Get(Btn_Minus.gameObject).onClick = this.OnMinusHandler;
        UIEventListener.Get(Btn_Plus.gameObject).onClick = this.OnPlusHandler;
        UIEventListener.Get(Btn_Max.gameObject).onClick = this.OnMaxHandler;
        UIEventListener.Get(Btn_Sell.gameObject).onClick = this.OnSellBtnHandler;
    }

    public override void InitDisable()
    {
        base.InitDisable();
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
            return ItemFuncType.SellContent;
        }
    }

    public override int Width
    {
        get
        {
            return 410;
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

    public void ChangeData(ProtoItemInfo protoItemInfo)
    {
        _protoItemInfo = protoItemInfo;
        InitUI();
    }

    public override void ChangeData(params object[] args)
    {
        base.ChangeData(args);
        // The "as" cast gives null for any other argument type, and InitUI then reads its fields.
        _protoItemInfo = args[0] as ProtoItemInfo;
        InitUI();
    }

    private void InitUI()
    {
        if (_itemBox == null)
        {
            _itemBox = Singleton<HudManager>.Instance.CreateItemBox(transform, new Vector3(-130, 175, 0), false);
        }
        _itemBox.ChangeData(_protoItemInfo, GridItemNumType.None);
        _itemsTableData = _itemBox.ItemsTableData;
        // Every new item resets the maximum to its stack count and the chosen quantity to 1.
        _maxCount = _protoItemInfo.count;
        _curCount = 1;
        Lab_Name.text = Locallanguage.Get(_itemsTableData.items.name);
        Lab_Num.text = "[BBC7D8]" + Locallanguage.Get("sy_bag_01") + "[-] [FFFF00]" + _protoItemInfo.count + "[-]";
        Lab_Price.text = _itemsTableData.items.price + string.Empty;
        ChangeNumShow();
    }

    private void OnMinusHandler(GameObject go)
    {
        _curCount--;
        // The quantity never drops below 1.
        if (_curCount <= 1)
        {
            _curCount = 1;
        }
        ChangeNumShow();
    }

    private void OnPlusHandler(GameObject go)
    {
        _curCount++;
        // The quantity is capped at the stack count; with 5 owned, pressing plus at 5 stays at 5.
        if (_curCount >= _maxCount)
        {
            _curCount = _maxCount;
        }
        ChangeNumShow();
    }

    private void OnMaxHandler(GameObject go)
    {
        _curCount = _maxCount;
        ChangeNumShow();
    }

    private void ChangeNumShow()
    {
        Lab_SellNum.text = "[FFFFFF]" + _curCount;
        // Total is quantity times unit price; for example, 3 at 20 each shows 60.
        Lab_Harvest.text = (_curCount * _itemsTableData.items.price).ToString();
        // The side at its bound gets false and the open side gets true. With a stack of 1, the
        // first branch gives false to both buttons.
        if (_curCount <= 1)
        {
            CFTools.SetButtonGray(Btn_Minus, false);
            CFTools.SetButtonGray(Btn_Plus, _maxCount > 1);
        }
        else if (_curCount >= _maxCount)
        {
            CFTools.SetButtonGray(Btn_Minus, true);
            CFTools.SetButtonGray(Btn_Plus, false);
        }
        else
        {
            CFTools.SetButtonGray(Btn_Minus, true);
            CFTools.SetButtonGray(Btn_Plus, true);
        }
    }

    private void OnSellBtnHandler(GameObject go)
    {
        // Guards a zero quantity or empty stack with a tip instead of sending a sale.
        if (_curCount == 0 || _maxCount == 0)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_bag_15"));
            return;
        }

        C2SSellItem sellItem = new C2SSellItem();
        sellItem.item_template_id = _protoItemInfo.template_id;
        sellItem.item_count = _curCount;

        // The event name is the enum member's name as a string.
        Messenger<C2SSellItem>.Invoke(ClientNetEvent.C2SSellItem.ToString(), sellItem);

        // The panel closes right after the message is invoked; nothing here waits for a reply.
        OnInsideCloseHandler(this);
    }
}
