/*
 * Connects settings traffic. Updates raised on Messenger are sent through NetWorkManager. Both the
 * full settings list and update replies from the server are passed to the OptionCore singleton.
 * This class sends only update requests; the list arrives only as a server message.
 */
using game.module.setting;

public class SettingNet : Singleton<SettingNet>, INet
{
	public void Init()
	{
		Messenger<C2SSettingUpdate>.AddListener(ClientNetEvent.C2SSettingUpdate.ToString(), new Callback<C2SSettingUpdate>(this.SendC2SSettingUpdate));
		MessageDispatcher.AddEvent(ServerNetEvent.S2CSettingList, new Callback<object>(this.ReceiveS2CSettingList));
		MessageDispatcher.AddEvent(ServerNetEvent.S2CSettingUpdate, new Callback<object>(this.ReceiveS2CSettingUpdate));
	}

	private void SendC2SSettingUpdate(C2SSettingUpdate msg)
	{
		NetWorkManager.SendMessage(msg, ClientNetEvent.C2SSettingUpdate);
	}

	private void ReceiveS2CSettingList(object obj)
	{
		S2CSettingList msg = obj as S2CSettingList;
		Singleton<OptionCore>.Instance.ReceiveS2CSettingList(msg);
	}

	private void ReceiveS2CSettingUpdate(object obj)
	{
		S2CSettingUpdate msg = obj as S2CSettingUpdate;
		Singleton<OptionCore>.Instance.ReceiveS2CSettingUpdate(msg);
	}
}
