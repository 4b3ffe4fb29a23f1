/*
 * Connects operational activities to the server. Seven request types are forwarded unchanged
 * through NetWorkManager. Most replies and pushes are re-raised on OperationalActivityChannel,
 * keyed by the integer value of their ServerNetEvent written as a string, so subscribers must
 * build the key the same way. State shared with OperationalActivityCore is its ioActivityItemList,
 * which each list reply replaces and the cancel-tip reply edits, and its pushActivityStartTime. An
 * activity-update push makes this class request the full list again through its own Messenger key.
 */
using UnityEngine;
using game.module;
using game.module.user;
using game.module.activity;

public class OperationalActivityNet:Singleton<OperationalActivityNet>,INet
{
	public OperationalActivityNet(){}

	/// <summary>
	/// Must run before any activity request is raised. ReceivePushActivityUpdate also relies on the
	/// C2SActivityList listener registered here.
	/// </summary>
	public void Init()
	{
		//获取活动数据
		Messenger<C2SActivityList>.AddListener(ClientNetEvent.C2SActivityList.ToString(), SendC2SActivityList);

		//冲级领取
		Messenger<C2SActivityLevelGoGetAward>.AddListener(ClientNetEvent.C2SActivityLevelGoGetAward.ToString(), SendC2SActivityLevelGoGetAward);

		//挖矿
		Messenger<C2SActivityMineExcavate>.AddListener(ClientNetEvent.C2SActivityMineExcavate.ToString(), SendC2SActivityMineExcavate);

		//答题
		Messenger<C2SActivityAnswer>.AddListener(ClientNetEvent.C2SActivityAnswer.ToString(), SendC2SActivityAnswer);

		//答题领取奖励
		Messenger<C2SActivityAnswerGetTotalAward>.AddListener(ClientNetEvent.C2SActivityAnswerGetTotalAward.ToString(), SendC2SActivityAnswerGetTotalAward);

		//领取奖励
		Messenger<C2SActivityGetAward>.AddListener(ClientNetEvent.C2SActivityGetAward.ToString(), SendC2SActivityGetAward);

		//推送取消红点
		Messenger<C2SActivityCancelTip>.AddListener(ClientNetEvent.C2SActivityCancelTip.ToString(), SendC2SActivityCancelTip);


		MessageDispatcher.AddEvent(ServerNetEvent.S2CActivityList, ReceiveS2CActivityList);
		MessageDispatcher.AddEvent(ServerNetEvent.S2CActivityLevelGoGetAward, ReceiveS2CActivityLevelGoGetAward);
		MessageDispatcher.AddEvent(ServerNetEvent.S2CActivityMineExcavate, ReceiveS2CActivityMineExcavate);
		MessageDispatcher.AddEvent(ServerNetEvent.S2CActivityAnswer, ReceiveS2CActivityAnswer);
		MessageDispatcher.AddEvent(ServerNetEvent.S2CActivityAnswerGetTotalAward, ReceiveS2CActivityAnswerGetTotalAward);
		MessageDispatcher.AddEvent(ServerNetEvent.PushActivityProgressUpdate, ReceivePushActivityProgressUpdate);
		MessageDispatcher.AddEvent(ServerNetEvent.S2CActivityGetAward, ReceiveS2CActivityGetAward);	
		MessageDispatcher.AddEvent(ServerNetEvent.PushActivityStartTime, ReceivePushActivityStartTime);	
		MessageDispatcher.AddEvent(ServerNetEvent.PushActivityUpdate, ReceivePushActivityUpdate);	
		MessageDispatcher.AddEvent(ServerNetEvent.S2CActivityCancelTip, ReceiveS2CActivityCancelTip);	
	}

	#region 发送

	/// <summary>
	/// Each Send method forwards the message unchanged, tagged with the ClientNetEvent value that
	/// named its Messenger key.
	/// </summary>
	private void SendC2SActivityList(C2SActivityList msg)
	{
		NetWorkManager.SendMessage<C2SActivityList>(msg, ClientNetEvent.C2SActivityList);
	}

	private void SendC2SActivityLevelGoGetAward(C2SActivityLevelGoGetAward msg)
	{
		NetWorkManager.SendMessage<C2SActivityLevelGoGetAward>(msg, ClientNetEvent.C2SActivityLevelGoGetAward);
	}

	private void SendC2SActivityMineExcavate(C2SActivityMineExcavate msg)
	{
		NetWorkManager.SendMessage<C2SActivityMineExcavate>(msg, ClientNetEvent.C2SActivityMineExcavate);
	}

	private void SendC2SActivityAnswer(C2SActivityAnswer msg)
	{
		NetWorkManager.SendMessage<C2SActivityAnswer>(msg, ClientNetEvent.C2SActivityAnswer);
	}

	private void SendC2SActivityAnswerGetTotalAward(C2SActivityAnswerGetTotalAward msg)
	{
		NetWorkManager.SendMessage<C2SActivityAnswerGetTotalAward>(msg, ClientNetEvent.C2SActivityAnswerGetTotalAward);
	}


	private void SendC2SActivityGetAward(C2SActivityGetAward msg)
	{
		NetWorkManager.SendMessage<C2SActivityGetAward>(msg, ClientNetEvent.C2SActivityGetAward);
	}

	private void SendC2SActivityCancelTip(C2SActivityCancelTip msg)
	{
		NetWorkManager.SendMessage<C2SActivityCancelTip>(msg, ClientNetEvent.C2SActivityCancelTip);
	}


	#endregion

	#region 接收

	private void ReceiveS2CActivityList(object pb)
	{
		S2CActivityList msg = pb as S2CActivityList;
		//获取所有活动数据
		Singleton<OperationalActivityCore>.Instance.ioActivityItemList = msg.activity_item;
		// The list is stored in OperationalActivityCore before the event is raised, so subscribers
		// that read ioActivityItemList see the new data.
		Messenger<S2CActivityList>.Invoke(OperationalActivityChannel.Get(((int)ServerNetEvent.S2CActivityList).ToString()), msg);
		
	}

	//冲级领取
	private void ReceiveS2CActivityLevelGoGetAward(object pb)
	{
		S2CActivityLevelGoGetAward msg = pb as S2CActivityLevelGoGetAward;
		
		Messenger<S2CActivityLevelGoGetAward>.Invoke(OperationalActivityChannel.Get(((int)ServerNetEvent.S2CActivityLevelGoGetAward).ToString()), msg);
		
	}


	private void ReceiveS2CActivityMineExcavate(object pb)
	{
		S2CActivityMineExcavate msg = pb as S2CActivityMineExcavate;
	}

	private void ReceiveS2CActivityAnswer(object pb)
	{
		S2CActivityAnswer msg = pb as S2CActivityAnswer;
		Messenger<S2CActivityAnswer>.Invoke(OperationalActivityChannel.Get(((int)ServerNetEvent.S2CActivityAnswer).ToString()), msg);
	}

	private void ReceiveS2CActivityAnswerGetTotalAward(object pb)
	{
		S2CActivityAnswerGetTotalAward msg = pb as S2CActivityAnswerGetTotalAward;

		Messenger<S2CActivityAnswerGetTotalAward>.Invoke(OperationalActivityChannel.Get(((int)ServerNetEvent.S2CActivityAnswerGetTotalAward).ToString()), msg);
	}

	private void ReceivePushActivityProgressUpdate(object pb)
	{
		PushActivityProgressUpdate msg = pb as PushActivityProgressUpdate;

		Messenger<PushActivityProgressUpdate>.Invoke(OperationalActivityChannel.Get(((int)ServerNetEvent.PushActivityProgressUpdate).ToString()), msg);
	}


	private void ReceiveS2CActivityGetAward(object pb)
	{
		S2CActivityGetAward msg = pb as S2CActivityGetAward;
		
		Messenger<S2CActivityGetAward>.Invoke(OperationalActivityChannel.Get(((int)ServerNetEvent.S2CActivityGetAward).ToString()), msg);
	}

	private void ReceivePushActivityStartTime(object pb)
	{
		PushActivityStartTime msg = pb as PushActivityStartTime;

		// The start-time push is only stored in OperationalActivityCore. No event is raised, so
		// readers must check that field themselves.
		Singleton<OperationalActivityCore>.Instance.pushActivityStartTime = msg;
	}

	private void ReceivePushActivityUpdate(object pb)
	{
		PushActivityUpdate msg = pb as PushActivityUpdate;

		// The full list is requested again through the C2SActivityList Messenger key, which
		// SendC2SActivityList forwards, and only then is the push raised. The new list is stored
		// by ReceiveS2CActivityList when its reply is handled, not here, so listeners of this push
		// may still read the old ioActivityItemList.
		C2SActivityList sendmsg = new C2SActivityList();
		
		//拉取活动数据
		Messenger<C2SActivityList>.Invoke(ClientNetEvent.C2SActivityList.ToString(), sendmsg);


		Messenger<PushActivityUpdate>.Invoke(OperationalActivityChannel.Get(((int)ServerNetEvent.PushActivityUpdate).ToString()), msg);
	}

	private void ReceiveS2CActivityCancelTip(object pb)
	{
		S2CActivityCancelTip msg = pb as S2CActivityCancelTip;
		
		//更新activityItem数据
		for(int i = 0;i<Singleton<OperationalActivityCore>.Instance.ioActivityItemList.Count;i++)
		{	
			// Only the first item whose template_id equals the reply's module_type has has_tip
			// cleared; for example, with module_type 7, only the first item with template_id 7
			// changes. If no item matches, nothing changes, but the lobby icons and red dots are
			// refreshed either way.
			if(Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i].template_id == msg.module_type)
			{
				Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i].has_tip = false;
				break;
			}
		}

		//更新界面红点和图标

		Singleton<OperationalActivityCore>.Instance.RefreshLobbyOperationalActivityIconAndRedDot();


	}

	#endregion
}
