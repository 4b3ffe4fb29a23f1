/*
 * Shows one reward entry: the first ChangeData call creates an item box under this transform,
 * later calls reuse it, and the label shows that item's localized name.
 */
using UnityEngine;

public class AwardBox : MonoBehaviour
{
    public UILabel Lab_Name;


    private ItemBox _itemBox;
    public void ChangeData(ItemStruct itemStruct)
    {
        if (_itemBox == null)
        {
            _itemBox = Singleton<HudManager>.Instance.CreateItemBox(transform);
        }
        _itemBox.ChangeData(itemStruct.Id, itemStruct.Count, GridItemNumType.Custom);
        Lab_Name.text = Locallanguage.Get(_itemBox.ItemsTableData.items.name);
    }
}
