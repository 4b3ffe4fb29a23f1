using UnityEngine;

/// <summary>
/// State machine on a scene object. Bind ties each action of T to the handler that enters it;
/// DoAction runs that handler, which installs its per-frame update through BindUpdate (or by
/// setting actionHandle), so one update runs each frame until another action replaces it.
/// </summary>
public class StatusBase<T> : GameBase
{
	private Map<T, ActionDelegate> actionMap = new Map<T, ActionDelegate>();

	/// <summary>
	/// 当前状态的每帧更新
	/// </summary>
	public ActionDelegate actionHandle = null;

	/// <summary>
	/// 当前动作，以及随动作传入的参数
	/// </summary>
	public T currentAction;
	public object actionParam;

	/// <summary>
	/// 绑定动作的进入函数；同一动作只保留第一次绑定
	/// </summary>
	public void Bind(T action, ActionDelegate handle)
	{
		actionMap.Bind(action, handle);
	}

	/// <summary>
	/// 设置每帧更新
	/// </summary>
	public void BindUpdate(ActionDelegate update)
	{
		actionHandle = update;
	}

	/// <summary>
	/// 执行动作：记录动作与参数，然后调用绑定的进入函数；未绑定的动作什么也不做
	/// </summary>
	public virtual void DoAction(T action, object param = null)
	{
		currentAction = action;
		actionParam = param;
		ActionDelegate handle = actionMap.Get(action);
		if (handle != null)
		{
			handle();
		}
	}

	public override void OnBaseUpdate()
	{
		base.OnBaseUpdate();
		if (actionHandle != null)
		{
			actionHandle();
		}
	}
}
