/*
 * Moves energy from the holder to the caster once, at construction, and shows the gain at the
 * caster. After that only the base timer runs.
 */
using UnityEngine;

public class StealEnergyBuff : OrcBuffBase {


    public StealEnergyBuff(GameObject myObj,GameObject skillCaster,OrcSkillModel skillModel, int pSkillLevel) : base(myObj,skillCaster,skillModel, pSkillLevel) {
        // level_buff is converted to int before scaling, so any fraction is dropped. Example:
        // buff_value 10, level_buff 2 and level 3 give 14.
        int value = skillModel.buff_value + (int)skillModel.level_buff*(_skillLevel-1);

        // Either side may be null; the loss and the gain are applied independently.
        if (myObj!=null) {
             myObj.GetComponent<VoStatusControll>().changeSp(-value);
        }

        if (skillCaster!=null) {
            skillCaster.GetComponent<VoStatusControll>().changeSp(value);

			// OrcUiManager shows the gain when present; otherwise the PVP or craft panel matching
			// the scene id shows it, and in other scenes no number appears.
			if (SingletonUnity<OrcUiManager>.Instance != null)
			{
				SingletonUnity<OrcUiManager>.Instance.showUiEnergy(value, skillCaster.transform.position);
			}
			else if (SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.PVP_ID ) {  		// pvp
	            UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).showUiEnergy(value, skillCaster.transform.position);
	        } else if(SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.CRAFT_ID ){  		// craft	
	            UIManager.mInstance.GetTarget<CraftUiMain>(HudType.CraftMainPanel).showUiEnergy(value, skillCaster.transform.position);
			}
		}
	}
}
