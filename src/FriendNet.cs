/*
 * Relays friend traffic between client code and the server without changing it. Init links ten
 * request types to Messenger keys named after their ClientNetEvent, and each is forwarded by a
 * one-line sender to NetWorkManager.SendMessage. It also registers thirteen server events with
 * MessageDispatcher: the ten replies, a new-message notice and two push notices that arrive
 * without a request. Every receiver casts the payload and re-raises it through Messenger under its
 * ServerNetEvent name, so UI code subscribes to those strings rather than to the dispatcher. No
 * state is kept between calls.
 */
using game.module.friend;

public class FriendNet : Singleton<FriendNet>, INet 
{
    public FriendNet() { }

    /// <summary>
    /// Request keys and reply keys share a naming pattern but come from different enums. For
    /// example, raising "C2SFriendAdd" sends a request, while the result is raised as
    /// "S2CFriendAdd", so code waiting for results must listen on the S2C or Push key.
    /// </summary>
    public void Init() 
    {
        Messenger<C2SFriendList>.AddListener(ClientNetEvent.C2SFriendList.ToString(), SendC2SFriendList);
        Messenger<C2SFriendAdd>.AddListener(ClientNetEvent.C2SFriendAdd.ToString(), SendC2SFriendAdd);
        Messenger<C2SSearchPlayer>.AddListener(ClientNetEvent.C2SSearchPlayer.ToString(), SendC2SSearchPlayer);
        Messenger<C2SFriendApplyList>.AddListener(ClientNetEvent.C2SFriendApplyList.ToString(), SendC2SFriendApplyList);
        Messenger<C2SFriendApplyDeal>.AddListener(ClientNetEvent.C2SFriendApplyDeal.ToString(), SendC2SFriendApplyDeal);
        Messenger<C2SFriendGiftStrength>.AddListener(ClientNetEvent.C2SFriendGiftStrength.ToString(), SendC2SFriendGiftStrength);
        Messenger<C2SFriendGetStrength>.AddListener(ClientNetEvent.C2SFriendGetStrength.ToString(), SendC2SFriendGetStrength);
        Messenger<C2SFriendBlacklist>.AddListener(ClientNetEvent.C2SFriendBlacklist.ToString(), SendC2SFriendBlacklist);
        Messenger<C2SFriendBlackRemove>.AddListener(ClientNetEvent.C2SFriendBlackRemove.ToString(), SendC2SFriendBlackRemove);
        Messenger<C2SFriendRemove>.AddListener(ClientNetEvent.C2SFriendRemove.ToString(), SendC2SFriendRemove);

        // The ten reply registrations mirror the ten requests one for one, each with a handler of
        // the same name.
        MessageDispatcher.AddEvent(ServerNetEvent.S2CFriendList, ReceiveS2CFriendList);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CFriendAdd, ReceiveS2CFriendAdd);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CSearchPlayer, ReceiveS2CSearchPlayer);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CFriendApplyList, ReceiveS2CFriendApplyList);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CFriendApplyDeal, ReceiveS2CFriendApplyDeal);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CFriendGiftStrength, ReceiveS2CFriendGiftStrength);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CFriendGetStrength, ReceiveS2CFriendGetStrength);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CFriendBlacklist, ReceiveS2CFriendBlacklist);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CFriendBlackRemove, ReceiveS2CFriendBlackRemove);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CFriendRemove, ReceiveS2CFriendRemove);
        // These three events have no request counterpart in this class and are registered only for
        // receiving.
        MessageDispatcher.AddEvent(ServerNetEvent.S2CFriendNewMsg, ReceiveS2CFriendNewMsg);
        MessageDispatcher.AddEvent(ServerNetEvent.PushFriendAdd, ReceivePushFriendAdd);
        MessageDispatcher.AddEvent(ServerNetEvent.PushFriendApplyDeal, ReceivePushFriendApplyDeal);
    }

    /// <summary>
    /// Each sender passes the same enum value its Messenger key was built from. This keeps the
    /// outgoing event tag equal to the key that was raised.
    /// </summary>
    private void SendC2SFriendList(C2SFriendList msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SFriendList);
    }
    private void SendC2SFriendAdd(C2SFriendAdd msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SFriendAdd);
    }
    private void SendC2SSearchPlayer(C2SSearchPlayer msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SSearchPlayer);
    }
    private void SendC2SFriendApplyList(C2SFriendApplyList msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SFriendApplyList);
    }
    private void SendC2SFriendApplyDeal(C2SFriendApplyDeal msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SFriendApplyDeal);
    }
    private void SendC2SFriendGiftStrength(C2SFriendGiftStrength msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SFriendGiftStrength);
    }
    private void SendC2SFriendGetStrength(C2SFriendGetStrength msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SFriendGetStrength);
    }
    private void SendC2SFriendBlacklist(C2SFriendBlacklist msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SFriendBlacklist);
    }
    private void SendC2SFriendBlackRemove(C2SFriendBlackRemove msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SFriendBlackRemove);
    }
    private void SendC2SFriendRemove(C2SFriendRemove msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SFriendRemove);
    }

    /// <summary>
    /// Receivers cast with as. A payload of the wrong type becomes null, and that null is still
    /// raised, so listeners receive null in that case.
    /// </summary>
    private void ReceiveS2CFriendList(object obj)
    {
        S2CFriendList respond = obj as S2CFriendList;
        // The re-raise key is the enum name: ServerNetEvent.S2CFriendList gives "S2CFriendList",
        // and a listener must use exactly that string.
        Messenger<S2CFriendList>.Invoke(ServerNetEvent.S2CFriendList.ToString(), respond);
    }
    private void ReceiveS2CFriendAdd(object obj)
    {
        S2CFriendAdd respond = obj as S2CFriendAdd;
        Messenger<S2CFriendAdd>.Invoke(ServerNetEvent.S2CFriendAdd.ToString(), respond);
    }
    private void ReceiveS2CSearchPlayer(object obj)
    {
        S2CSearchPlayer respond = obj as S2CSearchPlayer;
        Messenger<S2CSearchPlayer>.Invoke(ServerNetEvent.S2CSearchPlayer.ToString(), respond);
    }
    private void ReceiveS2CFriendApplyList(object obj)
    {
        S2CFriendApplyList respond = obj as S2CFriendApplyList;
        Messenger<S2CFriendApplyList>.Invoke(ServerNetEvent.S2CFriendApplyList.ToString(), respond);
    }
    /// <summary>
    /// Apply-deal replies answer this client's own request; the separate PushFriendApplyDeal below
    /// is a notice that arrives without one.
    /// </summary>
    private void ReceiveS2CFriendApplyDeal(object obj)
    {
        S2CFriendApplyDeal respond = obj as S2CFriendApplyDeal;
        Messenger<S2CFriendApplyDeal>.Invoke(ServerNetEvent.S2CFriendApplyDeal.ToString(), respond);
    }
    private void ReceiveS2CFriendGiftStrength(object obj)
    {
        S2CFriendGiftStrength respond = obj as S2CFriendGiftStrength;
        Messenger<S2CFriendGiftStrength>.Invoke(ServerNetEvent.S2CFriendGiftStrength.ToString(), respond);
    }
    private void ReceiveS2CFriendGetStrength(object obj)
    {
        S2CFriendGetStrength respond = obj as S2CFriendGetStrength;
        Messenger<S2CFriendGetStrength>.Invoke(ServerNetEvent.S2CFriendGetStrength.ToString(), respond);
    }
    private void ReceiveS2CFriendBlacklist(object obj)
    {
        S2CFriendBlacklist respond = obj as S2CFriendBlacklist;
        Messenger<S2CFriendBlacklist>.Invoke(ServerNetEvent.S2CFriendBlacklist.ToString(), respond);
    }
    private void ReceiveS2CFriendBlackRemove(object obj)
    {
        S2CFriendBlackRemove respond = obj as S2CFriendBlackRemove;
        Messenger<S2CFriendBlackRemove>.Invoke(ServerNetEvent.S2CFriendBlackRemove.ToString(), respond);
    }
    private void ReceiveS2CFriendRemove(object obj)
    {
        S2CFriendRemove respond = obj as S2CFriendRemove;
        Messenger<S2CFriendRemove>.Invoke(ServerNetEvent.S2CFriendRemove.ToString(), respond);
    }
    /// <summary>
    /// The new-message notice is raised the same way as the replies, even though no request in this
    /// class asks for it.
    /// </summary>
    private void ReceiveS2CFriendNewMsg(object obj)
    {
        S2CFriendNewMsg respond = obj as S2CFriendNewMsg;
        Messenger<S2CFriendNewMsg>.Invoke(ServerNetEvent.S2CFriendNewMsg.ToString(), respond);
    }
    /// <summary>
    /// Push notices reach listeners under their Push names, which are separate from the
    /// S2CFriendAdd and S2CFriendApplyDeal reply keys. Code that must react to both the reply and
    /// the push has to subscribe to both keys.
    /// </summary>
    private void ReceivePushFriendAdd(object obj)
    {
        PushFriendAdd respond = obj as PushFriendAdd;
        Messenger<PushFriendAdd>.Invoke(ServerNetEvent.PushFriendAdd.ToString(), respond);
    }
    private void ReceivePushFriendApplyDeal(object obj)
    {
        PushFriendApplyDeal respond = obj as PushFriendApplyDeal;
        Messenger<PushFriendApplyDeal>.Invoke(ServerNetEvent.PushFriendApplyDeal.ToString(), respond);
    }
}
