/*
 * A dialog for buying a chosen quantity of one item with diamonds. ChangeData stores the item and
 * builds the UI: it spawns an item box, sets the quantity to 1, and reads the unit price from a
 * '|'-separated list in the OthersModel row 1713, indexed by the item's quality. The plus and
 * minus buttons and typed edits keep the quantity and the total cost (nNeedDiamond, lab_diamond)
 * in step. OK checks the player's diamonds against that total and sends a C2SBuyItem request.
 * Cancel plays a shrinking close tween and deactivates the object once the tween's end handler
 * runs.
 */
using game.module.question;
using game.module.store;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BuyPotionPanel : SystemTipsBase
{
    public UIButton btn_Add;
    public UIButton btn_Reduction;
    public UILabel lab_diamond;
    public Transform m_pItemParent;
    public UIButton btn_Ok;
    public UIButton btn_Cancel;

    public UIInput input_num;

    /// <summary>
    /// Set by ChangeData. Every price lookup and the purchase read its template_id, so ChangeData
    /// must run before any button or input handler fires.
    /// </summary>
    private ProtoItemInfo Iteminfo;
    /// <summary>
    /// Created in InitUI and destroyed on disable, so each ChangeData call builds a fresh box.
    /// </summary>
    private ItemBox itembox;
    /// <summary>
    /// Total cost, equal to quantity times unit price; both the OK check and the diamond label use
    /// it.
    /// </summary>
    private int nNeedDiamond;
    private List<EventDelegate> OnChange = new List<EventDelegate>();

    public int NeedDiamond
    {
        get
        {
            return nNeedDiamond;
        }
    }

    /// <summary>
    /// Click handlers are assigned on every enable, so each assignment replaces the previous one.
    /// </summary>
    void OnEnable()
    {
        UIEventListener.Get(btn_Cancel.gameObject).onClick = btnCancel_OnClickHandler;
        UIEventListener.Get(btn_Add.gameObject).onClick = btnAdd_OnClickHandler;
        UIEventListener.Get(btn_Reduction.gameObject).onClick = btnReduction_OnClickHandler;
        UIEventListener.Get(btn_Ok.gameObject).onClick = BtnOk_OnClickHandler;

        EventDelegate.Add(input_num.onChange, InputOnChange);
    }

    void OnDisable()
    {
        // Pairs with InitUI: the box destroyed here is created again by the next ChangeData call.
        ClearItembox();
    }

    public void ChangeData(ProtoItemInfo info)
    {
        Iteminfo = info;
        InitUI();
    }

    private void ClearItembox()
    {
        Destroy(itembox.gameObject);
    }


    public void InputOnChange()
    {
        // Recomputes the total from the typed text; this path does not clamp the value to the 1 to
        // 99 range the buttons keep, and int.Parse throws on text that is not a number.
        OthersModel othersmodel = CTable<int, OthersModel, OthersList>.Find(1713);
        ItemsModel itemmodel = CTable<int, ItemsModel, ItemsList>.Find(Iteminfo.template_id);
        string str = othersmodel.value;
        string[] priceTab = str.Split('|');
        // The list must hold at least quality+1 entries; with '10|20|40', an item of quality 2
        // costs 40 each.
        int price = int.Parse(priceTab[itemmodel.quality]);
        // An empty field counts as quantity 1. With a unit price of 20, an empty field gives 20
        // and '3' gives 60.
        nNeedDiamond = input_num.value == string.Empty ? 1 * price : int.Parse(input_num.value) * price;
        lab_diamond.text = nNeedDiamond.ToString();
    }

    private void InitUI()
    {
        itembox = Singleton<HudManager>.Instance.CreateItemBox(m_pItemParent);
        itembox.transform.localScale = Vector3.one;
        itembox.transform.localPosition = Vector3.zero;
        itembox.ChangeData(Iteminfo.template_id, 0, GridItemNumType.Custom);
        OthersModel othersmodel = CTable<int, OthersModel, OthersList>.Find(1713);
        ItemsModel itemmodel = CTable<int, ItemsModel, ItemsList>.Find(Iteminfo.template_id);
        string str = othersmodel.value;
        string[] priceTab = str.Split('|');
        // Starts at quantity 1, so the label shows the unit price string unchanged.
        input_num.value = "1";
        nNeedDiamond = int.Parse(priceTab[itemmodel.quality]);
        lab_diamond.text = priceTab[itemmodel.quality];
    }

    private void BtnOk_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        // Affordability is checked against the cached total, which reflects the last input change
        // or button press.
        if (NetData.mPlayerData.mDiamond < nNeedDiamond)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("121"), default(Vector2), default(Vector3), true, 1, true, 0, 100, string.Empty);
            return;
        }
        C2SBuyItem buyitem = new C2SBuyItem();
        buyitem.item_id = Iteminfo.template_id;
        // Follows the same rule as the price: empty text buys 1.
        buyitem.count = input_num.value == string.Empty ? 1 : int.Parse(input_num.value);
        // Only the request is sent here; nothing in this handler closes the dialog.
        Messenger<C2SBuyItem>.Invoke(ClientNetEvent.C2SBuyItem.ToString(), buyitem);
    }
    //加号判断99以内可加的上
    private void btnAdd_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        OthersModel all_Leji = CTable<int, OthersModel, OthersList>.Find(1713);
        ItemsModel item_Type = CTable<int, ItemsModel, ItemsList>.Find(Iteminfo.template_id);
        string str = all_Leji.value;
        string[] priceTab = str.Split('|');
        int price = int.Parse(priceTab[item_Type.quality]);
        int number = input_num.value == string.Empty ? 1 : int.Parse(input_num.value);
        // Quantity is capped at 99: 98 becomes 99, and a press at 99 shows the tip and keeps 99.
        // An empty field counts as 1 and becomes 2.
        if (number < 99)
        {
            number++;
        }
        else
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_rh_06"), default(Vector2), default(Vector3), true, 1, true, 0, 100, string.Empty);
        }
        // The field and total are written back in both branches, e.g. quantity 5 at price 20 gives
        // 100.
        input_num.value = number.ToString();
        nNeedDiamond = number * price;
        lab_diamond.text = (number * price).ToString();
    }
    //减号判断大于1可以继续减号
    private void btnReduction_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        OthersModel all_Leji = CTable<int, OthersModel, OthersList>.Find(1713);
        ItemsModel item_Type = CTable<int, ItemsModel, ItemsList>.Find(Iteminfo.template_id);
        string str = all_Leji.value;
        string[] priceTab = str.Split('|');
        int price = int.Parse(priceTab[item_Type.quality]);
        int number = input_num.value == string.Empty ? 1 : int.Parse(input_num.value);
        // Floor of 1: 2 drops to 1, and at 1 the tip is shown and the value stays 1. An empty
        // field counts as 1 and ends as '1'.
        if (number > 1)
        {
            number--;
        }
        else
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_rh_07"), default(Vector2), default(Vector3), true, 1, true, 0, 100, string.Empty);
        }
        input_num.value = number.ToString();
        nNeedDiamond = number * price;
        lab_diamond.text = (number * price).ToString();
    }
    private void btnCancel_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }

        // The 0.25 s duration is also used by the scale tween in the CloseTween override below.
        CloseTween(1f, 1f, 0.25f, 0f);
    }
    protected override void OnEndTweenAlphaCompleteHandler()
    {
        base.OnEndTweenAlphaCompleteHandler();
        // Deactivating the object runs OnDisable, which destroys the item box.
        gameObject.SetActive(false);
    }

    public override void CloseTween(float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
    {
        base.CloseTween(from, to, duration, delay);
        // Scale is reset to one first, so the shrink starts from full size.
        gameObject.transform.localScale = Vector3.one;
        // easeInBack pulls slightly outward before collapsing to zero scale.
        iTween.ScaleTo(gameObject, iTween.Hash(
            "scale", Vector3.zero,
            "islocal", true,
            "time", duration,
            "easetype", iTween.EaseType.easeInBack,
            "oncompletetarget", gameObject));
    }

    public override void OpenTween(float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
    {
        base.OpenTween(from, to, duration, delay);
        // Starts from zero scale and grows to one with easeOutBack, which overshoots past one
        // before settling.
        gameObject.transform.localScale = Vector3.zero;
        iTween.ScaleTo(gameObject, iTween.Hash(
            "scale", Vector3.one,
            "islocal", true,
            "time", duration,
            "easetype", iTween.EaseType.easeOutBack,
            "oncompletetarget", gameObject));
    }
}
