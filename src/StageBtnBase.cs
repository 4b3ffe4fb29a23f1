using UnityEngine;

/// <summary>
/// A stage point on the stage map. ChangeData binds it to its stage (its index on the map and the
/// stage id); a click on an opened stage goes to that stage's battle summary. When a stage is
/// passed for the first time the previous point plays its pass effect (Effect_UI_Map01 and the star
/// tween), then hands on to the map through the handler given to OnPassAction, which opens the next
/// point.
/// </summary>
public class StageBtnBase : CButtonBase
{
	/// <summary>
	/// 在地图上的序号
	/// </summary>
	public int index;

	public int stageId;

	public StageInfo stageInfo;

	/// <summary>
	/// 通关特效
	/// </summary>
	public GameObject Effect_UI_Map01;

	/// <summary>
	/// 当前关卡需要播放开启特效时调用，参数为序号
	/// </summary>
	public Callback<int> OnEffectHandler;

	/// <summary>
	/// 点击时调用，参数为序号
	/// </summary>
	public Callback<int> OnClickHandler;

	/// <summary>
	/// 通关特效播放完成时调用
	/// </summary>
	protected Callback<StageBtnBase> _OnActionOverHandler;

	public override void Init()
	{
		base.Init();
		InitStart();
	}

	public virtual void InitStart()
	{
		if (Effect_UI_Map01 != null)
		{
			Effect_UI_Map01.SetActive(false);
		}
	}

	/// <summary>
	/// A stage that the map list does not hold yet shows as not opened.
	/// </summary>
	public virtual void ChangeData(int _index, int _stageId)
	{
		index = _index;
		stageId = _stageId;
		stageInfo = Singleton<WorldCore>.Instance.GetStageInfoById(stageId);
		if (stageInfo == null)
		{
			stageInfo = new StageInfo(stageId);
		}
	}

	public override void OnClick()
	{
		base.OnClick();
		if (stageInfo == null)
		{
			return;
		}
		if (stageInfo.state != ButtonStateType.Open && stageInfo.state != ButtonStateType.Current)
		{
			Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("co_163"));
			return;
		}
		if (OnClickHandler != null)
		{
			OnClickHandler(index);
		}
		Singleton<GameStatus>.Instance.Go(PartType.BattleSummary, stageId);
	}

	/// <summary>
	/// 播放通关表现；完成后回调
	/// </summary>
	public virtual void OnPassAction(Callback<StageBtnBase> OnActionOverHandler)
	{
		_OnActionOverHandler = OnActionOverHandler;
	}

	/// <summary>
	/// 通关表现结束
	/// </summary>
	protected virtual void OnPassActionOver()
	{
		if (Effect_UI_Map01 != null)
		{
			Effect_UI_Map01.SetActive(false);
		}
	}

	/// <summary>
	/// 开启（成为当前关卡）
	/// </summary>
	public virtual void OnOpenAction(bool hasEffect)
	{
		if (hasEffect)
		{
			OnStarTween();
		}
	}

	/// <summary>
	/// 显示或隐藏箭头
	/// </summary>
	public virtual void SetJanTouActive(bool show)
	{
	}

	/// <summary>
	/// Plays the point's tweens (its stars and glow) from the start.
	/// </summary>
	protected void OnStarTween()
	{
		UITweener[] tweens = GetComponentsInChildren<UITweener>(true);
		for (int i = 0; i < tweens.Length; i++)
		{
			tweens[i].ResetToBeginning();
			tweens[i].PlayForward();
		}
	}
}
