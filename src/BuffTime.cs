/// <summary>
/// Pairs an integer buff id with a float time point, made serializable.
/// </summary>
[System.Serializable]
public struct BuffTime
{
	public int id;

	public float timepoint;
}
