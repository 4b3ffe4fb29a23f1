/// <summary>
/// Camps as raceType values and livingObjs keys: the player's warriors are 0, the monsters 1.
/// </summary>
public enum RaceType
{
	CAMP_ALL_HUMAN_WARRIOR = 0,
	CAMP_ALL_MONSTER = 1
}
