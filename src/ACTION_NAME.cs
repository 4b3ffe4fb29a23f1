/// <summary>
/// Thirteen action states numbered from zero, with ON_IDLE explicitly set to zero.
/// </summary>
public enum ACTION_NAME{
	ON_IDLE = 0,
	ON_FIND_EVENT,
	ON_READY_FIGHT,
	ON_FIGHT,
	ON_SKILL,
	ON_DEAD,
	ON_FROZEN,
	ON_TEAM_REACH,
	ON_DYNA_MOVE,
	ON_WIN,
	ON_TAUNT,
	ON_SKILL_FLY,
	ON_BUILDING
}
