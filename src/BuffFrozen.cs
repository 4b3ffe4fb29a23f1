/// <summary>
/// Freezes a living hero by locking its animation and playing the frozen action. On end, once no
/// Frozen buff is found for the player, it unlocks animation, sets animator speed back to 1 and
/// resumes taunt or fight.
/// </summary>
public class BuffFrozen : BuffBase
{
	public BuffFrozen()
	{
	}

	public override void OnStart()
	{
		base.OnStart();
		HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(this.PlayerID);
		if (heroCore != null && !heroCore.isDead)
		{
			heroCore.avatar.isLockAnimation = true;
			heroCore.avatar.DoAction(ACTION_NAME.ON_FROZEN);
		}
	}

	public override void OnEnd()
	{
		base.OnEnd();
		AvatarBase avatarBase = Singleton<PlayerCore>.Instance.Find(this.PlayerID);
		if (avatarBase != null && !avatarBase.isDead)
		{
			BuffFrozen buff = (BuffFrozen)Singleton<BuffManager>.Instance.GetBuff(this.PlayerID, BuffType.Frozen);
			// Unity's object-to-bool check treats both null and a destroyed component as absent.
			if (!buff)
			{
				avatarBase.isLockAnimation = false;
				avatarBase.animator.speed = 1f;
				BuffBase tauntBuff = Singleton<BuffManager>.Instance.GetBuff(this.PlayerID, BuffType.Taunt);
				if (tauntBuff != null)
				{
					tauntBuff.DoAction();
				}
				else if (!Singleton<BuffManager>.Instance.GetControlBuff(this.PlayerID))
				{
					avatarBase.DoAction(ACTION_NAME.ON_FIGHT);
				}
			}
		}
	}
}
