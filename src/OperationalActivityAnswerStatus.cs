/*
 * Answer-activity part that opens its panel only after a list reply and a check of today's answer
 * times. OnWait requests the activity list unless the core already holds items. Each reply reaches
 * the handler, which unsubscribes and calls EnterOrShowTips. That method shows a tip, refetches
 * the list once, or enters, depending on the times and on hasSelectActivityList.
 */
using System;
using UnityEngine;
using game.module.activity;

public class OperationalActivityAnswerStatus : PartBase<OperationalActivityAnswerStatus>
{
    private bool hasSelectActivityList = false;
   public OperationalActivityAnswerStatus() 
    {

    }

    public override void OnWait()
    {
        base.OnWait();
		if(Singleton<OperationalActivityCore>.Instance.ioActivityItemList.Count>0)
        	EnterOrShowTips ();
		else
		{
			// Removing before adding leaves a single subscription even if OnWait runs again before
			// a reply arrives.
			Messenger<S2CActivityList>.RemoveListener(OperationalActivityChannel.Get(16002.ToString()), OnReceiveS2CActivityListHandler);
			Messenger<S2CActivityList>.AddListener(OperationalActivityChannel.Get(16002.ToString()), OnReceiveS2CActivityListHandler);

			C2SActivityList data = new C2SActivityList();
			Messenger<C2SActivityList>.Invoke(ClientNetEvent.C2SActivityList.ToString(), data);
		}
    }

	void OnReceiveS2CActivityListHandler(object obj)
	{
		S2CActivityList data = obj as S2CActivityList;
		Messenger<S2CActivityList>.RemoveListener(OperationalActivityChannel.Get(16002.ToString()), OnReceiveS2CActivityListHandler);
		
		EnterOrShowTips ();
	}

    public override void OnEnter()
    {
        base.OnEnter();
        UIManager.mInstance.AddOpen(HudType.Prefab_OperationalActivityAnswerPanel, PanelCloseType.None);
    }

    public override void Update()
    {
        base.Update();
    }

    public override void OnExit()
    {
        base.OnExit();
    }

	void EnterOrShowTips()
	{
		DateTime[] dateTimes = Singleton<OperationalActivityCore>.Instance.GetTodayAnsswerDateTimes();
		for(int i=0; i<dateTimes.Length;i++)
		{
			Debug.Log("dateTimes["+i+"]:"+dateTimes[i]);
		}
		
		// Needs at least two times. A positive gap shows the tip with dateTimes[1].Hour; for
		// example, 19:30 and 20:00 give 1800 seconds and hour 20. A zero or negative gap goes on
		// toward entry.
		TimeSpan timeSpan = dateTimes[1].Subtract(dateTimes[0]);
		if(timeSpan.TotalSeconds>0)
		{
			Singleton<SystemTipsManager>.Instance.Alert(string.Format(Locallanguage.Get("ac_701"), dateTimes[1].Hour), string.Empty,Vector2.zero,Vector3.zero);
		}
		else
		{
			// The first pass refetches the list and sets the flag, and the reply's pass enters.
			// Nothing here clears the flag, so later passes on this instance enter at once.
			if(hasSelectActivityList)
			{
				OnEnter();
			}
			else
			{
				Messenger<S2CActivityList>.AddListener(OperationalActivityChannel.Get(16002.ToString()), OnReceiveS2CActivityListHandler);

				hasSelectActivityList = true;
				
				C2SActivityList data = new C2SActivityList();
				Messenger<C2SActivityList>.Invoke(ClientNetEvent.C2SActivityList.ToString(), data);
			}
		}
	}
}
