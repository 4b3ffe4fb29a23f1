/// <summary>
/// Serializable row whose name, map and size are all held as strings.
/// </summary>
[System.Serializable]
public struct MapPlusModel
{
    public int id;
    public string name;
    public string map;
    public string size;
}
