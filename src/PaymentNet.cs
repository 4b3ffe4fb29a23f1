/*
 * Forwards four payment requests to the server: fetching the balance, saving a top-up transaction,
 * verifying an iOS order and fetching an order id. Init registers dispatcher handlers for two of
 * the replies. Only the transaction-save reply changes client state, by writing the player's
 * diamonds and VIP data.
 */
using UnityEngine;
using game.module.question;

public class PaymentNet:Singleton<PaymentNet>,INet
{
	public PaymentNet(){}
	public void Init()
	{
		//拉取gerena账户钻石
		Messenger<C2SCalsariaGetBalance>.AddListener(ClientNetEvent.C2SCalsariaGetBalance.ToString(), SendC2SCalsariaGetBalance);

		//服务器记录支付交易信息
		Messenger<C2SCalsariaSaveTopupTransaction>.AddListener(ClientNetEvent.C2SCalsariaSaveTopupTransaction.ToString(), SendC2SCalsariaSaveTopupTransaction);

		//验证IOS订单
		Messenger<C2SIosVerify>.AddListener(ClientNetEvent.C2SIosVerify.ToString(), SendC2SIosVerify);

		//获取直玩订单
		Messenger<C2SZyGetOrderId>.AddListener(ClientNetEvent.C2SZyGetOrderId.ToString(), SendC2SZyGetOrderId);

		//拉取gerena账户钻石
		MessageDispatcher.AddEvent(ServerNetEvent.S2CCalsariaGetBalance, ReceiveS2CCalsariaGetBalance);
		//服务器记录支付交易信息
		MessageDispatcher.AddEvent(ServerNetEvent.S2CCalsariaSaveTopupTransaction, ReceiveS2CCalsariaSaveTopupTransaction);
	}

	#region 发送
	//拉取gerena账户钻石
	private void SendC2SCalsariaGetBalance(C2SCalsariaGetBalance msg)
	{
		NetWorkManager.SendMessage<C2SCalsariaGetBalance>(msg, ClientNetEvent.C2SCalsariaGetBalance);
	}

	//服务器记录支付交易信息
	private void SendC2SCalsariaSaveTopupTransaction(C2SCalsariaSaveTopupTransaction msg)
	{
		NetWorkManager.SendMessage<C2SCalsariaSaveTopupTransaction>(msg, ClientNetEvent.C2SCalsariaSaveTopupTransaction);
	}

	//验证IOS订单
	private void SendC2SIosVerify(C2SIosVerify msg)
	{
		NetWorkManager.SendMessage<C2SIosVerify>(msg, ClientNetEvent.C2SIosVerify);
	}

	//获取直玩订单
	private void SendC2SZyGetOrderId(C2SZyGetOrderId msg)
	{
		NetWorkManager.SendMessage<C2SZyGetOrderId>(msg, ClientNetEvent.C2SZyGetOrderId);
	}
	#endregion

	#region 接收
	//拉取gerena账户钻石
	private void ReceiveS2CCalsariaGetBalance(object pb)
	{
		S2CCalsariaGetBalance msg = pb as S2CCalsariaGetBalance;
	}

	//服务器记录支付交易信息
	private void ReceiveS2CCalsariaSaveTopupTransaction(object pb)
	{
		S2CCalsariaSaveTopupTransaction msg = pb as S2CCalsariaSaveTopupTransaction;

		//更新VIP数据钻石数据
		Debug.Log("ReceiveS2CCalsariaSaveTopupTransaction---msg.balance:" + msg.balance + "---msg.vip_exp:+" + msg.vip_exp+ "---msg.vip_level:"+msg.vip_level);
		// The server's values replace the stored diamond count, VIP experience and VIP level
		// outright rather than being added to them. A balance of 120 therefore sets mDiamond to
		// 120, whatever it held before.
		NetData.mPlayerData.mDiamond = msg.balance;
		NetData.mPlayerData.mVipExp	= msg.vip_exp;
		NetData.mPlayerData.mVipLevel = msg.vip_level;
		// Both change events are raised only after all three fields are written, so listeners read
		// the new values together.
		Messenger.Invoke(MainChannel.Get("PlayerDataChanged"));
		Messenger.Invoke(MainChannel.Get("VIPExperienceChanged"));
	}
	#endregion
}
