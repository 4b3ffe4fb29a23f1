/// <summary>
/// Serializable row made of an id plus hero, equip, source and tips strings.
/// </summary>
[System.Serializable]
public struct EquipInformationModel
{
    public int id;
    public string hero;
    public string equip;
    public string source;
    public string tips;
}
