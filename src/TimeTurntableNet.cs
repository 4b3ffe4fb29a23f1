/*
 * Routes the three box requests of the time turntable from Messenger to NetWorkManager and passes
 * the three matching replies to TimeTurntableCore. Init wires each C2S name to a Send method that
 * hands the message on, and each S2C name to a Receive method that casts the object and forwards
 * it. Init has to run before any of these events are raised or dispatched.
 */
using UnityEngine;
using game.module.question;
using ProtoBuf;

public class TimeTurntableNet : Singleton<TimeTurntableNet>, INet
{
    #region 初始化
    public void Init()
    {
        // The key is the enum member name, "C2SOpenBoxPanel", and the raiser must pass a
        // C2SOpenBoxPanel with it.
        Messenger<C2SOpenBoxPanel>.AddListener(ClientNetEvent.C2SOpenBoxPanel.ToString(), SendC2SOpenBoxPanel);
        Messenger<C2SBoxKnock>.AddListener(ClientNetEvent.C2SBoxKnock.ToString(), SendC2SBoxKnock);
        Messenger<C2SBoxFutureKnock>.AddListener(ClientNetEvent.C2SBoxFutureKnock.ToString(), SendC2SBoxFutureKnock);


        MessageDispatcher.AddEvent(ServerNetEvent.S2COpenBoxPanel, ReceiveS2COpenBoxPanel);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CBoxKnock, ReceiveS2CBoxKnock);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CBoxFutureKnock, ReceiveS2CBoxFutureKnock);
    }
    #endregion

    #region 客户端发送
    void SendC2SOpenBoxPanel(C2SOpenBoxPanel msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SOpenBoxPanel);
    }
    void SendC2SBoxKnock(C2SBoxKnock msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SBoxKnock);
    }
    void SendC2SBoxFutureKnock(C2SBoxFutureKnock msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SBoxFutureKnock);
    }
    #endregion

    #region 服务器容器回应
    void ReceiveS2COpenBoxPanel(object obj)
    {
        // A mismatched obj becomes null through the as cast and is forwarded as null to
        // TimeTurntableCore.
        S2COpenBoxPanel msg = obj as S2COpenBoxPanel;
        Singleton<TimeTurntableCore>.Instance.ReceiveS2COpenBoxPanel(msg);
    }
    void ReceiveS2CBoxKnock(object obj)
    {
        S2CBoxKnock msg = obj as S2CBoxKnock;
        Singleton<TimeTurntableCore>.Instance.ReceiveS2CBoxKnock(msg);
    }
    void ReceiveS2CBoxFutureKnock(object obj)
    {
        S2CBoxFutureKnock msg = obj as S2CBoxFutureKnock;
        Singleton<TimeTurntableCore>.Instance.ReceiveS2CBoxFutureKnock(msg);
    }
    #endregion
    
}
