/// <summary>
/// Values are explicit and not in declaration order: Frozen, AttackSpeed and MoveSpeed (30 to 32)
/// come after the 70s. Compare members by value, never by position. Numbers 17 to 29, 33 to 49 and
/// 54 to 69 are unused, so a new member needs a number not already taken. None is 0, the value an
/// unset field holds.
/// </summary>
public enum BuffType
{	
	/// <summary>
	/// none
	/// </summary>
	None = 0,

	/// <summary>
	/// 一次性效果
	/// </summary>
	Once = 1,
	
	/// <summary>
	/// 间歇效果
	/// </summary>
	Interval = 2,

	/// <summary>
	/// 持续效果
	/// </summary>
	Change = 3,
	
	/// <summary>
	/// 晕眩【damage:智力伤害系数  treatment:**】
	/// </summary>
	Stun = 4,

	/// <summary>
	/// 迷惑【damage:**  treatment:**】
	/// </summary>
	Puzzle = 5,
	
	/// <summary>
	/// 减速【damage:减速百分比  treatment:单双属性标识】
	/// </summary>
	Slow = 6,
	
	/// <summary>
	/// 沉默【damage:**  treatment:**】
	/// </summary>
	Silent = 7,
	
	/// <summary>
	/// 盾保【damage:**  treatment:**】
	/// </summary>
	Shield = 8,
	
	/// <summary>
	/// 哺讽【damage:**  treatment:**】
	/// </summary>
	Taunt = 9,
	
	/// <summary>
	/// 控制Buff--无特殊属性要求
	/// </summary>
	ControlBuff = 10,
	
	/// <summary>
	/// （反击）--单体
	/// </summary>
	CounterAttack = 50,

	/// <summary>
	/// （攻击方式改变）--单体
	/// </summary>
	ChangeAttack = 51,

	/// <summary>
	/// （治疗减少）--单体
	/// </summary>
	ReduceTreatment = 52,

	/// <summary>
	/// （反弹）--单体
	/// </summary>
	Rebound = 53,

	/// <summary>
	/// 杀死敌方加属性【damage:增加属性比例系数  treatment:****】
	/// </summary>
	KilledAddProperty = 70,

	/// <summary>
	/// 受伤加属性【damage:增加属性比例系数  treatment:****】
	/// </summary>
	BeHitRecoverProperty = 71,

	/// <summary>
	/// 额外伤害【damage:额外伤害系数  treatment:****】
	/// </summary>
	AttachDamage = 72,

	/// <summary>
	/// 死亡加属性【damage:增加属性比例系数  treatment:****】
	/// </summary>
	DeadAddProperty = 73,

	/// <summary>
	/// 减攻击速度【damage:****  treatment:标识】
	/// </summary>
	ReduceAttack = 74,

	/// <summary>
	/// 冻结效果
	/// </summary>
	Frozen = 30,

	/// <summary>
	/// 攻速
	/// </summary>
	AttackSpeed = 31,

	/// <summary>
	/// 移速
	/// </summary>
	MoveSpeed = 32,

	/// <summary>
	/// 定身
	/// </summary>
	Fixed = 11,

	/// <summary>
	/// 恐惧
	/// </summary>
	Fear = 12,

	/// <summary>
	/// 魅惑
	/// </summary>
	Charmed = 13,

	/// <summary>
	/// 致盲
	/// </summary>
	Blind = 14,

	/// <summary>
	/// 睡眠
	/// </summary>
	Sleep = 15,

	/// <summary>
	/// 击溃
	/// </summary>
	Resolve = 16,
}
