namespace game.core
{
	/// <summary>
	/// State machine of a game part (a screen or a battle). Bind ties each action of T to the
	/// handler that enters it; DoAction runs it with an action passed as an object (GameStatus hands
	/// the action on untyped); BindUpdate sets the per-frame update that UpdateBehaviour runs. Goto
	/// and SetParams take a part's arguments; a part overrides what it reads.
	/// </summary>
	public class Status<T>
	{
		private Map<T, ActionDelegate> actionMap = new Map<T, ActionDelegate>();

		/// <summary>
		/// 当前状态的每帧更新
		/// </summary>
		public ActionDelegate actionHandle = null;

		public void Bind(T action, ActionDelegate handle)
		{
			actionMap.Bind(action, handle);
		}

		public void BindUpdate(ActionDelegate update)
		{
			actionHandle = update;
		}

		/// <summary>
		/// 执行当前每帧更新
		/// </summary>
		public void UpdateBehaviour()
		{
			if (actionHandle != null)
			{
				actionHandle();
			}
		}

		/// <summary>
		/// Runs the handler bound to the action; an action that is not a T, or has no handler, does
		/// nothing.
		/// </summary>
		public virtual void DoAction(object action)
		{
			if (action is T)
			{
				ActionDelegate handle = actionMap.Get((T)action);
				if (handle != null)
				{
					handle();
				}
			}
		}

		public virtual void Goto(params int[] args)
		{
		}

		public virtual void SetParams(params object[] args)
		{
		}

		/// <summary>
		/// 清理：部件释放自己持有的对象
		/// </summary>
		public virtual void ClearUp()
		{
		}
	}
}
