/// <summary>
/// The two sides of a battle as raceType values: blue is my side (0), red the other (1).
/// </summary>
public enum RACE_TYPE
{
	RACE_BLUE = 0,
	RACE_RED = 1
}
