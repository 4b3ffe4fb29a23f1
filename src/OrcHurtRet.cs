/*
 * Carries one attack result, the damage plus crit and miss flags; ImmunityDamageAndHurtBuff reads
 * damage and crit.
 */
using UnityEngine;

public class OrcHurtRet {
	public OrcHurtRet(float pDamage, bool pCrit, bool pMiss) {
        damage = pDamage;
        crit = pCrit;
        miss = pMiss;
	}
    public float damage { get; set; }
    public bool crit { get; set; }
    public bool miss { get; set; }
}
