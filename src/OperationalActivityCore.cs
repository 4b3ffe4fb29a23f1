/*
 * Holds the server's list of operational activities and derives from it the lobby button
 * visibility, red-dot counts, shop discount and drop multiplier. Assigning ioActivityItemList
 * registers the player-data and progress-push listeners on first use. The assignment also copies
 * the answer activity's times into pushActivityStartTime, then recomputes progress and lobby
 * state. Player data changes and pushed progress updates both rewrite progress on the matching
 * items and end in RefreshLobbyOperationalActivityIconAndRedDot. Every status check compares
 * GameManager's serverTime seconds with an item's start and end times.
 */
using System;
using System.Collections.Generic;
using game.module.activity;

public class OperationalActivityCore : Singleton<OperationalActivityCore>
{
	/// <summary>
	/// Set on the first list assignment, so the two listeners are added only once.
	/// </summary>
	private bool isInitIOActivityItemList;

	private List<IOActivityItem> _ioActivityItemList = new List<IOActivityItem>();
	private PushActivityStartTime _pushActivityStartTime = new PushActivityStartTime();

	public List<IOActivityItem> ioActivityItemList {

		get {
			return _ioActivityItemList;
		}
		set {
			_ioActivityItemList = value;
			if (!isInitIOActivityItemList) {
				isInitIOActivityItemList = true;
				Messenger.AddListener(MainChannel.Get("PlayerDataChanged"), OnPlayerDataChangedHandler);
				Messenger<PushActivityProgressUpdate>.AddListener(OperationalActivityChannel.Get(16012.ToString()), OnReceivePushActivityProgressUpdateHandler);
			}
			// Rebuilt on each assignment, so answer times from an earlier list are dropped when
			// the new list has no answer activity.
			pushActivityStartTime = new PushActivityStartTime();
			for (int i = 0; i < _ioActivityItemList.Count; i++) {
				if (_ioActivityItemList[i].template_id == (int)ACTIVITY_TYPE.ACTIVITY_TYPE_ANSWER) {
					pushActivityStartTime.close_time = _ioActivityItemList[i].answer_close_time;
					pushActivityStartTime.end_time = _ioActivityItemList[i].end_time;
					pushActivityStartTime.open_time = _ioActivityItemList[i].answer_open_time;
					pushActivityStartTime.start_time = _ioActivityItemList[i].start_time;
					// Only the first answer activity in the list supplies the times.
					break;
				}
			}
			//新添加的运营活动模板也需要整合到这里
			OnPlayerDataChangedHandler();
		}
	}
	/// <summary>
	/// Removes the two listeners that the ioActivityItemList setter added.
	/// </summary>
	public override void ClearSingletion()
	{
		base.ClearSingletion();
		Messenger.RemoveListener(MainChannel.Get("PlayerDataChanged"), OnPlayerDataChangedHandler);
		Messenger<PushActivityProgressUpdate>.RemoveListener(OperationalActivityChannel.Get(16012.ToString()), OnReceivePushActivityProgressUpdateHandler);
	}
	/// <summary>
	/// Permanent activities are always Continued. Otherwise the end time is exclusive: with start
	/// 100 and end 200, time 99 gives Expect, 150 gives Continued and 200 gives Finish.
	/// </summary>
	public static OperationalActivityStatus GetOperationalActivityStatusByTime(int startTime, int endTime, int type)
	{
		int serverCurrentTime = (int)SingletonUnity<GameManager>.Instance.serverTime;
		if (type == (int)game.module.activity.TYPE.PERMANENT) {
			return OperationalActivityStatus.Continued;
		}
		if (serverCurrentTime >= endTime) {
			return OperationalActivityStatus.Finish;
		} else if (serverCurrentTime < startTime) {
			return OperationalActivityStatus.Expect;
		}
		return OperationalActivityStatus.Continued;
	}
	/// <summary>
	/// The first item with this template decides the result; if no item matches, the result is
	/// Finish.
	/// </summary>
	public OperationalActivityStatus GetOperationalActivityStatusByActivityType(ACTIVITY_TYPE activityType)
	{
		int serverCurrentTime = (int)SingletonUnity<GameManager>.Instance.serverTime;
		OperationalActivityStatus operationalActivityStatus = OperationalActivityStatus.Finish;
		for (int i = 0; i < ioActivityItemList.Count; i++) {
			if (ioActivityItemList[i].template_id == (int)activityType) {
				operationalActivityStatus = GetOperationalActivityStatusByTime(ioActivityItemList[i].start_time, ioActivityItemList[i].end_time, ioActivityItemList[i].type);
				break;
			}
		}
		return operationalActivityStatus;
	}
	/// <summary>
	/// The epoch is passed through the current time zone's ToLocalTime, so the result is on the
	/// local clock.
	/// </summary>
	public static DateTime ConvertTimestampToDateTime(long timestamp)
	{
		DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
		// Appending seven zeros multiplies seconds by 10,000,000 to get ticks, so 60 becomes
		// 600000000 ticks, which is 60 seconds.
		long time = long.Parse(timestamp.ToString() + "0000000"); //秒转换为100纳秒
		TimeSpan toNow = new TimeSpan(time);
		return startTime.Add(toNow);
	}
	/// <summary>
	/// Inverse of ConvertTimestampToDateTime against the same local-clock epoch; fractional seconds
	/// stay in the double.
	/// </summary>
	public static double ConvertDateTimeToTimestamp(DateTime dateTime)
	{
		DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
		var timestamp = (dateTime - dateTimeStart).TotalSeconds;
		return timestamp;
	}
	/// <summary>
	/// 刷新大厅运营活动按钮状态，以及显示活动剩余时间
	/// </summary>
	public void RefreshLobbyOperationalActivityIconAndRedDot()
	{
		// The general button and red dot are tracked apart from the answer red dot, and each is
		// published once after the loop.
		bool needShowActivityButtonGeneral = false;
		int mainTipsCountGeneral = 0;
		int mainTipsCountAnswer = 0;
		for (int i = 0; i < ioActivityItemList.Count; i++) {
			if (ioActivityItemList[i].template_id == (int)ACTIVITY_TYPE.ACTIVITY_TYPE_ANSWER) {
				DateTime[] answerDateTimes = GetTodayAnsswerDateTimes();
					// The answer red dot needs total_award_getted == 1 or has_tip, and the current
					// time strictly between the opening and closing time. With open 12:00, close
					// 12:30 and now 12:10, it is 1.
					if (ioActivityItemList[i].total_award_getted == 1 || ioActivityItemList[i].has_tip) {
						if (answerDateTimes[1].Subtract(answerDateTimes[0]).TotalSeconds < 0) {
							if (answerDateTimes[2].Subtract(answerDateTimes[0]).TotalSeconds > 0) {
								mainTipsCountAnswer = 1;
							}
						}
					}
			} else {
				// Only non-answer activities affect the button; any one that has not finished
				// shows it.
				OperationalActivityStatus operationalActivityStatus = GetOperationalActivityStatusByTime(ioActivityItemList[i].start_time, ioActivityItemList[i].end_time, ioActivityItemList[i].type);
				if (operationalActivityStatus != OperationalActivityStatus.Finish) {
					needShowActivityButtonGeneral = true;
				}
				if (ioActivityItemList[i].template_id == (int)ACTIVITY_TYPE.ACTIVITY_TYPE_LOGIN) {
					// For the login activity, progress is used directly as an index into awards,
					// so it must be below awards.Count; a negative progress skips the check.
					if (ioActivityItemList[i].progress >= 0 && !ioActivityItemList[i].awards[ioActivityItemList[i].progress].is_awarded) {
						mainTipsCountGeneral = 1;
					}
				} else {
					for (int j = 0; j < ioActivityItemList[i].awards.Count; j++) {
						// Other activities light the dot when an award's level is at or below
						// progress and is unclaimed, or when has_tip is set.
						if ((ioActivityItemList[i].awards[j].level <= ioActivityItemList[i].progress && !ioActivityItemList[i].awards[j].is_awarded) || ioActivityItemList[i].has_tip) {
							mainTipsCountGeneral = 1;
							break;
						}
					}
				}
			}
		}
		Messenger<PartType, bool>.Invoke(MainChannel.Get("ActivityButtonActiveChanged"), PartType.OperationalActivityGrenaral, needShowActivityButtonGeneral);
		GameAssistManager.SetMainTipsCount(MainModuleType.OperationalActivityGrenaral, PartType.OperationalActivityGrenaral, mainTipsCountGeneral);
		GameAssistManager.SetMainTipsCount(MainModuleType.OperationalActivityAnswer, PartType.OperationalActivityAnswer, mainTipsCountAnswer);
	}
	public PushActivityStartTime pushActivityStartTime {
		get {
			return _pushActivityStartTime;
		}
		set {
			_pushActivityStartTime = value;
		}
	}

	/// <summary>
	/// 玩家属性变化回调方法
	/// </summary>
	public void OnPlayerDataChangedHandler()
	{
		for (int i = 0; i < ioActivityItemList.Count; i++) {
			if (ioActivityItemList[i].template_id == (int)ACTIVITY_TYPE.ACTIVITY_TYPE_CHENG_ZHANG_JI_JIN) {
				// Growth fund progress mirrors the player's level, and consume progress mirrors
				// the diamond count.
				ioActivityItemList[i].progress = NetData.mPlayerData.mLevel;
			} else if (ioActivityItemList[i].template_id == (int)ACTIVITY_TYPE.ACTIVITY_TYPE_CONSUME) {
				ioActivityItemList[i].progress = NetData.mPlayerData.mDiamond;
			}
		}
		RefreshLobbyOperationalActivityIconAndRedDot();
	}
	/// <summary>
	/// 收到推送活动条件达成回调方法;
	/// </summary>
	/// <param name="obj"></param>
	public void OnReceivePushActivityProgressUpdateHandler(object obj)
	{
		// The payload arrives as object and is cast with as.
		PushActivityProgressUpdate pushActivityProgressUpdate = obj as PushActivityProgressUpdate;
		//如果该活动是标准活动类型
		for (int i = 0; i < ioActivityItemList.Count; i++) {
			// Items with the pushed template take the pushed progress. Consume items are re-read
			// from the diamond count on every push, whatever type was pushed.
			if (ioActivityItemList[i].template_id == (int)pushActivityProgressUpdate.module_type) {
				ioActivityItemList[i].progress = pushActivityProgressUpdate.progress;
			} else if (ioActivityItemList[i].template_id == (int)ACTIVITY_TYPE.ACTIVITY_TYPE_CONSUME) {
				ioActivityItemList[i].progress = NetData.mPlayerData.mDiamond;
			}
		}
		// For a growth fund update, the general panel, if open, redraws its current activity.
		if (pushActivityProgressUpdate.module_type == ACTIVITY_TYPE.ACTIVITY_TYPE_CHENG_ZHANG_JI_JIN) {
			OperationalActivityGeneralPanel operationalActivityGrenaralPanel = UIManager.mInstance.GetTarget<OperationalActivityGeneralPanel>(HudType.Prefab_OperationalActivityGrenaralPanel);
			if (null != operationalActivityGrenaralPanel) {
				operationalActivityGrenaralPanel.ShowDetailedOperationalActivityPanel(operationalActivityGrenaralPanel.CurrentActivityType);
			}
		}
		RefreshLobbyOperationalActivityIconAndRedDot();
	}
	/// <summary>
	/// 取得某类型活动累计已领取几个奖励，以及总共可领取奖励数
	/// </summary>
	/// <param name="activityType"></param>
	/// <returns></returns>
	public int[] GetTotalHaveReceivedRewardCountAndTotalRewardCountByActivityType(ACTIVITY_TYPE activityType)
	{
		// Index 0 holds the claimed award count and index 1 the total; both stay 0 when no item
		// has this template.
		int[] getCounts = new int[2];
		for (int i = 0; i < ioActivityItemList.Count; i++) {
			if (ioActivityItemList[i].template_id == (int)activityType) {
				getCounts = GetTotalHaveReceivedRewardCountAndTotalRewardCountByIndex(i);
				break;
			}
		}
		return getCounts;
	}
	/// <summary>
	/// 取得ioActivityItemList下标为index的运营活动累计已领取几个奖励，以及总共可领取奖励数
	/// </summary>
	/// <param name="index"></param>
	/// <returns></returns>
	public int[] GetTotalHaveReceivedRewardCountAndTotalRewardCountByIndex(int index)
	{
		int[] getCounts = new int[2];
		for (int i = 0; i < ioActivityItemList[index].awards.Count; i++) {
			if (ioActivityItemList[index].awards[i].is_awarded) {
				getCounts[0]++;
			}
		}
		// The total counts every award, claimed or not. For example, 5 awards with 2 claimed gives
		// [2, 5].
		getCounts[1] = ioActivityItemList[index].awards.Count;
		return getCounts;
	}
	/// <summary>
	/// 取得商店打折
	/// </summary>
	/// <param name="shopType"></param>
	/// <returns></returns>
	public int GetDiscountByShopType(ShopType shopType)
	{
		// 100 is returned when there is no running sale activity or no award matches the shop
		// type.
		int discount = 100;
		//遍历所有运营活动
		for (int i = 0; i < ioActivityItemList.Count; i++) {
			//匹配商店钻石购买折扣 活动模板
			if (ioActivityItemList[i].template_id == (int)ACTIVITY_TYPE.ACTIVITY_TYPE_SALE) {
				//判断此活动是否可用
				OperationalActivityStatus operationalActivityStatus = GetOperationalActivityStatusByTime(ioActivityItemList[i].start_time, ioActivityItemList[i].end_time, ioActivityItemList[i].type);
				// Only the first sale activity is checked; if it is not running, 100 is returned
				// at once.
				if (operationalActivityStatus != OperationalActivityStatus.Continued) {
					return discount;
				}
				for (int j = 0; j < ioActivityItemList[i].awards.Count; j++) {
					if (ioActivityItemList[i].awards[j].level == (int)shopType) {
						// The discount is the item_id of the first award item whose level equals
						// the shop type. For example, shop type 3 with an award at level 3 holding
						// item_id 80 gives 80.
						discount = ioActivityItemList[i].awards[j].award_item[0].item_id;
						break;
					}
				}
				break;
			}
		}
		return discount;
	}
	/// <summary>
	/// 取得对应模块的双倍掉落倍数;1代表非双倍活动时;
	/// </summary>
	/// <returns>The multiple by part type.</returns>
	/// <param name="partType">Part type.</param>
	/// <param name="args">Arguments.</param>
	public int GetMultipleByPartType(PartType partType, params int[] args)
	{
		// Only the first double-drop activity is consulted; the result is 2 if it is running and
		// lists this part, otherwise 1.
		int multiple = 1;
		for (int i = 0; i < ioActivityItemList.Count; i++) {
			if (ioActivityItemList[i].template_id == (int)ACTIVITY_TYPE.ACTIVITY_TYPE_DOUBLE) {
				OperationalActivityStatus operationalActivityStatus = GetOperationalActivityStatusByTime(ioActivityItemList[i].start_time, ioActivityItemList[i].end_time, ioActivityItemList[i].type);
				if (operationalActivityStatus != OperationalActivityStatus.Continued) {
					return multiple;
				}
				for (int j = 0; j < ioActivityItemList[i].awards.Count; j++) {
					if (partType == PartType.StageMap) {
						// Stage map entries are keyed as partType * Instance_Type_Max + args[0],
						// so callers must pass the instance type as args[0] for StageMap.
						if (((int)partType) * (int)INSTANCE_TYPE.Instance_Type_Max + args[0] == ioActivityItemList[i].awards[j].level) {
							multiple = 2;
							break;
						}
					} else {
						if ((int)partType == ioActivityItemList[i].awards[j].level) {
							multiple = 2;
							break;
						}
					}
				}
				break;
			}
		}
		return multiple;
	}

	/// <summary>
	/// 获取今日每日一答起始时间
	/// </summary>
	/// <returns>The today ansswer date times.</returns>
	public DateTime[] GetTodayAnsswerDateTimes()
	{
		// Holds three values: [0] is now, [1] is today's opening time and [2] is today's closing
		// time.
		DateTime[] todayAnsswerDateTimes = new DateTime[3];
		todayAnsswerDateTimes[0] = ConvertTimestampToDateTime(SingletonUnity<GameManager>.Instance.serverTime);
		// open_time and close_time are minutes after local midnight; for example, 720 gives 12:00
		// today.
		todayAnsswerDateTimes[1] = todayAnsswerDateTimes[0].Date.AddMinutes(pushActivityStartTime.open_time);
		todayAnsswerDateTimes[2] = todayAnsswerDateTimes[0].Date.AddMinutes(pushActivityStartTime.close_time);
		DateTime monthStartTime = ConvertTimestampToDateTime(pushActivityStartTime.start_time);
		DateTime monthEndTime = ConvertTimestampToDateTime(pushActivityStartTime.end_time);
		// Today's window is clamped so it never starts before the activity's start time or ends
		// after its end time.
		if (todayAnsswerDateTimes[1].Subtract(monthStartTime).TotalSeconds < 0) {
			todayAnsswerDateTimes[1] = monthStartTime;
		}
		if (todayAnsswerDateTimes[2].Subtract(monthEndTime).TotalSeconds > 0) {
			todayAnsswerDateTimes[2] = monthEndTime;
		}
		return todayAnsswerDateTimes;
	}
}
