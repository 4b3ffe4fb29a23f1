/*
 * Connects the rank feature to the network. Init subscribes two outgoing requests on Messenger and
 * two server replies on MessageDispatcher. Requests go straight to NetWorkManager, and replies are
 * cast and handed to the RankCore singleton. Init must run before traffic flows in either
 * direction.
 */
using game.module.question;

public class RankNet : Singleton<RankNet>, INet
{
	public void Init()
	{
		Messenger<C2SRank>.AddListener(ClientNetEvent.C2SRank.ToString(), SendC2SRank);
		Messenger<C2SPlayerDetail>.AddListener(ClientNetEvent.C2SPlayerDetail.ToString(), SendC2SPlayerDetail);
		MessageDispatcher.AddEvent(ServerNetEvent.S2CRank, ReceiveS2CRank);
		MessageDispatcher.AddEvent(ServerNetEvent.S2CPlayerDetail, ReceiveS2CPlayerDetail);
	}

	private void SendC2SRank(C2SRank msg)
	{
		NetWorkManager.SendMessage(msg, ClientNetEvent.C2SRank);
	}

	private void SendC2SPlayerDetail(C2SPlayerDetail msg)
	{
		NetWorkManager.SendMessage(msg, ClientNetEvent.C2SPlayerDetail);
	}

	private void ReceiveS2CRank(object obj)
	{
		S2CRank msg = obj as S2CRank;
		Singleton<RankCore>.Instance.ReceiveS2CRank(msg);
	}

	private void ReceiveS2CPlayerDetail(object obj)
	{
		S2CPlayerDetail msg = obj as S2CPlayerDetail;
		Singleton<RankCore>.Instance.ReceiveS2CPlayerDetail(msg);
	}
}
