/// <summary>
/// Lists buff trigger modes; None is zero, and four modes follow it.
/// </summary>
public enum BuffTriggerType
{
	None,
	Probability,
	FixedProboby,
	UpdateFixedProbability,
	FixedProbablityAndProbablity
}
