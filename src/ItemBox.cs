/*
 * Shows one item slot. ChangeData takes a template id, an item record or equip data, fetches the
 * item's table row and runs InitUI, which sets the quality colour, the count text, the icon or a
 * head image, and the scroll and fragment decorations. The count comes either from the record or,
 * in InBag mode, from the player's bag map, and it is refreshed on the "BagItemsChanged" message.
 * PressManager, registered while the box is enabled, routes clicks to OnClickHandler and other
 * press actions to OnPressHandler and the item tip. SetDepth, run in Awake, stacks every sprite
 * above one base depth.
 */
using UnityEngine;
using game.module.question;

public class ItemBox : BoxBase
{
    /// <summary>
    /// Called only for a Click action; the guide manager is told about the click only when this
    /// handler is set.
    /// </summary>
    public Callback<ItemBox> OnClickHandler;
    /// <summary>
    /// Gets every non-click press event before the tip logic runs, even when hover tips are turned
    /// off.
    /// </summary>
    public Callback<ItemBox, bool, MouseAction> OnPressHandler;

    public UISprite Spr_Bg;
    public UISprite Spr_ScrollBg; //卷轴背底
    public UISprite Spr_Icon;
    public UISprite Spr_ScrollBorder;//卷轴边框
    public UISprite Spr_Quality;
    public UISprite Spr_Light;
    public UISprite Spr_Fragment;
    public UISprite Spr_Circle;
    public UISprite Spr_Selected;
    public UILabel Lab_Num;
    public UISprite Spr_Mask;
    [HideInInspector]
    public int CustomData = 0;//自定义用于存储整数临时

    /// <summary>
    /// Created lazily by CheckFragmentItem for talisman types and reused afterwards; it is hidden
    /// with alpha, never destroyed.
    /// </summary>
    protected UISprite _Spr_HeroHead;
    /// <summary>
    /// Selects how CheckItemCount derives _itemCount: None, InBag or Custom.
    /// </summary>
    protected GridItemNumType _gridNumType;
    protected ProtoItemInfo _protoItemInfo;
    protected ItemsTableData _itemsTableData;
    protected EquipData _equipData;
    protected int _itemCount = 0;
    protected bool _isSelected = false;
    protected UIButtonScale _UIButtonScale;
    protected BoxCollider _BoxCollider;

    /// <summary>
    /// Base depth applied in Awake; all other sprites are stacked above it by SetDepth.
    /// </summary>
    public int depth = 10;
    protected bool _isEnabled = true;
    protected bool _canShowItemTip = true; //是否可悬停显示物品提示;

    void Awake()
    {
        // Added once in Awake, so the hover tip keeps working across disable and enable, unlike
        // the press registration below.
        UIEventListener.Get(gameObject).onHover += new UIEventListener.BoolDelegate(OnHoverHandler);
        _UIButtonScale = gameObject.GetComponent<UIButtonScale>();
        _BoxCollider = gameObject.GetComponent<BoxCollider>();
        SetDepth(depth);
    }

    void OnEnable()
    {
        // Registered on every enable and unregistered on every disable, so PressManager holds no
        // entry for a hidden box.
        Singleton<PressManager>.Instance.Register(gameObject, OnItemPressHandler, 0.4f, 0.3f, null, ExecuteType.All);
        Messenger.AddListener(MainChannel.Get("BagItemsChanged"), OnRefreshHandler);
    }

    void OnDisable()
    {
        // Clears the tip manager so a tip opened by a press is not left showing after the box is
        // hidden.
        Singleton<ItemTipsManager>.Instance.Clear();
        Singleton<PressManager>.Instance.Unregister(gameObject, null);
        Messenger.RemoveListener(MainChannel.Get("BagItemsChanged"), OnRefreshHandler);
    }

    public float Height
    {
        // Width and Height read the collider fetched in Awake, so they are only valid after Awake
        // has run.
        get { return _BoxCollider.size.y; }
    }

    public float Width
    {
        get { return _BoxCollider.size.x; }
    }

    //是否可使用
    public bool IsEnabled
    {
        get { return _isEnabled; }
    }

    //是否可通过 悬停显示 item提示;
    public bool SetCanShowItemTip
    {
        set{ _canShowItemTip = value; }
    }

    //物品数量
    public int ItemCount
    {
        get { return _itemCount; }
        // Setting the count redraws the label at once, using the same abbreviation rules as
        // SetItemNumShow.
        set
        {
            _itemCount = value;
            SetItemNumShow();
        }
    }

    public ProtoItemInfo ProtoItemInfo
    {
        get { return _protoItemInfo; }
    }

    //物品表数据
    public ItemsTableData ItemsTableData
    {
        get { return _itemsTableData; }
    }

    //装備数据
    public EquipData EquipData
    {
        get { return _equipData; }
    }
    #region   public or internal method
    /// <summary>
    /// Abbreviates with 万 (units of 10000) or 千 (units of 1000), keeping one truncated decimal that
    /// is dropped when it is 0. For example, 12345 gives "1.2万", 10500 gives "1万", 1999 gives
    /// "1.9千" and 1050 gives "1千". A count of 0 or below gives an empty label.
    /// </summary>
    public void SetItemNumShow()
    {
        if (_itemCount >= 10000)
        {
            if (_itemCount % 10000 < 1000)
            {
                Lab_Num.text = (_itemCount / 10000).ToString() + "万";
            }
            else
            {
                Lab_Num.text = (_itemCount / 10000).ToString() + "." + (_itemCount % 10000 / 1000) + "万";
            }
        }
        else if (_itemCount >= 1000)
        {
            if (_itemCount % 1000 < 100)
            {
                Lab_Num.text = (_itemCount / 1000).ToString() + "千";
            }
            else
            {
                Lab_Num.text = (_itemCount / 1000).ToString() + "." + (_itemCount % 1000 / 100) + "千";
            }
        }
        else
        {
            Lab_Num.text = _itemCount <= 0 ? string.Empty : _itemCount + string.Empty;
        }
    }


    /// <summary>
    /// Wraps the id and count in a new record, replacing any earlier one, and then follows the
    /// record path.
    /// </summary>
    public void ChangeData(int id, int count, GridItemNumType gridNumType = GridItemNumType.Custom)
    {
        _protoItemInfo = new ProtoItemInfo();
        _protoItemInfo.template_id = id;
        _protoItemInfo.count = count;
        ChangeData(_protoItemInfo, gridNumType);
    }

    /// <summary>
    /// Init clears the overlays before the null check, so a null record shows an empty, masked
    /// slot. The table row is looked up from template_id.
    /// </summary>
    public void ChangeData(ProtoItemInfo protoItemInfo, GridItemNumType gridNumType = GridItemNumType.Custom)
    {
        _protoItemInfo = protoItemInfo;
        Init();
        if (protoItemInfo == null)
        {
            SetNullShow();
            return;
        }

        _gridNumType = gridNumType;
        _itemsTableData = Singleton<ItemsCore>.Instance.GetData(_protoItemInfo.template_id);
        InitUI();
    }

    /// <summary>
    /// Same flow as the overload above, but it uses the caller's table row instead of looking one
    /// up.
    /// </summary>
    public void ChangeData(ProtoItemInfo protoItemInfo, ItemsTableData itemsTableData, GridItemNumType gridNumType = GridItemNumType.Custom)
    {
        _protoItemInfo = protoItemInfo;
        Init();
        if (protoItemInfo == null)
        {
            SetNullShow();
            return;
        }

        _gridNumType = gridNumType;
        _itemsTableData = itemsTableData;
        InitUI();
    }

    /// <summary>
    /// Keeps the equip data, then builds a record from its mID; equipData is read directly, so it
    /// must not be null.
    /// </summary>
    public void ChangeData(EquipData equipData, int count = 0, GridItemNumType gridNumType = GridItemNumType.Custom)
    {
        _equipData = equipData;
        ChangeData(equipData.mID, count, gridNumType);
    }

    //NULL
    public void SetNullShow()
    {
        if (_Spr_HeroHead != null) { _Spr_HeroHead.spriteName = string.Empty; }
        Spr_Icon.transform.localScale = Vector3.one;
        Spr_Icon.transform.localPosition = Vector3.zero;
        Spr_Icon.spriteName = string.Empty;
        Spr_Quality.color = CFTools.ItemQualityColor(0);
        Lab_Num.text = string.Empty;
        Spr_Icon.gameObject.SetActive(true);
        Spr_ScrollBg.gameObject.SetActive(false);
        Spr_ScrollBorder.gameObject.SetActive(false);
        Spr_Selected.gameObject.SetActive(false);

        SetEnabled(false);
    }

    /// <summary>
    /// With the default base 10, the layers get these depths: Bg 10, ScrollBg 12, Icon 14,
    /// ScrollBorder 20, Quality 22, Light 24, Fragment 26, Lab_Num 28, Selected 30, Circle 32 and
    /// Mask 34. The head image later takes the icon's depth.
    /// </summary>
    public void SetDepth(int depth)
    {
        Spr_Bg.depth = depth;
        Spr_ScrollBg.depth = Spr_Bg.depth + 2;
        Spr_Icon.depth = Spr_ScrollBg.depth + 2;
        Spr_ScrollBorder.depth = Spr_Icon.depth + 6;
        Spr_Quality.depth = Spr_ScrollBorder.depth + 2;
        Spr_Light.depth = Spr_Quality.depth + 2;
        Spr_Fragment.depth = Spr_Light.depth + 2;
        Lab_Num.depth = Spr_Fragment.depth + 2;
        Spr_Selected.depth = Lab_Num.depth + 2;
        Spr_Circle.depth = Spr_Selected.depth + 2;
        Spr_Mask.depth = Spr_Circle.depth + 2;
    }

    /// <summary>
    /// Only toggles the flag and the mask. Press handling in this class does not read the flag.
    /// </summary>
    public void SetEnabled(bool isEnabled = true)
    {
        _isEnabled = isEnabled;
        Spr_Mask.gameObject.SetActive(!_isEnabled);
    }

    public void SetButtonScale(bool enabled)
    {
        _UIButtonScale.enabled = enabled;
    }

    public void SetBoxCollider(bool enabled)
    {
        _BoxCollider.enabled = enabled;
    }

    //设置选中状态
    public void SetSelected(bool isSelected ,bool hasBorder =false)
    {
        _isSelected = isSelected;
        // The selected border shows only when both arguments are true, but _isSelected is stored
        // either way.
        Spr_Selected.gameObject.SetActive(isSelected && hasBorder);
    }

    //是否可以使用 装备提示
    public void SetCanUseTip(bool showCircle = true)
    {
        Spr_Circle.gameObject.SetActive(false);
        if (!showCircle) { return; }

        EquipUse equipUse = Singleton<PlayerCore>.Instance.GetEquipUse(_protoItemInfo.template_id );
        if (equipUse == null) { return; }
        Spr_Circle.gameObject.SetActive(true);
       
        for (int i = 0; i < equipUse.heroIdList.Count; i++)
        {
            HeroCore hero = Singleton<PlayerCore>.Instance.FindHeroCore(equipUse.heroIdList[i]);
            EquipData equip = hero.mEquip.Find(A => { if (A.mID == equipUse.EquipId) { return true; } return false; });
            // Stops at the first hero without this equip and keeps whatever sprite name was set up
            // to that point.
            if (equip == null) { return; }

            ItemsTableData itemData = Singleton<ItemsCore>.Instance.GetData(equip.mID);
            if (itemData.items.lv > hero.mLevel)
            {
                Spr_Circle.spriteName = "circle_yellow";
            }
            else
            {
                Spr_Circle.spriteName = "circle_green";
                break;
            }
        }
    }
    #endregion

    #region   private method
    /// <summary>
    /// Resets the overlays so nothing from the previous item carries over; CheckScrollItem turns
    /// the fragment badge back on when it is needed.
    /// </summary>
    private void Init()
    {
        Spr_Mask.gameObject.SetActive(false);
        Spr_Fragment.gameObject.SetActive(false);
        Spr_Selected.gameObject.SetActive(false);
        Spr_Circle.gameObject.SetActive(false);
    }

    /// <summary>
    /// 初始化 数据界面
    /// </summary>
    private void InitUI()
    {
        // Needs _itemsTableData to be non-null. CheckScrollItem runs last, so its fragment
        // visibility is the one that counts.
        Spr_Quality.color = CFTools.ItemQualityColor(_itemsTableData.items.quality);
        CheckItemCount();
        CheckFragmentItem();
        CheckScrollItem();
    }

    //物品计数 0   
    private void CheckItemCount()
    {
        // None forces 0, which leaves the label blank. InBag reads the bag map by template id,
        // using 0 when the id is absent. Custom uses the record's own count.
        switch (_gridNumType)
        {
            case GridItemNumType.None:
                _itemCount = 0;
                break;
            case GridItemNumType.InBag:
                ProtoItemInfo tmpProtoItemInfo = null;
                if (NetData.mPlayerData.itemMap.ContainsKey(_protoItemInfo.template_id)) { tmpProtoItemInfo = NetData.mPlayerData.itemMap[_protoItemInfo.template_id]; }
                _itemCount = tmpProtoItemInfo != null ? tmpProtoItemInfo.count : 0;
                // A count of -1 is replaced with the bag count. The record may be the caller's own
                // object, so the caller sees the new value too.
                if (_protoItemInfo.count == -1)
                {
                    _protoItemInfo.count = _itemCount;//修复没有数量显示的问题
                }

                break;
            case GridItemNumType.Custom:
                _itemCount = _protoItemInfo.count;
                break;
        }
        SetItemNumShow();
    }

    //碎片显示整合逻辑
    private void CheckFragmentItem()
    {
        // The two talisman types draw their icon through a HudManager head image at Spr_Icon's
        // depth, with Spr_Icon hidden by alpha 0. Other types hide the head image and show the
        // table icon on Spr_Icon.
        if (_itemsTableData.items.type == (int)EquipType.Talismans ||
            _itemsTableData.items.type == (int)EquipType.SummontalismansFragment)
        {
            if (_Spr_HeroHead == null)
            {
                GameObject headGo = Singleton<HudManager>.Instance.CreateHeadImage(transform, Vector3.zero);
                _Spr_HeroHead = headGo.GetComponent<UISprite>();
            }
            _Spr_HeroHead.spriteName = _itemsTableData.items.icon;
            _Spr_HeroHead.depth = Spr_Icon.depth;
            Spr_Icon.alpha = 0;
            _Spr_HeroHead.alpha = 1;
        }
        else
        {
            if (_Spr_HeroHead != null)
            {
                _Spr_HeroHead.alpha = 0;
            }
            Spr_Icon.alpha = 1;
            Spr_Icon.spriteName = _itemsTableData.items.icon;
        }
    }

    //卷轴显示整合逻辑
    private void CheckScrollItem()
    {
        // Scroll items shrink the icon to 0.6 and shift it by (3,3) to fit inside the scroll
        // background and border. Other items get the default transform back.
        if (_itemsTableData.IsScroll)
        {
            Spr_Icon.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            Spr_Icon.transform.localPosition = new Vector3(3f, 3f, 0f);
        }
        else
        {
            Spr_Icon.transform.localScale = Vector3.one;
            Spr_Icon.transform.localPosition = Vector3.zero;
        }
        Spr_ScrollBg.gameObject.SetActive(_itemsTableData.IsScroll);
        Spr_ScrollBorder.gameObject.SetActive(_itemsTableData.IsScroll);
        // The badge shows only when IsFragment is true. Types not matched below keep the previous
        // sprite name.
        Spr_Fragment.gameObject.SetActive(_itemsTableData.IsFragment);
        if (_itemsTableData.items.type == (int)EquipType.Talismans)
        {
            Spr_Fragment.spriteName = "linghunshi";
        }
        else if (_itemsTableData.items.type == (int)EquipType.Piece || _itemsTableData.items.type == (int)EquipType.EquipFragment)
        {
            Spr_Fragment.spriteName = "suipian";
        }
        else if (_itemsTableData.items.type == (int)EquipType.Rune)  //符石物品类显示；
        {
            Spr_Fragment.spriteName = "item_type_rune";
        }
    }
    #endregion

    #region  callback
    /// <summary>
    /// Only InBag boxes with a record are updated, from the bag map. This formatting differs from
    /// SetItemNumShow: 12345 becomes "1万", and counts below 10000 are shown in full, so 1500 stays
    /// "1500".
    /// </summary>
    private void OnRefreshHandler()
    {
        if (!gameObject.activeInHierarchy) { return; }
        if (_gridNumType == GridItemNumType.InBag && _protoItemInfo != null)
        {
            ProtoItemInfo tmpProtoItemInfo = null;
            if (NetData.mPlayerData.itemMap.ContainsKey(_protoItemInfo.template_id)) { tmpProtoItemInfo = NetData.mPlayerData.itemMap[_protoItemInfo.template_id]; }
            _itemCount = tmpProtoItemInfo != null ? tmpProtoItemInfo.count : 0;
            if (_itemCount >= 10000)
            {
                Lab_Num.text = (_itemCount / 10000).ToString() + "万";
            }
            else
            {
                Lab_Num.text = _itemCount <= 0 ? string.Empty : _itemCount + string.Empty;
            }
        }
    }

    /// <summary>
    /// A Click is fully consumed: OnPressHandler and the tip are skipped. For any other action,
    /// OnPressHandler runs first. The tip then shows only for Press with state true and table data
    /// present, and any other case clears this transform's tip.
    /// </summary>
    void OnItemPressHandler(GameObject item, bool state, MouseAction mouseAction)
    {
        if (mouseAction == MouseAction.Click)
        {
            if (OnClickHandler != null) 
            { 
                OnClickHandler(this);
                Singleton<ModuleGuideManager>.Instance.JudgeClick(gameObject);
            }
            return;
        }

		if( OnPressHandler != null ) OnPressHandler(this, state , mouseAction );
        if( !_canShowItemTip ) return;

        if (state && mouseAction == MouseAction.Press)
        {
            if (_itemsTableData != null)
            {
                Singleton<ItemTipsManager>.Instance.Show(_itemsTableData.items.id, transform, ItemTipsType.ItemTips, TipsPositionType.TopCenter);
            }
        }
        else
        {
            Singleton<ItemTipsManager>.Instance.Clear(transform);
        }
    }

    /// <summary>
    /// While the pointer is over the box, a debug tip shows the template id; leaving the box clears
    /// it.
    /// </summary>
    private void OnHoverHandler(GameObject button, bool isHover)
    {
        if (isHover)
        {
            if (_protoItemInfo != null)
            {
                Singleton<ItemTipsManager>.Instance.ShowByDebug("id:" + _protoItemInfo.template_id, transform, TipsPositionType.TopCenter);
            }
        }
        else
        {
            Singleton<ItemTipsManager>.Instance.ClearByDebug(transform);
        }
    }

    #endregion
}
