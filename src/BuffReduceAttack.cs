/*
 * Reduces incoming values of a matching detect type. OnStart reads the charge count, the reduction
 * ratio, the formula and the detect type. Reduce returns the amount to take off a value, and each
 * matching call spends one charge. The ratio grows with skill level, which a BattleRatioModel row
 * can replace with its table value.
 */
using UnityEngine;

public class BuffReduceAttack : BuffBase
{
	public float reducepercent;

	public float percent;

	public DetectType detectType;

	public int formula;

	public int count;

	public BuffReduceAttack()
	{
	}

	public override void OnStart()
	{
		base.OnStart();
		HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(this.PlayerID);
		if (heroCore != null)
		{
			BattleRatioModel model = CTable<int, BattleRatioModel, BattleRatioList>.Find(this.buffData.damageData.detectModel.skillLevel);
			float skillValue = this.buffData.damageData.detectModel.skillLevel;
			// When the found model's id is 0, the raw skill level stays in use.
			if (model.id != 0)
			{
				skillValue = model.skill_all_value;
			}
			this.count = this.buffData.buffInfo.buffCount;
			// For example, upgradeRatio 0.02, skill value 10 and additionalRatio 0.1 give 0.3.
			this.reducepercent = this.buffData.buffInfo.detectModel.upgradeRatio * skillValue + this.buffData.buffInfo.detectModel.additionalRatio;
			this.formula = this.buffData.buffInfo.detectModel.formula;
			this.percent = this.buffData.buffInfo.detectModel.limitMaxPercent;
			if (this.percent == 0f)
			{
				this.percent = 1f;
			}
			this.detectType = this.buffData.buffInfo.detectModel.detectType;
		}
		else
		{
			Debug.LogError("Error buffreduce treatment");
		}
	}

	public float Reduce(DetectType _detect, float value = 0f)
	{
		// A count of 0 skips the decrement, so the buff never ends from use; DetectType.None
		// matches every type.
		if (this.count != 0 && (_detect == this.detectType || this.detectType == DetectType.None))
		{
			this.count--;
			if (this.count <= 0)
			{
				// The hit that spends the last charge is still reduced below.
				this.OnEnd();
			}
		}
		if (_detect == this.detectType || this.detectType == DetectType.None)
		{
			// Formula 0 scales the value, so ratio 0.3 on 200 gives 60; any other formula returns
			// the ratio itself.
			if (this.formula == 0)
			{
				return Mathf.Abs(this.reducepercent * value);
			}
			return this.reducepercent;
		}
		else
		{
			return 0f;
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
