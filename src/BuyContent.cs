/*
 * Shows a purchase panel for one item. Either ChangeData overload stores the item id, count,
 * currency type and cost, then InitUI rebuilds the item box, the name and owned count, the
 * attribute or tip text, and a price tinted by whether the player can afford it. For items of type
 * 9, the panel widens and lists the heroes from the equipment table in a scroll view, with up and
 * down markers driven by the scroll bar. Pressing the custom button hands the stored id and count
 * to OnCallbackHandler, and the purchase itself is left to whatever the caller registers there.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuyContent : ItemFuncBase, IItemFunc
{
    /// <summary>
    /// Receives the item id and purchase count when the custom button is clicked; if it is left
    /// null, a click does nothing.
    /// </summary>
    public Callback<int, int> OnCallbackHandler;
    
    public UISprite Spr_BgBottom;
    public UISprite Spr_BgBorder;
    public UILabel Lab_Name;
    public UILabel Lab_Num;
    public UILabel Lab_Attribute;
    public UILabel Lab_Desc;
    public UILabel Lab_Tip;
    public UISprite Spr_Price;
    public UILabel Lab_Price;

    public GameObject Obj_Desc;
    
    public UIButton Btn_Custom0;
    public UILabel Lbl_Custom0;
    
    // hero type
    public GameObject Obj_Hero;
    public UIScrollView ScrollView_Hero;
    public UIScrollBar ScrollBar_Hero;
    public UISprite Spr_Up_Hero;
    public UISprite Spr_Down_Hero;
    
    private ItemBox _itemBox;
    private ItemsModel _moneyItem;
    private ItemsTableData _itemsTableData;
    /// <summary>
    /// Hero boxes created for type 9 items; ClearItemList destroys and empties them before each
    /// rebuild.
    /// </summary>
    private List<HeroBox> _itemHeroBoxList = new List<HeroBox>();
    private int _id;
    private int _count;
    private int _coinType;
    private int _cost;
    /// <summary>
    /// The player's current balance in _coinType, refreshed each time GetMoneyColor runs.
    /// </summary>
    private int _playerMoney;

    public BuyContent()
    {
    }

    // ==========继方法==========
    
    public override void InitEnable()
    {
        base.InitEnable();
    }
    
    public override void InitStart()
    {
        base.InitStart();
        
        // The click handler is registered in InitStart, so clicks before start has run are not
        // routed to OnCustomBtnHandler.
        UIEventListener.Get(Btn_Custom0.gameObject).onClick = OnCustomBtnHandler;
    }
    
    public override void InitDisable()
    {
        base.InitDisable();
    }
    
    // ==========回调方法==========
    
    private void OnCustomBtnHandler(GameObject go)
    {
        if (OnCallbackHandler != null)
            OnCallbackHandler(_id, _count);
    }
    
    // ==========公共方法==========

    // ==========属性==========
    
    public override GameObject Content
    {
        get { return gameObject; }
    }
    
    public override ItemFuncType ItemFuncType
    {
        get { return global::ItemFuncType.BuyContent; }
    }
    
    public override int Width
    {
        get { return 450; }
    }
    
    public override int offsetX
    {
        get 
        {
            // Type 9 items use the widened layout from CheckItemType, so their offset is 0 instead
            // of 110. Before any data is set, _itemsTableData is null and the offset is 110.
            if (_itemsTableData != null && _itemsTableData.items.type == 9)
                return 0;
            return 110;
        }
    } 
    
    public override int offsetY
    {
        get { return 0; }
    }
    
    // ==========设置数据==========
    
    public void ChangeData(int id, int count, int coinType, int cost)
    {
        _id = id;
        _count = count;
        _coinType = coinType;
        _cost = cost;
        
        InitUI();
    }
    
    public override void ChangeData(params object[] args)
    {
        base.ChangeData(args);
        
        // Arguments must arrive in the order id, count, coin type, cost, each boxed as int; any
        // other boxed type makes the unboxing cast throw.
        _id = (int)args[0];
        _count = (int)args[1];
        _coinType = (int)args[2];
        _cost = (int)args[3];
        
        InitUI();
    }
    
    // ==========界面初始化==========
    
    // 初始化界面
    private void InitUI()
    {        
        // The currency item whose icon InitBottomUI shows next to the price.
        _moneyItem = CTable<int, ItemsModel, ItemsList>.Find(_coinType);
        // The item box is created once at (-255, 210) and reused on later ChangeData calls.
        if (_itemBox == null)
            _itemBox = Singleton<HudManager>.Instance.CreateItemBox(transform, new Vector3(-255, 210, 0));
        
        _itemBox.ChangeData(_id, 0, GridItemNumType.None);
        _itemBox.SetCanUseTip(true);        
        // The table data is read back from the item box, so the box must be updated first; every
        // Init step below reads it.
        _itemsTableData = _itemBox.ItemsTableData;
        
        InitTopUI();
        InitCenterUI();
        InitBottomUI();
        CheckItemType();
    }
    
    // 初始化上面UI
    private void InitTopUI()
    {
        Lab_Name.text = Locallanguage.Get(_itemsTableData.items.name);
        Lab_Num.text = "[BAC6D8]" + Locallanguage.Get("sy_bag_01") + "[-] " + "[FFFF00]" + Singleton<ItemsCore>.Instance.GetItemCount(_id) + "[-]";
        // InitBottomUI later overwrites this with the tinted cost, so the table price only stays
        // if that step is skipped.
        Lab_Price.text = _itemsTableData.items.price + "";
    }
    
    // 初始化中间UI
    private void InitCenterUI()
    {
        string attributeStr = string.Empty;
        string attvalue;
        
        foreach (KeyValuePair<AttributeType, float> itr in _itemsTableData.attribute)
        {
            if (itr.Value > 0)
            {
                // Fractions under 1 are shown as percentages, so 0.5 becomes "50%", while 12 stays
                // "12".
                attvalue = itr.Value < 1 ? itr.Value * 100 + "%" : itr.Value + "";
                attributeStr += ("[BAC6D8]" + GameAssistManager.GetAttributeName(itr.Key) + "[-]" + " [FFFF00]+" + attvalue + "[-]" + "\n");
            }
        }
        
        // 计算属性
        if (attributeStr == string.Empty)
        {
            Lab_Attribute.text = "[BAC6D8]" + Locallanguage.Get(_itemsTableData.items.tips) + "[-]";
            // Type 3 items parse their function string into ints. The first is used as a hero id
            // and the third as a star level, and the hero's model name fills two slots of the
            // format.
            if (_itemsTableData.items.type == 3)
            {
                List<int> funValueList = CFTools.AddIntList(_itemsTableData.items.function);
                int heroId = funValueList[0];
                int starLevel = funValueList[2];
                HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(heroId);
                string modelName = Locallanguage.Get(heroCore.heroModel.name_id);
                string str = Locallanguage.GetFormat("it_11031001_03", modelName, starLevel, modelName);
                Lab_Attribute.text = "[BAC6D8]" + str + "[-]";
            }
            NGUITools.SetActive(Obj_Desc.gameObject, false);
        }
        else
        {            
            Lab_Attribute.text = attributeStr;            
            Lab_Desc.text = "[BAC6D8]" + Locallanguage.Get(_itemsTableData.items.vent) + "[-]";
            
            if (_itemsTableData.items.type == 15)
            {
                NGUITools.SetActive(Obj_Desc.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(Obj_Desc.gameObject, true);
            }
        }
        
        float offsetY = 0;
        // Short attribute text keeps the description at -80. Taller text places it 5 units under
        // the label's bottom: height 300 at label y 100 gives -5 - 300 + 100 = -205.
        if(Lab_Attribute.localSize.y < 210)
        {
            offsetY = -80;
        }
        else
        {
            offsetY = -5 - Lab_Attribute.localSize.y + Lab_Attribute.transform.localPosition.y;
        }

        Obj_Desc.transform.localPosition = new Vector3(Obj_Desc.transform.localPosition.x, offsetY, Obj_Desc.transform.localPosition.z);
    }
    
    // 初始化下面UI
    private void InitBottomUI()
    {
        Lab_Tip.text = "[BAC6D8]" + Locallanguage.Get("co_026") + _count + "[-]";
        Spr_Price.spriteName = _moneyItem.icon;
        Lab_Price.text = GetMoneyColor(_cost);
    }
    
    // 金钱数量是否满足
    private string GetMoneyColor(int money)
    {
        _playerMoney = GameAssistManager.GetMoney(_coinType);
        
        // The cost gets one color tag when the balance covers it and another when it falls short.
        // An equal balance counts as enough, so a cost of 100 with a balance of 100 is affordable.
        if (money <= _playerMoney)
            return "[ffd800]" + money + "[-]";
        else
            return "[ff3f3c]" + money + "[-]";
    }

    private void CheckItemType()
    {
        // Type 9 widens both background sprites and moves the close button right so the hero list
        // fits; other types restore the narrow widths and hide the list.
        if (_itemsTableData.items.type == 9)
        {
            Spr_BgBottom.width = 666;
            Spr_BgBorder.width = 670;
            Btn_Close.transform.localPosition = new Vector3(325, 270, 0);
            Obj_Hero.SetActive(true);
            ShowCanEquipHero();
        }
        else
        {
            Obj_Hero.SetActive(false);
            Spr_BgBottom.width = 446;
            Spr_BgBorder.width = 450;
            Btn_Close.transform.localPosition = new Vector3(105, 270, 0);
        }
    }
    
    private void ShowCanEquipHero()
    {      
        ScrollView_Hero.onDragFinished = onDragFinished;
        
        EquipInformationModel equipInfoModel = CTable<int, EquipInformationModel, EquipInformationList>.Find(_id);
        
        // Each entry of the hero field is split on '|' below. The first value goes to the hero box
        // as a hero id and the second as its quality.
        List<string> heroValueList = CFTools.GetList(equipInfoModel.hero);
        
        ClearItemList();
        
        for (int i = 0; i < heroValueList.Count; i++)
        {            
            List<int> itemInfoList = CFTools.AddIntList(heroValueList[i], '|');
            // Boxes stack 125 units apart starting at -45, so the second entry sits at y -170.
            HeroBox item = Singleton<HudManager>.Instance.CreateHeroBox(ScrollView_Hero.transform, new Vector3(0, -125 * i - 45, 0));
            _itemHeroBoxList.Add(item);
            
            item.ChangeData(itemInfoList[0], HeroGridType.Hero);
            item.SetQuality(itemInfoList[1]);
            item.SetShow(false, false, false, false);
        }
        
        // Arrow state is computed from the bar value before it is reset to 0, so the up arrow is
        // then hidden explicitly to match the top position.
        onDragFinished();
        ScrollBar_Hero.value = 0;
        
        NGUITools.SetActive(Spr_Up_Hero.gameObject, false);
    }
    
    private void onDragFinished()
    {        
        // The up marker shows once the bar is past 0.05, and the down marker shows while it is
        // below 0.95. Between the two limits both show, for example at 0.5.
        if (ScrollBar_Hero.value > 0.05)
        {
            NGUITools.SetActive(Spr_Up_Hero.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(Spr_Up_Hero.gameObject, false);
        }
        if (ScrollBar_Hero.value < 0.95)
        { 
            NGUITools.SetActive(Spr_Down_Hero.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(Spr_Down_Hero.gameObject, false);
        }
    }
    
    private void ClearItemList()
    {
        for (int i = 0; i < _itemHeroBoxList.Count; i++)
        {
            Destroy(_itemHeroBoxList[i].gameObject);
        }
        _itemHeroBoxList.Clear();
    }
    
}
