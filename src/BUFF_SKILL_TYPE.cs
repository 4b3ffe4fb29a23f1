/// <summary>
/// Buff kinds numbered one to fifteen; zero, the default value, names no member.
/// </summary>
public enum BUFF_SKILL_TYPE
{
	SPEED = 1,
	PHYSICAL_CRIT,
	PHYSICAL_ATTACK,
	HP,
	MAGIC_STRENGTH,
	REDUCE_PHYSICAL_DAMAGE,
	REDUCE_DAMAGE,
	HP_RECOVER,
	EXTRA_ENERGY,
	MAGIC_DAMAGE,
	ARMOR,
	RESISTANCE,
	ATTACK_YUN,
	PHYSICAL_DAMAGE,
	AR_PENETRATE,
}
