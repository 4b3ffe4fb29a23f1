/*
 * Cuts healing received. OnStart computes a ratio from the hero's level, clamped to [0, 1], and
 * ReduceTreatment scales a heal by one minus that ratio.
 */
using UnityEngine;

public class BuffReduceTreatment : BuffBase
{
	public float reducepercent;

	public BuffReduceTreatment()
	{
	}

	public override void OnStart()
	{
		base.OnStart();
		HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(this.PlayerID);
		if (heroCore != null)
		{
			// For example, upgradeRatio 0.05 at level 10 plus 0.2 gives 0.7.
			this.reducepercent = this.buffData.buffInfo.detectModel.upgradeRatio * heroCore.mLevel + this.buffData.buffInfo.detectModel.additionalRatio;
			if (this.reducepercent > 1f)
			{
				this.reducepercent = 1f;
			}
			if (this.reducepercent < 0f)
			{
				this.reducepercent = 0f;
			}
		}
		else
		{
			Debug.LogError("Error buffreduce treatment");
		}
	}

	public float ReduceTreatment(float _value)
	{
		// With ratio 0.7 a heal of 100 becomes 30, and a ratio of 1 blocks healing entirely.
		return _value * (1f - this.reducepercent);
	}

	public override void UnDoAction()
	{
	}

	public override void OnEnd()
	{
		base.OnEnd();
	}
}
