/*
 * Keeps a strip across the top that shows the item being traced: a root ItemBox for the target
 * item, followed by HcTopNodeBox nodes added to the right. Selecting the root or a node reports
 * its template id through OnItemSelectedHandler and then destroys every node after it. The
 * listener, HeChengContent, answers each report by calling PushNodeBox. That is why each click
 * handler clears nodes after the callback: the node pushed for the click is removed again.
 * GoPrevNode steps back one level, and UpdateSelectedItemList appends the node ids to
 * GameCore.HeChengTreeList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HcTopContent : MonoBehaviour
{
    public Callback<int, bool> OnItemSelectedHandler;
    public Callback OnHeChengCompletedHandler;

    public UISprite Spr_Border;
    public Transform boxContent;

    private int _id;

    private ItemBox _itemBox;

    private HcTopNodeBox _topNodeBox;

    private List<HcTopNodeBox> _nodeItemBoxList = new List<HcTopNodeBox>();

    void OnEnable()
    {
        // Each enable rebuilds the root box from the current _id. This also selects the root,
        // which fires the callback and clears all nodes.
        InitItemBox();
    }

    public void PushNodeBox(int id)
    {
        for (int i = 0; i < _nodeItemBoxList.Count; i++)
        {
            _nodeItemBoxList[i].ChangeBorder(false);
        }
        // A new node object is created for every push; old nodes are only removed by ClearNode.
        _topNodeBox = GetTopNodeBox();
        _topNodeBox.ChangeData(id);
        _nodeItemBoxList.Add(_topNodeBox);
        // Nodes step 80 units to the right: the first is at x 110, the second at 190.
        _topNodeBox.transform.localPosition = new Vector3(110 + ((_nodeItemBoxList.Count - 1) * 80), -20, 0);
        // The new node takes the selection, so the root's border and selected state are turned
        // off.
        NGUITools.SetActive(Spr_Border.gameObject, false);
        _itemBox.SetSelected(false, true);
    }

    public void GoPrevNode()
    {
        // With no nodes, stepping back means completion. With one node, the root is reselected.
        // Otherwise the second-to-last node is selected, and ClearNode destroys the last one.
        if (_nodeItemBoxList.Count == 0)
        {
            if (OnHeChengCompletedHandler != null)
            {
                OnHeChengCompletedHandler();
            }
            return;
        }
        else if (_nodeItemBoxList.Count <= 1)
        {
            OnEquipBoxClickHandler(_itemBox);
        }
        else
        {
            TopNodeBoxClickHandler(_nodeItemBoxList[_nodeItemBoxList.Count - 2]);
        }
    }

    public void ChangeData(int id)
    {
        _id = id;
        InitItemBox();
    }
    private void InitItemBox()
    {
        if (_itemBox == null)
        {
            _itemBox = Singleton<HudManager>.Instance.CreateItemBox(boxContent, new Vector3(8, 0, 0), false);
            _itemBox.OnClickHandler = OnEquipBoxClickHandler;
        }
        // The count is 0 and GridItemNumType.None is passed, so the root box is set up from the id
        // alone.
        _itemBox.ChangeData(_id, 0, GridItemNumType.None);
        Spr_Border.transform.localPosition = new Vector3(8, -65, 0);
        // Runs the root-click path on purpose, so every (re)initialisation selects the root and
        // reports it to the listener.
        OnEquipBoxClickHandler(_itemBox);
    }

    private void OnEquipBoxClickHandler(ItemBox itemBox)
    {
        if (OnItemSelectedHandler != null)
        {
            // The true flag marks this as the first level; node clicks below pass false.
            OnItemSelectedHandler(itemBox.ProtoItemInfo.template_id, true);
        }
        NGUITools.SetActive(Spr_Border.gameObject, true);
        _itemBox.SetSelected(true, true);
        // Called after the callback, so it also removes any node the listener pushed for the root;
        // null matches no entry, so the whole strip is cleared.
        ClearNode(null);
    }

    public HcTopNodeBox GetTopNodeBox()
    {
        GameObject asset = GameObject.Instantiate(Singleton<HudLoader>.Instance.Load("ItemFunctionPanel/HeCheng/HcTopNodeBox")) as GameObject;
        asset.transform.parent = boxContent;
        asset.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
        asset.transform.localPosition = Vector3.zero;
        HcTopNodeBox itemBox = asset.GetComponent<HcTopNodeBox>();
        itemBox.OnClickHandler = TopNodeBoxClickHandler;
        return itemBox;
    }

    private void TopNodeBoxClickHandler(HcTopNodeBox topNodeBox)
    {
        if (OnItemSelectedHandler != null)
        {
            OnItemSelectedHandler(topNodeBox.ItemBox.ProtoItemInfo.template_id, false);
        }
        // The stop node is kept and gets its border back; the node the listener just pushed and
        // every later node are destroyed.
        ClearNode(topNodeBox);
    }

    /// <summary>
    /// 清除组件规则：从后往前清除，遇到nextNodeBox为止
    /// </summary>
    /// <param name="nextNodeBox"></param>
    private void ClearNode(HcTopNodeBox nextNodeBox)
    {
        // Works from the end so that RemoveAt never shifts the indexes still to be visited. If
        // nextNodeBox is not in the list, every node is removed.
        for (int i = _nodeItemBoxList.Count - 1; i >= 0; i--)
        {
            if (_nodeItemBoxList[i] == nextNodeBox)
            {
                nextNodeBox.ChangeBorder(true);
                break;
            }
            Destroy(_nodeItemBoxList[i].gameObject);
            _nodeItemBoxList.RemoveAt(i);
        }
    }

    /// <summary>
    /// 顶部进一步更新选中的物品列表
    /// </summary>
    public void UpdateSelectedItemList()
    {
        for (int i = 0; i < _nodeItemBoxList.Count; i++)
        {
            HcTopNodeBox itemBox = _nodeItemBoxList[i];
            // Entries are appended with Flag false and the list is not cleared first, so repeated
            // calls add more entries.
            Singleton<GameCore>.Instance.HeChengTreeList.Add(new ItemVo(itemBox.ItemBox.ProtoItemInfo.template_id, false));
        }
    }
}
