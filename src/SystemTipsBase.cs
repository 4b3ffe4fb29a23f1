/*
 * The base for system tip panels. BasePanelScript's start, enable and disable hooks forward to
 * InitStart, InitEnable and InitDisable, which report the panel through public callbacks (by
 * instance ID) and internal callbacks (by reference). OpenTween fades and scales the panel in,
 * optionally moving it. When the fade ends, a timer keyed by the instance ID waits ExistTime and
 * then runs CloseTween, whose fade end calls OnClose and so OnCloseHandler. Subclasses override
 * type, alignment and size.
 */
using UnityEngine;

public class SystemTipsBase : BasePanelScript, ISystemTips
{
	public UISprite Spr_Bg;
	public UILabel Lab_Msg;
	public Callback<int> OnAddToStageHanlder;
	public Callback<int> OnRemoveFromStageHanlder;
	internal Callback<SystemTipsBase> OnInternalAddToStageHanlder;
	internal Callback<SystemTipsBase> OnInternalRemoveFromStageHanlder;
	internal Callback<SystemTipsBase> OnCloseHandler;
	[HideInInspector]
	public DirType DirType;
	/// <summary>
	/// ExistTime is the wait passed to the auto-close timer after the fade-in ends.
	/// </summary>
	[HideInInspector]
	public float ExistTime = 300.0f;
	/// <summary>
	/// A StartMoveDis of 0 skips the move on open.
	/// </summary>
	[HideInInspector]
	public int StartMoveDis;
	[HideInInspector]
	public int EndMoveDis;
	protected TweenAlpha _TweenAlpha;
	protected string _Msg;
	protected BoxCollider _BoxCollider;
	
	public SystemTipsBase()
	{
	}
	
	public override void OnBaseStart()
	{
		base.OnBaseStart();
		InitStart();
	}
	
	public override void OnBaseEnable()
	{
		base.OnBaseEnable();
		InitEnable();
	}
	
	public override void OnBaseDisable()
	{
		base.OnBaseDisable();
		InitDisable();
	}

	public string Msg
	{
		get
		{
			return _Msg;
		}
	}

	/// <summary>
	/// Content defaults to this panel's own object.
	/// </summary>
	public virtual GameObject Content
	{
		get
		{
			
			return gameObject;
		}
	}
	
	public virtual SystemTipsType SystemTipsType
	{
		get
		{
			return SystemTipsType.None;
		}
	}

	public virtual ExistType ExistType
	{
		get
		{
			return ExistType.CloseAll;
		}
	}
	
	public virtual AlignmentType AlignmentType
	{
		get
		{
			return AlignmentType.Center;
		}
	}

	public int InstanceID
	{
		get
		{
			return this.GetInstanceID();
		}
	}

	/// <summary>
	/// Width and Height default to 0, so a base panel's collider has zero size.
	/// </summary>
	public virtual int Width
	{
		get
		{
			return 0;
		}
	}

	public virtual int Height
	{
		get
		{
			return 0;
		}
	}

	public virtual void InitEnable()
	{

	}

	public virtual void InitStart()
	{
		if (OnAddToStageHanlder != null)
		{
			OnAddToStageHanlder(InstanceID);
		}
		
		if (OnInternalAddToStageHanlder != null)
		{
			OnInternalAddToStageHanlder(this);
		}
	}

	public virtual void InitDisable()
	{
		if (OnRemoveFromStageHanlder != null)
		{
			OnRemoveFromStageHanlder(InstanceID);
		}
		
		if (OnInternalRemoveFromStageHanlder != null)
		{
			OnInternalRemoveFromStageHanlder(this);
		}
	}
	
	public virtual void ChangeData(params object[] args)
	{
		// args[0] must be a string; an empty array or another type throws.
		_Msg = (string)args[0];
	}

	public virtual void InitUI()
	{

	}
	
	public virtual void OnClose()
	{
		if (OnCloseHandler != null)
		{
			OnCloseHandler(this);
		}
	}
	
	public virtual void OpenTween(float from = 0, float to = 1, float duration = 0.25f, float delay = 0)
	{
		// The collider is created before the fade starts.
		CreateBoxCollider();
		
		// The TweenAlpha is found or added once and kept disabled until it is configured.
		if (_TweenAlpha == null)
		{
			_TweenAlpha = gameObject.GetComponent<TweenAlpha>();
			if (_TweenAlpha == null)
			{
				_TweenAlpha = gameObject.AddComponent<TweenAlpha>();
			}
			
			_TweenAlpha.enabled = false;
		}
		
		_TweenAlpha.from = from;
		_TweenAlpha.to = to;
		_TweenAlpha.style = UITweener.Style.Once;
		_TweenAlpha.duration = duration;
		_TweenAlpha.delay = delay;
		_TweenAlpha.SetOnFinished(OnStartTweenAlphaCompleteHandler);
		_TweenAlpha.enabled = true;
		// ResetToBeginning restarts the fade from the from value even if an earlier tween was
		// running.
		_TweenAlpha.ResetToBeginning();
		
		// The scale starts at zero and eases out to one over the same duration as the fade.
		gameObject.transform.localScale = Vector3.zero;
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "islocal", true, "time", duration, "easetype", iTween.EaseType.easeOutBack, "oncompletetarget", gameObject));
		
		if (StartMoveDis == 0)
		{
			return;
		}
		
		Vector3 vec = gameObject.transform.localPosition;
		// Down and Left both move down in y; any other direction moves up. For example, y 0 with
		// StartMoveDis 30 and Down moves to -30.
		if (DirType == DirType.Down || DirType == DirType.Left)
		{
			vec.y -= StartMoveDis;
		}
		else
		{
			vec.y += StartMoveDis;
		}
		
		iTween.MoveTo(gameObject, iTween.Hash("position", vec, "islocal", true, "time", duration, "easetype", iTween.EaseType.easeOutCirc, "oncompletetarget", gameObject));
	}
	
	protected virtual void OnStartTweenAlphaCompleteHandler()
	{
		// The key is the instance ID as a string, which CloseTween clears so an early close
		// cancels the auto-close.
		Singleton<TimerInterval>.Instance.Add(GetInstanceID() + "", OnOpenCloseTweenHandler, 0, ExistTime, 1);
	}
	
	protected virtual void OnOpenCloseTweenHandler()
	{
		CloseTween(1, 0, 0.5f, 0);
	}
	
	public virtual void CloseTween(float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
	{
		Singleton<TimerInterval>.Instance.Clear(GetInstanceID() + "");
		if (_TweenAlpha == null)
		{
			_TweenAlpha = gameObject.GetComponent<TweenAlpha>();
			if (_TweenAlpha == null)
			{
				_TweenAlpha = gameObject.AddComponent<TweenAlpha>();
			}
			
			_TweenAlpha.enabled = false;
		}
		
		_TweenAlpha.from = from;
		_TweenAlpha.to = to;
		_TweenAlpha.style = UITweener.Style.Once;
		_TweenAlpha.duration = duration;
		_TweenAlpha.delay = delay;
		_TweenAlpha.SetOnFinished(OnEndTweenAlphaCompleteHandler);
		_TweenAlpha.enabled = true;
		_TweenAlpha.ResetToBeginning();
		
		Vector3 vec = gameObject.transform.localPosition;
		if (DirType == DirType.Down || DirType == DirType.Left)
		{
			vec.y -= EndMoveDis;
		}
		else
		{
			vec.y += EndMoveDis;
		}
		
		// The move ends 0.05 s before the fade.
		iTween.MoveTo(gameObject, iTween.Hash("position", vec, "islocal", true, "time", (duration - 0.05f), "easetype", iTween.EaseType.easeOutCirc, "oncompletetarget", gameObject));
	}
	
	protected virtual void OnEndTweenAlphaCompleteHandler()
	{
		OnClose();
	}
	
	protected virtual void CreateBoxCollider()
	{
		// The collider size is set only when it is first obtained, so later Width or Height
		// changes don't resize it.
		if (_BoxCollider == null)
		{
			_BoxCollider = gameObject.GetComponent<BoxCollider>();
			if (_BoxCollider == null)
			{
				_BoxCollider = gameObject.AddComponent<BoxCollider>();
			}
			_BoxCollider.size = new Vector3(Width, Height, 1);
		}
	}
}
