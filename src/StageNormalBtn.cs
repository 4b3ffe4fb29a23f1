/*
 * A stage point button on the map built on StageBtnBase. After the base takes the data, it picks a
 * lit or gray point sprite by stage state and reports the current stage through OnEffectHandler.
 * On a pass, it plays a star tween and particle only while effectPlayNumber is 1, then reports
 * completion through a timer; otherwise it reports completion at once.
 */
using UnityEngine;

public class StageNormalBtn : StageBtnBase
{
	public UISprite Spr_Icon;
	public UISprite Spr_JanTou;
	
	public StageNormalBtn()
	{
	}

	public override void InitEnable()
	{
		base.InitEnable();
		// Spr_JanTou starts hidden and appears only through OnOpenAction or SetJanTouActive.
		Spr_JanTou.gameObject.SetActive(false);
	}
	
	public override void InitStart()
	{
		base.InitStart();
	}
	
	public override void ChangeData(int index, int stageId)
	{
		base.ChangeData(index, stageId);
		
		if (index == 0)
		{
			// Only the first stage button gets the registered name "stage0".
			Singleton<NameManager>.Instance.SetName(gameObject, "stage" + index);
		}
		
		if (stageInfo.state == ButtonStateType.Open)
		{
			// Open
			Spr_Icon.spriteName = "walkPoint_light";
		}
		else
		{
			// Not open
			Spr_Icon.spriteName = "walkPoint_gray";
			// A current-stage state reaches this branch because it is not Open, so it gets the
			// gray sprite and triggers the effect callback.
			if (stageInfo.state == ButtonStateType.Current && OnEffectHandler != null)
			{
				OnEffectHandler(index);
			}
		}
	}
	
	public override void OnPassAction(Callback<StageBtnBase> OnActionOverHandler)
	{
		base.OnPassAction(OnActionOverHandler);

		// Play particle
		if (stageInfo.effectPlayNumber == 1)
		{
			OnStarTween();
			Effect_UI_Map01.gameObject.SetActive(true);
			// A timer keyed by the object's name calls OnPassActionOver once.
			Singleton<TimerInterval>.Instance.Add(gameObject.name, OnPassActionOver, 0.0f, 1.0f, 1);
		}
		else
		{
			OnActionOverHandler(this);
		}
	}
	
	protected override void OnPassActionOver()
	{
		base.OnPassActionOver();
		
		if (_OnActionOverHandler != null)
		{
			_OnActionOverHandler(this);
			// Play only once
			stageInfo.effectPlayNumber += 2;
		}
	}
	
	public override void OnOpenAction(bool hasEffect)
	{
		base.OnOpenAction(hasEffect);
		Spr_JanTou.gameObject.SetActive(true);
	}
	
	public override void SetJanTouActive(bool show)
	{
		base.SetJanTouActive(show);
		Spr_JanTou.gameObject.SetActive(show);
	}
}
