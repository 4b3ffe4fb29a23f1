/*
 * Shows one equipment slot: an ItemBox for the item, an add marker whose sprite depends on the
 * equip status, and a row of enchant stars. SetShow stores which extras may appear. ChangeData
 * then stores the data and runs InitUI, which creates the ItemBox on first use, applies the status
 * and stars, and finally hides any extras that SetShow turned off. While enabled, the slot listens
 * for "BagItemsChanged" and rebuilds itself a quarter second later. Clicks go to OnEquipHandler,
 * and hovering shows a debug tip with the item id and position.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipBox : MonoBehaviour
{
    public Callback<EquipBox> OnEquipHandler;

    //选中状态 目前没用
    public UISprite Spr_Select;

    //若没有装备则亮
    public UISprite Spr_AddEquip;

    //强化星形图标
    public Transform Obj_EnchantStar;

    private ItemBox _ItemBox;

    private EquipData _equipData;               // 装备数据

    private bool _equipShowAlways = false;      // 装备是否一直显示

    private EquipStatus _oldEquipStatus;

    private bool _showEnchantStar = false;                        

    public List<UISprite> List_EnchantStar = new List<UISprite>();          // 强化等级

    private bool _showAddEquip = false;

    private void Awake()
    {
        UIEventListener.Get(gameObject).onClick += OnItemBoxClickHandler;
        UIEventListener.Get(gameObject).onHover += OnHoverHandler;
    }

    void OnEnable()
    {
        Obj_EnchantStar.gameObject.SetActive(_showEnchantStar);
        // Removing before adding keeps this handler registered at most once.
        Messenger.RemoveListener(MainChannel.Get("BagItemsChanged"), OnHeroRefreshAfterItemsChangedHandler);
        Messenger.AddListener(MainChannel.Get("BagItemsChanged"), OnHeroRefreshAfterItemsChangedHandler);
    }

    void OnDisable()
    {
        // Drops the tips and press registrations tied to this box while it is hidden.
        Singleton<ItemTipsManager>.Instance.Clear(transform);
        Singleton<PressManager>.Instance.Unregister(gameObject);
        Messenger.RemoveListener(MainChannel.Get("BagItemsChanged"), OnHeroRefreshAfterItemsChangedHandler);
    }

    /// <summary>
    /// 装备数据
    /// </summary>
    public EquipData EquipData
    {
        get { return _equipData; }
    }

    public ItemBox ItemBox
    {
        get { return _ItemBox; }
    }

    public EquipStatus OldEquipStatus
    {
        get
        {
            return _oldEquipStatus;
        }
    }

    /// <summary>
    /// 设置按钮显示控制
    /// </summary>
    public void SetShow(bool enchantStar,bool addEquip,bool equipShowAlways = true)
    {
        // These flags only take effect at the next InitUI through CheckIconShow; the star flag is
        // also applied in OnEnable.
        _showEnchantStar = enchantStar;
        _showAddEquip = addEquip;
        _equipShowAlways = equipShowAlways;
    }

    /// <summary>
    /// 改变数据
    /// </summary>
    public void ChangeData(EquipData equipData)
    {
        _equipData = equipData;
        InitUI();
    }

    /// <summary>
    /// 初始化UI
    /// </summary>
    private void InitUI()
    {
        if (_ItemBox == null)
        {
            // The ItemBox is created once and then reused; its collider is turned off, so clicks
            // reach this object's own listener.
            _ItemBox = Singleton<HudManager>.Instance.CreateItemBox(transform, Vector3.zero);
            _ItemBox.SetBoxCollider(false);
        }

        _ItemBox.ChangeData(_equipData.mID, 0);
        // Both extras are switched on here so that ChangeEquipStatus and then CheckIconShow decide
        // their final visibility.
        NGUITools.SetActive(Spr_AddEquip.gameObject, true);
        NGUITools.SetActive(Obj_EnchantStar.gameObject, true);
        ChangeEquipStatus();
        UpdateEnchant();
        CheckIconShow();
    }


    private void ChangeEquipStatus()
    {
        // When _equipShowAlways is false, only the Equiped branch shows the item box again, so an
        // empty slot shows just its add marker.
        if (_equipShowAlways == false)
        {
            NGUITools.SetActive(_ItemBox.gameObject, false);
        }

        if (_equipData.equipStatus == EquipStatus.Equiped)
        {
            _ItemBox.SetEnabled(true);
            NGUITools.SetActive(Spr_AddEquip.gameObject, false);
            NGUITools.SetActive(_ItemBox.gameObject, true);
        }
        else if (_equipData.equipStatus == EquipStatus.Equip)
        {
            _ItemBox.SetEnabled(false);
            // Equip and CanHeCheng use the green plus sprite, and the two level-limited states use
            // "jia_up". Any other status hides the marker and leaves the item box disabled.
            Spr_AddEquip.spriteName = "jiaGreen_up";
            NGUITools.SetActive(Spr_AddEquip.gameObject, true);
        }
        else if (_equipData.equipStatus == EquipStatus.CanHeCheng)
        {
            _ItemBox.SetEnabled(false);
            Spr_AddEquip.spriteName = "jiaGreen_up";
            NGUITools.SetActive(Spr_AddEquip.gameObject, true);
        }
        else if (_equipData.equipStatus == EquipStatus.LevelLimit)
        {
            _ItemBox.SetEnabled(false);
            Spr_AddEquip.spriteName = "jia_up";
            NGUITools.SetActive(Spr_AddEquip.gameObject, true);
        }
        else if (_equipData.equipStatus == EquipStatus.CanHeChengButLevelLimit)
        {
            _ItemBox.SetEnabled(false);
            Spr_AddEquip.spriteName = "jia_up";
            NGUITools.SetActive(Spr_AddEquip.gameObject, true);
        }
        else 
        {
            _ItemBox.SetEnabled(false);
            NGUITools.SetActive(Spr_AddEquip.gameObject, false);
        }

        // Saved so that OldEquipStatus reports the status from the last InitUI.
        _oldEquipStatus = _equipData.equipStatus;
    }

    /// <summary>
    /// 强化等级
    /// </summary>
    public void UpdateEnchant()
    {
        // Uses _ItemBox, so this only works after InitUI has created it. The quality row's lv sets
        // how many stars are visible, and mEnchantingLevel sets how many are lit. Example: with lv
        // 3, an enchant level of 1 and five sprites, star 0 is purple, stars 1–2 are plain, and
        // stars 3–4 are hidden.
        EnchantqualityModel enchantqualityModel = CTable<int, EnchantqualityModel, EnchantqualityList>.Find(_ItemBox.ItemsTableData.items.quality);

        for (int i = 0; i < List_EnchantStar.Count; i++)
        {
            if (i >= enchantqualityModel.lv)
            {
                List_EnchantStar[i].gameObject.SetActive(false);
            }
            else
            {
                List_EnchantStar[i].gameObject.SetActive(true);
            }
            if (i < _equipData.mEnchantingLevel)
            {

                List_EnchantStar[i].spriteName = "fumoStone_purple";
            }
            else
            {
                List_EnchantStar[i].spriteName = "fumoStone";
            }
        }
    }

    /// <summary>
    /// 显示
    /// </summary>
    private void CheckIconShow()
    {
        if (_showAddEquip == false)
            NGUITools.SetActive(Spr_AddEquip.gameObject, false);

        if (_showEnchantStar == false)
            NGUITools.SetActive(Obj_EnchantStar.gameObject, false);
    }

    /// <summary>
    /// 装备函数
    /// </summary>
    private void OnItemBoxClickHandler(GameObject go)
    {
        if (OnEquipHandler != null)
        {
            OnEquipHandler(this);
        }
    }

    /// <summary>
    /// 英雄数据刷新之后
    /// </summary>
    private void OnHeroRefreshAfterItemsChangedHandler()
    {
        // Inactive slots ignore the message; OnEnable does not rebuild them.
        if (!gameObject.activeInHierarchy) return;

        // The rebuild is delayed 0.25 s through TimerAction instead of running inside the message
        // callback.
        SingletonUnity<TimerAction>.Instance.DoAction(0.25f, InitUI);
    }

    private void OnHoverHandler(GameObject button, bool isHover)
    {
        if (isHover)
        {
            Singleton<ItemTipsManager>.Instance.ShowByDebug("id:" + _equipData.mID + ",\n position:" + _equipData.mPosition, transform, TipsPositionType.TopCenter); 
        }
        else
        {
            Singleton<ItemTipsManager>.Instance.ClearByDebug(transform);
        }
    }
}
