/// <summary>
/// Single-member enum whose only value, NULL, is zero and the default.
/// </summary>
public enum AwardType
{
	NULL = 0
}
