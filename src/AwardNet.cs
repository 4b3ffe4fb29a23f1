/*
 * Connects nine award request and reply pairs to the server. Init subscribes one sender per
 * request type to a Messenger key spelled like its ClientNetEvent. Raising that key with a request
 * object forwards it to NetWorkManager.SendMessage under the same event. Init also registers one
 * handler per ServerNetEvent with MessageDispatcher. Each handler casts the payload and passes it
 * to the matching Receive method on the AwardCore singleton. No state is kept here. The listeners
 * exist only after Init has run, so it has to come before any request is raised or any reply is
 * expected.
 */
using game.module.award;

public class AwardNet : Singleton<AwardNet>, INet
{
    public AwardNet() { }

    /// <summary>
    /// Each subscription key is built from the same enum value that its sender later passes to
    /// SendMessage. If a key here is changed without changing that argument, the request goes out
    /// under a different event than the one it was raised with.
    /// </summary>
    public void Init() 
    { 
        // The key is the enum name as a string: ClientNetEvent.C2SListSign becomes "C2SListSign".
        // Callers must raise exactly that string with a C2SListSign argument for SendC2SListSign
        // to run.
        Messenger<C2SListSign>.AddListener(ClientNetEvent.C2SListSign.ToString(), SendC2SListSign);
        Messenger<C2SGetSignAward>.AddListener(ClientNetEvent.C2SGetSignAward.ToString(), SendC2SGetSignAward);
        Messenger<C2SListOnlineAward>.AddListener(ClientNetEvent.C2SListOnlineAward.ToString(), SendC2SListOnlineAward);
        Messenger<C2SOnlineTime>.AddListener(ClientNetEvent.C2SOnlineTime.ToString(), SendC2SOnlineTime);
        Messenger<C2SGetOnlineAward>.AddListener(ClientNetEvent.C2SGetOnlineAward.ToString(), SendC2SGetOnlineAward);
        Messenger<C2SKeyConvert>.AddListener(ClientNetEvent.C2SKeyConvert.ToString(), SendC2SKeyConvert);
        Messenger<C2SInviteList>.AddListener(ClientNetEvent.C2SInviteList.ToString(), SendC2SInviteList);
        // The handler's name really does have a doubled t. It refers to the method defined below,
        // so a rename must change both places.
        Messenger<C2SInviteConvert>.AddListener(ClientNetEvent.C2SInviteConvert.ToString(), SendC2SInviteConvertt);
        Messenger<C2SInviteGetAward>.AddListener(ClientNetEvent.C2SInviteGetAward.ToString(), SendC2SInviteGetAward);

        // Server replies are registered by enum value, not by string, and each handler receives
        // the decoded message typed as object.
        MessageDispatcher.AddEvent(ServerNetEvent.S2CListSign, ReceiveS2CListSign);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGetSignAward, ReceiveS2CGetSignAward);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CListOnlineAward, ReceiveS2CListOnlineAward);
        MessageDispatcher.AddEvent(ServerNetEvent.S2COnlineTime, ReceiveS2COnlineTime);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGetOnlineAward, ReceiveS2CGetOnlineAward);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CKeyConvert, ReceiveS2CKeyConvert);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CInviteList, ReceiveS2CInviteList);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CInviteConvert, ReceiveS2CInviteConvert);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CInviteGetAward, ReceiveS2CInviteGetAward);
    }
    


    #region -----------------------签到网络消息-----------------------------


    /// <summary>
    /// Each sender is a one-line pass-through with no checks and no state: the request goes to
    /// NetWorkManager together with its event tag.
    /// </summary>
    private void SendC2SListSign(C2SListSign msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SListSign);
    }

    private void SendC2SGetSignAward(C2SGetSignAward msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGetSignAward);
    }

    private void SendC2SListOnlineAward(C2SListOnlineAward msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SListOnlineAward);
    }

    private void SendC2SOnlineTime(C2SOnlineTime msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SOnlineTime);
    }

    private void SendC2SGetOnlineAward(C2SGetOnlineAward msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGetOnlineAward);
    }

    private void SendC2SKeyConvert(C2SKeyConvert msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SKeyConvert);
    }
    

    /// <summary>
    /// The invite senders follow the same pattern. SendC2SInviteConvertt still tags its message
    /// with ClientNetEvent.C2SInviteConvert, whatever its name.
    /// </summary>
    private void SendC2SInviteList(C2SInviteList msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SInviteList);
    }
    private void SendC2SInviteConvertt(C2SInviteConvert msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SInviteConvert);
    }
    private void SendC2SInviteGetAward(C2SInviteGetAward msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SInviteGetAward);
    }


    /// <summary>
    /// Receivers cast with as. A payload of any other type becomes null, and that null is what
    /// AwardCore receives, since no receiver here checks it.
    /// </summary>
    private void ReceiveS2CListSign(object obj)
    {
        S2CListSign ret = obj as S2CListSign;
        Singleton<AwardCore>.Instance.ReceiveS2CListSign(ret);
    }

    private void ReceiveS2CGetSignAward(object obj)
    {
        S2CGetSignAward ret = obj as S2CGetSignAward;
        Singleton<AwardCore>.Instance.ReceiveS2CGetSignAward(ret);
    }

    private void ReceiveS2CListOnlineAward(object obj)
    {
        S2CListOnlineAward ret = obj as S2CListOnlineAward;
        Singleton<AwardCore>.Instance.ReceiveS2CListOnlineAward(ret);
    }

    private void ReceiveS2COnlineTime(object obj)
    {
        S2COnlineTime ret = obj as S2COnlineTime;
        Singleton<AwardCore>.Instance.ReceiveS2COnlineTime(ret);
    }

    private void ReceiveS2CGetOnlineAward(object obj)
    {
        S2CGetOnlineAward ret = obj as S2CGetOnlineAward;
        Singleton<AwardCore>.Instance.ReceiveS2CGetOnlineAward(ret);
    }

    private void ReceiveS2CKeyConvert(object obj)
    {
        S2CKeyConvert ret = obj as S2CKeyConvert;
        Singleton<AwardCore>.Instance.ReceiveS2CKeyConvert(ret);
    }

    /// <summary>
    /// The three invite replies follow the same cast-and-forward pattern and end in AwardCore's
    /// matching Receive methods.
    /// </summary>
    private void ReceiveS2CInviteList(object obj)
    {
        S2CInviteList ret = obj as S2CInviteList;
        Singleton<AwardCore>.Instance.ReceiveS2CInviteList(ret);
    }
    private void ReceiveS2CInviteConvert(object obj)
    {
        S2CInviteConvert ret = obj as S2CInviteConvert;
        Singleton<AwardCore>.Instance.ReceiveS2CInviteConvert(ret);
    }
    private void ReceiveS2CInviteGetAward(object obj)
    {
        S2CInviteGetAward ret = obj as S2CInviteGetAward;
        Singleton<AwardCore>.Instance.ReceiveS2CInviteGetAward(ret);
    }

    #endregion
}
