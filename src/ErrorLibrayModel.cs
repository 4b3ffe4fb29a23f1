/// <summary>
/// Serializable pair of an int id and its Prompt text.
/// </summary>
[System.Serializable]
public struct ErrorLibrayModel
{
    public int id;
    public string Prompt;
}
