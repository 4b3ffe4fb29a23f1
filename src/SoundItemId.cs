/// <summary>
/// Sound-table ids of the interface sounds that HeroNet plays, in the 6xx range of the other
/// interface sounds.
/// </summary>
public enum SoundItemId
{
    EquipDecideOn = 617,
    HeroAdvance = 620,
    HeroEvolution = 621,
    UpgradeHeroSkill = 622,
}
