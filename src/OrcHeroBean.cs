/// <summary>
/// Plain property bag of a hero's combat stats with no logic. In the shown code, reduce_debuff is
/// read by OrcBuffBase.enter to shorten and weaken harmful buffs; a value of 200 gives a rate of
/// 0.8.
/// </summary>
public class OrcHeroBean {
	public OrcHeroBean() {

	}
    public int heroId { get; set; }

    public int hp { get; set; }

    public float attack { get; set; }

    public float magic { get; set; }

    public float armor { get; set; }

    public float magicResistance { get; set; }

    public float physicalCrit { get; set; }

    public float magiccrit { get; set; }

    public int hpRecovery { get; set; }

    public int enRecovery { get; set; }

    public int blood { get; set; }

    public int attack_speed { get; set; }

    public int hurt_reduce { get; set; }

    public int init_sp { get; set; }

    public int healAddon { get; set; }
    public int level { get; set; }

    public int arPenetrate { get; set; }
    public int anti_debuff { get; set; }
    public int reduce_debuff { get; set; }    
}
