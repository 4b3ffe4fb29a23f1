/// <summary>
/// Runs DoAction once on start, and calls the base UnDoAction when it ends.
/// </summary>
public class BuffOnce : BuffBase
{
	public BuffOnce()
	{
	}

	public override void OnStart()
	{
		base.OnStart();
		this.DoAction();
	}

	public override void OnEnd()
	{
		base.UnDoAction();
		base.OnEnd();
	}
}
