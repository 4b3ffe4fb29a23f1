/*
 * Keeps the client's copy of each store's listing, keyed by integer store type, and exchanges
 * store requests and replies with the server. Each Send method fills a request with store_type
 * (and site when buying) and passes it to Messenger under the matching ClientNetEvent name. Each
 * Receive method applies the reply to the cached ListStore and then broadcasts a ShopChannel
 * message so views can redraw. List replies replace whole entries through InitShopData. Buy,
 * refresh and cd replies only edit an entry that is already cached and are dropped otherwise, so a
 * list reply for that store must arrive first.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.store;

public class ShopCore : Singleton<ShopCore>
{
    /// <summary>
    /// Maps store type to the last ListStore the server sent for it. Entries are replaced whole,
    /// never merged, and a type that has not been listed yet has no entry.
    /// </summary>
    private Dictionary<int, ListStore> _shopDic = new Dictionary<int, ListStore>();

    public ShopCore() { }

    /// <summary>
    /// 请求普通商店
    /// </summary>
    /// <param name="shopType"></param>
    public void SendC2SListStore(ShopTabType shopType)
    {
        // These three tab types are not requested as ordinary stores; for them the method returns
        // without sending anything.
        if (shopType == ShopTabType.Arena ||
            shopType == ShopTabType.Skytower ||
            shopType == ShopTabType.Sociaty)
            return;

        C2SListStore c2sListStore = new C2SListStore();
        // The enum's integer value goes to the server. Replies carry store_type back as an int,
        // and that int is the key used in _shopDic.
        c2sListStore.store_type = (int)shopType;
        Messenger<C2SListStore>.Invoke(ClientNetEvent.C2SListStore.ToString(), c2sListStore);
        Debug.Log("请求普通商店-->store_type:" + shopType);
    }

    /// <summary>
    /// 请求军需官商店
    /// </summary>
    /// <param name="shopType"></param>
    public void SendC2SListQuartermaster(ShopTabType shopType)
    {
        // Variety, Black and Hollow are skipped here, so a tab type is sent either by this method
        // or by SendC2SListStore, never by both.
        if (shopType == ShopTabType.Variety ||
            shopType == ShopTabType.Black ||
            shopType == ShopTabType.Hollow)
            return;

        C2SListQuartermaster c2sListQuartermaster = new C2SListQuartermaster();
        c2sListQuartermaster.store_type = (int)shopType;
        Messenger<C2SListQuartermaster>.Invoke(ClientNetEvent.C2SListQuartermaster.ToString(), c2sListQuartermaster);
        Debug.Log("请求军需官商店-->store_type:" + shopType);
    }

    /// <summary>
    /// 商店购买
    /// </summary>
    /// <param name="shopType"></param>
    /// <param name="site"></param>
    public void SendC2SStoreBuyItem(ShopTabType shopType, int site)
    {
        C2SStoreBuyItem c2sStoreBuyItem = new C2SStoreBuyItem();
        c2sStoreBuyItem.store_type = (int)shopType;
        // site names the slot inside the store; ReceiveS2CStoreBuyItem matches the reply's site
        // against StoreItemMsg.site.
        c2sStoreBuyItem.site = site;
        Messenger<C2SStoreBuyItem>.Invoke(ClientNetEvent.C2SStoreBuyItem.ToString(),c2sStoreBuyItem);
        Debug.Log("商店购买请求-->store_type:" + shopType + ",site:" + site);
    }

    /// <summary>
    /// 商店刷新
    /// </summary>
    /// <param name="shopType"></param>
    public void SendC2SRefreshStore(ShopTabType shopType)
    {
        C2SRefreshStore c2sRefreshStore = new C2SRefreshStore();
        c2sRefreshStore.store_type = (int)shopType;
        Messenger<C2SRefreshStore>.Invoke(ClientNetEvent.C2SRefreshStore.ToString(), c2sRefreshStore);
        Debug.Log("商店刷新请求-->store_type:" + shopType);
    }

    /// <summary>
    /// 商店cd
    /// </summary>
    /// <param name="shopType"></param>
    public void SendC2SStoreCd(ShopTabType shopType)
    {
        C2SStoreCd c2sStoreCd = new C2SStoreCd();
        c2sStoreCd.store_type = (int)shopType;
        Messenger<C2SStoreCd>.Invoke(ClientNetEvent.C2SStoreCd.ToString(), c2sStoreCd);
        Debug.Log("商店CD请求-->store_type:" + shopType);
    }

    /// <summary>
    /// 普通商店
    /// </summary>
    /// <param name="s2CListStore"></param>
    public void ReceiveS2CListStore(S2CListStore s2CListStore)
    {
        // Both list replies go through InitShopData, which stores every listed store and then
        // fires ShopDataInited once.
        InitShopData(s2CListStore.listStore);
    }

    /// <summary>
    /// 军需官商店
    /// </summary>
    /// <param name="s2CListQuartermaster"></param>
    public void ReceiveS2CListQuartermaster(S2CListQuartermaster s2CListQuartermaster)
    {
        InitShopData(s2CListQuartermaster.listStore);
    }

    /// <summary>
    /// 商店购买
    /// </summary>
    /// <param name="s2CStoreBuyItem"></param>
    public void ReceiveS2CStoreBuyItem(S2CStoreBuyItem s2CStoreBuyItem)
    {
        // If the store was never listed, the reply is ignored and no message is sent.
        ListStore currListStore = GetListStore(s2CStoreBuyItem.store_type);
        if (currListStore == null) return;
        //修改购买商店数据商品出售信息
        for (int i = 0; i < currListStore.storeItemMsg.Count; i++)
        {
            // Every item whose site matches is marked sold. The loop does not stop at the first
            // match, so duplicate sites would all be flagged.
            StoreItemMsg storeItemMsg = currListStore.storeItemMsg[i];
            if (storeItemMsg.site == s2CStoreBuyItem.site)
            {
                storeItemMsg.is_sold = 1;
            }
        }
        //商品失效刷新列表做主动更新商品消息
        if (s2CStoreBuyItem.items_is_invalid == 1)
        {
            if (currListStore == null) return;
            // When the server says the items are invalid, the whole item list is swapped for the
            // items in the reply. The sold flag set above goes away with the old items, and views
            // get ShopItemsIsInvalid with no arguments.
            currListStore.storeItemMsg.Clear();
            currListStore.storeItemMsg.AddRange(s2CStoreBuyItem.storeItemMsg);
            Messenger.Invoke(ShopChannel.Get(ShopMsg.ShopItemsIsInvalid));
        }
        else
        {
            // Otherwise views receive the store type and site, so they can update the one bought
            // slot.
            Messenger<int, int>.Invoke(ShopChannel.Get(ShopMsg.ShopItemBuy), s2CStoreBuyItem.store_type, s2CStoreBuyItem.site);
        }
    }

    /// <summary>
    /// 商店刷新
    /// </summary>
    /// <param name="s2CRefreshStore"></param>
    public void ReceiveS2CRefreshStore(S2CRefreshStore s2CRefreshStore)
    {
        ListStore currListStore = GetListStore(s2CRefreshStore.store_type);
        //刷新手动时更新商店数据（服务器已做处理）
        if (currListStore == null) return;
        // The refresh count is taken from the server rather than counted here, and the item list
        // is replaced with the reply's items.
        currListStore.refresh_cnt = s2CRefreshStore.refresh_cnt;
        currListStore.storeItemMsg.Clear();
        currListStore.storeItemMsg.AddRange(s2CRefreshStore.storeItemMsg);
        Debug.Log("手动刷新商店数据==>type:" + currListStore.store_type + ",is_open:" + currListStore.is_open
           + ",storeItemMsg:" + currListStore.storeItemMsg.Count + ",store_cd:" + currListStore.store_cd
           + ",refresh_cnt:" + currListStore.refresh_cnt);
        // A manual refresh fires the same ShopDataInited message as a full list reply, so views
        // redraw in the same way.
        Messenger.Invoke(ShopChannel.Get(ShopMsg.ShopDataInited));

    }

    /// <summary>
    /// 商店cd
    /// </summary>
    /// <param name="s2CStoreCd"></param>
    public void ReceiveS2CStoreCd(S2CStoreCd s2CStoreCd)
    {
        ListStore currListStore = GetListStore(s2CStoreCd.store_type);
        if (currListStore == null) return;
        // Only the open flag and cd are updated; the items and the refresh count are left as they
        // were.
        currListStore.is_open = s2CStoreCd.is_open;
        currListStore.store_cd = s2CStoreCd.store_cd;
        Messenger<int>.Invoke(ShopChannel.Get(ShopMsg.ShopRefreshCD), s2CStoreCd.store_type);
    }

    /// <summary>
    /// Returns null for a type that is not cached. Every caller in this class checks for null
    /// before using the result.
    /// </summary>
    public ListStore GetListStore(int shopType)
    {
        if (_shopDic.ContainsKey(shopType))
        {
            return _shopDic[shopType];
        }
        return null;
    }

    /// <summary>
    /// new 所有商店列表
    /// </summary>
    /// <param name="shopList"></param>
    private void InitShopData(List<ListStore> shopList)
    {
        // Each store is filed under its own store_type. If two entries in one reply share a type,
        // the later one replaces the earlier.
        for (int i = 0; i < shopList.Count; i++)
        {
            ChangeShopTypeData(shopList[i].store_type, shopList[i]);
        }
        Messenger.Invoke(ShopChannel.Get(ShopMsg.ShopDataInited));
    }

    /// <summary>
    /// new 当前商店列表
    /// </summary>
    /// <param name="shopType"></param>
    /// <param name="store"></param>
    private void ChangeShopTypeData(int shopType, ListStore store)
    {
        // The old entry is removed first because Dictionary.Add throws on a key that already
        // exists. The net effect is a plain replacement.
        if (_shopDic.ContainsKey(shopType))
        {
            _shopDic.Remove(shopType);
        }
        Debug.Log("商店数据重置==>type:" + shopType + ",is_open:" + store.is_open
           + ",storeItemMsg:" + store.storeItemMsg.Count + ",store_cd:" + store.store_cd
           + ",refresh_cnt:" + store.refresh_cnt);
        _shopDic.Add(shopType, store);
    }
}
