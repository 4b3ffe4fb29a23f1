/// <summary>
/// Relies on the base buff start and end handling, adding nothing of its own.
/// </summary>
public class BuffSlow : BuffBase
{
	public BuffSlow()
	{
	}

	public override void OnStart()
	{
		base.OnStart();
	}

	public override void OnEnd()
	{
		base.OnEnd();
		AvatarBase avatarBase = Singleton<PlayerCore>.Instance.Find(this.PlayerID);
		if (avatarBase != null && !avatarBase.isDead)
		{
		}
	}
}
