using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bridge to the platform's local notifications. Entries in localNotificationDataDic fire at their
/// fireDate: while the game runs, those meant for in game show as the lobby notice; when the game
/// goes to the background, those meant for outside it are handed to the platform through
/// TALNORELMethods, and withdrawn when it comes back. Each kind of notice (notifyType) can be
/// switched off in the options. The server's timers (S2CNotificationCd, which NotificationNet passes
/// on) schedule the LocalNotification rows of the stamina and the skill points.
/// </summary>
public class TALNORELNotification : SingletonUnity<TALNORELNotification>
{
	public enum LocalNotificationID
	{
		_10SOnceBoth,
		_10SOnceInGame,
		_10SOnceOutGame,
		_15SRepeatBoth,
		_15SRepeatInGame,
		_15SRepeatOutGame,
		Energy,
		Skill,
	}

	/// <summary>
	/// The model's notificationType says where it shows: 0 both, 1 in game, 2 outside the game.
	/// period 0 fires once; any other period repeats it every period minutes.
	/// </summary>
	public class LocalNotificationData
	{
		public LocalNotificationModel localNotificationModel;
		public DateTime fireDate;
	}

	public Dictionary<LocalNotificationID, LocalNotificationData> localNotificationDataDic = new Dictionary<LocalNotificationID, LocalNotificationData>();

	#region public instance function

	/// <summary>Kept in PlayerPrefs, so the choice holds across restarts; notices are on by default.</summary>
	public void SetNotificationIsCanNotify(int notifyType, bool isCanNotify)
	{
		Debug.Log("SetNotificationIsCanNotify---notifyType:" + notifyType + "---isCanNotify:" + isCanNotify);
		PlayerPrefs.SetInt("NotificationIsCanNotify" + notifyType, isCanNotify ? 1 : 0);
	}
	#endregion

	#region private instance function

	void Awake()
	{
		Messenger<game.module.question.S2CNotificationCd>.AddListener(CalsariaChannel.Get(ServerNetEvent.S2CNotificationCd.ToString()), OnNotificationCd);
	}

	/// <summary>A timer of 0 or less has nothing to wait for, and drops its notice.</summary>
	private void OnNotificationCd(game.module.question.S2CNotificationCd msg)
	{
		Schedule(LocalNotificationID.Energy, NotificationType.Energy, msg.strength_cd);
		Schedule(LocalNotificationID.Skill, NotificationType.Skill, msg.skill_point_cd);
	}

	private void Schedule(LocalNotificationID id, NotificationType notifyType, int seconds)
	{
		localNotificationDataDic.Remove(id);
		List<LocalNotificationModel> rows = CTable<int, LocalNotificationModel, LocalNotificationList>.list;
		int row = rows == null ? -1 : rows.FindIndex(m => m.notifyType == (int)notifyType);
		if (seconds <= 0 || row < 0)
		{
			return;
		}
		LocalNotificationData data = new LocalNotificationData();
		data.localNotificationModel = rows[row];
		data.fireDate = DateTime.Now.AddSeconds(seconds);
		localNotificationDataDic.Add(id, data);
	}

	private bool IsCanNotify(int notifyType)
	{
		return PlayerPrefs.GetInt("NotificationIsCanNotify" + notifyType, 1) == 1;
	}

	void Update()
	{
		DateTime now = DateTime.Now;
		List<LocalNotificationID> fired = new List<LocalNotificationID>();
		foreach (KeyValuePair<LocalNotificationID, LocalNotificationData> pair in localNotificationDataDic)
		{
			LocalNotificationModel model = pair.Value.localNotificationModel;
			if (pair.Value.fireDate > now || model.notificationType == 2)
			{
				continue;
			}
			if (IsCanNotify(model.notifyType))
			{
				Messenger<string, Color>.Invoke(CalsariaChannel.Get(CalsariaChannel.NOTIFICATION), Locallanguage.Get(model.languageID), Color.white);
			}
			fired.Add(pair.Key);
		}
		foreach (LocalNotificationID id in fired)
		{
			LocalNotificationData data = localNotificationDataDic[id];
			if (data.localNotificationModel.period > 0)
			{
				data.fireDate = data.fireDate.AddMinutes(data.localNotificationModel.period);
			}
			else
			{
				localNotificationDataDic.Remove(id);
			}
		}
	}

	void OnApplicationPause(bool pause)
	{
		if (!pause)
		{
			TALNORELMethods.TALNORELCancelAllLocalNotifications();
			return;
		}
		foreach (LocalNotificationData data in localNotificationDataDic.Values)
		{
			LocalNotificationModel model = data.localNotificationModel;
			if (model.notificationType == 1 || !IsCanNotify(model.notifyType))
			{
				continue;
			}
			int second = Mathf.Max(0, (int)(data.fireDate - DateTime.Now).TotalSeconds);
			TALNORELMethods.TALNORELScheduleLocalNotification(model.id, model.name, Locallanguage.Get(model.languageID), second);
		}
	}
	#endregion
}
