/// <summary>
/// Serializable row of an icon name with integer collection, obtain and money fields.
/// </summary>
[System.Serializable]
public struct GuildIconModel
{
    public int id;
    public string icon;
    public int photo_collections;
    public int obtain;
    public int money;
}
