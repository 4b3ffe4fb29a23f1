/*
 * Shows a stage sweep result. Enabling the panel reads the selected stage, subscribes to
 * recive_sweep_info, then asks WorldCore to send the sweep request. The reply schedules one
 * StageReward per stage_reward entry and then one OtherReward, 0.5 s apart, stacked downward with
 * a running Y offset. Timers named by key scroll the view and tween each entry in. Disabling the
 * panel resets the scroll, clears those timers, unsubscribes, broadcasts ExitSweep and destroys
 * the entries.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.battle;
public class SweepResultPanel: BasePanelScript 
{
	// sprite
	public UISprite Spr_Mask;
	public UIButton Btn_Close;
	public UIScrollView scrollView;
	public UIScrollBar scrollBar;
	public Transform UI_Hero_Get02;

	private S2CSweepStage _S2CSweepStage;
	private StageInfo _stageInfo;
	private StageModel _stageModel;

	private int _offsetPositionY;
	private List<GameObject> _rewardList = new List<GameObject>();

	public override void OnBaseEnable()
	{
		base.OnBaseEnable();
		_stageInfo = Singleton<WorldCore>.Instance.GetStageInfo(Singleton<WorldCore>.Instance.SelectedStageIndex);
		_stageModel = _stageInfo.stageModel;
		// The listener is added before SendSweep so the reply handler is in place when the request
		// goes out.
		Messenger<S2CSweepStage>.AddListener(StageChannel.Get(StageMsg.recive_sweep_info),OnReciveAwardHandler);

        Singleton<WorldCore>.Instance.SendSweep();
	}

	public override void OnBaseStart()
	{
		base.OnBaseStart();
		UIEventListener.Get(Btn_Close.gameObject).onClick = OnCloseBtnClickHandler;
	}

	public override void OnBaseDisable()
	{
		base.OnBaseDisable();
		
		// Scroll bar, view position and clip offset go back to their starting values, ready for
		// the next opening.
		scrollBar.value = 0f;
		scrollView.transform.localPosition = new Vector3(0f, 200f, 0f);
		scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0f, -220f);
		// Timers are cleared by key so no scheduled entry or tween fires after the panel closes.
		Singleton<TimerInterval>.Instance.Clear("stage_reward");
		Singleton<TimerInterval>.Instance.Clear("UpdateScrollBar");
		Singleton<TimerInterval>.Instance.Clear("CloseEffect");
		Singleton<TimerInterval>.Instance.Clear("UpdateScale");

		Messenger<S2CSweepStage>.RemoveListener(StageChannel.Get(StageMsg.recive_sweep_info), OnReciveAwardHandler);

		Messenger.Invoke(BattleMapChannel.Get("ExitSweep"));

		for(int i = 0;i < _rewardList.Count;i++){
			GameObject.Destroy(_rewardList[i]);
		}
		_rewardList.Clear();
	}

	private void OnReciveAwardHandler(S2CSweepStage sweepStage)
	{
		_S2CSweepStage = sweepStage;
		_offsetPositionY = 0;
		UI_Hero_Get02.gameObject.SetActive(true);
		// The loop runs Count + 1 times. With 3 stage rewards, StageRewards appear at 0, 0.5 and
		// 1.0 s and the OtherReward at 1.5 s.
		for (int i = 0; i < _S2CSweepStage.stage_reward.Count + 1; i++) 
		{
			float time = 0.5f * i;
			if(i < _S2CSweepStage.stage_reward.Count)
			{
				Singleton<TimerInterval>.Instance.Add("stage_reward", InitStageRewardList, new ActionParamer(i), 0f, time);
			}
			else
			{
				Singleton<TimerInterval>.Instance.Add("stage_reward", InitOtherReward, new ActionParamer(i), 0f, time);
			}
		}

		CheckShopOpen();
	}

	// 检查商店是否开启
	private void CheckShopOpen()
	{
		if(Singleton<ModuleGuideManager>.Instance.IsGuiding()) return;
		int shopType = GameAssistManager.GetMainTipsCount(MainModuleType.Shop);
		// The shop notice appears only outside a guide and when the shop tip count is 2 or more;
		// the count is cast to ShopType.
		if(shopType < 2) return;
		FunctionNoticePanel.Instance.Show((ShopType)shopType, FunctionNoticeType.UnclockShopContent);
	}

	private void InitOtherReward(ActionParamer actionParamer)
	{
		OtherReward otherReward = CreateOtherReward();
		// With more than one stage reward, the view scrolls to the end and the entry tweens in
		// 0.25 s later; with one, it tweens in place. The hero effect is hidden after 1 s.
		if(_S2CSweepStage.stage_reward.Count > 1)
			Singleton<TimerInterval>.Instance.Add("UpdateScrollBar", UpdatePosition, new ActionParamer(otherReward), 0f, 0.25f);
		else
			otherReward.OnTween(true);
		Singleton<TimerInterval>.Instance.Add("CloseEffect", CloseEffectHandler, 0f, 1f);
	}

	private void InitStageRewardList(ActionParamer actionParamer)
	{
		StageReward stateReward = CreateStageReward((int)actionParamer.paramers[0]);
		// Each entry is placed at the current offset, then the offset drops by height + 15. With
		// height 200, entries land at 0, -215 and -430. The third gives 645 + 215 = 860, over 730,
		// so the view scrolls.
		_offsetPositionY -= stateReward.Height + 15;

		if(-_offsetPositionY + stateReward.Height + 15 > 730)
			Singleton<TimerInterval>.Instance.Add("UpdateScrollBar", UpdatePosition, new ActionParamer(stateReward), 0f, 0.25f);
		else
			stateReward.OnTween(true);
	}

	private void CloseEffectHandler()
	{
		UI_Hero_Get02.gameObject.SetActive(false);
	}

	private void UpdatePosition(ActionParamer actionParamer)
	{
		// Setting the bar to 1 scrolls to the newest entry, which tweens in 0.25 s later.
		scrollBar.value = 1.0f;
		Singleton<TimerInterval>.Instance.Add("UpdateScale", delegate() {
			(actionParamer.paramers[0] as RewardContentBase).OnTween(true);
		}, 0f, 0.25f);
	}

	private StageReward CreateStageReward(int index)
	{
		StageReward reward = Singleton<HudLoader>.Instance.Load<StageReward>("BattleSummaryPanel/StageReward");
		reward.transform.parent = scrollView.transform;
		reward.transform.localScale = Vector3.one;
		reward.transform.localPosition = new Vector3(0f, _offsetPositionY, 0f);
		// The first digit of the stage id picks the activity part type; id 2105 gives type 2. The
		// money shown is the stage money times that activity's multiple.
		int type = int.Parse((_stageModel.id + string.Empty).Substring(0, 1));
		reward.ChangeData(_S2CSweepStage.stage_reward[index], index, _stageModel.winenergy, _stageModel.money * Singleton<OperationalActivityCore>.Instance.GetMultipleByPartType(PartType.StageMap, type));
		_rewardList.Add(reward.gameObject);
		return reward;
	}


	private OtherReward CreateOtherReward()
	{
		OtherReward otherReward = Singleton<HudLoader>.Instance.Load<OtherReward>("BattleSummaryPanel/OtherReward");
		otherReward.transform.parent = scrollView.transform;
		otherReward.transform.localScale = Vector3.one;
		// With exactly one stage reward, the other reward is pinned at -270; otherwise it follows
		// the running offset.
		if(_rewardList.Count == 1)
			_offsetPositionY = -270;

		otherReward.transform.localPosition = new Vector3(0f, _offsetPositionY, 0f);
		otherReward.ChangeData(_S2CSweepStage.other_reward);
		_rewardList.Add(otherReward.gameObject);
		return otherReward;
	}


	private void OnCloseBtnClickHandler(GameObject go)
	{
		NetData.mPlayerData.ResetLvExp();
		
		UIManager.mInstance.Close(HudType.SweepResultPanel);

		// Outside a guide, closing goes back one step. During a guide it clears the backtrack
		// stack and closes the top UI instead.
		if(!Singleton<ModuleGuideManager>.Instance.IsGuiding()) 
		{
			Singleton<BacktrackManager>.Instance.Back();
		}
		else {
			Singleton<BacktrackManager>.Instance.ClearStack(PartType.NULL);
			UIManager.mInstance.Close();
		}
	}
}
