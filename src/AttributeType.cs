/// <summary>
/// Every member has an explicit number, so members may be reordered but their numbers must stay
/// fixed. Any int casts to this type without error, so Enum.IsDefined is needed to tell a named
/// value from a gap.
/// </summary>
public enum AttributeType : int
{
	/// <summary>
	/// 什么都不是
	/// </summary>
	None = 0,
	
	/// <summary>
	/// 力量
	/// </summary>
	Power = 1,
	
	/// <summary>
	/// 智慧
	/// </summary>
	Intelligence = 2,
	
	/// <summary>
	/// 敏捷
	/// </summary>
	Agile = 3,
	
	/// <summary>
	/// 生命
	/// </summary>
	Hp = 4,
	
	/// <summary>
	/// 物攻
	/// </summary>
	Attack = 5,
	
	/// <summary>
	/// 法术
	/// </summary>
	Magic = 6,
	
	/// <summary>
	/// 物防
	/// </summary>
	Armor = 7,
	
	/// <summary>
	/// 法防
	/// </summary>
	Resistance = 8,
	
	/// <summary>
	/// 物暴击
	/// </summary>
	Physicalcrit = 9,
	
	/// <summary>
	/// 法术暴击
	/// </summary>
	Magiccrit = 10,
	
	/// <summary>
	/// 每秒加血
	/// </summary>
	Hp_recovery = 11,
	
	/// <summary>
	/// 每秒回蓝
	/// </summary>
	En_recovery = 12,
	
	/// <summary>
	/// 物穿
	/// </summary>
	Ar_penetration = 13,
	
	/// <summary>
	/// 法穿
	/// </summary>
	Re_penetration = 14,
	
	/// <summary>
	/// 命中
	/// </summary>
	Hit = 15,
	
	/// <summary>
	/// 闪避
	/// </summary>
	Dodge = 16,
	
	/// <summary>
	/// 吸血
	/// </summary>
	Blood = 17,
	
	/// <summary>
	/// 治疗
	/// </summary>
	Treatment = 18,
	
	/// <summary>
	/// 属性消减
	/// </summary>
	En_reduce = 19,
	
	/// <summary>
	/// 受到物理暴击伤害
	/// </summary>
	PhysicalCritPercent = 20,
	
	/// <summary>
	/// 受到魔法暴击伤害
	/// </summary>
	MagiccritPercent = 21,
	
	/// <summary>
	/// 减少物理（已经暴击）伤害
	/// </summary>
	ArmorPercent = 22,
	
	/// <summary>
	/// 减少魔法（已经暴击）伤害
	/// </summary>
	ResistancePercent = 23,
	
	/// <summary>
	/// 能量值
	/// </summary>
	Energy = 24,
	
	/// <summary>
	/// 额外生命回复
	/// </summary>
	Additional_Hp = 25,
	
	/// <summary>
	/// 减少物理伤害
	/// </summary>
	Reduce_Physical = 26,
	
	/// <summary>
	/// 减少魔法伤害
	/// </summary>
	Reduce_Magic = 27,
	
	/// <summary>
	/// 减少物理和魔法伤害
	/// </summary>
	Reduce_Magic_Physical = 28,
	
	/// <summary>
	/// 力量增益
	/// </summary>
	Power_growth = 29,

	/// <summary>
	/// 敏捷增益
	/// </summary>
	Agile_growth = 30,
	
	/// <summary>
	/// 智力增益
	/// </summary>
	Intelligence_growth = 31,
	
	/// <summary>
	/// No member has value 32; a cast from 32 gives an unnamed value.
	/// </summary>
	attack_speed = 33,
	
	hurt_reduce = 34,
	
	init_sp = 35,
	
	anti_debuff = 36,
	
	reduce_debuff = 37,

	/// <summary>
	/// 火焰额外伤害; the last of the 1 to 38 block, which DamageTools caps reductions for.
	/// </summary>
	FireAdditionalHurt = 38,
	
	/// <summary>
	/// A second block starts at 200, well apart from the 1 to 38 range above.
	/// </summary>
	Speed = 200,
	
	AttackSpeed = 201,
	
	HpMax = 202,
	
	/// <summary>
	/// No member has value 203.
	/// </summary>
	UseTreatment = 204,
	AtkRecoverHp = 205,
	DeadCovertAttribute = 206
}
