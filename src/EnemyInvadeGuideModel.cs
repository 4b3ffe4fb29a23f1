/// <summary>
/// Serializable row that links an int hero_type to a description string.
/// </summary>
[System.Serializable]
public struct EnemyInvadeGuideModel
{
    public int id;
    public int hero_type;
    public string desp;
}
