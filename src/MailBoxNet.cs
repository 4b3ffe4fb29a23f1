/*
 * Relays mailbox traffic: listing mail, claiming attachments, marking new mail read and deleting
 * mail. Init binds each request's Messenger key, named after its ClientNetEvent, to a method that
 * sends it unchanged through NetWorkManager, and it binds each server reply to a handler. Every
 * reply is cast to its message type and handed to the matching MailBoxCore method, which holds the
 * mailbox state. This class keeps no state of its own.
 */
using UnityEngine;
using game.module.mail;

public class MailBoxNet:Singleton<MailBoxNet>,INet
{
	public MailBoxNet () {}

	public void Init()
	{
		// Requests raised on these keys reach the server only after Init has run.
		Messenger<C2SListMail>.AddListener ( ClientNetEvent.C2SListMail.ToString(),SendC2SListMail);
		Messenger<C2SGetAttach>.AddListener ( ClientNetEvent.C2SGetAttach.ToString(),SendC2SGetAttach );
		Messenger<C2SReadNewMailMsg>.AddListener ( ClientNetEvent.C2SReadNewMailMsg.ToString(),SendC2SReadNewMailMsg );
		Messenger<C2SDelMail>.AddListener ( ClientNetEvent.C2SDelMail.ToString(),SendC2SDelMail );

		MessageDispatcher.AddEvent(ServerNetEvent.S2CListMail, ReceiveS2CListMail);
		MessageDispatcher.AddEvent(ServerNetEvent.S2CGetAttach, ReceiveS2CGetAttach);
		MessageDispatcher.AddEvent(ServerNetEvent.S2CReadNewMailMsg, ReceiveS2CReadNewMailMsg);
		MessageDispatcher.AddEvent(ServerNetEvent.S2CDelMail, ReceiveS2CDelMail);
	}
	
	#region 发送
	private void SendC2SListMail( C2SListMail msg )
	{
		NetWorkManager.SendMessage<C2SListMail>(msg,ClientNetEvent.C2SListMail);
	}
	private void SendC2SGetAttach( C2SGetAttach msg )
	{
		NetWorkManager.SendMessage<C2SGetAttach>(msg,ClientNetEvent.C2SGetAttach);
	}
	private void SendC2SReadNewMailMsg( C2SReadNewMailMsg msg )
	{
		NetWorkManager.SendMessage<C2SReadNewMailMsg>(msg,ClientNetEvent.C2SReadNewMailMsg);
	}
	private void SendC2SDelMail( C2SDelMail msg )
	{
		NetWorkManager.SendMessage<C2SDelMail>(msg,ClientNetEvent.C2SDelMail);
	}
	#endregion

	#region 接收
	/// <summary>
	/// The replies do no work here, so any change to how mail data is applied belongs in
	/// MailBoxCore.
	/// </summary>
	private void ReceiveS2CListMail(object obj)
	{
		S2CListMail msg = obj as S2CListMail;
		Singleton<MailBoxCore>.Instance.ReceiveS2CListMail(msg);
	}
	private void ReceiveS2CGetAttach(object obj)
	{
		S2CGetAttach msg = obj as S2CGetAttach;
		Singleton<MailBoxCore>.Instance.ReceiveS2CGetAttach(msg);
	}
	private void ReceiveS2CReadNewMailMsg(object obj)
	{
		S2CReadNewMailMsg msg = obj as S2CReadNewMailMsg;
		Singleton<MailBoxCore>.Instance.ReceiveS2CReadNewMailMsg(msg);
	}
	private void ReceiveS2CDelMail(object obj)
	{
		S2CDelMail msg = obj as S2CDelMail;
		Singleton<MailBoxCore>.Instance.ReceiveS2CDelMail(msg);
	}
	#endregion
}
