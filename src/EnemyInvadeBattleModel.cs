/// <summary>
/// Serializable row that keeps its monster positions and monster list as raw strings.
/// </summary>
[System.Serializable]
public struct EnemyInvadeBattleModel
{
    public int id;
    public string monster_position;
    public string monsters;
}
