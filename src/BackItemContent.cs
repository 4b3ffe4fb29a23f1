/*
 * Shows a row of reward item boxes for a list of item records and shrinks itself to nothing when
 * the list is empty. ChangeData keeps the list and rebuilds it. Old boxes are destroyed, then one
 * box per record is created under the grid with its template id and count, and the grid is
 * repositioned. Height is a fixed 80, and PositionY is the local y cut to an int.
 */
using System.Collections.Generic;
using game.module.question;
using UnityEngine;

public class BackItemContent : MonoBehaviour
{
    public UIGrid Grid_ItemsList;
    private List<ProtoItemInfoRaw> _ProtoItemInfoRawList;
    private List<ItemBox> _ItemBoxList = new List<ItemBox>();

    public int Height { get { return 80; } }
    public int PositionY { get { return (int) transform.localPosition.y; }}

    public void ChangeData(List<ProtoItemInfoRaw> protoItemInfoRawList)
    {
        _ProtoItemInfoRawList = protoItemInfoRawList;
        CreateItemList();
    }

    /// <summary>
    /// 创建物品奖励小方框
    /// </summary>
    private void CreateItemList()
    {
        // Clearing first lets ChangeData run repeatedly without leaving earlier boxes in the grid.
        ClearItemBoxList();
        ProtoItemInfoRaw proto;
        for (int i = 0; i < _ProtoItemInfoRawList.Count; i++)
        {
            proto = _ProtoItemInfoRawList[i];
            ItemBox itemBox = Singleton<HudManager>.Instance.CreateItemBox(Grid_ItemsList.transform, Vector3.zero, true);
            itemBox.ChangeData(proto.template_id, proto.count, GridItemNumType.Custom);
            _ItemBoxList.Add(itemBox);
        }
        Grid_ItemsList.enabled = true;
        Grid_ItemsList.Reposition();
        // Zero scale hides the block without deactivating it, so the object and its grid stay
        // active when there is nothing to show.
        if (_ProtoItemInfoRawList.Count <= 0)
        {
            transform.localScale = Vector3.zero;
        }
        else
        {
            transform.localScale = Vector3.one;
        }
    }

    private void ClearItemBoxList()
    {
        for (int i = 0; i < _ItemBoxList.Count; i++)
        {
            Destroy(_ItemBoxList[i].gameObject);
        }
        _ItemBoxList.Clear();
    }
}
