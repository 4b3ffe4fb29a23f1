/// <summary>
/// Target kinds of a skill's target_type ("kind" or "kind-param"), read by
/// OrcFindTargetManager.searchTargets.
/// </summary>
public class OrcFindTargetEvent
{
	/// <summary>
	/// These numbers are read from the kind part of skill data, so renumbering one would make
	/// existing skills pick a different kind of target.
	/// </summary>
	public const int type_scope = 1;							//选定目标的扇形区域内的怪兽
	public const int type_point = 2;							//以目标为圆心的范围内的怪兽
	public const int type_rect = 3;								//前方
	public const int type_range_rect = 4;						//前方一定距离内
	public const int type_self = 5;								//自己
	public const int type_random = 6;							//随机选择
	public const int type_oppo_center_closet = 7;				//敌方最接近中心点的对象
	public const int type_lose_blood = 8;						//失血最高的我方人
	public const int type_oppo_lose_blood = 9;					//失血最高的敌人
	public const int type_oppo_attack_distance_far = 10;		//射程最远的敌人
	public const int type_oppo_random_omit = 11;				//除了目标敌人的随机敌人
	public const int type_oppo_random = 12;						//随机敌人
	public const int type_hurt_distance_far = 13;				//最接近目标对象攻击距离的另一个敌人
	public const int type_oppo_and_center_hp_most = 14;			//血最多的敌人
	public const int type_owner_all = 15;						//施放者自己
	public const int type_lowSp = 16;							//我方怒气最低
	public const int type_owner_and_center_losemost_blood = 17;	//双方血量最少的
}
