/// <summary>
/// Monster kinds as MonsterModel.type holds them: 1 normal, 2 boss, 3 a hero fighting on the monster
/// side.
/// </summary>
public class OrcMonsterManager
{
	public enum EnemyType
	{
		NORMAL = 1,
		BOSS = 2,
		HERO = 3
	}
}
