/*
 * Network layer for the tower feature. Init registers five client-side Messenger listeners; each
 * takes a typed request and forwards it to NetWorkManager.SendMessage with the matching
 * ClientNetEvent. Init also registers five server-side handlers through
 * MessageDispatcher.AddEvent. When a reply arrives, the matching handler casts the decoded object
 * and passes it to the same-named method on TowerMapCore.Instance. Requests and replies are not
 * tied to each other here; TowerMapCore receives each reply on its own.
 */
using game.module.battle;

/// <summary>
/// 爬塔网络层
/// </summary>
public class TowerNet : Singleton<TowerNet>, INet
{
    public void Init() {
        //客户端监听
        Messenger<C2SOpenTower>.AddListener(ClientNetEvent.C2SOpenTower.ToString(), SendC2SOpenTower);
        Messenger<C2SStartBattleTower>.AddListener(ClientNetEvent.C2SStartBattleTower.ToString(), SendC2SStartBattleTower);
        Messenger<C2SEndBattleTower>.AddListener(ClientNetEvent.C2SEndBattleTower.ToString(), SendC2SEndBattleTower);
        Messenger<C2SResetTower>.AddListener(ClientNetEvent.C2SResetTower.ToString(), SendC2SResetTower);
        Messenger<C2SOpenTowerBox>.AddListener(ClientNetEvent.C2SOpenTowerBox.ToString(), SendC2SOpenTowerBox);

        //服务端监听
        MessageDispatcher.AddEvent(ServerNetEvent.S2COpenTower, ReceiveS2COpenTower);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CStartBattleTower, ReceiveS2CStartBattleTower);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CEndBattleTower, ReceiveS2CEndBattleTower);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CResetTower, ReceiveS2CResetTower);
        MessageDispatcher.AddEvent(ServerNetEvent.S2COpenTowerBox, ReceiveS2COpenTowerBox);
    }

    /// <summary>
    /// Each Send method only wraps its message with the matching event code, and
    /// NetWorkManager.SendMessage does the encoding and sending.
    /// </summary>
    void SendC2SOpenTower(C2SOpenTower msg)
    {
        NetWorkManager.SendMessage<C2SOpenTower>(msg, ClientNetEvent.C2SOpenTower);
    }

    void SendC2SStartBattleTower(C2SStartBattleTower msg)
    {
        NetWorkManager.SendMessage<C2SStartBattleTower>(msg, ClientNetEvent.C2SStartBattleTower);
    }

    void SendC2SEndBattleTower(C2SEndBattleTower msg)
    {
        NetWorkManager.SendMessage<C2SEndBattleTower>(msg, ClientNetEvent.C2SEndBattleTower);
    }

    void SendC2SResetTower(C2SResetTower msg)
    {
        NetWorkManager.SendMessage<C2SResetTower>(msg, ClientNetEvent.C2SResetTower);
    }

    void SendC2SOpenTowerBox(C2SOpenTowerBox msg)
    {
        NetWorkManager.SendMessage<C2SOpenTowerBox>(msg, ClientNetEvent.C2SOpenTowerBox);
    }

    //--------------以下是接收服务端的消息--------------------//

    void ReceiveS2COpenTower(object obj)
    {
        // The as-cast yields null if the decoded object is of another type, and that null is
        // passed on to TowerMapCore unchanged.
        S2COpenTower msg = obj as S2COpenTower;
        TowerMapCore.Instance.ReceiveS2COpenTower(msg);
    }

    void ReceiveS2CStartBattleTower(object obj)
    {
        S2CStartBattleTower msg = obj as S2CStartBattleTower;
        TowerMapCore.Instance.ReceiveS2CStartBattleTower(msg);
    }

    void ReceiveS2CEndBattleTower(object obj)
    {
        S2CEndBattleTower msg = obj as S2CEndBattleTower;
        TowerMapCore.Instance.ReceiveS2CEndBattleTower(msg);
    }

    void ReceiveS2CResetTower(object obj)
    {
        S2CResetTower msg = obj as S2CResetTower;
        TowerMapCore.Instance.ReceiveS2CResetTower(msg);
    }

    void ReceiveS2COpenTowerBox(object obj)
    {
        S2COpenTowerBox msg = obj as S2COpenTowerBox;
        TowerMapCore.Instance.ReceiveS2COpenTowerBox(msg);
    }
}
