/// <summary>
/// Repeats DoAction every interval seconds while the buff runs. IntervalTime is the next trigger
/// point, and it moves down along with buffTime.
/// </summary>
public class BuffInterval : BuffBase
{
	public BuffInterval()
	{
	}

	public override void OnBaseStart()
	{
		base.OnBaseStart();
	}

	public override void ReTime()
	{
		base.ReTime();
		// For example, buffTime 10 and interval 2 put the first trigger at 8.
		this.IntervalTime = this.buffTime - this.buffData.buffInfo.interval;
	}

	protected override void BuffBehaviour()
	{
		base.BuffBehaviour();
		this.IntervalAction();
	}

	public virtual void IntervalAction()
	{
		// At most one action fires per frame, even if more than one interval has passed.
		if (this.buffData.buffInfo.interval > 0f && this.buffTime < this.IntervalTime)
		{
			this.IntervalTime -= this.buffData.buffInfo.interval;
			this.DoAction();
		}
	}
}
