/// <summary>
/// Declaration order sets the values 0 to 6, so inserting a member shifts every later value.
/// </summary>
public enum EquipStatus
{
    None,
    Equiped,
    Equip,
    LevelLimit,

    CanHeCheng,                 //可合成
    CanHeChengButLevelLimit,    //等级不足可合成
    NoMaterial,                 //只有对应的合成材料
}
