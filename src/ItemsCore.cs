/*
 * Gives cached item table data and answers bag questions from NetData.mPlayerData.itemMap, keyed
 * by item id. GetData builds an ItemsTableData the first time an id is asked for and returns that
 * same object afterwards. The lookup helpers return null or 0 for items the player does not hold.
 * The use and sell methods turn a request into a client message sent through Messenger and do not
 * change local counts.
 */
using System.Collections.Generic;
using UnityEngine;
using game.module.question;

/// <summary>
/// ItemsCore.cs
/// Des:道具信息核心,
/// 包含表中的各种道具类型的数据,归类到 items 参数中. 伸缩性依赖此类后续扩展
/// </summary>

public class ItemsCore : Singleton<ItemsCore>
{
    public Dictionary<int, ItemsTableData> itemData = new Dictionary<int, ItemsTableData>();

    /// <summary>
    /// The cache keeps one object per id, so state computed on it later (such as UpdateHeCheng
    /// results) stays on that shared instance.
    /// </summary>
    public ItemsTableData GetData(int id)
    {
        if (!itemData.ContainsKey(id))
        {
            ItemsTableData tableData = new ItemsTableData(id);
            itemData.Add(id, tableData);
        }
        return itemData[id];
    }

    /// <summary>
    /// 查找道具信息
    /// </summary>
    public ProtoItemInfo FindProtoItemInfo(int id)
    {
        ProtoItemInfo p = null;
        if (NetData.mPlayerData.itemMap.ContainsKey(id))
        {
            p = NetData.mPlayerData.itemMap[id];
        }
        return p;
    }

    /// <summary>
    /// 用于获取背包道具的数量
    /// </summary>
    public int GetItemCount(int id)
    {
        ProtoItemInfo p = null;
        if (NetData.mPlayerData.itemMap.ContainsKey(id))
        {
            p = NetData.mPlayerData.itemMap[id];
        }
        // An item missing from the bag counts as 0, so callers need no null check.
        if (p != null) { return p.count; }
        else { return 0; }
    }

    /// <summary>
    /// 道具使用处理
    /// </summary>
    /// <param name="template_id">道具模板ID</param>
    /// <param name="count">使用数量</param>
    /// <param name="heroId">使用对象（根据实际模板配置）</param>
    public bool ItemUsedHandler(int template_id, int count = 1, int heroId = -1)
    {
        ProtoItemInfo p = null;
        if (NetData.mPlayerData.itemMap.ContainsKey(template_id))
        {
            p = NetData.mPlayerData.itemMap[template_id];
        }
        int num = p != null ? p.count : 0;

        Debug.Log("使用道具,id:" + template_id + ",count:" + count + ",heroId:" + heroId+",道具剩余数量:"+ num);

        // Only checks that at least one is held, not that the held count covers count: holding 1
        // and asking for 3 still sends the request.
        if (num <= 0)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("601"));
            return false;
        }

        C2SUseItem msg = new C2SUseItem();
        msg.item_id = template_id;
        // The default -1 means no target, and target_id is then left at the message's default.
        if (heroId != -1)
        {
            msg.target_id = heroId;
        }

        msg.item_count = count;
        Messenger<C2SUseItem>.Invoke(ClientNetEvent.C2SUseItem.ToString(), msg);
        // True only means the request was sent; the bag is updated when the server replies.
        return true;
    }

    /// <summary>
    /// 道具出售申请
    /// </summary>
    /// <param name="template_id"></param>
    public void ItemSellHandler(int template_id, int count = 1)
    {
        // No local count check is made here, so the server decides whether the sale is valid.
        C2SSellItem msg = new C2SSellItem();
        msg.item_template_id = template_id;
        msg.item_count = count;
        Messenger<C2SSellItem>.Invoke(ClientNetEvent.C2SSellItem.ToString(), msg);
    }

}
