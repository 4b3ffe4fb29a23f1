/*
 * Start-up part that shows the loading panel when it waits and hands control to the Login part.
 * The Login switch is requested from a timer action queued in OnWait, and again from OnEnter and
 * from OnExit.
 */
using UnityEngine;
using game.core;
using game.module.battle;

public class LogoStatus : PartBase<LogoType>
{
	float time = 2.0f;
	public LogoStatus ()
	{
		Bind (LogoType.Enter, OnEnter);

	}

	public override void OnWait(){
		UIManager.mInstance.Open(HudType.LoadingPanel, PanelCloseType.None);
		// The switch is queued through TimerAction with zero delay instead of being called inside
		// OnWait.
		SingletonUnity<TimerAction>.Instance.DoAction(0.0f,LoadLogin);
		base.OnWait();
	}

	public void LoadLogin()
	{
		Singleton<GameStatus>.Instance.Go (PartType.Login);
	}

	public override void OnEnter ()
	{
		base.OnEnter ();
		Singleton<GameStatus>.Instance.Go(PartType.Login);

	}

	public override void Update ()
	{
		base.Update ();
	}

	public override void OnExit ()
	{
		base.OnExit ();
		Singleton<GameStatus>.Instance.Go(PartType.Login);
	}
}
