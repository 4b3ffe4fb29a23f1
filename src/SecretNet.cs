/*
 * Routes the secret-base, enemy-invade and PVP team messages listed in Init between game code and
 * the network. Init pairs each outgoing request type, raised on Messenger under its ClientNetEvent
 * name, with a sender that passes it as given to NetWorkManager. It pairs each server event
 * registered on MessageDispatcher with a receiver that casts the untyped payload. Receivers then
 * take one of three routes: a call into SecretFormationCore or SecretCore, a re-broadcast on
 * Messenger under the ServerNetEvent name, or a re-broadcast under a SecretMapChannel key. No
 * state is kept, so the only ordering rule is that Init runs before traffic starts.
 */
using game.module.battle;
using game.module.secret;
using UnityEngine;

public class SecretNet : Singleton<SecretNet>, INet
{
	/// <summary>
	/// Registration here is the only wiring. A request raised before Init has no listener, and a
	/// server event that arrives before Init reaches no receiver. Each Messenger key is the
	/// ToString of a ClientNetEvent value, so code that raises a request must use that same string
	/// and the same message type argument.
	/// </summary>
	public void Init()
	{
		Messenger<C2SListSecret>.AddListener(ClientNetEvent.C2SListSecret.ToString(), SendC2SListSecret);
		Messenger<C2SSecretHero>.AddListener(ClientNetEvent.C2SSecretHero.ToString(), SendC2SSecretHero);
		Messenger<C2SSecretUsedHero>.AddListener(ClientNetEvent.C2SSecretUsedHero.ToString(), SendC2SSecretUsedHero);
		Messenger<C2SSecretWar>.AddListener(ClientNetEvent.C2SSecretWar.ToString(), SendC2SSecretWar);
		Messenger<C2SSecretNpcResurrect>.AddListener(ClientNetEvent.C2SSecretNpcResurrect.ToString(), SendC2SSecretNpcResurrect);
		Messenger<C2SSecretFormation>.AddListener(ClientNetEvent.C2SSecretFormation.ToString(), SendC2SSecretFormation);
		Messenger<C2SSecretRandomAward>.AddListener(ClientNetEvent.C2SSecretRandomAward.ToString(), SendC2SSecretRandomAward);
		Messenger<C2SSecretWarEnd>.AddListener(ClientNetEvent.C2SSecretWarEnd.ToString(), SendC2SSecretWarEnd);
        Messenger<C2SStartEnemyInvade>.AddListener(ClientNetEvent.C2SStartEnemyInvade.ToString(), SendC2SStartEnemyInvade);
        Messenger<C2SEndEnemyInvade>.AddListener(ClientNetEvent.C2SEndEnemyInvade.ToString(), SendC2SEndEnemyInvade);
        Messenger<C2SViewEnemyInvade>.AddListener(ClientNetEvent.C2SViewEnemyInvade.ToString(), SendC2SViewEnemyInvade);
        // Server replies for the base and invade features are registered here. MessageDispatcher
        // hands each receiver its payload typed as object, which is why every receiver begins with
        // an as-cast.
        MessageDispatcher.AddEvent(ServerNetEvent.S2CListSecret, ReceiveS2CListSecret);
		MessageDispatcher.AddEvent(ServerNetEvent.S2CSecretHero, ReceiveS2CSecretHero);
		MessageDispatcher.AddEvent(ServerNetEvent.S2CSecretUsedHero, ReceiveS2CSecretUsedHero);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CSecretWar, ReceiveS2CSecretWar);
		MessageDispatcher.AddEvent(ServerNetEvent.S2CSecretNpcResurrect, ReceiveS2CSecretNpcResurrect);
		MessageDispatcher.AddEvent(ServerNetEvent.S2CSecretFormation, ReceiveS2CSecretFormation);
		MessageDispatcher.AddEvent(ServerNetEvent.S2CSecretRandomAward, ReceiveS2CSecretRandomAward);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CSecretWarEnd, ReceiveS2CSecretWarEnd);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CStartEnemyInvade, ReceiveS2CStartEnemyInvade);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CEndEnemyInvade, ReceiveS2CEndEnemyInvade);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CViewEnemyInvade, ReceiveS2CViewEnemyInvade);

        //协议监听与发送
        Messenger<C2SReadyStart>.AddListener(ClientNetEvent.C2SReadyStart.ToString(), SendC2SReadyStart);
        Messenger<C2SPvpViewPanel>.AddListener(ClientNetEvent.C2SPvpViewPanel.ToString(), SendC2SPvpViewPanel);
        Messenger<C2SCreatePvpTeam>.AddListener(ClientNetEvent.C2SCreatePvpTeam.ToString(), SendC2SCreatePvpTeam);
        Messenger<C2SDismissPvpTeam>.AddListener(ClientNetEvent.C2SDismissPvpTeam.ToString(), SendC2SDismissPvpTeam);
        Messenger<C2SJoinPvpTeam>.AddListener(ClientNetEvent.C2SJoinPvpTeam.ToString(), SendC2SJoinPvpTeam);
        Messenger<C2SLeavePvpTeam>.AddListener(ClientNetEvent.C2SLeavePvpTeam.ToString(), SendC2SLeavePvpTeam);
        Messenger<C2SPvpTeamKick>.AddListener(ClientNetEvent.C2SPvpTeamKick.ToString(), SendC2SPvpTeamKick);
        Messenger<C2SPvpMatch>.AddListener(ClientNetEvent.C2SPvpMatch.ToString(), SendC2SPvpMatch);
        Messenger<C2SChatPvp>.AddListener(ClientNetEvent.C2SChatPvp.ToString(), SendC2SChatPvp);
        Messenger<C2SPvpMatchCancel>.AddListener(ClientNetEvent.C2SPvpMatchCancel.ToString(), SendC2SPvpMatchCancel);
        Messenger<C2SPvpSelectHero>.AddListener(ClientNetEvent.C2SPvpSelectHero.ToString(), SendC2SPvpSelectHero);
        Messenger<C2SPvpConfirmHero>.AddListener(ClientNetEvent.C2SPvpConfirmHero.ToString(), SendC2SPvpConfirmHero);
        Messenger<C2SPVPTeamInviteFriend>.AddListener(ClientNetEvent.C2SPVPTeamInviteFriend.ToString(), SendC2SPVPTeamInviteFriend);

        // Push-prefixed events are registered alongside the replies and handled the same way: each
        // is re-broadcast on Messenger with no core object involved.
        MessageDispatcher.AddEvent(ServerNetEvent.PushPvpStart, ReceivePushPvpStart);
        MessageDispatcher.AddEvent(ServerNetEvent.PushPvpSceneStart, ReceivePushPvpSceneStart);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CPvpViewPanel, ReceiveS2CPvpViewPanel);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CCreatePvpTeam, ReceiveS2CCreatePvpTeam);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CDismissPvpTeam, ReceiveS2CDismissPvpTeam);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CJoinPvpTeam, ReceiveS2CJoinPvpTeam);
        MessageDispatcher.AddEvent(ServerNetEvent.PushPvpTeam, ReceivePushPvpTeam);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CLeavePvpTeam, ReceiveS2CLeavePvpTeam);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CPvpTeamKick, ReceiveS2CPvpTeamKick);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CPvpMatch, ReceiveS2CPvpMatch);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CChatPvp, ReceiveS2CChatPvp);
        MessageDispatcher.AddEvent(ServerNetEvent.PushChatPvp, ReceivePushChatPvp);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CPvpMatchCancel, ReceiveS2CPvpMatchCancel);
        MessageDispatcher.AddEvent(ServerNetEvent.PushPvpEnterRoom, ReceivePushPvpEnterRoom);
        MessageDispatcher.AddEvent(ServerNetEvent.PushPvpRoom, ReceivePushPvpRoom);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CPvpSelectHero, ReceiveS2CPvpSelectHero);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CPvpConfirmHero, ReceiveS2CPvpConfirmHero);
        MessageDispatcher.AddEvent(ServerNetEvent.PushPvpEnd, ReceivePushPvpEnd);
        MessageDispatcher.AddEvent(ServerNetEvent.PushPvpKill, ReceivePushPvpKill);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CPVPTeamInviteFriend, ReceiveS2CPVPTeamInviteFriend);
		
	}

	/// <summary>
	/// Each sender is a one-line pass-through. The message object is forwarded as given, tagged
	/// with its ClientNetEvent so NetWorkManager can tell which request it is. No checks or state
	/// changes happen here.
	/// </summary>
	private void SendC2SListSecret(C2SListSecret msg)
	{
		NetWorkManager.SendMessage(msg, ClientNetEvent.C2SListSecret);
	}

	private void SendC2SSecretHero(C2SSecretHero msg)
	{
		NetWorkManager.SendMessage(msg, ClientNetEvent.C2SSecretHero);
	}

	private void SendC2SSecretUsedHero(C2SSecretUsedHero msg)
	{
		NetWorkManager.SendMessage(msg, ClientNetEvent.C2SSecretUsedHero);
	}

	private void SendC2SSecretWar(C2SSecretWar msg)
	{
		NetWorkManager.SendMessage(msg, ClientNetEvent.C2SSecretWar);
	}

	private void SendC2SSecretNpcResurrect(C2SSecretNpcResurrect msg)
	{
		NetWorkManager.SendMessage(msg, ClientNetEvent.C2SSecretNpcResurrect);
	}

	private void SendC2SSecretFormation(C2SSecretFormation msg)
	{
		NetWorkManager.SendMessage(msg, ClientNetEvent.C2SSecretFormation);
	}

	private void SendC2SSecretRandomAward(C2SSecretRandomAward msg)
	{
		NetWorkManager.SendMessage(msg, ClientNetEvent.C2SSecretRandomAward);
	}

	private void SendC2SSecretWarEnd(C2SSecretWarEnd msg)
	{
		NetWorkManager.SendMessage(msg, ClientNetEvent.C2SSecretWarEnd);
    }

    /// <summary>
    /// The three enemy-invade requests each use their own event key, so raising one does not route
    /// through another's sender.
    /// </summary>
    private void SendC2SStartEnemyInvade(C2SStartEnemyInvade msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SStartEnemyInvade);
    }

    private void SendC2SViewEnemyInvade(C2SViewEnemyInvade msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SViewEnemyInvade);
    }

    private void SendC2SEndEnemyInvade(C2SEndEnemyInvade msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SEndEnemyInvade);
    }

    /// <summary>
    /// 监听发送PVP消息
    /// </summary>
    private void SendC2SReadyStart(C2SReadyStart msg)
    {
        // This is the first of the PVP senders; it and the senders below differ only in message
        // type and event tag.
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SReadyStart);
    }

    private void SendC2SPvpViewPanel(C2SPvpViewPanel msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SPvpViewPanel);
    }

    private void SendC2SCreatePvpTeam(C2SCreatePvpTeam msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SCreatePvpTeam);
    }

    private void SendC2SDismissPvpTeam(C2SDismissPvpTeam msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SDismissPvpTeam);
    }

    private void SendC2SJoinPvpTeam(C2SJoinPvpTeam msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SJoinPvpTeam);
    }

    private void SendC2SLeavePvpTeam(C2SLeavePvpTeam msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SLeavePvpTeam);
    }

    private void SendC2SPvpTeamKick(C2SPvpTeamKick msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SPvpTeamKick);
    }

    private void SendC2SPvpMatch(C2SPvpMatch msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SPvpMatch);
    }

    private void SendC2SChatPvp(C2SChatPvp msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SChatPvp);
    }

    private void SendC2SPvpMatchCancel(C2SPvpMatchCancel msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SPvpMatchCancel);
    }

    private void SendC2SPvpSelectHero(C2SPvpSelectHero msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SPvpSelectHero);
    }

    private void SendC2SPvpConfirmHero(C2SPvpConfirmHero msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SPvpConfirmHero);
    }

    private void SendC2SPVPTeamInviteFriend(C2SPVPTeamInviteFriend msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SPVPTeamInviteFriend);
    }


	private void ReceiveS2CListSecret(object obj)
	{
        // The log call runs before the cast, so the line appears even when the payload is not an
        // S2CListSecret.
        Debug.Log("收到-->基地数据");

		// The as operator yields null instead of throwing when the payload is another type, so the
		// core call below can receive null.
		S2CListSecret msg = obj as S2CListSecret;
		Singleton<SecretFormationCore>.Instance.ReceiveS2CListSecret(msg);
	}

	private void ReceiveS2CSecretHero(object obj)
	{
        // Like the base-list receiver, this logs first, then casts and forwards to
        // SecretFormationCore.
        Debug.Log("收到-->加载上阵英雄+士兵");

		S2CSecretHero msg = obj as S2CSecretHero;
		Singleton<SecretFormationCore>.Instance.ReceiveS2CSecretHero(msg);
	}

	private void ReceiveS2CSecretUsedHero(object obj)
	{
		S2CSecretUsedHero msg = obj as S2CSecretUsedHero;
		Singleton<SecretFormationCore>.Instance.ReceiveS2CSecretUsedHero(msg);
	}

	/// <summary>
	/// Unlike the other base replies, the war reply is wrapped in a new S2CSecretWarMsg and
	/// published under the SecretMapChannel key for "S2CSecretWar". Listeners must subscribe with
	/// type S2CSecretWarMsg and that channel key, not with the ServerNetEvent name.
	/// </summary>
	private void ReceiveS2CSecretWar(object obj)
	{
		S2CSecretWar msg = obj as S2CSecretWar;
		Messenger<S2CSecretWarMsg>.Invoke(SecretMapChannel.Get("S2CSecretWar"), new S2CSecretWarMsg(msg));
	}

	/// <summary>
	/// The resurrect reply also uses a SecretMapChannel key, but it is published as the raw
	/// S2CSecretNpcResurrect without wrapping.
	/// </summary>
	private void ReceiveS2CSecretNpcResurrect(object obj)
	{
		S2CSecretNpcResurrect msg = obj as S2CSecretNpcResurrect;
		Messenger<S2CSecretNpcResurrect>.Invoke(SecretMapChannel.Get("S2CSecretNpcResurrect"), msg);
	}

	private void ReceiveS2CSecretFormation(object obj)
	{
		S2CSecretFormation msg = obj as S2CSecretFormation;
		Singleton<SecretFormationCore>.Instance.ReceiveS2CSecretFormation(msg);
	}

	private void ReceiveS2CSecretRandomAward(object obj)
	{
		S2CSecretRandomAward msg = obj as S2CSecretRandomAward;
		Singleton<SecretFormationCore>.Instance.ReceiveS2CSecretRandomAward(msg);
        // msg is read here after the core call, so this receiver needs the payload to be a
        // non-null S2CSecretRandomAward.
        Debug.Log("接收随机奖励刷新,id:" + msg.copy_id);
	}

	/// <summary>
	/// War end goes directly to SecretFormationCore, not through the map channel used for
	/// S2CSecretWar.
	/// </summary>
	private void ReceiveS2CSecretWarEnd(object obj)
	{
		S2CSecretWarEnd msg = obj as S2CSecretWarEnd;
		Singleton<SecretFormationCore>.Instance.ReceiveS2CSecretWarEnd(msg);
	}

    /// <summary>
    /// Start and end of an enemy invade go to SecretCore, not SecretFormationCore. The parameter
    /// arg1 plays the same role as obj in the earlier receivers.
    /// </summary>
    private void ReceiveS2CStartEnemyInvade(object arg1)
    {
        S2CStartEnemyInvade msg = arg1 as S2CStartEnemyInvade;
        Singleton<SecretCore>.Instance.ReceiveS2CStartEnemyInvade(msg);
    }

    private void ReceiveS2CEndEnemyInvade(object arg1)
    {
        S2CEndEnemyInvade msg = arg1 as S2CEndEnemyInvade;
        Singleton<SecretCore>.Instance.ReceiveS2CEndEnemyInvade(msg);
    }

    /// <summary>
    /// The view reply skips SecretCore and is re-broadcast on Messenger under its ServerNetEvent
    /// name, so its consumers subscribe there.
    /// </summary>
    private void ReceiveS2CViewEnemyInvade(object arg1)
    {
        S2CViewEnemyInvade msg = arg1 as S2CViewEnemyInvade;
        Messenger<S2CViewEnemyInvade>.Invoke(ServerNetEvent.S2CViewEnemyInvade.ToString(), msg);
    }





    /// <summary>
    /// From here down, every PVP receiver re-broadcasts the cast payload under its own
    /// ServerNetEvent name with the same type argument. This class reads no PVP fields and keeps no
    /// PVP state.
    /// </summary>
    private void ReceivePushPvpStart(object arg1)
    {
        PushPvpStart msg = arg1 as PushPvpStart;
        Messenger<PushPvpStart>.Invoke(ServerNetEvent.PushPvpStart.ToString(),msg);
    }

    private void ReceivePushPvpSceneStart(object arg1)
    {
        PushPvpSceneStart msg =arg1 as PushPvpSceneStart;
        Messenger<PushPvpSceneStart>.Invoke(ServerNetEvent.PushPvpSceneStart.ToString(),msg);
    }

    private void ReceiveS2CPvpViewPanel(object arg1)
    {
        S2CPvpViewPanel msg = arg1 as S2CPvpViewPanel;
        Messenger<S2CPvpViewPanel>.Invoke(ServerNetEvent.S2CPvpViewPanel.ToString(), msg);
    }

    private void ReceiveS2CCreatePvpTeam(object arg1)
    {
        S2CCreatePvpTeam msg = arg1 as S2CCreatePvpTeam;
        Messenger<S2CCreatePvpTeam>.Invoke(ServerNetEvent.S2CCreatePvpTeam.ToString(),msg);
    }

    private void ReceiveS2CDismissPvpTeam(object arg1)
    {
        S2CDismissPvpTeam msg = arg1 as S2CDismissPvpTeam;
        Messenger<S2CDismissPvpTeam>.Invoke(ServerNetEvent.S2CDismissPvpTeam.ToString(),msg);
    }

    private void ReceiveS2CJoinPvpTeam(object arg1)
    {
        S2CJoinPvpTeam msg = arg1 as S2CJoinPvpTeam;
        Messenger<S2CJoinPvpTeam>.Invoke(ServerNetEvent.S2CJoinPvpTeam.ToString(),msg);
    }

    /// <summary>
    /// PushPvpTeam has no matching sender in this class; it is registered only as a server event.
    /// </summary>
    private void ReceivePushPvpTeam(object arg1)
    {
        PushPvpTeam msg = arg1 as PushPvpTeam;
        Messenger<PushPvpTeam>.Invoke(ServerNetEvent.PushPvpTeam.ToString(),msg);
    }

    private void ReceiveS2CLeavePvpTeam(object arg1)
    {
        S2CLeavePvpTeam msg = arg1 as S2CLeavePvpTeam;
        Messenger<S2CLeavePvpTeam>.Invoke(ServerNetEvent.S2CLeavePvpTeam.ToString(),msg);
    }

    private void ReceiveS2CPvpTeamKick(object arg1)
    {
        S2CPvpTeamKick msg = arg1 as S2CPvpTeamKick;
        Messenger<S2CPvpTeamKick>.Invoke(ServerNetEvent.S2CPvpTeamKick.ToString(),msg);
    }

    private void ReceiveS2CPvpMatch(object arg1)
    {
        S2CPvpMatch msg = arg1 as S2CPvpMatch;
        Messenger<S2CPvpMatch>.Invoke(ServerNetEvent.S2CPvpMatch.ToString(),msg);
    }

    private void ReceiveS2CChatPvp(object arg1)
    {
        S2CChatPvp msg = arg1 as S2CChatPvp;
        Messenger<S2CChatPvp>.Invoke(ServerNetEvent.S2CChatPvp.ToString(),msg);
    }

    /// <summary>
    /// Chat has two inbound events: S2CChatPvp and PushChatPvp are published under separate keys
    /// with separate type arguments.
    /// </summary>
    private void ReceivePushChatPvp(object arg1)
    {
        PushChatPvp msg = arg1 as PushChatPvp;
        Messenger<PushChatPvp>.Invoke(ServerNetEvent.PushChatPvp.ToString(),msg);
    }

    private void ReceiveS2CPvpMatchCancel(object arg1)
    {
        S2CPvpMatchCancel msg = arg1 as S2CPvpMatchCancel;
        Messenger<S2CPvpMatchCancel>.Invoke(ServerNetEvent.S2CPvpMatchCancel.ToString(),msg);
    }

    /// <summary>
    /// PushPvpEnterRoom and PushPvpRoom, like the other Push events, have no sender in this class.
    /// </summary>
    private void ReceivePushPvpEnterRoom(object arg1)
    {
        PushPvpEnterRoom msg = arg1 as PushPvpEnterRoom;
        Messenger<PushPvpEnterRoom>.Invoke(ServerNetEvent.PushPvpEnterRoom.ToString(),msg);
    }

    private void ReceivePushPvpRoom(object arg1)
    {
        PushPvpRoom msg = arg1 as PushPvpRoom;
        Messenger<PushPvpRoom>.Invoke(ServerNetEvent.PushPvpRoom.ToString(),msg);
    }

    private void ReceiveS2CPvpSelectHero(object arg1)
    {
        S2CPvpSelectHero msg = arg1 as S2CPvpSelectHero;
        Messenger<S2CPvpSelectHero>.Invoke(ServerNetEvent.S2CPvpSelectHero.ToString(),msg);
    }

    private void ReceiveS2CPvpConfirmHero(object arg1)
    {
        S2CPvpConfirmHero msg = arg1 as S2CPvpConfirmHero;
        Messenger<S2CPvpConfirmHero>.Invoke(ServerNetEvent.S2CPvpConfirmHero.ToString(),msg);
    }

    /// <summary>
    /// PushPvpEnd and PushPvpKill likewise arrive only as server pushes.
    /// </summary>
    private void ReceivePushPvpEnd(object arg1)
    {
        PushPvpEnd msg = arg1 as PushPvpEnd;
        Messenger<PushPvpEnd>.Invoke(ServerNetEvent.PushPvpEnd.ToString(),msg);
    }

    private void ReceivePushPvpKill(object arg1)
    {
        PushPvpKill msg = arg1 as PushPvpKill;
        Messenger<PushPvpKill>.Invoke(ServerNetEvent.PushPvpKill.ToString(),msg);
    }
	
	/// <summary>
	/// The friend-invite reply is the last registration in Init and follows the same re-broadcast
	/// pattern.
	/// </summary>
	private void ReceiveS2CPVPTeamInviteFriend(object arg1)
    {
        S2CPVPTeamInviteFriend msg = arg1 as S2CPVPTeamInviteFriend;
        Messenger<S2CPVPTeamInviteFriend>.Invoke(ServerNetEvent.S2CPVPTeamInviteFriend.ToString(), msg);
    }

}
