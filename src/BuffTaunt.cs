/// <summary>
/// Makes a hero target the taunting avatar. DoAction breaks its skill, stores the taunter and its
/// id, shows a taunt tip, plays the taunt action and limits sequence priority to 1. OnStart skips
/// this while Stun, Change or Frozen is present, and those buffs call DoAction again when they end.
/// OnEnd clears the taunt target and returns the hero to fight.
/// </summary>
public class BuffTaunt : BuffBase
{
	public BuffTaunt()
	{
	}

	public override void OnStart()
	{
		base.OnStart();
		HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(this.PlayerID);
		if (heroCore != null && !heroCore.isDead && !Singleton<BuffManager>.Instance.IsExsitBuff(this.PlayerID, new BuffType[]
		{
			BuffType.Stun,
			BuffType.Change,
			BuffType.Frozen
		}))
		{
			this.DoAction();
		}
	}

	public override void DoAction()
	{
		AvatarBase avatarBase = Singleton<PlayerCore>.Instance.Find(this.PlayerID);
		AvatarBase tauntAvatar = Singleton<PlayerCore>.Instance.Find(this.buffData.avatarId);
		// If either avatar is missing, the buff ends at once.
		if (avatarBase != null && tauntAvatar != null)
		{
			avatarBase.squence.BreakSkill();
			avatarBase.avatarTaunt = tauntAvatar;
			avatarBase.tauntId = this.buffData.avatarId;
			Singleton<DamageColor>.Instance.ShowTaunt(avatarBase.HeaderPos(), string.Empty);
			avatarBase.DoAction(ACTION_NAME.ON_TAUNT);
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
		// Taunt state is reset only when GetControlBuff no longer reports a control effect for this
		// hero.
		if (avatarBase != null && !avatarBase.isDead && !Singleton<BuffManager>.Instance.GetControlBuff(this.PlayerID))
		{
			avatarBase.squence.PriorityLimit = 10;
			avatarBase.avatarTaunt = null;
			// A tauntId of -1 is set together with a null avatarTaunt.
			avatarBase.tauntId = -1;
			avatarBase.DoAction(ACTION_NAME.ON_FIGHT);
		}
	}
}
