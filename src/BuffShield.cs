/*
 * Gives a living hero an absorbing shield. DoAction takes the shield amount from the helper's
 * value times a power ratio, or from DamageTools.AddShield. It makes the amount positive, passes
 * it through ArenaBuffCore.Shield and keeps it as both the current and the max value. OnHit
 * subtracts incoming damage from the shield and returns whatever gets through, ending the buff
 * once the shield is spent. ReTime refills the shield to its max. When absorbRatio is positive,
 * the absorbed amount is also added as HP to the hero passed to OnHit.
 */
using UnityEngine;

public class BuffShield : BuffBase
{
	public float shieldValue;

	public float MaxShield;

	public DetectType detectType;

	public AttributeType attributeType;

	public float obsorbPercent;

	public HeroCore heroCore;

	public BuffShield()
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

	public override void ReTime()
	{
		base.ReTime();
		this.shieldValue = this.MaxShield;
	}

	public override void DoAction()
	{
		this.heroCore = Singleton<PlayerCore>.Instance.FindHero(this.PlayerID);
		if (this.heroCore != null)
		{
			this.detectType = this.buffData.buffInfo.detectShield.detectType;
			this.attributeType = this.buffData.buffInfo.detectShield.attributeType;
			SoundManager.Instance.Play(this.buffData.damageData.detectModel.soundId);
			Singleton<FXmanager>.Instance.Play(this.buffData.damageData.detectModel.fxModel, this.heroCore.avatar.tran);
			if (this.buffData.damageData.isHelp)
			{
				// A powerRatio of 0 is treated as 1, so a helpValue of 50 gives a shield of 50.
				if (this.buffData.damageData.detectModel.powerRatio == 0f)
				{
					this.buffData.damageData.detectModel.powerRatio = 1f;
				}
				this.shieldValue = this.buffData.damageData.helpValue * this.buffData.damageData.detectModel.powerRatio;
			}
			else
			{
				this.shieldValue = DamageTools.AddShield(this.heroCore, this.buffData.damageData);
			}
			this.shieldValue = Mathf.Abs(this.shieldValue);
			this.shieldValue = Singleton<ArenaBuffCore>.Instance.Shield(this.shieldValue);
			this.MaxShield = this.shieldValue;
			TipManagerShield.Instance.Dequeue(this.heroCore);
			this.obsorbPercent = this.buffData.buffInfo.detectShield.absorbRatio;
		}
		else
		{
			this.OnEnd();
			Debug.LogWarning("Buff DoAction function buffData.damageData is null. name is :" + base.gameObject.name);
		}
	}

	public override void OnEnd()
	{
		this.UnDoAction();
		base.OnEnd();
	}

	public override void UnDoAction()
	{
	}

	public float OnHit(float value, HeroCore hero)
	{
		value = Mathf.Abs(value);
		// For example, a shield of 30 hit for 50 drops to -20, absorbs 30, ends the buff and
		// returns 20.
		this.shieldValue -= value;
		float absorbValue = value;
		TipManagerShield.Instance.Dequeue(this.heroCore);
		if (this.shieldValue < 0f)
		{
			// Adding the negative remainder to the hit leaves the part the shield actually
			// covered.
			absorbValue = value + this.shieldValue;
			this.AbsorbHp(hero, absorbValue);
			this.OnEnd();
			return Mathf.Abs(this.shieldValue);
		}
		// A hit the shield fully covers returns 0.
		this.AbsorbHp(hero, value);
		Singleton<DamageColor>.Instance.ShowAbsorb(this.heroCore.avatar.HeaderPos(), string.Empty);
		return 0f;
	}

	private void AbsorbHp(HeroCore hero, float value)
	{
		// absorbRatio works only as an on/off switch here, and the whole absorbed amount is
		// healed.
		if (this.obsorbPercent > 0f && hero != null)
		{
			hero.ChangeAttribute(AttributeType.Hp, value);
			Singleton<DamageColor>.Instance.Set(AttributeType.UseTreatment, value, hero, false);
		}
	}
}
