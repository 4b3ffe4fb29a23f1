/// <summary>
/// Avatar kinds: NULL is zero and the default, the others run one to four.
/// </summary>
public enum AvatarType
{
	NULL = 0,
	PLAYER,
	ENEMY,
	NPC,
	HELP
}
