/// <summary>
/// Message names for the hero selection screen.
/// </summary>
public class SelectHeroMsg
{
	/// <summary>
	/// Resets the grid.
	/// </summary>
	public static string ResetGrid = "ResetGrid";
}

/// <summary>
/// Carries the role tab index (0 means all) used to rebuild the owned-heroes grid.
/// </summary>
public struct SelectHeroResetGridMsg
{
	public SelectHeroResetGridMsg(int _position)
	{
		this.position = _position;
	}

	public int position;
}
