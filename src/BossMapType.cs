/// <summary>
/// Lists boss map kinds; NULL is its only member, value 0.
/// </summary>
public enum BossMapType
{
	NULL
}
