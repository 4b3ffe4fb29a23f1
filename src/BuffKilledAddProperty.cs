/*
 * Computes a value from the buff's damage data when the buff starts, choosing AddSubFun or
 * PlusMinusFun. Each OnHit adds that value to the detect model's attribute on the hero and shows
 * it as an energy tip. Unlike a scaled variant, the value is stored with the sign and size the
 * formula returns.
 */
using UnityEngine;

public class BuffKilledAddProperty : BuffBase
{
	public float killedValue;

	public DetectType detectType;

	public AttributeType attributeType;

	public HeroCore heroCore;

	public float currentTime;

	public BuffKilledAddProperty()
	{
	}

	public override void OnStart()
	{
		base.OnStart();
		this.DoAction();
	}

	public override void DoAction()
	{
		this.heroCore = Singleton<PlayerCore>.Instance.FindHero(this.PlayerID);
		if (this.heroCore != null)
		{
			this.detectType = this.buffData.buffInfo.detectModel.detectType;
			this.attributeType = this.buffData.buffInfo.detectModel.attributeType;
			// The formula flag comes from detectShield, while the detect type and attribute come
			// from detectModel.
			if (this.buffData.buffInfo.detectShield.formula == 0)
			{
				this.killedValue = DamageTools.AddSubFun(this.heroCore, this.buffData.damageData);
			}
			else
			{
				this.killedValue = DamageTools.PlusMinusFun(this.heroCore, this.buffData.damageData);
			}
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

	public float OnHit()
	{
		// Does nothing and returns 0 if DoAction found no hero.
		if (this.heroCore == null)
		{
			return 0f;
		}
		this.heroCore.ChangeAttribute(this.attributeType, this.killedValue);
		Singleton<DamageColor>.Instance.ShowEnergy(this.heroCore, this.killedValue.ToString());
		return 0f;
	}
}
