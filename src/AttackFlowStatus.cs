/// <summary>
/// Attack flow stages numbered from zero, INIT_DEALY first and IDLE last at seven.
/// </summary>
public enum AttackFlowStatus
{
	INIT_DEALY = 0,
	CAST_SKILL,
	BULLET_FLY,
	TARGET_EXPLOSION,
	FINISH,
	INTERRUPT,
	CAST_SKILL_EFFECT,
	IDLE
}
