using UnityEngine;
using game.module.question;

/// <summary>
/// One rune kind in the rune lists of the hero's rune page and the fusion page: an item box with the
/// rune and how many are left, a tick when chosen, and OnClickHandler for a click on the box (set to
/// null while none are left).
/// </summary>
public class RuneDataItem : MonoBehaviour
{
    public UISprite spr_gou;
    public Callback<RuneDataItem> OnClickHandler;

    private ItemBox _itembox;

    public ItemBox Itembox
    {
        get
        {
            if (_itembox == null)
            {
                _itembox = Singleton<HudManager>.Instance.CreateItemBox(transform, Vector3.zero);
                _itembox.OnClickHandler = OnItemBoxClickHandler;
            }
            return _itembox;
        }
    }

    /// <summary>
    /// Shows the rune with count as the number left.
    /// </summary>
    public void ChangeData(ProtoItemInfo info, int count)
    {
        Itembox.ChangeData(info.template_id, count, GridItemNumType.Custom);
        Itembox.SetCanShowItemTip = false;
        if (spr_gou != null) spr_gou.gameObject.SetActive(false);
    }

    private void OnItemBoxClickHandler(ItemBox box)
    {
        if (OnClickHandler != null) OnClickHandler(this);
    }
}
