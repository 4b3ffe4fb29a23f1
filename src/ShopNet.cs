/*
 * Connects the shop screens to the network. Init subscribes six request handlers on Messenger and
 * five reply handlers on MessageDispatcher. A request raised on Messenger under a ClientNetEvent
 * name reaches the matching Send method, which hands the message to NetWorkManager tagged with
 * that same event. A reply dispatched under a ServerNetEvent reaches the matching Receive method,
 * which casts it and forwards it to the ShopCore singleton. The class keeps no state of its own,
 * so Init has to run before any of these events fire.
 */
using UnityEngine;
using game.module.store;
using ProtoBuf;

public class ShopNet : Singleton<ShopNet>, INet
{
    #region 初始化
    public void Init()
    {
        // Messenger keys are enum member names: ClientNetEvent.C2SListStore.ToString() gives
        // "C2SListStore". A raiser must use exactly that string and pass a C2SListStore for
        // SendC2SListStore to run. Renaming the enum member changes the key.
        Messenger<C2SListStore>.AddListener(ClientNetEvent.C2SListStore.ToString(), SendC2SListStore);
        Messenger<C2SListQuartermaster>.AddListener(ClientNetEvent.C2SListQuartermaster.ToString(), SendC2SListQuartermaster);
        Messenger<C2SStoreBuyItem>.AddListener(ClientNetEvent.C2SStoreBuyItem.ToString(), SendC2SStoreBuyItem);
        Messenger<C2SRefreshStore>.AddListener(ClientNetEvent.C2SRefreshStore.ToString(), SendC2SRefreshStore);
        Messenger<C2SStoreCd>.AddListener(ClientNetEvent.C2SStoreCd.ToString(), SendC2SStoreCd);
        Messenger<C2SBuyItem>.AddListener(ClientNetEvent.C2SBuyItem.ToString(), SendC2SBuyItem);
        
        MessageDispatcher.AddEvent(ServerNetEvent.S2CListStore, ReceiveS2CListStore);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CListQuartermaster, ReceiveS2CListQuartermaster);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CStoreBuyItem, ReceiveS2CStoreBuyItem);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CRefreshStore, ReceiveS2CRefreshStore);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CStoreCd, ReceiveS2CStoreCd);
    }
    #endregion

    #region 客户端发送

    //商店
    void SendC2SListStore(C2SListStore msg)
    {
        // The enum value passed with the payload matches the one this handler was registered
        // under. Pairing the message with a different ClientNetEvent would send it under that
        // other event.
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SListStore);
    }
    void SendC2SListQuartermaster(C2SListQuartermaster msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SListQuartermaster);
    }
    void SendC2SStoreBuyItem(C2SStoreBuyItem msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SStoreBuyItem);
    }
    void SendC2SRefreshStore(C2SRefreshStore msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SRefreshStore);
    }
    void SendC2SStoreCd(C2SStoreCd msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SStoreCd);
    }
    void SendC2SBuyItem(C2SBuyItem msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SBuyItem);
    }
    #endregion

    #region 服务器容器回应
    //商店
    void ReceiveS2CListStore(object obj)
    {
        // The as cast gives null instead of throwing when obj is not an S2CListStore, and that
        // null still goes to ShopCore. The other Receive methods below work the same way.
        S2CListStore msg = obj as S2CListStore;
        Singleton<ShopCore>.Instance.ReceiveS2CListStore(msg);
    }
    void ReceiveS2CListQuartermaster(object obj)
    {
        S2CListQuartermaster msg = obj as S2CListQuartermaster;
        Singleton<ShopCore>.Instance.ReceiveS2CListQuartermaster(msg);
    }
    void ReceiveS2CStoreBuyItem(object obj)
    {
        S2CStoreBuyItem msg = obj as S2CStoreBuyItem;
        Singleton<ShopCore>.Instance.ReceiveS2CStoreBuyItem(msg);
    }
    void ReceiveS2CRefreshStore(object obj)
    {
        S2CRefreshStore msg = obj as S2CRefreshStore;
        Singleton<ShopCore>.Instance.ReceiveS2CRefreshStore(msg);
    }
    void ReceiveS2CStoreCd(object obj)
    {
        S2CStoreCd msg = obj as S2CStoreCd;
        Singleton<ShopCore>.Instance.ReceiveS2CStoreCd(msg);
    }
    #endregion
}
