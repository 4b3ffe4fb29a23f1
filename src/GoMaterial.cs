/*
 * Shows one material item as a selectable slot with a minus button and a highlight sprite. Every
 * click or press on the slot or its minus button first selects the slot, then forwards the event
 * to the matching public callback when one is set. Only one slot is selected at a time, through
 * FuMoCore.FuMoMaterialOrder: a 1-based order of the selected slot in FuMoMaterialList, where 0
 * means none. While enabled, the slot is registered with PressManager so that pressing it shows
 * the item's tooltip.
 */
using UnityEngine;
using game.module.question;

public class GoMaterial : MonoBehaviour
{

    public Callback<GoMaterial> MaterialOnClickHandler;
    public Callback<GoMaterial> Spr_minusOnClickHandler;
    public Callback<GoMaterial,bool> MaterialOnPressHandler;
    public Callback<GoMaterial, bool> Spr_minusOnPressHandler;
    private ItemBox _itemBox;
    private ProtoItemInfo _itemInfo;
    private int _itemOrder;
    public GameObject Spr_minus;
    public GameObject Spr_GaoLiang;
    public bool _isSelected = false;

    public ItemBox ItemBox
    {
        get { return _itemBox; }
    }

    public ProtoItemInfo ItemInfo
    {
        get { return _itemInfo; }
    }

    private void Start()
    {
        // onClick is assigned, which replaces any earlier click listener, while onPress adds to
        // the existing press listeners.
        UIEventListener.Get(gameObject).onClick = Material_OnClickHandler;
        UIEventListener.Get(Spr_minus).onClick = Spr_minus_OnClickHandler;
        UIEventListener.Get(gameObject).onPress += Material_OnPressHandler;
        UIEventListener.Get(Spr_minus).onPress += Spr_minus_OnPressHandler;
    }
    void OnEnable()
    {
        // Registration is tied to enable and disable, so the tooltip handler is only active while
        // the slot is shown.
        Singleton<PressManager>.Instance.Register(gameObject, OnItemPressHandler);
    }
    void OnDisable()
    {
        Singleton<PressManager>.Instance.Unregister(gameObject, null);
    }

    /// <summary>
    /// 按下材料格子处理
    /// </summary>
    /// <param name="item"></param>
    /// <param name="state"></param>
    /// <param name="mouseAction"></param>
    private void OnItemPressHandler(GameObject item, bool state, MouseAction mouseAction)
    {
        // Only a press shows the tooltip. A release, or any other event,
        // clears it.
        if (state && mouseAction == MouseAction.Press)
        {
            Singleton<ItemTipsManager>.Instance.Show(_itemInfo.template_id, transform, ItemTipsType.ItemTips, TipsPositionType.TopCenter);
        }
        else
        {
            Singleton<ItemTipsManager>.Instance.Clear(transform);
        }
    }

    public void ChangeData(ProtoItemInfo itemInfo, int itemOrder)
    {
        _itemInfo = itemInfo;
        // Stored 1-based: item 0 becomes order 1 and maps back to list index 0, which lets
        // FuMoMaterialOrder use 0 for no selection.
        _itemOrder = itemOrder + 1;
        InitUI();
    }

    private void InitUI()
    {
        if (_itemBox == null)
        {
            _itemBox = Singleton<HudManager>.Instance.CreateItemBox(transform, Vector3.zero);
        }
        _itemBox.ChangeData(_itemInfo, GridItemNumType.Custom);
        _itemBox.SetButtonScale(false);
        _itemBox.SetBoxCollider(false);
        // The minus button is hidden again on every data change.
        Spr_minus.SetActive(false);
    }

    /// <summary>
    /// 材料格子点击处理
    /// </summary>
    /// <param name="Go"></param>
    private void Material_OnClickHandler(GameObject Go)
    {
        if (_isSelected==false)
        {
            SetSelected(true);
        }
        if (MaterialOnClickHandler != null)
        {
            MaterialOnClickHandler(this);
            // The guide check only runs when a click callback is set.
            Singleton<ModuleGuideManager>.Instance.JudgeClick(this.gameObject);
        }
    }

    /// <summary>
    /// -号点击处理
    /// </summary>
    /// <param name="Go"></param>
    private void Spr_minus_OnClickHandler(GameObject Go)
    {
        
        if (_isSelected == false)
        {
            SetSelected(true);
        }

        if (Spr_minusOnClickHandler != null)
        {
            Spr_minusOnClickHandler(this);
        }
    }

    private void Material_OnPressHandler(GameObject Go,bool isPressed)
    {
        if (_isSelected == false)
        {
            SetSelected(true);
        }
        if (MaterialOnPressHandler != null)
        {
            MaterialOnPressHandler(this, isPressed);
        }
    }

    private void Spr_minus_OnPressHandler(GameObject Go, bool isPressed)
    {
        if (_isSelected == false)
        {
            SetSelected(true);
        }

        if (Spr_minusOnPressHandler != null)
        {
            Spr_minusOnPressHandler(this, isPressed);
        }
    }



    //要素格子被选中
    public void SetSelected(bool isSelected)
    {
        // Deselecting only updates the flag and the highlight; FuMoMaterialOrder is left as it
        // was.
        _isSelected = isSelected;
        if (null != Spr_GaoLiang)
        {
            Spr_GaoLiang.gameObject.SetActive(_isSelected);
        }
        if (_isSelected)
        {
            GoMaterial Material = null;
            if (Singleton<FuMoCore>.Instance.FuMoMaterialOrder > 0)
            {
                if (Singleton<FuMoCore>.Instance.FuMoMaterialOrder != _itemOrder)
                {
                    // Example: MaterialCount 4 and FuMoMaterialOrder 2 give 2, which must be at
                    // least 0 and below the list count for the previous slot at index 1 to be
                    // fetched; otherwise Material stays null and nothing is cleared.
                    if(Singleton<FuMoCore>.Instance.MaterialCount - Singleton<FuMoCore>.Instance.FuMoMaterialOrder >= 0 && Singleton<FuMoCore>.Instance.FuMoMaterialList.Count > Singleton<FuMoCore>.Instance.MaterialCount - Singleton<FuMoCore>.Instance.FuMoMaterialOrder)
                    {
                        Material = Singleton<FuMoCore>.Instance.FuMoMaterialList[Singleton<FuMoCore>.Instance.FuMoMaterialOrder - 1];
                    }
                    
                    // The previous slot is deselected only while its minus button is hidden, so a
                    // slot showing its minus keeps its highlight.
                    if (null != Material && Material.Spr_minus.gameObject.activeSelf==false)
                    {
                        Singleton<FuMoCore>.Instance.FuMoMaterialList[Singleton<FuMoCore>.Instance.FuMoMaterialOrder - 1].SetSelected(false);
                    }
                }
            }
            // Recorded even when the previous slot could not be cleared, so the next selection
            // compares against this slot.
            Singleton<FuMoCore>.Instance.FuMoMaterialOrder = _itemOrder;
        }
    }

	void Update () {
	
	}
}
