/*
 * Routes task requests from Messenger to NetWorkManager and passes task replies to the TaskCore
 * singleton. Init ties three requests to Send methods and four server events to Receive methods.
 * One of those server events, S2CTaskCntTips, has no request of its own. Init must run before any
 * of these events fire.
 */
using UnityEngine;
using game.module.task;
using ProtoBuf;

public class TaskNet : Singleton<TaskNet>, INet
{

    #region 初始化
    public void Init()
    {
        // This request uses the non-generic Messenger, so the raiser passes no argument and
        // SendC2SListTask builds an empty C2SListTask itself.
        Messenger.AddListener(ClientNetEvent.C2SListTask.ToString(), SendC2SListTask);
        Messenger<C2SGetAward>.AddListener(ClientNetEvent.C2SGetAward.ToString(), SendC2SGetAward);
        Messenger<C2SReadNewTaskMsg>.AddListener(ClientNetEvent.C2SReadNewTaskMsg.ToString(), SendC2SReadNewTaskMsg);

        MessageDispatcher.AddEvent(ServerNetEvent.S2CListTask, ReceiveS2CListTask);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGetAward, ReceiveS2CGetAward);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CReadNewTaskMsg, ReceiveS2CReadNewTaskMsg);
        // S2CTaskCntTips is handled whenever the server sends it, with no request from this class
        // before it.
        MessageDispatcher.AddEvent(ServerNetEvent.S2CTaskCntTips, ReceiveS2CTaskCntTips);
    }
    #endregion

    #region 客户端发送

    void SendC2SListTask()
    {
        C2SListTask msg = new C2SListTask();
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SListTask);
    }

    void SendC2SGetAward(C2SGetAward msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGetAward);
    }
    void SendC2SReadNewTaskMsg(C2SReadNewTaskMsg msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SReadNewTaskMsg);
    }


    #endregion

    #region 服务器容器回应
    void ReceiveS2CListTask(object obj)
    {
        S2CListTask msg = obj as S2CListTask;        
        Singleton<TaskCore>.Instance.ReceiveS2CListTask(msg);
    }
    void ReceiveS2CGetAward(object obj)
    {
        S2CGetAward msg = obj as S2CGetAward;
        Singleton<TaskCore>.Instance.ReceiveS2CGetAward(msg);
    }
    void ReceiveS2CReadNewTaskMsg(object obj)
    {
        S2CReadNewTaskMsg msg = obj as S2CReadNewTaskMsg;
        Singleton<TaskCore>.Instance.ReceiveS2CReadNewTaskMsg(msg);
    }
    void ReceiveS2CTaskCntTips(object obj)
    {
        S2CTaskCntTips msg = obj as S2CTaskCntTips;
        // msg.task_cnt is read before forwarding, so a null msg from the as cast throws here and
        // TaskCore is never reached.
        Debug.Log("由服务器来通知 显示的红点数量-----------------------------------------------------------------" + msg.task_cnt);
        Singleton<TaskCore>.Instance.ReceiveS2CTaskCntTips(msg);
    }
    #endregion
}
