/*
 * Applies server settings to music, sound and local notification switches. ReceiveS2CSettingList
 * keeps the whole list and passes each entry's index to SetThem, which maps type codes 1 to 8 to a
 * setter. ReceiveS2CSettingUpdate applies nothing itself; it wraps the type and value in a
 * RecieveSettingUpdateMsg and broadcasts it through Messenger. The is* flags and HeaderStr are not
 * read or written here.
 */
using game.module.setting;
using UnityEngine;

public class OptionCore : Singleton<OptionCore>
{
	public S2CSettingList s2CSettingList;
	public S2CSettingUpdate s2CSettingUpdate;

	public bool isMusic = false;
	public bool isSound = false;
	public bool isEnergy = false;
	public bool isSkill = false;

	public bool isShop = false;
	public bool isArena = false;
	public bool isSociety = false;
	public bool isPrivate = false;

	public const string HeaderStr = "PS_";
	public void ReceiveS2CSettingList(S2CSettingList msg)
	{
		// Stored before the loop because SetThem reads entries back from this field by index.
		s2CSettingList = msg;
		for (int i = 0; i < s2CSettingList.setValue.Count; i++)
		{
			SetThem(i);
		}
	}
	/// <summary>
	/// A value of exactly 1 calls the setter with 1, and any other value calls it with 0. The
	/// return and break branches both just leave the method, and type codes outside 1 to 8 are
	/// ignored.
	/// </summary>
	private void SetThem(int i)
	{
		switch (s2CSettingList.setValue[i].type)
		{
			case 1:
				if (s2CSettingList.setValue[i].value == 1)
				{
					SetMusicNotify(1);
				}
				else
				{
					SetMusicNotify(0);
					return;
				}
				break;
			case 2:
				if (s2CSettingList.setValue[i].value == 1)
				{
					SetSoundNotify(1);
				}
				else
				{
					SetSoundNotify(0);
					return;
				}
				break;
			case 3:
				if (s2CSettingList.setValue[i].value == 1)
				{
					SetEnergyNotify(1);
				}
				else
				{
					SetEnergyNotify(0);
					return;
				}
				break;
			case 4:
				if (s2CSettingList.setValue[i].value == 1)
				{
					SetSkillNotify(1);
				}
				else
				{
					SetSkillNotify(0);
					return;
				}
				break;
			case 5:
				if (s2CSettingList.setValue[i].value == 1)
				{
					SetShopRefreshNotify(1);
				}
				else
				{
					SetShopRefreshNotify(0);
					return;
				}
				break;
			case 6:
				if (s2CSettingList.setValue[i].value == 1)
				{
					SetArenaPositionNotify(1);
				}
				else
				{
					SetArenaPositionNotify(0);
					return;
				}
				break;
			case 7:
				if (s2CSettingList.setValue[i].value == 1)
				{
					SetSocietyApplyNotify(1);
				}
				else
				{
					SetSocietyApplyNotify(0);
					return;
				}
				break;
			case 8:
				if (s2CSettingList.setValue[i].value == 1)
				{
					SetPrivateChatNotify(1);
				}
				else
				{
					SetPrivateChatNotify(0);
					return;
				}
				break;
		}
	}
	public void ReceiveS2CSettingUpdate(S2CSettingUpdate msg)
	{
		// Only the most recent update is kept; listeners on the RecieveSettingUpdate channel
		// decide what to do with it.
		s2CSettingUpdate = msg;
		RecieveSettingUpdateMsg recieveSettingUpdateMsg = new RecieveSettingUpdateMsg();
		recieveSettingUpdateMsg.Type = msg.type;
		recieveSettingUpdateMsg.Value = msg.value;
		Messenger<RecieveSettingUpdateMsg>.Invoke(OptionChannel.Get(OptionMsg.RecieveSettingUpdate), recieveSettingUpdateMsg);
	}
	public void SetMusicNotify(int value)
	{
		Debug.Log("Set Music");
		// Music turns on only when value equals SettingType.Enable; any other value closes it.
		if (value == (int)SettingType.Enable)
		{
			SoundManager.Instance.OpenMusic();
		}
		else
		{
			SoundManager.Instance.CloseMusic();
		}
	}
	public void SetSoundNotify(int value)
	{
		Debug.Log("Set Sound");
		// Same rule as music: only the Enable value opens sound.
		if (value == (int)SettingType.Enable)
		{
			SoundManager.Instance.OpenSound();
		}
		else
		{
			SoundManager.Instance.CloseSound();
		}
	}
	public void SetEnergyNotify(int value)
	{
		Debug.Log("Set Energy");
		// The reverse of the music and sound rule: only the Disable value turns the notification
		// off, and any other value allows it.
		bool isCanNotify = value == (int)SettingType.Disable ? false : true;
		TALNORELNotification.Instance.SetNotificationIsCanNotify((int)NotificationType.Energy, isCanNotify);
	}
	public void SetSkillNotify(int value)
	{
		Debug.Log("Set Skill");
		// Uses the same Disable-only rule as the other notification setters, each with its own
		// NotificationType.
		bool isCanNotify = value == (int)SettingType.Disable ? false : true;
		TALNORELNotification.Instance.SetNotificationIsCanNotify((int)NotificationType.Skill, isCanNotify);
	}
	public void SetShopRefreshNotify(int value)
	{
		Debug.Log("Set ShopRefresh");
		bool isCanNotify = value == (int)SettingType.Disable ? false : true;
		TALNORELNotification.Instance.SetNotificationIsCanNotify((int)NotificationType.ShopRefresh, isCanNotify);
	}
	public void SetArenaPositionNotify(int value)
	{
		Debug.Log("Set ArenaPosition");
		bool isCanNotify = value == (int)SettingType.Disable ? false : true;
		TALNORELNotification.Instance.SetNotificationIsCanNotify((int)NotificationType.ArenaPosition, isCanNotify);
	}
	public void SetSocietyApplyNotify(int value)
	{
		Debug.Log("Set SocietyApply");
		bool isCanNotify = value == (int)SettingType.Disable ? false : true;
		TALNORELNotification.Instance.SetNotificationIsCanNotify((int)NotificationType.SocietyApply, isCanNotify);

	}
	public void SetPrivateChatNotify(int value)
	{
		Debug.Log("Set PrivateChat");
		bool isCanNotify = value == (int)SettingType.Disable ? false : true;
		TALNORELNotification.Instance.SetNotificationIsCanNotify((int)NotificationType.PrivateChat, isCanNotify);
	}

}
