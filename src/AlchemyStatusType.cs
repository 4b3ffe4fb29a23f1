/// <summary>
/// Enum with one member, NULL at zero, which is also its default value.
/// </summary>
public enum AlchemyStatusType
{
	NULL = 0,
}
