/// <summary>
/// One row of the hero table. Unity serializes these public fields by name, so renaming a field
/// changes its key. Base stats are ints, but every growth value (s_, e_, q_) is a string, so
/// nothing may use a growth value as a number until it has been parsed.
/// </summary>
[System.Serializable]
public struct HeroModel
{
    /// <summary>
    /// 英雄Id
    /// </summary>
    public int id;
    /// <summary>
    /// 英雄名称
    /// </summary>
    public string name_id;
    /// <summary>
    /// 英雄称号
    /// </summary>
    public string title_id;
    /// <summary>
    /// 口号
    /// </summary>
    public string hero_say;
    /// <summary>
    /// 属性
    /// </summary>
    public int properties;
    /// <summary>
    /// 类型
    /// </summary>
    public int type;
    /// <summary>
    /// 职位
    /// </summary>
    public int position;
    /// <summary>
    /// 攻击力-暂未使用
    /// </summary>
    public float energy_ratio;
    /// <summary>
    /// 间隔时间-暂未使用
    /// </summary>
    public float interval;
    /// <summary>
    /// 技能列表-暂未使用
    /// </summary>
    public string skilllist;
    /// <summary>
    /// 优先级-暂未使用
    /// </summary>
    public int priority;
    /// <summary>
    /// 模型
    /// </summary>
    public int prefab;
    /// <summary>
    /// 大小 
    /// </summary>
    public float size;
    /// <summary>
    /// tall has no doc; like size it is a float, while most other per-hero values here are ints.
    /// </summary>
    public float tall;
	/// <summary>
	/// 技能1单次加能量数值
	/// </summary>
    public int soul;
    /// <summary>
    /// 星级-用于选择界面
    /// </summary>
    public string icon;
    
    /// <summary>
    /// 远程最小射程
    /// </summary>
    public float minrange;

    /// <summary>
    /// 英雄介绍1
    /// </summary>
    public string describe_1;
    /// <summary>
    /// 英雄介绍2
    /// </summary>
    public string describe_2;
    /// <summary>
    /// 助战ID
    /// </summary>
    public int helpid;
    /// <summary>
    /// 选中可用助战技能
    /// </summary>
    public int helpskill;

    /// <summary>
    /// 可选建筑
    /// </summary>
    public int building;
    /// <summary>
    /// Six equipment slots, equip_1 to equip_6, each stored as a string rather than an int id.
    /// </summary>
    public string equip_1;
    public string equip_2;
    public string equip_3;
    public string equip_4;
    public string equip_5;
    public string equip_6;
    /// <summary>
    /// 基础-力量
    /// </summary>
    public int power;
    /// <summary>
    /// 基础-智力
    /// </summary>
    public int intelligence;
    /// <summary>
    /// 基础-敏捷
    /// </summary>
    public int agile;
    /// <summary>
    /// 基础-生命值
    /// </summary>
    public int hp;
    /// <summary>
    /// 基础-物理攻击
    /// </summary>
    public int attack;
    /// <summary>
    /// 基础-魔法攻击
    /// </summary>
    public int magic;
    /// <summary>
    /// 基础-物理防御
    /// </summary>
    public int armor;
    /// <summary>
    /// 基础-魔法防御
    /// </summary>
    public int resistance;
    /// <summary>
    /// 基础-物理暴击
    /// </summary>
    public int physicalcrit;
    /// <summary>
    /// 基础-魔法暴击
    /// </summary>
    public int magiccrit;
    /// <summary>
    /// 职业
    /// </summary>
    public int hero_type;

    /// <summary>
    /// The s_ set covers only power, intelligence and agile. The e_ and q_ sets below each cover
    /// nineteen stats, from power through en_reduce, which is nine more than the ten int base stats
    /// above. All of them are strings.
    /// </summary>
    public string s_power;
    public string s_intelligence;
    public string s_agile;

    /// <summary>
    /// 英雄一星成长
    /// </summary>
    public string e_power;
    /// <summary>
    /// 英雄一星成长
    /// </summary>
    public string e_intelligence;
    /// <summary>
    /// 英雄一星成长
    /// </summary>
    public string e_agile;

    /// <summary>
    /// 英雄一星成长
    /// </summary>
    public string e_hp;
    /// <summary>
    /// 英雄一星成长
    /// </summary>
    public string e_attack;
    /// <summary>
    /// 英雄一星成长
    /// </summary>
    public string e_magic;
    /// <summary>
    /// 英雄一星成长
    /// </summary>
    public string e_armor;
    /// <summary>
    /// 英雄一星成长
    /// </summary>
    public string e_resistance;
    /// <summary>
    /// 英雄一星成长
    /// </summary>
    public string e_physicalcrit;
    /// <summary>
    /// 英雄一星成长
    /// </summary>
    public string e_magiccrit;
    /// <summary>
    /// 英雄一星成长
    /// </summary>
    public string e_hp_recovery;
    /// <summary>
    /// 英雄一星成长
    /// </summary>
    public string e_en_recovery;
    /// <summary>
    /// 英雄一星成长
    /// </summary>
    public string e_ar_penetration;
    /// <summary>
    /// 英雄一星成长
    /// </summary>
    public string e_re_penetration;
    /// <summary>
    /// 英雄一星成长
    /// </summary>
    public string e_hit;
    /// <summary>
    /// 英雄一星成长
    /// </summary>
    public string e_dodge;
    /// <summary>
    /// 英雄一星成长
    /// </summary>
    public string e_blood;
    /// <summary>
    /// 英雄一星成长
    /// </summary>
    public string e_treatment;
    /// <summary>
    /// 英雄一星成长
    /// </summary>
    public string e_en_reduce;

    /// <summary>
    /// 英雄满级成长
    /// </summary>
    public string q_power;
    /// <summary>
    /// 英雄满级成长
    /// </summary>
    public string q_intelligence;
    /// <summary>
    /// 英雄满级成长
    /// </summary>
    public string q_agile;
    
    /// <summary>
    /// 英雄满级成长
    /// </summary>
    public string q_hp;
    /// <summary>
    /// 英雄满级成长
    /// </summary>
    public string q_attack;
    /// <summary>
    /// 英雄满级成长
    /// </summary>
    public string q_magic;
    /// <summary>
    /// 英雄满级成长
    /// </summary>
    public string q_armor;
    /// <summary>
    /// 英雄满级成长
    /// </summary>
    public string q_resistance;
    /// <summary>
    /// 英雄满级成长
    /// </summary>
    public string q_physicalcrit;
    /// <summary>
    /// 英雄满级成长
    /// </summary>
    public string q_magiccrit;
    /// <summary>
    /// 英雄满级成长
    /// </summary>
    public string q_hp_recovery;
    /// <summary>
    /// 英雄满级成长
    /// </summary>
    public string q_en_recovery;
    /// <summary>
    /// 英雄满级成长
    /// </summary>
    public string q_ar_penetration;
    /// <summary>
    /// 英雄满级成长
    /// </summary>
    public string q_re_penetration;
    /// <summary>
    /// 英雄满级成长
    /// </summary>
    public string q_hit;
    /// <summary>
    /// 英雄满级成长
    /// </summary>
    public string q_dodge;
    /// <summary>
    /// 英雄满级成长
    /// </summary>
    public string q_blood;
    /// <summary>
    /// 英雄满级成长
    /// </summary>
    public string q_treatment;
    /// <summary>
    /// 英雄满级成长
    /// </summary>
    public string q_en_reduce;
    /// <summary>
    /// 英雄详细信息背景遮罩图+0星背景遮罩图+8星背景遮罩图
    /// </summary>
    public string bg_data;
    /// <summary>
    /// hero_introduce is separate from describe_1 and describe_2; all three are independent
    /// strings.
    /// </summary>
    public string hero_introduce;
}
