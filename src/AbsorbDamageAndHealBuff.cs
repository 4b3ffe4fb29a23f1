/*
 * Turns incoming damage into healing. Each positive hit passed to doAbsorb heals the holder by the
 * same amount and shows the number. The hit is also added to a running total, and the buff ends
 * once that total reaches 40% of max HP. Otherwise the base timer sets the duration, and addEffect
 * restarts both the timer and the total.
 */
using UnityEngine;

public class AbsorbDamageAndHealBuff : OrcBuffBase {

    private int absorbSum;

	public AbsorbDamageAndHealBuff(GameObject myObj,GameObject skillCaster,OrcSkillModel skillModel, int pSkillLevel):base(myObj,skillCaster,skillModel, pSkillLevel)
    {
        absorbSum = 0;
	}

	public override void update () {
		base.update ();
	}

    /// <summary>
    /// Always returns 0, so the caller applies none of the hit. Zero or negative damage heals
    /// nothing and leaves the total unchanged.
    /// </summary>
    public int doAbsorb(int damageVal)
    {
        if (damageVal>0)
        {
            VoStatusControll _statusControll = _myObj.GetComponent<VoStatusControll>();
            _statusControll.addHp(damageVal);

			// OrcUiManager shows the number when present; otherwise the PVP or craft panel
			// matching the scene id shows it, and in any other scene no number appears.
			if (SingletonUnity<OrcUiManager>.Instance != null)
			{
				SingletonUnity<OrcUiManager>.Instance.showUiNumber(damageVal, _myObj.transform.position, true);
			}
			else if (SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.PVP_ID ) {  		// pvp
	            UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).showUiNumber(damageVal, _myObj.transform.position, true);
	        } else if(SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.CRAFT_ID ){  		// craft	
	            UIManager.mInstance.GetTarget<CraftUiMain>(HudType.CraftMainPanel).showUiNumber(damageVal, _myObj.transform.position, true);
			}
			_statusControll.createHpBar();


			
            absorbSum += damageVal;
            // Example: with max HP 1000 the buff finishes once absorbed healing reaches 400.
            if (absorbSum >= _statusControll.getMaxHp()*0.4f)
            {
                isFinish = true;
            }
        }
        return 0;
    }
    public void addEffect()
    {
        _elapseTime = 0;
        absorbSum = 0;
    }
}
