/// <summary>
/// Uses the base buff start and end handling unchanged.
/// </summary>
public class BuffStatus : BuffBase
{
	public BuffStatus()
	{
	}

	public override void OnStart()
	{
		base.OnStart();
	}

	public override void OnEnd()
	{
		base.OnEnd();
	}
}
