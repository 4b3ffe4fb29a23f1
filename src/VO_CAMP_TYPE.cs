/// <summary>
/// Camp values compared with VoStatusControll.raceType: 0 is my side, 1 the enemy's.
/// </summary>
public class VO_CAMP_TYPE
{
	public const int TYPE_MY = 0;
	public const int TYPE_ENEMY = 1;
}
