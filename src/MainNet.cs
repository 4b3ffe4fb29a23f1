/*
 * Handles two main-screen exchanges: using an item, and fetching the red-dot counts of main-screen
 * modules. Both requests are forwarded to the server unchanged. The item reply shows its rewards
 * either as a float tip or in the award list panel. The red-dot reply maps each module type to a
 * UI part and passes its count to GameAssistManager.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using game.module.question;

public class MainNet:Singleton<MainNet>,INet
{
	public MainNet(){}
	public void Init()
	{
		//使用学分转换球果
		Messenger<C2SUseItem>.AddListener(ClientNetEvent.C2SUseItem.ToString(),SendC2SUseItem);
		//主界面拉取红点
		Messenger<C2SMainNewMsg>.AddListener(ClientNetEvent.C2SMainNewMsg.ToString(),SendC2SMainNewMsg);

		MessageDispatcher.AddEvent(ServerNetEvent.S2CUseItem, ReceiveS2CUseItem);
		MessageDispatcher.AddEvent(ServerNetEvent.S2CMainNewMsg, ReceiveS2CMainNewMsg);
	}

	#region 发送
	private void SendC2SUseItem(C2SUseItem msg)
	{
		NetWorkManager.SendMessage<C2SUseItem>(msg,ClientNetEvent.C2SUseItem);
	}
	
	private void SendC2SMainNewMsg( C2SMainNewMsg msg )
	{
		NetWorkManager.SendMessage<C2SMainNewMsg>(msg,ClientNetEvent.C2SMainNewMsg);
	}
	#endregion

	#region 接收
	private void ReceiveS2CUseItem(object pb)
	{
		S2CUseItem msg = pb as S2CUseItem;
		// Rewards are not shown while the TimeTurntablePanel is open. An empty reward list shows
		// nothing, and the sound below is not played either.
		if(UIManager.mInstance.Exist(HudType.TimeTurntablePanel))  //限时封测主界面就不显示学分转换成球
		{
			return;
		}
		if (msg.reward_item.Count < 1)
		{
			return;
		}
		SoundManager.Instance.Play(628);
		//icon飘字进入ui飘屏提示
		if (msg.reward_item.Count == 1)
		{
			// A lone reward whose template id is not 1001 becomes a float tip; for example, a
			// single {2003, 1} shows a tip. A lone {1001, 5}, or any two or more rewards, fall
			// through to the award list panel.
			if (msg.reward_item[0].template_id != 1001)
			{
				ShowItemFloatTipHandler(msg.reward_item[0].template_id, msg.reward_item[0].count);
				return;
			}
		}
		
		List<ItemStruct> showItemList = new List<ItemStruct>();
		for (int i = 0; i < msg.reward_item.Count; i++)
		{
			showItemList.Add(new ItemStruct(msg.reward_item[i].template_id, msg.reward_item[i].count));
		}
		AwardListPanel.Instance.Show(showItemList);
	}
	private void ShowItemFloatTipHandler(int id, int count)
	{
		// Only items whose table type is the ball type produce a tip, formatted from the "co_152"
		// text with the item's value. Any other type shows nothing.
		ItemsModel itemmodel = CTable<int, ItemsModel, ItemsList>.Find(id);
		switch (itemmodel.type)
		{
			case (int)ITEM_TYPE.TYPE_BALL:
			{
				Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.GetFormat("co_152", itemmodel.value),Vector2.zero, Vector2.zero);
	
				break;
			}
		}
	}

	private void ReceiveS2CMainNewMsg(object pb)
	{
		S2CMainNewMsg msg = pb as S2CMainNewMsg;
		List<MainNewMsg> recommendredActivityIconList = new List<MainNewMsg>();
		bool isRecommendedActivity = false;
		UnityEngine.Debug.Log("===Start-->S2CMainNewMsg============================================");
		for (int i = 0; i < msg.mainNewMsg.Count; i++)
		{

			MainNewMsg item = msg.mainNewMsg[i];
			if (item == null) 
			{
				continue;
			}
			UnityEngine.Debug.Log("ModuleType:"+ item.module_type+",result:"+item.result);
			PartType partType = PartType.NULL; 
			
			// Entries are handled independently and null entries were skipped above. A module type
			// with no case keeps PartType.NULL but is still passed on below.
			switch (item.module_type)
			{
				case 1:
				{
					// A mailbox entry also triggers a fresh mail list request through MailBoxCore.
					partType = PartType.Mailbox;
					Singleton<MailBoxCore>.Instance.RequestListMail();
					recommendredActivityIconList.Clear();
						
					recommendredActivityIconList.Add(item);

					break;
					
				}
				case 2:
				{
					partType = PartType.Shop;
            		break;
				}
				case 3 :
					{
					partType = PartType.Award;
					break;
					}
				case 4 :
					{
					partType = PartType.Award;
					break;
					}
				case 5 :
					{
					partType = PartType.Award;
					break;
					}
				// C# rejects duplicate case labels, so this enum value and the next one differ
				// from 1 to 5 and 8. The result is capped at 1 here, so a count of 4 is reported
				// as 1.
				case (int)MainModuleType.OperationalActivityGrenaral :
					{
					partType = PartType.OperationalActivityGrenaral;

					if(item.result > 1)
						item.result = 1;


					break;
					}
				case (int)MainModuleType.OperationalActivityAnswer :
					{
					partType =PartType.OperationalActivityAnswer;
					
					if(item.result > 1)
						item.result = 1;
					break;
					}
				case 8 :
					{
					partType = PartType.TimeTurntable;
					break;
					}
					
			}
			// Each non-null entry is reported in the server's order, with its capped result and a
			// true flag.
			GameAssistManager.SetMainTipsCount((MainModuleType)item.module_type, partType,item.result, true);

		}
		UnityEngine.Debug.Log("===End-->S2CMainNewMsg============================================");
	}
	#endregion
}
