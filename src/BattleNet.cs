/*
 * Routes stage and map messages between client code and the server. Init ties seven request types
 * to Messenger keys that forward them through NetWorkManager, and it ties eight server events to
 * handlers. Replies go three ways. The map list, battle start and stage end replies go to the
 * WorldCore singleton. The box-opening and limit-reward replies re-raise a Messenger event that
 * carries no payload. The sweep and reset replies re-raise the typed reply under a channel key or
 * under the event name. A chapter-open push has no matching request, and it makes the client ask
 * for the map list again.
 */
using UnityEngine;
using game.module.battle;

public class BattleNet : Singleton<BattleNet>, INet
{
    public BattleNet() { }

    public void Init()
    {
        Messenger<C2SMapList>.AddListener(ClientNetEvent.C2SMapList.ToString(), SendC2SMapList);
        Messenger<C2SOpenStageBox>.AddListener(ClientNetEvent.C2SOpenStageBox.ToString(), SendC2SOpenStageBox);
        Messenger<C2SStartStageBattle>.AddListener(ClientNetEvent.C2SStartStageBattle.ToString(), SendC2SStartStageBattle);
        Messenger<C2SEndStage>.AddListener(ClientNetEvent.C2SEndStage.ToString(), SendC2SEndStage);
        Messenger<C2SSweepStage>.AddListener(ClientNetEvent.C2SSweepStage.ToString(), SendC2SSweepStage);
        Messenger<C2SResetStage>.AddListener(ClientNetEvent.C2SResetStage.ToString(), SendC2SResetStage);
        Messenger<C2SStageLimitReward>.AddListener(ClientNetEvent.C2SStageLimitReward.ToString(), SendC2SStageLimitReward);

        MessageDispatcher.AddEvent(ServerNetEvent.S2CMapList, ReceiveS2CMapList);
        MessageDispatcher.AddEvent(ServerNetEvent.S2COpenStageBox, ReceiveS2COpenStageBox);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CStartStageBattle, ReceiveS2CStartStageBattle);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CEndStage, ReceiveS2CEndStage);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CSweepStage, ReceiveS2CSweepStage);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CResetStage, ReceiveS2CResetStage);
        // This is the only server event here with no request sender above; its handler triggers a
        // map list refresh.
        MessageDispatcher.AddEvent(ServerNetEvent.S2CChapterOpen, ReceiveS2CChapterOpen);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CStageLimitReward, ReceiveS2CStageLimitReward);
    }
    


    #region -----------------------------地图关卡系统--------------------------
    /// <summary>
    /// Every sender is a plain pass-through, tagging the request with the ClientNetEvent its
    /// Messenger key was built from.
    /// </summary>
    private void SendC2SMapList(C2SMapList msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SMapList);
    }
    private void SendC2SOpenStageBox(C2SOpenStageBox msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SOpenStageBox);
    }
    private void SendC2SStartStageBattle(C2SStartStageBattle msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SStartStageBattle);
    }
    private void SendC2SEndStage(C2SEndStage msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SEndStage);
    }
    private void SendC2SSweepStage(C2SSweepStage msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SSweepStage);
    }
    private void SendC2SResetStage(C2SResetStage msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SResetStage);
    }
    private void SendC2SStageLimitReward(C2SStageLimitReward msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SStageLimitReward);
    }

    private void ReceiveS2CMapList(object obj)
    {
        S2CMapList ret = obj as S2CMapList;
        Singleton<WorldCore>.Instance.UpdateMapList(ret);
    }

    /// <summary>
    /// Only the event name is raised. The reply's contents are not passed on, so listeners learn
    /// only that the reply arrived.
    /// </summary>
    private void ReceiveS2COpenStageBox(object obj)
    {
        S2COpenStageBox ret = obj as S2COpenStageBox;
        Messenger.Invoke(ServerNetEvent.S2COpenStageBox.ToString());
    }

    /// <summary>
    /// Same shape as the box-opening handler: listeners get a bare S2CStageLimitReward event with
    /// no data.
    /// </summary>
    private void ReceiveS2CStageLimitReward(object obj)
    {
        S2CStageLimitReward ret = obj as S2CStageLimitReward;
        Messenger.Invoke(ServerNetEvent.S2CStageLimitReward.ToString());
    }

    /// <summary>
    /// Battle start and stage end replies go straight into WorldCore, not through Messenger.
    /// </summary>
    private void ReceiveS2CStartStageBattle(object obj)
    {
        S2CStartStageBattle ret = obj as S2CStartStageBattle;
        Singleton<WorldCore>.Instance.StartBattle(ret);
    }

    private void ReceiveS2CEndStage(object obj)
    {
        S2CEndStage ret = obj as S2CEndStage;
        Singleton<WorldCore>.Instance.UpdateEndStage(ret);
    }
    /// <summary>
    /// The sweep result is raised under the key from StageChannel.Get(StageMsg.recive_sweep_info),
    /// unlike the reset reply, so listeners must subscribe to that key rather than to the
    /// S2CSweepStage name.
    /// </summary>
    private void ReceiveS2CSweepStage(object obj)
    {
        S2CSweepStage ret = obj as S2CSweepStage;
        Messenger<S2CSweepStage>.Invoke(StageChannel.Get(StageMsg.recive_sweep_info), ret);
    }
    /// <summary>
    /// The reset reply goes out under its own ServerNetEvent name, together with the typed message.
    /// </summary>
    private void ReceiveS2CResetStage(object obj)
    {
        S2CResetStage ret = obj as S2CResetStage;
        Messenger<S2CResetStage>.Invoke(ServerNetEvent.S2CResetStage.ToString(), ret);
    }
    /// <summary>
    /// Expects an S2CChapterOpen. For anything else, as yields null, and reading stage_type would
    /// then throw before the refresh request is sent.
    /// </summary>
    private void ReceiveS2CChapterOpen(object obj)
    {
        S2CChapterOpen ret = obj as S2CChapterOpen;
        Debug.Log("==================S2CChapterOpen==>" + ret.stage_type + "==================================");
        // Calls the sender directly instead of going through Messenger, sending a freshly
        // constructed C2SMapList. The server's S2CMapList reply then reaches
        // WorldCore.UpdateMapList through ReceiveS2CMapList.
        SendC2SMapList(new C2SMapList());
    }
    #endregion
}
