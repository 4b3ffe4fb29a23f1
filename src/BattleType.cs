/// <summary>
/// Two explicitly numbered enums: summary kinds zero to three and battle kinds zero to four.
/// </summary>
public enum BATTLE_SUMMARY_TYPE 
{
	NORMAL = 0,
	ENEMY_INVADE = 1,
	HERO_RESCUE = 2,
	GOALS = 3,
}

public enum BattleType
{
	Normal = 0,
	Arena = 1,
	Laboratory = 2,
	SecretBase = 3,
	SkyTower = 4,
}
