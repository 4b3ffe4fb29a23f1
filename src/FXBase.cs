using UnityEngine;

/// <summary>
/// 特效基类. An effect lives for time seconds from when it is played and then removes itself
/// (time 0 or less: until RemoveFx is called; a Loop effect also stays until then). It either stands
/// where it was played, moves from a start to an end point, or follows a transform at an offset.
/// Stop pauses it (the big-skill show) and Run resumes it.
/// </summary>
public class FXBase : GameBase, IFx
{
	/// <summary>
	/// 所属avatar的id
	/// </summary>
	public int avatarid;

	/// <summary>
	/// 剩余时间
	/// </summary>
	public float time;

	/// <summary>
	/// Seconds a Play(start, end, time) effect takes to reach its end point.
	/// </summary>
	public float moveTime = 0.5f;

	protected bool isRun = true;
	protected FxLoopType loopType = FxLoopType.None;
	protected Transform tranFollow;
	protected Vector3 followOffset;
	protected bool isMove;
	protected Vector3 startPos;
	protected Vector3 endPos;
	protected float moveElapse;
	private float startTime;

	public override void OnBaseAwake()
	{
		base.OnBaseAwake();
		startTime = time;
	}

	public override void OnBaseUpdate()
	{
		base.OnBaseUpdate();
		if (!isRun)
		{
			return;
		}
		if (isMove)
		{
			moveElapse += Time.deltaTime;
			float t = moveTime > 0 ? Mathf.Clamp01(moveElapse / moveTime) : 1f;
			tran.position = Vector3.Lerp(startPos, endPos, t);
			if (t >= 1f)
			{
				isMove = false;
			}
		}
		else if (tranFollow != null)
		{
			tran.position = tranFollow.position + tranFollow.rotation * followOffset;
		}
		if (loopType != FxLoopType.Loop && time > 0)
		{
			time -= Time.deltaTime;
			if (time <= 0)
			{
				RemoveFx();
			}
		}
	}

	/// <summary>
	/// 在某位置播放
	/// </summary>
	public virtual FXBase Play(Vector3 pos, float _time)
	{
		tranFollow = null;
		isMove = false;
		tran.position = pos;
		return Begin(_time, FxLoopType.None);
	}

	/// <summary>
	/// 从起点移动到终点
	/// </summary>
	public virtual FXBase Play(Vector3 pos, Vector3 end, float _time)
	{
		tranFollow = null;
		startPos = pos;
		endPos = end;
		moveElapse = 0;
		isMove = true;
		tran.position = pos;
		return Begin(_time, FxLoopType.None);
	}

	/// <summary>
	/// 跟随播放，直到移除
	/// </summary>
	public virtual FXBase Play(Transform follow, Vector3 offset)
	{
		return Play(follow, offset, 0);
	}

	/// <summary>
	/// 跟随播放
	/// </summary>
	public virtual FXBase Play(Transform follow, Vector3 offset, float _time)
	{
		return Play(follow, offset, _time, 0, follow != null ? follow.eulerAngles : tran.eulerAngles, FxLoopType.None);
	}

	/// <summary>
	/// Follows follow (a bone when number is 1, the avatar itself when 0) at offset in its local
	/// axes, turned to angle.
	/// </summary>
	public virtual FXBase Play(Transform follow, Vector3 offset, float _time, int number, Vector3 angle, FxLoopType _loopType)
	{
		isMove = false;
		tranFollow = follow;
		followOffset = offset;
		if (follow != null)
		{
			tran.position = follow.position + follow.rotation * offset;
		}
		tran.eulerAngles = angle;
		return Begin(_time, _loopType);
	}

	/// <summary>
	/// Stands at position plus offset, turned to angle, without following anything.
	/// </summary>
	public virtual FXBase Play(Vector3 position, Vector3 offset, float _time, int number, Vector3 angle, FxLoopType _loopType)
	{
		isMove = false;
		tranFollow = null;
		tran.eulerAngles = angle;
		tran.position = position + Quaternion.Euler(angle) * offset;
		return Begin(_time, _loopType);
	}

	private FXBase Begin(float _time, FxLoopType _loopType)
	{
		time = _time;
		startTime = _time;
		loopType = _loopType;
		isRun = true;
		gameObject.SetActive(true);
		return this;
	}

	/// <summary>
	/// Plays again from the start for time seconds (the value set before the call, or the last
	/// played time when none was set).
	/// </summary>
	public virtual void Reset()
	{
		if (time <= 0)
		{
			time = startTime;
		}
		startTime = time;
		moveElapse = 0;
		isRun = true;
		gameObject.SetActive(false);
		gameObject.SetActive(true);
	}

	/// <summary>
	/// 暂停
	/// </summary>
	public virtual void Stop()
	{
		isRun = false;
	}

	/// <summary>
	/// 继续
	/// </summary>
	public virtual void Run()
	{
		isRun = true;
	}

	/// <summary>
	/// 清除
	/// </summary>
	public virtual void RemoveFx()
	{
		Singleton<FXmanager>.Instance.Remove(this);
		Remove();
	}
}
