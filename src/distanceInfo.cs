/// <summary>
/// Holds an id, a distance, and separate z and x ranges as floats.
/// </summary>
public struct distanceInfo
{
    public int id;
    public float distance;
    public float range_z;
    public float range_x;
}
