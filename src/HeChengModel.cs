/// <summary>
/// items_id holds id and count pairs as text, and gold is an int cost.
/// </summary>
[System.Serializable]
public struct HeChengModel
{
    public int id;
    public int type;
    public int number;
    /// <summary>
    /// id | count
    /// </summary>
    public string items_id;
    public int gold;//需要金币
    public string stage;
    public string text;
}
