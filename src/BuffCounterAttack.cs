/// <summary>
/// Counter-attack buff: each Counter call applies the buff's damage data to the opposing hero with
/// the stored probability, and otherwise shows a miss over that hero.
/// </summary>
public class BuffCounterAttack : BuffBase
{
	public int priority;

	public int count = 1;

	public float probability = 1f;

	public BuffCounterAttack()
	{
	}

	public override void OnStart()
	{
		base.OnStart();
		// count takes the interval value truncated to an int, so 2.7 gives 2.
		this.count = (int)this.buffData.buffInfo.interval;
		this.probability = this.buffData.probability;
		// A probability of 0 is treated as 1, so unset data always counters.
		if (this.probability == 0f)
		{
			this.probability = 1f;
		}
	}

	public void Counter(HeroCore oppentHero, int _priority)
	{
		// Random.value lies in [0, 1], so a probability of 0.3 succeeds about 30% of the time.
		if (UnityEngine.Random.value < this.probability)
		{
			// Helper damage goes through DamageTools.HelpChangeAtrribute instead of the hero's own
			// ChangeAttribute.
			if (this.buffData.damageData.isHelp)
			{
				DamageTools.HelpChangeAtrribute(oppentHero, this.buffData.damageData);
			}
			else
			{
				oppentHero.ChangeAttribute(this.buffData.damageData);
			}
		}
		else
		{
			Singleton<DamageColor>.Instance.ShowMiss(oppentHero.avatar.HeaderPos());
		}
	}

	public override void UnDoAction()
	{
	}

	public override void OnEnd()
	{
		base.OnEnd();
	}
}
