/// <summary>
/// Routes arena traffic between game code and the network in both directions. Init subscribes one
/// Messenger listener per outgoing request, keyed by its ClientNetEvent name, and each listener
/// passes the message to NetWorkManager.SendMessage under that same event. Init also registers one
/// MessageDispatcher handler per ServerNetEvent reply. Each handler casts the incoming object to
/// its reply type and hands it to ArenaCore, except the battle-report reply, which goes to
/// CRepalyManager. Until Init has run, neither the send listeners nor the reply handlers are
/// registered.
/// </summary>
public class ArenaNet : Singleton<ArenaNet>, INet
{
    /// <summary>
    /// Call this before any arena request is raised or any arena reply arrives, because every send
    /// and receive path in this class is wired here and nowhere else.
    /// </summary>
    public void Init()
    {
        //发送，监听
        Messenger<game.module.battle.C2SViewArenaPanel>.AddListener(ClientNetEvent.C2SViewArenaPanel.ToString(), SendC2SViewArenaPanel);
        // Each listener is found by the message type given as the generic argument together with
        // the enum name as a string, so code raising a request must use
        // ClientNetEvent.X.ToString() and the matching C2S type.
        Messenger<game.module.battle.C2SArenaChangeTeam>.AddListener(ClientNetEvent.C2SArenaChangeTeam.ToString(), SendC2SArenaChangeTeam);
        Messenger<game.module.battle.C2SArenaResetCd>.AddListener(ClientNetEvent.C2SArenaResetCd.ToString(), SendC2SArenaResetCd);
        Messenger<game.module.battle.C2SArenaBuyAttackCount>.AddListener(ClientNetEvent.C2SArenaBuyAttackCount.ToString(), SendC2SArenaBuyAttackCount);
        Messenger<game.module.battle.C2SArenaRecord>.AddListener(ClientNetEvent.C2SArenaRecord.ToString(), SendC2SArenaRecord);
        Messenger<game.module.battle.C2SArenaStartBattle>.AddListener(ClientNetEvent.C2SArenaStartBattle.ToString(), SendC2SArenaStartBattle);
        // Start-battle and end-battle requests travel the same way as every other request; nothing
        // in this class ties them together, so their order is up to the caller.
        Messenger<game.module.battle.C2SArenaEndBattle>.AddListener(ClientNetEvent.C2SArenaEndBattle.ToString(), SendC2SArenaEndBattle);
        Messenger<game.module.battle.C2SArenaChangeEnemy>.AddListener(ClientNetEvent.C2SArenaChangeEnemy.ToString(), SendC2SArenaChangeEnemy);
        Messenger<game.module.battle.C2SArenaViewRank>.AddListener(ClientNetEvent.C2SArenaViewRank.ToString(), SendC2SArenaViewRank);
        Messenger<game.module.battle.C2SArenaBattleReport>.AddListener(ClientNetEvent.C2SArenaBattleReport.ToString(), SendC2SArenaBattleReport);
        // Replies are registered under the ServerNetEvent value itself, not its name, and each
        // handler receives the payload as a plain object that it must cast.
        MessageDispatcher.AddEvent(ServerNetEvent.S2CViewArenaPanel,ReceiveS2CViewArenaPanel);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CArenaChangeTeam,ReceiveS2CArenaChangeTeam);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CArenaResetCd,ReceiveS2CArenaResetCd);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CArenaBuyAttackCount,ReceiveS2CArenaBuyAttackCount);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CArenaRecord,ReceiveS2CArenaRecord);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CArenaStartBattle,ReceiveS2CArenaStartBattle);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CArenaEndBattle,ReceiveS2CArenaEndBattle);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CArenaChangeEnemy,ReceiveS2CArenaChangeEnemy);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CArenaViewRank,ReceiveS2CArenaViewRank);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CArenaBattleReport,ReceiveS2CArenaBattleReport);
    }

    #region 通天塔
    //查看通天塔面板
    private void SendC2SViewArenaPanel(game.module.battle.C2SViewArenaPanel msg)
    {
        // The enum value passed here is the same one the listener was keyed by, so each request
        // type stays paired with its event id. Adding a request needs a ClientNetEvent entry, a
        // listener in Init and a send method like this one.
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SViewArenaPanel);
    }

    private void SendC2SArenaChangeTeam(game.module.battle.C2SArenaChangeTeam msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SArenaChangeTeam);
    }

    private void SendC2SArenaResetCd(game.module.battle.C2SArenaResetCd msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SArenaResetCd);
    }

    private void SendC2SArenaBuyAttackCount(game.module.battle.C2SArenaBuyAttackCount msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SArenaBuyAttackCount);
    }

    private void SendC2SArenaRecord(game.module.battle.C2SArenaRecord msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SArenaRecord);
    }

    private void SendC2SArenaStartBattle(game.module.battle.C2SArenaStartBattle msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SArenaStartBattle);
    }

    private void SendC2SArenaEndBattle(game.module.battle.C2SArenaEndBattle msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SArenaEndBattle);
    }

    private void SendC2SArenaChangeEnemy(game.module.battle.C2SArenaChangeEnemy msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SArenaChangeEnemy);
    }

    private void SendC2SArenaViewRank(game.module.battle.C2SArenaViewRank msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SArenaViewRank);
    }

    private void SendC2SArenaBattleReport(game.module.battle.C2SArenaBattleReport msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SArenaBattleReport);
    }

    private void ReceiveS2CViewArenaPanel(object obj)
    {
        // `as` gives null when obj is of another type, and that null is handed to ArenaCore as it
        // is.
        game.module.battle.S2CViewArenaPanel param = obj as game.module.battle.S2CViewArenaPanel;
        // The ArenaCore instance is looked up through Singleton on every reply rather than kept in
        // a field, so each reply goes to whatever Instance returns at that moment.
        Singleton<ArenaCore>.Instance.ReceiveS2CViewArenaPanel(param);
    }

    private void ReceiveS2CArenaChangeTeam(object obj)
    {
        game.module.battle.S2CArenaChangeTeam param = obj as game.module.battle.S2CArenaChangeTeam;
        Singleton<ArenaCore>.Instance.ReceiveS2CArenaChangeTeam(param);
    }

    private void ReceiveS2CArenaResetCd(object obj)
    {
        game.module.battle.S2CArenaResetCd param = obj as game.module.battle.S2CArenaResetCd;
        Singleton<ArenaCore>.Instance.ReceiveS2CArenaResetCd(param);
    }

    private void ReceiveS2CArenaBuyAttackCount(object obj)
    {
        game.module.battle.S2CArenaBuyAttackCount param = obj as game.module.battle.S2CArenaBuyAttackCount;
        Singleton<ArenaCore>.Instance.ReceiveS2CArenaBuyAttackCount(param);
    }

    private void ReceiveS2CArenaRecord(object obj)
    {
        game.module.battle.S2CArenaRecord param = obj as game.module.battle.S2CArenaRecord;
        Singleton<ArenaCore>.Instance.ReceiveS2CArenaRecord(param);
    }

    private void ReceiveS2CArenaStartBattle(object obj)
    {
        game.module.battle.S2CArenaStartBattle param = obj as game.module.battle.S2CArenaStartBattle;
        Singleton<ArenaCore>.Instance.ReceiveS2CArenaStartBattle(param);
    }

    private void ReceiveS2CArenaEndBattle(object obj)
    {
        game.module.battle.S2CArenaEndBattle param = obj as game.module.battle.S2CArenaEndBattle;
        Singleton<ArenaCore>.Instance.ReceiveS2CArenaEndBattle(param);
    }

    private void ReceiveS2CArenaChangeEnemy(object obj)
    {
        game.module.battle.S2CArenaChangeEnemy param = obj as game.module.battle.S2CArenaChangeEnemy;
        Singleton<ArenaCore>.Instance.ReceiveS2CArenaChangeEnemy(param);
    }

    private void ReceiveS2CArenaViewRank(object obj)
    {
        game.module.battle.S2CArenaViewRank param = obj as game.module.battle.S2CArenaViewRank;
        Singleton<ArenaCore>.Instance.ReceiveS2CArenaViewRank(param);
    }

    private void ReceiveS2CArenaBattleReport(object obj)
    {
        // Same cast as the other handlers: an object of another type becomes null.
        game.module.battle.S2CArenaBattleReport param = obj as game.module.battle.S2CArenaBattleReport;
        // Battle-report replies skip ArenaCore and go to the replay manager instead.
        Singleton<CRepalyManager>.Instance.S2CArenaBattleReport(param);
    }

    #endregion
}
