/*
 * Lists a hero's locked rune slots and lets the player buy a quantity of item 11170001 with
 * diamonds. ShowUnlockItem creates one UnlockItem for each slot among 3, 4 and 5 that is not in
 * the hero's rune_open_id. OnEnable wires the buttons, the quick-number sprites and the input
 * change callback, subscribes to the buy reply and resets the purchase fields. OnDisable destroys
 * the slot items and unsubscribes. The quantity sets the diamond cost from table entry 1716.
 * Buying checks the quantity and the player's diamonds before sending the request, and the server
 * reply refreshes the owned count. Closing scales the panel down and deactivates it once the fade
 * ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using game.module.equip;
using game.module.question;
using game.module.store;
public class UnlockPanel : SystemTipsBase
{
 
    public UnlockItem unlockitem;  
    public UISprite spr_Close;
    public UIGrid itemGrid;

    /// <summary>
    /// This one list instance is handed to every created UnlockItem, and its count selects the
    /// needed amount in InitUI.
    /// </summary>
    public List<int> runeOpenList = new List<int>();

    /// <summary>
    /// Candidate slot positions, reset and pruned on each ShowUnlockItem call.
    /// </summary>
    private List<int> nameidlist = new List<int>() { 3,4,5 };

    private HeroInfo heroinfo;

    /// <summary>
    /// Set to the item created for slot 3 and named once the opening fade completes.
    /// </summary>
    private UnlockItem m_pATKLockItem;

    public HeroInfo Heroinfo
    {
        get { return heroinfo; }
        set { heroinfo = value; }
    }

    #region 购买符文锤相关


    public UILabel m_pHasNum;                           //拥有的符文锤数量
    public UILabel m_pNeedNum;                          //需要的符文锤数量
    public UILabel m_pDianond;
    public UILabel m_pInputLab;                         //输入的锤子数量     
    public UIInput m_pInput;                            //锤子的数量
    public UIButton m_pBtn_Add;                         //锤子数量加1
    public UIButton m_pBtn_Sur;                         //锤子数量-1
    public UIButton m_pBtn_Buy;                         //购买锤子
    public UISprite m_pItemFrame;                       //符文锤框图
    public UISprite m_pItemIcon;                        //符文锤图标

    /// <summary>
    /// 需要钻石数量
    /// </summary>
    private int nNeedDiamond;
    private ProtoItemInfo iteminfo = null;
    /// <summary>
    /// Quick-pick sprites; the sprite at index i sets the input to the i-th dash-separated part of
    /// table entry 1710.
    /// </summary>
    public List<UISprite> m_pNumSpr = new List<UISprite>();
    #endregion
    void OnEnable()
    {      
        //添加监听
        UIEventListener.Get(spr_Close.gameObject).onClick = this.ClosePanel;
        UIEventListener.Get(m_pBtn_Add.gameObject).onClick = this.Add_OnClickHandler;
        UIEventListener.Get(m_pBtn_Sur.gameObject).onClick = this.Sur_OnClickHandler;
        UIEventListener.Get(m_pBtn_Buy.gameObject).onClick = this.Buy_OnClickHandler;
        SetOnClick();
        EventDelegate.Add(m_pInput.onChange, InputOnChange);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CBuyItem, this.ReceiveS2CBuyItem);       
        // Each enable resets the input, cost and labels to 0 and reloads the owned and needed
        // counts.
        InitUI();
    }

    void OnDisable()
    {
        // Destroys the slot items so the next ShowUnlockItem builds fresh ones.
        ClearUnlockitem();
        //移除监听
        MessageDispatcher.RemoveEvent(ServerNetEvent.S2CBuyItem, this.ReceiveS2CBuyItem);     

    }

    #region 购买符文锤
    /// <summary>
    /// 收到购买请求
    /// </summary>
    /// <param name="obj"></param>
    private void ReceiveS2CBuyItem(object obj)
    {
        Singleton<SystemTipsManager>.Instance.FloatTip("购买成功", Vector2.zero, Vector3.zero, true, 1, true, 0, 100, string.Empty, DirType.Up);
        OthersModel _othermodel = CTable<int, OthersModel, OthersList>.Find(1716);
        ItemsModel _itemodel = CTable<int, ItemsModel, ItemsList>.Find(11170001);
        string explain = _othermodel.value;
        // The unit diamond price is parsed from entry 1716, the same source InputOnChange uses.
        int mValue = int.Parse(explain);
        // Reports the purchase using the quantity still in the input and the unit price.
        Singleton<TalkingDatamanager>.Instance.BuyItem("符文锤", int.Parse(m_pInput.value), mValue, 0);
        // Cleared before the lookup so the label shows 0 when the bag lacks the item.
        iteminfo = null;
        if(NetData.mPlayerData.itemMap.ContainsKey(11170001))
        {
            iteminfo = NetData.mPlayerData.itemMap[11170001];
        }
        if (iteminfo == null)
            m_pHasNum.text = "0";
        else
            m_pHasNum.text = iteminfo.count.ToString(); 
    }

    void SetOnClick()
    {
        for (int i = 0; i < m_pNumSpr.Count; i++)
        {
            UIEventListener.Get(m_pNumSpr[i].gameObject).onClick = this.Num_OnClickHandler;
        }
    }

    /// <summary>
    /// 显示符文信息
    /// </summary>
    /// <param name="info"></param>
    public void ShowUnlockItem(HeroInfo info)
    {
        // Reset on each call so slots removed for an earlier hero become candidates again.
        nameidlist = new List<int>() { 3, 4, 5 };
        if (info.rune_open_id.Count > 0)
        {
            // Drops every opened slot id from the candidates; for example, rune_open_id {4} leaves
            // 3 and 5, giving two items.
            for (int j = 0;j<info.rune_open_id.Count; j++)
            {
                for (int tempid = 0;tempid< nameidlist.Count; tempid++)
                {
                    if (info.rune_open_id[j] == nameidlist[tempid])
                    {
                        nameidlist.RemoveAt(tempid);
                    }
                }
            }
        }
        string unlockname = "";            
        for (int i = 0; i < nameidlist.Count; i++)
        {
            // Each item is cloned from the template and parented under the grid; Reposition lays
            // them out after the loop.
            UnlockItem node = Instantiate(unlockitem) as UnlockItem;
            node.transform.parent = itemGrid.transform;
            node.transform.localScale = Vector3.one;
            node.gameObject.SetActive(true);
            // Passes the panel's list itself, so all items share it.
            node.runeOpenList = this.runeOpenList;
            if(nameidlist[i] == 3)
            {
                unlockname = Locallanguage.Get("sy_fw_03");
                // Only slot 3 is remembered, for the naming done in
                // OnStartTweenAlphaCompleteHandler.
                m_pATKLockItem = node; 
            }
            else if(nameidlist[i] == 4)
            {
                unlockname = Locallanguage.Get("sy_fm_09");
            }
            else if(nameidlist[i] == 5)
            {
                unlockname = Locallanguage.Get("hero_type_1");
            }

            node.temple_id = info.template_id;
            node.pos = nameidlist[i];
            node.spr_text.text = unlockname;

        }
        itemGrid.Reposition();
    }
    #region 初始化UI
    /// <summary>
    /// 初始化界面
    /// </summary>
    private void InitUI()
    {
        m_pDianond.text = "0";
        m_pInput.value = "0";
        m_pInputLab.text = "0";
        string unlockpro = CTable<int, OthersModel, OthersList>.Find(1710).value;
        string[] arrValue = unlockpro.Split('-');
        ItemsModel _itemodel = CTable<int, ItemsModel, ItemsList>.Find(11170001);
        if(NetData.mPlayerData.itemMap.ContainsKey(11170001))
        {
            iteminfo = NetData.mPlayerData.itemMap[11170001];
        }
        if (iteminfo == null)
            m_pHasNum.text = "0";
        else
            m_pHasNum.text = iteminfo.count.ToString();

        ItemsTableData _itemTable = Singleton<ItemsCore>.Instance.GetData(11170001);
        // Indexed by the number of opened runes; for example, "1-2-3" with two opened shows "3".
        // The value needs at least runeOpenList.Count + 1 parts.
        m_pNeedNum.text = arrValue[runeOpenList.Count];
        m_pItemFrame.color = CFTools.ItemQualityColor((ItemQualityType)_itemTable.items.quality);
        m_pItemIcon.spriteName = _itemodel.icon;          
    }

    /// <summary>
    /// 输入上进行判断显示
    /// </summary>
    public void InputOnChange()
    {
        OthersModel _othermodel = CTable<int, OthersModel, OthersList>.Find(1716);
        ItemsModel _itemodel = CTable<int, ItemsModel, ItemsList>.Find(11170001);
        string explain = _othermodel.value;
        int mValue = int.Parse(explain);
        // An empty input is priced as one unit; for example, a unit price of 20 and an input of
        // "3" give 60.
        nNeedDiamond = m_pInput.value == string.Empty ? 1 * mValue : int.Parse(m_pInput.value) * mValue;
        m_pDianond.text = nNeedDiamond.ToString();
    }
    #endregion
    private void Add_OnClickHandler(GameObject target)
    {
        if (null == target)
            return;
        // Empty input counts as 0, so the first click gives 1; values stop increasing at 99.
        int iNum = string.IsNullOrEmpty(m_pInput.value) ? 0 : int.Parse(m_pInput.value);
        if (iNum < 99)
        {
            iNum += 1;
        }
        m_pInput.value = iNum.ToString();
    }
    private void Sur_OnClickHandler(GameObject target)
    {
        if (null == target)
            return;
        int iNum = string.IsNullOrEmpty(m_pInput.value) ? 0 : int.Parse(m_pInput.value);
        // Decrementing stops at 1, and an input of 0 stays 0.
        if(iNum>1)
        {
            iNum -= 1;
        }
        m_pInput.value = iNum.ToString();
    }

    void Num_OnClickHandler(GameObject target)
    {
        if (null == target)
            return;
        if (m_pNumSpr.Count <= 0)
            return;
        string unlockpro = CTable<int, OthersModel, OthersList>.Find(1710).value;
        string[] arrValue = unlockpro.Split('-');       
        for (int i = 0; i < m_pNumSpr.Count;i++)
        {
            if (target == m_pNumSpr[i].gameObject)
            {
                // The sprite's index selects the same dash-separated list used for the needed
                // count.
                m_pInput.value = arrValue[i];               
            }
        }
    }
    /// <summary>
    ///购买
    /// </summary>
    /// <param name="target"></param>
    private void Buy_OnClickHandler(GameObject target)
    {
        if (null == target)
            return;
        // The quantity must parse to a positive integer.
        if (string.IsNullOrEmpty(m_pInput.value) || int.Parse(m_pInput.value) <= 0)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip("最少购买一个", Vector2.zero, Vector3.zero, true, 1, true, 0, 100, string.Empty, DirType.Up);
            return;
        }
        // Compares against the cost from the last InputOnChange, not a fresh calculation.
        if (NetData.mPlayerData.mDiamond < nNeedDiamond)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip("您的资金不足哦", Vector2.zero, Vector3.zero, true, 1, true, 0, 100, string.Empty, DirType.Up);
            return;
        }
        //向服务器发送购买请求
        C2SBuyItem _c2sbuyitem = new C2SBuyItem();
        _c2sbuyitem.item_id = 11170001;
        _c2sbuyitem.count = int.Parse(m_pInput.value);
        Messenger<C2SBuyItem>.Invoke(ClientNetEvent.C2SBuyItem.ToString(), _c2sbuyitem);
    }
    #endregion

    private void ClosePanel(GameObject target)
    {
        if (null != target)
        {
            // Closes with a 0.25 s shrink and fade.
            CloseTween(1f, 1f, 0.25f, 0f);
        }
    }


    protected override void OnEndTweenAlphaCompleteHandler()
    {
        base.OnEndTweenAlphaCompleteHandler();
        // Deactivation waits until the base fade-out has completed.
        this.gameObject.SetActive(false);
    }
    public override void CloseTween(float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
    {
        base.CloseTween(from, to, duration, delay);
        // Scale is reset to 1 and then shrunk to 0 with easeInBack over the same duration as the
        // fade; OpenTween mirrors this from 0 to 1 with easeOutBack.
        this.gameObject.transform.localScale = Vector3.one;
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Vector3.zero, "islocal", true, "time", duration, "easetype", iTween.EaseType.easeInBack, "oncompletetarget", this.gameObject));
    }
    public override void OpenTween(float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
    {
        base.OpenTween(from, to, duration, delay);
        this.gameObject.transform.localScale = Vector3.zero;
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Vector3.one, "islocal", true, "time", duration, "easetype", iTween.EaseType.easeOutBack, "oncompletetarget", this.gameObject));
    }
    protected virtual void OnStartTweenAlphaCompleteHandler()
    {
        // Requires ShowUnlockItem to have created a slot-3 item; otherwise m_pATKLockItem is null.
        Singleton<NameManager>.Instance.SetName(m_pATKLockItem.gameObject, "atkLockItem");
    }
    /// <summary>
    /// 清除物品
    /// </summary>
    private void ClearUnlockitem()
    {
        if (itemGrid.transform.childCount > 0)
        {
            for (int i = 0; i < itemGrid.transform.childCount;i++ )
            {
                // Destroys each grid child.
                Destroy(itemGrid.GetChild(i).gameObject);
            }
        }
    }
}
