/*
 * Relays the downline reconnect exchange. A C2SDownlineReconnect raised on Messenger is sent to
 * the server. The server's reply is not passed to a core object; it is republished on Messenger
 * under the reply event's name.
 */
using game.module.question;

public class ReconnectNet : Singleton<ReconnectNet>, INet
{
	public void Init()
	{
		Messenger<C2SDownlineReconnect>.AddListener(ClientNetEvent.C2SDownlineReconnect.ToString(), new Callback<C2SDownlineReconnect>(this.SendC2SDownlineReconnect));
		MessageDispatcher.AddEvent(ServerNetEvent.S2CDownlineReconnect, new Callback<object>(this.ReceiveS2CDownlineReconnect));
	}

	private void SendC2SDownlineReconnect(C2SDownlineReconnect msg)
	{
		NetWorkManager.SendMessage(msg, ClientNetEvent.C2SDownlineReconnect);
	}

	private void ReceiveS2CDownlineReconnect(object obj)
	{
		S2CDownlineReconnect msg = obj as S2CDownlineReconnect;
		Messenger<S2CDownlineReconnect>.Invoke(ServerNetEvent.S2CDownlineReconnect.ToString(), msg);
	}
}
