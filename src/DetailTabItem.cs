/*
 * Builds one collapsible section of an item detail view: either the heroes that use an equipment
 * item, the items it combines into, or a description or list of stages where it drops. ChangeData
 * looks up equipment data or synthesis data by the item's type, then InitUI picks what to build
 * from the tab type and resizes the background and collider to fit. When a section has nothing to
 * show, it calls OnClearHandler so the owner can drop it. The title button flips the open state,
 * and TweenStart scales the content vertically and turns the arrow.
 */
using System.Collections.Generic;
using UnityEngine;

public class DetailTabItem : MonoBehaviour
{
    /// <summary>
    /// Called with this section when it has nothing to show; every call site checks it for null
    /// first.
    /// </summary>
    public Callback<DetailTabItem> OnClearHandler;

    public UIButton Button_Title;
    public UISprite Spr_JianTou;
    public UILabel Lab_Title;

    public Transform Obi_Content;
    public UISprite Spr_ItemBgBottom;
    public UISprite Spr_ItemBgTop;
    public Transform Obj_Items;

    /// <summary>
    /// Assigned in OnEnable, so ChangeData, which reaches TweenStart, must run after the object is
    /// enabled.
    /// </summary>
    private TweenScale _tweenScale;
    /// <summary>
    /// Only one of these two models is filled for a given item, chosen by whether its type is
    /// Equip; later methods repeat the same type test before reading either one.
    /// </summary>
    private HeChengModel _HeChengModel;
    private EquipInformationModel _EquipInformation;
    private ItemsTableData _itemsTableData;
    private DetailTabType _detailTabType;
    /// <summary>
    /// Holds the rows and boxes this section instantiates.
    /// </summary>
    private  List<GameObject> _itemList = new List<GameObject>();

    private AccessItem _accessItem;
    private UILabel _labDesc;

    /// <summary>
    /// True while the content is expanded.
    /// </summary>
    private bool _isOpen;

    private void OnEnable()
    {
        // The tween is added at runtime and then fetched, so TweenStart always has a component to
        // configure.
        Obi_Content.gameObject.AddComponent("TweenScale");
        _tweenScale = Obi_Content.gameObject.GetComponent<TweenScale>();
    }

    void Start()
    {
        UIEventListener.Get(Button_Title.gameObject).onClick = OnButtonTitleClickHandler;
    }

    public void ChangeData(ItemsTableData itemsTableData, DetailTabType tabType)
    {
        _itemsTableData                         = itemsTableData;
        _detailTabType                          = tabType;
        // Equipment items read their hero, equip, source and tips fields from the equipment table;
        // every other type reads stages from the synthesis table.
        if (_itemsTableData.items.type == (int)ItemType.Equip)
        {
            _EquipInformation                   = CTable<int, EquipInformationModel, EquipInformationList>.Find(_itemsTableData.items.id);
        }
        else
        {
            _HeChengModel                       = CTable<int, HeChengModel, HeChengList>.Find(_itemsTableData.items.id);
        }
        InitUI();
    }

    private void InitUI()
    {
        switch (_detailTabType)
        {
            case DetailTabType.EquipHero:
                Lab_Title.text              = Locallanguage.Get("co_027");
                CreateHeroBoxList();
                break;
            case DetailTabType.HeChengEquip:
                Lab_Title.text              = Locallanguage.Get("co_028");
                CreateItemBoxList();
                break;
            default:
                Lab_Title.text              = Locallanguage.Get("sy_bag_10");
                // These fixed-description types show a single label with a set height instead of a
                // stage list.
                if (_itemsTableData.items.type == (int)ItemType.LevelExp)       //直接加经验的消耗品不需要创建关于途径
                {
                    // The label is created once and reused if ChangeData runs again.
                    if (null == _labDesc) _labDesc     = GetUILabel();
                    _labDesc.text           = Locallanguage.Get("co_029");
                    ChangeBgHeight(160);
                } 
                else if (_itemsTableData.items.type == (int)ItemType.PlayerExp)
                {
                    if (null == _labDesc) _labDesc     = GetUILabel();
                    _labDesc.text           = Locallanguage.Get("co_030");
                    ChangeBgHeight(160);
                }
                else if (_itemsTableData.items.type == (int)ItemType.Key)
                {
                    if (null == _labDesc) _labDesc     = GetUILabel();
                    _labDesc.text           = Locallanguage.Get("item_" + _itemsTableData.items.id + "_2");
                    ChangeBgHeight(160);
                }
                else if (_itemsTableData.items.type == (int)ItemType.GiftBag)
                {
                    if (null == _labDesc) _labDesc     = GetUILabel();
                    // The key is offset by quality, so quality 3 reads "co_160" and gets the
                    // shorter 120 background; any other quality gets 190.
                    _labDesc.text = Locallanguage.Get("co_" + (157 + _itemsTableData.items.quality));
                    if (_itemsTableData.items.quality == 3)
                    {
                        ChangeBgHeight(120);
                    }
                    else
                    {
                        ChangeBgHeight(190);
                    }
                }
                else if (_itemsTableData.items.type == (int)ItemType.Output)
                {
                    if (null == _labDesc) _labDesc     = GetUILabel();
                    _labDesc.text = Locallanguage.Get("co_110");
                    ChangeBgHeight(160);
                }
                else
                {
                    CreateAccessItemList();
                }
                break;
        }
        // The section is marked open and tweened even when OnClearHandler has already been called.
        _isOpen = true;
        TweenStart();
    }

    /// <summary>
    /// 创建描述Label
    /// </summary>
    /// <returns></returns>
    private UILabel GetUILabel()
    {
        // The description label is placed under the content at y -17.
        GameObject go                       = Instantiate(Singleton<HudLoader>.Instance.Load("ItemFunctionPanel/Detail/Lab_Desc")) as GameObject;
        go.transform.parent                 = Obi_Content;
        go.transform.localScale             = Vector3.one;
        go.transform.localPosition          = new Vector3(0, -17, 0);
        UILabel descLabel                   = go.GetComponent<UILabel>();
        return descLabel;
    }

    /// <summary>
    /// 创建途径列表
    /// </summary>
    private void CreateAccessItemList()
    {
        List<int> stageIds;
        if (_itemsTableData.items.type == (int)ItemType.Equip)
        {
            stageIds                        = CFTools.AddIntList(_EquipInformation.source);
        }
        else
        {
            stageIds                        = CFTools.AddIntList(_HeChengModel.stage);
        }
        //初始化数据
        if (stageIds.Count <= 0)
        {
            // Title, gold, diamond and other non-equipment items with no source stages remove the
            // section. Equipment without stages shows the equipment tips text, which reads _EquipInformation.
            if (_itemsTableData.items.type == (int)ItemType.TITLE || _itemsTableData.items.type == (int)ItemType.Gold || _itemsTableData.items.type == (int)ItemType.Diamond || _itemsTableData.items.type != (int)ItemType.Equip)
            {
                if (null != OnClearHandler) OnClearHandler(this);
            }
            else
            {
                if (null == _labDesc) _labDesc = GetUILabel();
                _labDesc.text = Locallanguage.Get(_EquipInformation.tips);
                ChangeBgHeight(80);
            }
            
            return;
        }
        #region 创建途径列表
        // Each stage becomes one row, stacked 50 units apart at x 260, so row 2 sits at y -100.
        for (int i = 0; i < stageIds.Count; i++)
        {
            GameObject go                   = Instantiate(Singleton<HudLoader>.Instance.Load("ItemFunctionPanel/Detail/AccessItem")) as GameObject;
            go.transform.parent             = Obj_Items;
            go.transform.localScale         = Vector3.one;
            go.transform.localPosition      = new Vector3(260,-50 * i, 0);
            _itemList.Add(go);
            AccessItem accessItem           = go.GetComponent<AccessItem>();
            // Only the last row passes false, so separators appear between rows but not under the
            // final one.
            accessItem.ChangeData(i, stageIds[i], i == stageIds.Count - 1 ? false : true);
        }
        #endregion
        // Three stages give a height of 150.
        ChangeBgHeight(stageIds.Count * 50);
    }
    /// <summary>
    /// 创建英雄列表
    /// </summary>
    private void CreateHeroBoxList()
    {
        // Each hero entry is split on '|' into a hero id and a quality, which are used as the
        // first two values.
        List<string> heroList                       = CFTools.GetList(_EquipInformation.hero);
        if (heroList.Count <= 0)
        {
            if (null != OnClearHandler) OnClearHandler(this);
            return;
        }
        for (int i = 0; i < heroList.Count; i++)
        {
            List<int> heroInfo                      = CFTools.AddIntList(heroList[i],'|');
            // Four columns 140 wide and rows 125 tall: entry 5 lands in column 1, row 1, at (195,
            // -160).
            HeroBox heroBox = Singleton<HudManager>.Instance.CreateHeroBox(Obj_Items, new Vector3(140 * (i % 4) + 55, -125 * (i / 4) - 35, 0));
            _itemList.Add(heroBox.gameObject);
            heroBox.ChangeData(heroInfo[0],HeroGridType.Hero);
            heroBox.SetQuality(heroInfo[1]);
            heroBox.SetShow();
        }
        // Rows are rounded up, so five heroes give two rows and a height of 250.
        ChangeBgHeight(Mathf.Ceil(heroList.Count / 4f) * 125);
    }
    /// <summary>
    /// 创建物品列表
    /// </summary>
    private void CreateItemBoxList()
    {
        List<int> equipList;
        if (_itemsTableData.items.type == (int)ItemType.Equip)
        {
            equipList = CFTools.AddIntList(_EquipInformation.equip);
            // An equip field of exactly "0" marks equipment with nothing to combine into, and the
            // section is cleared.
            if (_EquipInformation.equip == "0")
            {
                if (null != OnClearHandler) OnClearHandler(this);
                return;
            }
        }
        else
        {
            // Non-equipment items take their list from the synthesis material map for this item
            // id.
            equipList = Singleton<HeChengCore>.Instance.FindMaterialMap(_itemsTableData.items.id);
        }
        if (equipList.Count <= 0)
        {
            if (null != OnClearHandler) OnClearHandler(this);
            return;
        }
        for (int i = 0; i < equipList.Count; i++)
        {
            // Five columns 110 wide: item 6 lands in column 1, row 1, at (160, -135).
            ItemBox itemBox = Singleton<HudManager>.Instance.CreateItemBox(Obj_Items, new Vector3(110 * (i % 5)+50, -110 * (i / 5)-25, 0));
            _itemList.Add(itemBox.gameObject);
            itemBox.ChangeData(equipList[i], 0);
        }
        // Seven items round up to two rows, giving a height of 220.
        ChangeBgHeight(Mathf.Ceil(equipList.Count / 5f) * 110);
    }

    /// <summary>
    /// 该面板关闭或者打开
    /// </summary>
    /// <param name="go"></param>
    private void OnButtonTitleClickHandler(GameObject go)
    {
        _isOpen = !_isOpen;
        TweenStart();
    }

    /// <summary>
    /// 开始收缩动画
    /// </summary>
    private void TweenStart()
    {
        // The arrow is at 0 degrees when open and 180 when closed.
        Spr_JianTou.transform.localRotation = Quaternion.Euler(0, 0, _isOpen ? 0 : 180);
        // Opening scales the content's y from 0 to 1 and closing does the reverse; with zero
        // duration the change applies at once.
        _tweenScale.from                    = new Vector3(1, _isOpen ? 0 : 1, 1);
        _tweenScale.to                      = new Vector3(1, _isOpen ? 1 : 0, 1);
        _tweenScale.duration                = 0;
        _tweenScale.SetOnFinished(TweenScaleComplete);
        // Lets NGUI reposition a parent table as the content's height changes.
        _tweenScale.updateTable             = true;
        _tweenScale.enabled                 = true;
        // Restarts from the from value so that repeated toggles replay the tween.
        _tweenScale.ResetToBeginning();
    }

    private void TweenScaleComplete()
    {
        // Disables the tween once it finishes, leaving the last scale in place.
        _tweenScale.enabled = false;
    }

    /// <summary>
    /// The bottom sprite gets 8 units over the content height and the top sprite 11; for 150 that
    /// is 158 and 161.
    /// </summary>
    private void ChangeBgHeight(float height)
    {
        Spr_ItemBgBottom.height             = (int)height + 8;
        Spr_ItemBgTop.height                = (int)height + 11;

        BoxCollider boxCollider             = Spr_ItemBgBottom.GetComponent<BoxCollider>();
        boxCollider.size                    = new Vector3(boxCollider.size.x, Spr_ItemBgBottom.height, boxCollider.size.z);
        // The collider matches the bottom sprite's height and is centred at minus half of it, so
        // it extends downward; 158 gives a centre y of -79.
        boxCollider.center                  = new Vector3(0, -Spr_ItemBgBottom.height / 2f, 0);
    }
}
