/// <summary>
/// Keys of OrcBattleManager.livingObjs, cast to int; they match VoStatusControll.raceType.
/// </summary>
public enum BattleOrcType
{
	MY_RACE = 0,
	ENEMY_RACE = 1
}
