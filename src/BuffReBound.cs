/*
 * DoAction plays the damage data's sound and effect and applies that data to the buff's own hero.
 * It also stores a value from AddSubFun or PlusMinusFun, chosen by the shield formula flag. OnHit
 * returns a rebound amount of a tenth of the hero's max HP, times the given value.
 */
using UnityEngine;

public class BuffReBound : BuffBase
{
	public float shieldValue;

	public DetectType detectType;

	public AttributeType attributeType;

	public HeroCore heroCore;

	public float effect = 1f;

	public BuffReBound()
	{
	}

	public override void OnStart()
	{
		// OnStart does not call DoAction, so the effect waits until DoAction is called from
		// elsewhere.
		base.OnStart();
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
			this.heroCore.ChangeAttribute(this.buffData.damageData);
			if (this.buffData.buffInfo.detectShield.formula == 0)
			{
				this.shieldValue = DamageTools.AddSubFun(this.heroCore, this.buffData.damageData);
			}
			else
			{
				this.shieldValue = DamageTools.PlusMinusFun(this.heroCore, this.buffData.damageData);
			}
		}
		else
		{
			Debug.LogWarning("Buff DoAction function buffData.damageData is null. name is :" + base.gameObject.name);
		}
	}

	public override void UnDoAction()
	{
	}

	public float OnHit(float value)
	{
		// For example, max HP 2000 and value 0.5 give 100. This needs the heroCore that DoAction
		// sets.
		return this.heroCore.attribute[AttributeType.HpMax] * 0.1f * value;
	}
}
