/// <summary>
/// Five states take values 0 to 4 in declared order, and None is the default.
/// </summary>
public enum EquipAttributeStatus
{
    None,
    Equiped,
    Equip,
    HeCheng,
    Source,
}
