/*
 * Computes a value from the buff's damage data when the buff starts, and each OnHit adds that
 * value to one attribute of the hero and shows a green "killed" tip. DoAction picks AddSubFun or
 * PlusMinusFun by the detect model's formula flag. It then makes the result positive and scales it
 * by the detect model's value. Starting also plays the damage data's sound and effect on the hero.
 */
using UnityEngine;

public class BuffDeadAddProperty : BuffBase
{
	public float killedValue;

	public DetectType detectType;

	public AttributeType attributeType;

	public HeroCore heroCore;

	public AvatarType avatarType = AvatarType.PLAYER;

	public BuffDeadAddProperty()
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
		// Without a hero the buff ends itself at once and logs a warning.
		if (this.heroCore != null)
		{
			this.detectType = this.buffData.buffInfo.detectModel.detectType;
			this.attributeType = this.buffData.buffInfo.detectModel.attributeType;
			SoundManager.Instance.Play(this.buffData.damageData.detectModel.soundId);
			Singleton<FXmanager>.Instance.Play(this.buffData.damageData.detectModel.fxModel, this.heroCore.avatar.tran);
			if (this.buffData.buffInfo.detectModel.formula == 0)
			{
				this.killedValue = DamageTools.AddSubFun(this.heroCore, this.buffData.damageData);
			}
			else
			{
				this.killedValue = DamageTools.PlusMinusFun(this.heroCore, this.buffData.damageData);
			}
			// For example, a formula result of -40 with a detect value of 0.5 gives a killedValue
			// of 20.
			this.killedValue = Mathf.Abs(this.killedValue) * this.buffData.buffInfo.detectModel.value;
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
		// Relies on heroCore having been set by DoAction.
		this.heroCore.ChangeAttribute(this.attributeType, this.killedValue);
		TipManagerFont.Instance.Dequeue(this.heroCore.avatar.HeaderPos(), "killed " + this.killedValue, Color.green);
		return 0f;
	}
}
