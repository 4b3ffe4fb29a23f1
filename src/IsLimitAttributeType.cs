/// <summary>
/// None is 0 and the default, and Limit is 1.
/// </summary>
public enum IsLimitAttributeType
{
	None,
	Limit,
}
