/// <summary>
/// Stuns a living hero by playing the frozen action on start. On end, if no Stun buff is still
/// found for the player, a living avatar resumes its taunt, or its fight action if no control buff
/// is left.
/// </summary>
public class BuffStun : BuffBase
{
	public BuffStun()
	{
	}

	public override void OnStart()
	{
		base.OnStart();
		HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(this.PlayerID);
		if (heroCore != null && !heroCore.isDead)
		{
			heroCore.avatar.DoAction(ACTION_NAME.ON_FROZEN);
		}
	}

	public override void OnEnd()
	{
		base.OnEnd();
		AvatarBase avatarBase = Singleton<PlayerCore>.Instance.Find(this.PlayerID);
		// Any Stun buff still found keeps the hero stunned, and this check runs before the avatar
		// is checked for null.
		BuffStun buff = (BuffStun)Singleton<BuffManager>.Instance.GetBuff(this.PlayerID, BuffType.Stun);
		if (buff != null)
		{
			return;
		}
		if (avatarBase != null && !avatarBase.isDead)
		{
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
