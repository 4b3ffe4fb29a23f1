/// <summary>
/// Carries hp, maximum hp and sp values, all assigned by the constructor.
/// </summary>
public class HeroTowerEndBean {
	public int hp{get;set;}
	public int maxHp{get;set;}
	public int sp{get;set;}
	public HeroTowerEndBean(int pHp, int pMaxHp, int pSp) {
		this.hp = pHp;
		this.maxHp = pMaxHp;
		this.sp = pSp;
	}
}
