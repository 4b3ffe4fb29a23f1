/*
 * Shrinks a living hero to half size and plays the frozen action while the buff runs. When it
 * ends, it plays the end effect and restores full size, unless another Change buff is still found
 * for the player. It then resumes the taunt, or the fight action if no control buff remains.
 */
using UnityEngine;

public class BuffChange : BuffBase
{
	public BuffChange()
	{
	}

	public override void OnStart()
	{
		base.OnStart();
		HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(this.PlayerID);
		if (heroCore != null && !heroCore.isDead)
		{
			heroCore.avatar.DoAction(ACTION_NAME.ON_FROZEN);
			heroCore.avatar.tran.localScale = Vector3.one * 0.5f;
			FXTools.Scale(heroCore.avatar.gameObject);
		}
	}

	public override void OnEnd()
	{
		base.OnEnd();
		AvatarBase avatarBase = Singleton<PlayerCore>.Instance.Find(this.PlayerID);
		if (avatarBase != null)
		{
			Singleton<FXmanager>.Instance.Play(this.buffData.buffInfo.endFxModel, avatarBase.tran);
			// If GetBuff still finds a Change buff for this player, the scale and action are left
			// to that buff.
			BuffChange buff = (BuffChange)Singleton<BuffManager>.Instance.GetBuff(this.PlayerID, BuffType.Change);
			if (buff != null)
			{
				return;
			}
			avatarBase.tran.localScale = Vector3.one;
			FXTools.Scale(avatarBase.gameObject);
			// Taunt comes first, and the fight action is played only when no control buff is found
			// at all.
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
