/// <summary>
/// Serializable record of an integer id plus monster and staticmonster strings.
/// </summary>
[System.Serializable]
public struct BattleMonsterModel
{
	public int id;
	public string monster;
	public string staticmonster;
}
