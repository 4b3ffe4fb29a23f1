/// <summary>
/// Silences a living hero. DoAction breaks its current skill and sets its sequence priority limit
/// to 1. OnEnd sets the limit back to 10 for a living avatar, and without an avatar the buff ends
/// at once.
/// </summary>
public class BuffSilent : BuffBase
{
	public BuffSilent()
	{
	}

	public override void OnStart()
	{
		base.OnStart();
		HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(this.PlayerID);
		if (heroCore != null && !heroCore.isDead)
		{
			this.DoAction();
		}
	}

	public override void DoAction()
	{
		AvatarBase avatarBase = Singleton<PlayerCore>.Instance.Find(this.PlayerID);
		if (avatarBase != null)
		{
			avatarBase.squence.BreakSkill();
			avatarBase.squence.PriorityLimit = 1;
		}
		else
		{
			this.OnEnd();
		}
	}

	public override void OnEnd()
	{
		base.OnEnd();
		AvatarBase avatarBase = Singleton<PlayerCore>.Instance.Find(this.PlayerID);
		if (avatarBase != null && !avatarBase.isDead)
		{
			avatarBase.squence.PriorityLimit = 10;
		}
	}
}
