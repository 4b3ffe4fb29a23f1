/// <summary>
/// Serializable pair of an int id and a string name.
/// </summary>
[System.Serializable]
public struct ModelModel
{
    public int id;
    public string name;
}
