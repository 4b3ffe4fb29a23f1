/// <summary>
/// Serializable row of an int exp plus float probability, time and effect.
/// </summary>
[System.Serializable]
public struct LikingModel
{
    public int id;
    public int exp;
    public float probability;
    public float time;
    public float effect;
}
