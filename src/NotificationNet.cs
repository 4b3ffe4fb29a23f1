using UnityEngine;
using game.module.question;

/// <summary>
/// Forwards the stamina and other recovery countdowns from the server to the interface.
/// </summary>
public class NotificationNet:Singleton<NotificationNet>,INet
{
	public NotificationNet(){}

	public void Init()
	{
		//获取体力恢复倒计时
		Messenger<C2SNotificationCd>.AddListener(ClientNetEvent.C2SNotificationCd.ToString(), SendC2SNotificationCd);
		MessageDispatcher.AddEvent(ServerNetEvent.S2CNotificationCd, ReceiveS2CNotificationCd);
	}

	#region 发送
	private void SendC2SNotificationCd(C2SNotificationCd msg)
	{
		NetWorkManager.SendMessage<C2SNotificationCd>(msg,ClientNetEvent.C2SNotificationCd);
	}
	#endregion
	
	#region 接收
	private void ReceiveS2CNotificationCd(object pb)
	{
		S2CNotificationCd msg = pb as S2CNotificationCd;
		Debug.Log("ReceiveS2CNotificationCd---msg.strength_cd:" + msg.strength_cd+"---msg.normal_ball_cd:"+msg.normal_ball_cd+"---msg.skill_point_cd:"+msg.skill_point_cd);

		// The reply is re-raised under a CalsariaChannel key built from the reply's name, so
		// subscribers must listen with that same key.
		Messenger<S2CNotificationCd>.Invoke(CalsariaChannel.Get(ServerNetEvent.S2CNotificationCd.ToString()), msg);
	}
	#endregion
}
