/// <summary>
/// One item table row. Stats are ints except treatment and enReduce, which are floats, the same
/// split as EnchantModel. attack_speed, hurt_reduce, init_sp, anti_debuff and reduce_debuff appear
/// only here. Unity serializes each field under its exact name, so renaming one changes its key.
/// </summary>
[System.Serializable]
public struct ItemsModel
{
    /// <summary>
    /// 道具ID
    /// </summary>
    public int id;

    /// <summary>
    /// 道具类型
    /// </summary>
    public int type;
    /// <summary>
    /// 道具名称
    /// </summary>
    public string name;
    /// <summary>
    /// 道具叙述
    /// </summary>
    public string tips;
    /// <summary>
    /// 小道具
    /// </summary>
    public string vent;
    /// <summary>
    /// 设置icon
    /// </summary>
    public string icon;
    /// <summary>
    /// 功能
    /// 使用该道具执行的效果
    /// </summary>
    public string function;
    /// <summary>
    /// 等级
    /// </summary>
    public int lv;
    /// <summary>
    /// table is text, not an int id, so it must be parsed before any lookup.
    /// </summary>
    public string table;
    /// <summary>
    /// 品质
    /// </summary>
    public int quality;

    /// <summary>
    /// 默认价格
    /// </summary>
    public int price;

    /// <summary>
    /// number and force are ints with no doc; enchantforce below is the float coefficient.
    /// </summary>
    public int number;
    public int force;
    /// <summary>
    /// 附魔战斗力系数
    /// </summary>
    public float enchantforce;

    /// <summary>
    /// 附魔经验值
    /// </summary>
    public int value;

    /// <summary>
    /// [属性1] 
    /// </summary>
    public int power;
    /// <summary>
    /// [属性2]
    /// </summary>
    public int intelligence;
    /// <summary>
    /// [属性3] 
    /// </summary>
    public int agile;

    /// <summary>
    /// [属性3] 
    /// </summary>
    public int hp;

    /// <summary>
    /// [属性3] 
    /// </summary>
    public int attack;

    /// <summary>
    /// [属性3] 
    /// </summary>
    public int magic;

    /// <summary>
    /// [属性3] 
    /// </summary>
    public int armor;

    /// <summary>
    /// [属性3] 
    /// </summary>
    public int resistance;

    /// <summary>
    /// [属性3] 
    /// </summary>
    public int physicalcrit;

    /// <summary>
    /// [属性3] 
    /// </summary>
    public int magiccrit;

    /// <summary>
    /// [属性3] 
    /// </summary>
    public int hpRecovery;

    /// <summary>
    /// [属性3] 
    /// </summary>
    public int enRecovery;

    /// <summary>
    /// [属性3] 
    /// </summary>
    public int arPenetration;

    /// <summary>
    /// [属性3] 
    /// </summary>
    public int rePenetration;

    /// <summary>
    /// [属性3] 
    /// </summary>
    public int hit;

    /// <summary>
    /// [属性3] 
    /// </summary>
    public int dodge;

    /// <summary>
    /// [属性3] 
    /// </summary>
    public int blood;
    /// <summary>
    /// [属性3] 
    /// </summary>
    public float treatment;
    /// <summary>
    /// [属性3] 
    /// </summary>
    public float enReduce;

    /// <summary>
    /// [属性3] 
    /// </summary>
    public int attack_speed;

    /// <summary>
    /// [属性3] 
    /// </summary>
    public int hurt_reduce;

    /// <summary>
    /// [属性3] 
    /// </summary>
    public int init_sp;
    /// <summary>
    /// [属性3] 
    /// </summary>
    public int anti_debuff;
    /// <summary>
    /// [属性3] 
    /// </summary>
    public int reduce_debuff;
}
