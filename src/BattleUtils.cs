/// <summary>
/// Race values of VoStatusControll.raceType: 0 is the player's side, 1 the enemy's.
/// </summary>
public class BattleUtils
{
	public const int RACE_PLAYER = 0;
	public const int RACE_ENEMY = 1;
}
