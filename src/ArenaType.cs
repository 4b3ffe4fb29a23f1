/// <summary>
/// Enum with a lone Null member, which is also its default value.
/// </summary>
public enum ArenaType{
	Null
}
