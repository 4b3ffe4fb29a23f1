/*
 * One handbook grid entry that shows an item through an ItemBox and keeps a single selection
 * across FuMoCore's TuJianList. ChangeData stores the item and a 1-based order. A click selects
 * the entry and opens item panels for its template_id.
 */
using UnityEngine;
using game.module.question;

public class TuJianMaterial : MonoBehaviour
{

    public UISprite SelectedIcon;
    private bool _isSelected;
    /// <summary>
    /// 1-based, so 0 in heChengBagOrder can mean none; equals this entry's TuJianList index plus
    /// one.
    /// </summary>
    public int _itemOrder;
    public Callback<TuJianMaterial> MaterialOnHandler;
    private NormalAttributeContent _NormalAttributeContent;
    private HeChengContent _HeChengContent;
    private ProtoItemInfo _itemInfo;
    private ItemBox _itemBox;
    public ItemBox ItemBox { get { return _itemBox; } }
    public ProtoItemInfo ItemInfo { get { return _itemInfo; } }

    private void Start()
    {
        UIEventListener.Get(this.gameObject).onClick = Material_OnClickHandler;
    }

    public void ChangeData(ProtoItemInfo itemInfo, int itemOrder)
    {
        _itemInfo = itemInfo;
        _itemOrder = itemOrder + 1;
        InitUI();
    }

    private void InitUI()
    {
        // The ItemBox is created once and reused on later ChangeData calls.
        if (_itemBox == null)
        {
            _itemBox = Singleton<HudManager>.Instance.CreateItemBox(transform, default(Vector3), false);
        }

        _itemBox.ChangeData(_itemInfo, GridItemNumType.Custom);
        _itemBox.SetButtonScale(false);
        _itemBox.SetBoxCollider(false);
    }

    private void Update()
    {

    }

    private void Material_OnClickHandler(GameObject Go)
    {
        if (!_isSelected)
            SetSelected(true);

        //显示物品功能面板
        _NormalAttributeContent = ItemFunctionPanel.Instance.Show(_itemBox.ProtoItemInfo.template_id, ItemFuncType.NormalAttributeContent, false, true) as NormalAttributeContent;
        _NormalAttributeContent.Btn_Close.gameObject.SetActive(false);
        _NormalAttributeContent.Btn_Custom0.gameObject.SetActive(false);

        // Removing this panel closes the whole ItemFunctionPanel.
        _HeChengContent = ItemFunctionPanel.Instance.Show(_itemBox.ProtoItemInfo.template_id, ItemFuncType.HeChengContent, true, true) as HeChengContent;
        _HeChengContent.OnRemoveFormStageHandler = delegate
        {
            ItemFunctionPanel.Instance.Close();
        };
    }

    /// <summary>
    /// Selecting first clears the entry at TuJianList[heChengBagOrder - 1] if a different one is
    /// recorded, then records this order and invokes MaterialOnHandler. For example, with entry 3
    /// selected, selecting entry 5 clears index 2 and sets heChengBagOrder to 5.
    /// </summary>
    public void SetSelected(bool isSelected)
    {
        _isSelected = isSelected;
        SelectedIcon.gameObject.SetActive(_isSelected);

        if (_isSelected)
        {
            if (Singleton<FuMoCore>.Instance.heChengBagOrder > 0 && Singleton<FuMoCore>.Instance.heChengBagOrder != _itemOrder)
            {
                Singleton<FuMoCore>.Instance.TuJianList[Singleton<FuMoCore>.Instance.heChengBagOrder - 1].SetSelected(false);
            }

            Singleton<FuMoCore>.Instance.heChengBagOrder = _itemOrder;
            MaterialOnHandler.Invoke(this);
        }
    }
}
