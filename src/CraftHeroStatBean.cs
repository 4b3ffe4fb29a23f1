/// <summary>
/// Holds a hero's current and maximum hit points as two settable integers.
/// </summary>
public class CraftHeroStatBean
{
	public CraftHeroStatBean(int pHp, int pMaxHp)
	{
        hp = pHp;
        maxHp = pMaxHp;
	}
    public int hp { get; set; }
    public int maxHp { get; set; }
}
