/*
 * Connects three boss request and reply pairs to the server. Each request raised on its
 * ClientNetEvent Messenger key goes out through NetWorkManager. The log-list and point-choice
 * replies go to the LaboratoryCore singleton. The war-end reply is re-raised on a BossMapChannel
 * key instead.
 */
using game.module.boss;

public class BossNet : Singleton<BossNet>, INet
{
    public BossNet() { }

    public void Init() 
    {
        Messenger<C2SListBossLog>.AddListener(ClientNetEvent.C2SListBossLog.ToString(), SendC2SListBossLog);
        Messenger<C2SBossPointChoose>.AddListener(ClientNetEvent.C2SBossPointChoose.ToString(), SendC2SBossPointChoose);
        Messenger<C2SBossWarEnd>.AddListener(ClientNetEvent.C2SBossWarEnd.ToString(), SendC2SBossWarEnd);

        MessageDispatcher.AddEvent(ServerNetEvent.S2CListBossLog, ReceiveS2CListBossLog);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CBossPointChoose, ReceiveS2CBossPointChoose);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CBossWarEnd, ReceiveS2CBossWarEnd);
    }
    #region 活跃Boss

    /// <summary>
    /// The senders only attach the event tag whose name matches their Messenger key.
    /// </summary>
    private void SendC2SListBossLog(C2SListBossLog msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SListBossLog);
    }

    private void SendC2SBossPointChoose(C2SBossPointChoose msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SBossPointChoose);
    }

    private void SendC2SBossWarEnd(C2SBossWarEnd msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SBossWarEnd);
    }

    /// <summary>
    /// Both LaboratoryCore receivers get whatever the as cast yields, which is null for a payload
    /// of another type.
    /// </summary>
    private void ReceiveS2CListBossLog(object obj)
    {
        S2CListBossLog ret = obj as S2CListBossLog;
        Singleton<LaboratoryCore>.Instance.ReceiveS2CListBossLog(ret);
    }

    private void ReceiveS2CBossPointChoose(object obj)
    {
        S2CBossPointChoose ret = obj as S2CBossPointChoose;
        Singleton<LaboratoryCore>.Instance.ReceiveS2CBossPointChoose(ret);
    }

    /// <summary>
    /// This reply is not handed to LaboratoryCore like the other two. Subscribers to
    /// BossMapChannel.Get(BossMapMsg.S2CBossWarEnd) receive the typed message instead.
    /// </summary>
    private void ReceiveS2CBossWarEnd(object obj)
    {
        S2CBossWarEnd ret = obj as S2CBossWarEnd;
        Messenger<S2CBossWarEnd>.Invoke(BossMapChannel.Get(BossMapMsg.S2CBossWarEnd), ret); ;
    }
    #endregion
}
