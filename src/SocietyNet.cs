/*
 * Connects the guild screens to the network with one request handler and one reply handler per
 * guild operation. A request raised on Messenger under a ClientNetEvent name reaches the matching
 * Send method, which passes the message to NetWorkManager tagged with that event. The result comes
 * back separately: MessageDispatcher calls the Receive method registered for the ServerNetEvent of
 * the same suffix. That method casts the object and hands it to the SocietyCore singleton. The
 * class holds no state, so requests and replies here are tied only by their shared names, and Init
 * must run before either side is used.
 */
using UnityEngine;
using game.module.guild;
using ProtoBuf;

public class SocietyNet : Singleton<SocietyNet>, INet
{
    /// <summary>
    /// Registers twenty-two request handlers and twenty-two reply handlers, and each C2S name has
    /// an S2C name with the same suffix. Nothing here guards against a second call; what a repeated
    /// registration does depends on Messenger and MessageDispatcher.
    /// </summary>
    public void Init()
    {
        #region 客户端发送

        // The string key is the enum member's name, so ClientNetEvent.C2SGuildList.ToString()
        // yields "C2SGuildList". The generic argument fixes the payload type, so the raiser must
        // use this exact string and pass a C2SGuildList.
        Messenger<C2SGuildList>.AddListener(ClientNetEvent.C2SGuildList.ToString(), SendC2SGuildList);
        Messenger<C2SGuildFind>.AddListener(ClientNetEvent.C2SGuildFind.ToString(), SendC2SGuildFind);
        Messenger<C2SGuildCreate>.AddListener(ClientNetEvent.C2SGuildCreate.ToString(), SendC2SGuildCreate);
        Messenger<C2SGuildChooseIcon>.AddListener(ClientNetEvent.C2SGuildChooseIcon.ToString(), SendC2SGuildChooseIcon);
        Messenger<C2SGuildsView>.AddListener(ClientNetEvent.C2SGuildsView.ToString(), SendC2SGuildsView);
        Messenger<C2SGuildApply>.AddListener(ClientNetEvent.C2SGuildApply.ToString(), SendC2SGuildApply);
        Messenger<C2SGuildApplyApproval>.AddListener(ClientNetEvent.C2SGuildApplyApproval.ToString(), SendC2SGuildApplyApproval);
        Messenger<C2SGuildQuit>.AddListener(ClientNetEvent.C2SGuildQuit.ToString(), SendC2SGuildQuit);
        Messenger<C2SGuildLog>.AddListener(ClientNetEvent.C2SGuildLog.ToString(), SendC2SGuildLog);
        Messenger<C2SGuildChangeLimitLev>.AddListener(ClientNetEvent.C2SGuildChangeLimitLev.ToString(), SendC2SGuildChangeLimitLev);
        Messenger<C2SGuildChangeRemark>.AddListener(ClientNetEvent.C2SGuildChangeRemark.ToString(), SendC2SGuildChangeRemark);
        Messenger<C2SGuildWorship>.AddListener(ClientNetEvent.C2SGuildWorship.ToString(), SendC2SGuildWorship);
        Messenger<C2SGuildChangeRank>.AddListener(ClientNetEvent.C2SGuildChangeRank.ToString(), SendC2SGuildChangeRank);
        Messenger<C2SGuildKick>.AddListener(ClientNetEvent.C2SGuildKick.ToString(), SendC2SGuildKick);
        Messenger<C2SGuildOperateHero>.AddListener(ClientNetEvent.C2SGuildOperateHero.ToString(), SendC2SGuildOperateHero);
        Messenger<C2SGuildHeroList>.AddListener(ClientNetEvent.C2SGuildHeroList.ToString(), SendC2SGuildHeroList);
        Messenger<C2SGuildChangeMail>.AddListener(ClientNetEvent.C2SGuildChangeMail.ToString(), SendC2SGuildChangeMail);
        Messenger<C2SGuildHireHero>.AddListener(ClientNetEvent.C2SGuildHireHero.ToString(), SendC2SGuildHireHero);
        Messenger<C2SGuildIconList>.AddListener(ClientNetEvent.C2SGuildIconList.ToString(), SendC2SGuildIconList);
        Messenger<C2SGuildChangeName>.AddListener(ClientNetEvent.C2SGuildChangeName.ToString(), SendC2SGuildChangeName);
        Messenger<C2SGuildChangeIconFrame>.AddListener(ClientNetEvent.C2SGuildChangeIconFrame.ToString(), SendC2SGuildChangeIconFrame);
        // Adding a guild operation takes four edits in this class plus a matching SocietyCore
        // handler. The four are a Messenger registration, a Send method, a MessageDispatcher
        // registration and a Receive method. Leaving out a registration line means the method it
        // points to is never called.
        Messenger<C2SGuildSendMail>.AddListener(ClientNetEvent.C2SGuildSendMail.ToString(), SendC2SGuildSendMail);

        

        #endregion

        #region 服务器容器回应

        // Replies are keyed by ServerNetEvent values directly, not by strings. Each callback gets
        // the message typed as object and has to narrow it itself.
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGuildList, ReceiveS2CGuildList);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGuildFind, ReceiveS2CGuildFind);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGuildCreate, ReceiveS2CGuildCreate);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGuildChooseIcon, ReceiveS2CGuildChooseIcon);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGuildsView, ReceiveS2CGuildsView);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGuildApply, ReceiveS2CGuildApply);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGuildApplyApproval, ReceiveS2CGuildApplyApproval);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGuildQuit, ReceiveS2CGuildQuit);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGuildLog, ReceiveS2CGuildLog);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGuildChangeLimitLev, ReceiveS2CGuildChangeLimitLev);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGuildChangeRemark, ReceiveS2CGuildChangeRemark);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGuildWorship, ReceiveS2CGuildWorship);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGuildChangeRank, ReceiveS2CGuildChangeRank);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGuildKick, ReceiveS2CGuildKick);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGuildOperateHero, ReceiveS2CGuildOperateHero);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGuildHeroList, ReceiveS2CGuildHeroList);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGuildChangeMail, ReceiveS2CGuildChangeMail);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGuildHireHero, ReceiveS2CGuildHireHero);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGuildIconList, ReceiveS2CGuildIconList);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGuildChangeName, ReceiveS2CGuildChangeName);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGuildChangeIconFrame, ReceiveS2CGuildChangeIconFrame);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CGuildSendMail, ReceiveS2CGuildSendMail);
        #endregion
    }

    #region 客户端发送

    /// <summary>
    /// Each Send method forwards the request to NetWorkManager tagged with the ClientNetEvent of
    /// the same name. No reply is returned here; any result arrives later through the Receive
    /// method with the matching S2C name.
    /// </summary>
    void SendC2SGuildList(C2SGuildList msg)
    {
        // The event value must be the one this method was registered under, because it is the tag
        // sent with the payload. Pairing C2SGuildList with another ClientNetEvent would send it
        // under that other event.
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGuildList);
    }
    void SendC2SGuildFind(C2SGuildFind msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGuildFind);
    }
    void SendC2SGuildCreate(C2SGuildCreate msg)
    {
        // The payload is not inspected or checked in any Send method. Any checks on request fields
        // have to happen before the Messenger event is raised.
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGuildCreate);
    }
    void SendC2SGuildChooseIcon(C2SGuildChooseIcon msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGuildChooseIcon);
    }
    void SendC2SGuildsView(C2SGuildsView msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGuildsView);
    }
    void SendC2SGuildApply(C2SGuildApply msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGuildApply);
    }
    void SendC2SGuildApplyApproval(C2SGuildApplyApproval msg)
    {
        // Approval goes out through the same path as every other request. Any choice carried in
        // the message is made by whoever builds it before raising the event.
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGuildApplyApproval);
    }
    void SendC2SGuildQuit(C2SGuildQuit msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGuildQuit);
    }
    void SendC2SGuildLog(C2SGuildLog msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGuildLog);
    }
    void SendC2SGuildChangeLimitLev(C2SGuildChangeLimitLev msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGuildChangeLimitLev);
    }
    void SendC2SGuildChangeRemark(C2SGuildChangeRemark msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGuildChangeRemark);
    }
    void SendC2SGuildWorship(C2SGuildWorship msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGuildWorship);
    }
    void SendC2SGuildChangeRank(C2SGuildChangeRank msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGuildChangeRank);
    }
    void SendC2SGuildKick(C2SGuildKick msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGuildKick);
    }
    void SendC2SGuildOperateHero(C2SGuildOperateHero msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGuildOperateHero);
    }
    void SendC2SGuildHeroList(C2SGuildHeroList msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGuildHeroList);
    }void SendC2SGuildChangeMail(C2SGuildChangeMail msg)
    {
        // This sender and the ones that share a line with the previous closing brace are separate
        // methods. Layout aside, they follow the same forward-only pattern.
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGuildChangeMail);
    }void SendC2SGuildHireHero(C2SGuildHireHero msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGuildHireHero);
    }
    void SendC2SGuildIconList(C2SGuildIconList msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGuildIconList);
    }
    void SendC2SGuildChangeName(C2SGuildChangeName msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGuildChangeName);
    }void SendC2SGuildChangeIconFrame(C2SGuildChangeIconFrame msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGuildChangeIconFrame);
    }void SendC2SGuildSendMail(C2SGuildSendMail msg)
    {
        // Last of the twenty-two senders. Its reply is handled by ReceiveS2CGuildSendMail below.
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SGuildSendMail);
    }
    #endregion

    #region  服务器容器回应

    /// <summary>
    /// Each Receive method is the MessageDispatcher callback for one ServerNetEvent. It narrows obj
    /// to the reply type and passes it to SocietyCore, which does all further handling of the
    /// reply.
    /// </summary>
    void ReceiveS2CGuildList(object obj)
    {
        // The as cast yields null rather than throwing when obj has another type, and that null is
        // still forwarded. Every Receive method in this class follows the same pattern.
        S2CGuildList msg = obj as S2CGuildList;
        Singleton<SocietyCore>.Instance.ReceiveS2CGuildList(msg);
    }
    void ReceiveS2CGuildFind(object obj)
    {
        S2CGuildFind msg = obj as S2CGuildFind;
        Singleton<SocietyCore>.Instance.ReceiveS2CGuildFind(msg);
    }
    void ReceiveS2CGuildCreate(object obj)
    {
        S2CGuildCreate msg = obj as S2CGuildCreate;
        Singleton<SocietyCore>.Instance.ReceiveS2CGuildCreate(msg);
    }
    void ReceiveS2CGuildChooseIcon(object obj)
    {
        S2CGuildChooseIcon msg = obj as S2CGuildChooseIcon;
        Singleton<SocietyCore>.Instance.ReceiveS2CGuildChooseIcon(msg);
    }
    void ReceiveS2CGuildsView(object obj)
    {
        S2CGuildsView msg = obj as S2CGuildsView;
        Singleton<SocietyCore>.Instance.ReceiveS2CGuildsView(msg);
    }
    void ReceiveS2CGuildApply(object obj)
    {
        S2CGuildApply msg = obj as S2CGuildApply;
        Singleton<SocietyCore>.Instance.ReceiveS2CGuildApply(msg);
    }
    void ReceiveS2CGuildApplyApproval(object obj)
    {
        S2CGuildApplyApproval msg = obj as S2CGuildApplyApproval;
        // The outcome of an approval comes back here as its own reply. This class does not link it
        // to the earlier SendC2SGuildApplyApproval call, so SocietyCore has to match them if
        // needed.
        Singleton<SocietyCore>.Instance.ReceiveS2CGuildApplyApproval(msg);
    }
    void ReceiveS2CGuildQuit(object obj)
    {
        S2CGuildQuit msg = obj as S2CGuildQuit;
        Singleton<SocietyCore>.Instance.ReceiveS2CGuildQuit(msg);
    }
    void ReceiveS2CGuildLog(object obj)
    {
        S2CGuildLog msg = obj as S2CGuildLog;
        Singleton<SocietyCore>.Instance.ReceiveS2CGuildLog(msg);
    }
    void ReceiveS2CGuildChangeLimitLev(object obj)
    {
        S2CGuildChangeLimitLev msg = obj as S2CGuildChangeLimitLev;
        Singleton<SocietyCore>.Instance.ReceiveS2CGuildChangeLimitLev(msg);
    }
    void ReceiveS2CGuildChangeRemark(object obj)
    {
        S2CGuildChangeRemark msg = obj as S2CGuildChangeRemark;
        Singleton<SocietyCore>.Instance.ReceiveS2CGuildChangeRemark(msg);
    }
    void ReceiveS2CGuildWorship(object obj)
    {
        S2CGuildWorship msg = obj as S2CGuildWorship;
        Singleton<SocietyCore>.Instance.ReceiveS2CGuildWorship(msg);
    }
    void ReceiveS2CGuildChangeRank(object obj)
    {
        S2CGuildChangeRank msg = obj as S2CGuildChangeRank;
        Singleton<SocietyCore>.Instance.ReceiveS2CGuildChangeRank(msg);
    }
    void ReceiveS2CGuildKick(object obj)
    {
        S2CGuildKick msg = obj as S2CGuildKick;
        Singleton<SocietyCore>.Instance.ReceiveS2CGuildKick(msg);
    }
    void ReceiveS2CGuildOperateHero(object obj)
    {
        S2CGuildOperateHero msg = obj as S2CGuildOperateHero;
        Singleton<SocietyCore>.Instance.ReceiveS2CGuildOperateHero(msg);
    }
    void ReceiveS2CGuildHeroList(object obj)
    {
        S2CGuildHeroList msg = obj as S2CGuildHeroList;
        Singleton<SocietyCore>.Instance.ReceiveS2CGuildHeroList(msg);
    }void ReceiveS2CGuildChangeMail(object obj)
    {
        S2CGuildChangeMail msg = obj as S2CGuildChangeMail;
        // Replies go only to SocietyCore. This class keeps nothing from them, so no later request
        // sent here depends on an earlier reply.
        Singleton<SocietyCore>.Instance.ReceiveS2CGuildChangeMail(msg);
    }
    void ReceiveS2CGuildHireHero(object obj)
    {
        S2CGuildHireHero msg = obj as S2CGuildHireHero;
        Singleton<SocietyCore>.Instance.ReceiveS2CGuildHireHero(msg);
    }
    void ReceiveS2CGuildIconList(object obj)
    {
        S2CGuildIconList msg = obj as S2CGuildIconList;
        Singleton<SocietyCore>.Instance.ReceiveS2CGuildIconList(msg);
    }
    void ReceiveS2CGuildChangeName(object obj)
    {
        S2CGuildChangeName msg = obj as S2CGuildChangeName;
        Singleton<SocietyCore>.Instance.ReceiveS2CGuildChangeName(msg);
    }void ReceiveS2CGuildChangeIconFrame(object obj)
    {
        S2CGuildChangeIconFrame msg = obj as S2CGuildChangeIconFrame;
        Singleton<SocietyCore>.Instance.ReceiveS2CGuildChangeIconFrame(msg);
    }void ReceiveS2CGuildSendMail(object obj)
    {
        S2CGuildSendMail msg = obj as S2CGuildSendMail;
        // Final reply handler; it pairs with the last Messenger registration in Init.
        Singleton<SocietyCore>.Instance.ReceiveS2CGuildSendMail(msg);
    }
    #endregion

    
}
