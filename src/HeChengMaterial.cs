/*
 * Shows one item as a selectable slot in a list where only one slot is marked at a time. The
 * marked slot is tracked by FuMoCore.heChengBagOrder, a 1-based index into goMaterialList where 0
 * means none. Selecting a slot unmarks the previous one, records its own order and passes itself
 * to MaterialOnHandler.
 */
using UnityEngine;
using game.module.question;

public class HeChengMaterial : MonoBehaviour
{

    public Callback<HeChengMaterial> MaterialOnHandler;
    private bool _isSelected;
    private ProtoItemInfo _itemInfo;
    private ItemBox _itemBox;
    public int _itemOrder;
    public UISprite SelectedIcon;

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
        UIEventListener.Get(gameObject).onClick = Material_OnClickHandler;
    }

    public void ChangeData(ProtoItemInfo itemInfo, int itemOrder)
    {
        _itemInfo = itemInfo;
        // Item 0 becomes order 1, so the list index is the order minus 1.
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
    }

    private void Update()
    {
    }

    /// <summary>
    /// 材料格子点击处理
    /// </summary>
    public void Material_OnClickAuto()
    {
        // Lets other code select the slot as if it had been clicked.
        Material_OnClickHandler(this.gameObject);
    }
    private void Material_OnClickHandler(GameObject Go)
    {
        // A click on an already selected slot does nothing, so MaterialOnHandler is not fired
        // again.
        if (_isSelected == false)
        {
            SetSelected(true);
        }
    }


    //要素格子被选中
    public void SetSelected(bool isSelected)
    {
        // Deselecting only hides the icon and clears the flag; heChengBagOrder is unchanged.
        _isSelected = isSelected;
        SelectedIcon.gameObject.SetActive(_isSelected);
        if (_isSelected)
        {
            if (Singleton<FuMoCore>.Instance.heChengBagOrder > 0)
            {
                if (Singleton<FuMoCore>.Instance.heChengBagOrder != _itemOrder)
                {
                    Singleton<FuMoCore>.Instance.goMaterialList[Singleton<FuMoCore>.Instance.heChengBagOrder - 1].SetSelected(false);
                }
            }
            Singleton<FuMoCore>.Instance.heChengBagOrder = _itemOrder;
            MaterialOnHandler(this);
            
        }
    }
}
