/*
 * Shields the holder for a fixed amount and, once the shield breaks, releases one burst that deals
 * the full shield size to nearby enemies. doAbsorb drains the shield and flags the break. The next
 * update performs the burst, removes the buff effects and starts a 3 second countdown, after which
 * the buff finishes. update does not call the base, so buff_time never ends this buff.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbsorbDamageAndHurtBuff : OrcBuffBase
{

    private int absorbDamage;
    /// <summary>
    /// Full shield size, kept for the burst damage and for each restack.
    /// </summary>
    private int maxAbsorbValue;
    /// <summary>
    /// Set by doAbsorb when the shield reaches zero; read by update to trigger the burst.
    /// </summary>
    private bool absorbFinish;
    /// <summary>
    /// Makes the burst happen once and starts the 3 second countdown kept in dt.
    /// </summary>
    private bool hurtNear;
    UnityEngine.GameObject hitFx;
    private float dt;
    public AbsorbDamageAndHurtBuff(GameObject myObj, GameObject skillCaster, OrcSkillModel skillModel, int pSkillLevel,int pAbsorbDamage)
        : base(myObj, skillCaster, skillModel, pSkillLevel)
    {
        Debug.Log("AbsorbDamageAndHurtBuff,value=" + pAbsorbDamage);
        absorbDamage = pAbsorbDamage;
        maxAbsorbValue = pAbsorbDamage;
        absorbFinish = false;
        hurtNear = false;
        dt = 0;
    }

    public override void update()
    {
        if (absorbFinish && !hurtNear)
        {
            Vector3 pos = _myObj.transform.position;
            int type;
            // Targets the opposite group within radius 3: raceType 0 searches type 1, and any
            // other raceType searches type 0.
            if (_myObj.GetComponent<VoStatusControll>().raceType == 0)
            {
                type = 1;
            }
            else
            {
                type = 0;
            }
            List<GameObject> targets = OrcFindTargetManager.searchTargets(pos, type, 3f);
            hitFx = GameObject.Instantiate(Resources.Load(_skillModel.extra_fx), _myObj.transform.position, Quaternion.identity) as GameObject;
            foreach (GameObject go in targets)
            {
                VoStatusControll control = go.GetComponent<VoStatusControll>();
                // Skips objects without a status component and targets already at zero HP.
                if (control!=null && control.myHp>0)
                {
                    control.decreaseHp(maxAbsorbValue,_myObj,false);
                    OrcSkillManager.beatBack(go, _myObj);
                }
            }
            hurtNear = true;

            if (buffFxObjs.Count > 0)
            {
                foreach (GameObject go in buffFxObjs)
                {
                    GameObject.Destroy(go);
                }
                buffFxObjs.Clear();
            }
            dt = 0;
        }

        if (hurtNear)
        {
            dt += Time.deltaTime;
        }


        if (dt>=3)
        {
            isFinish = true;
        }

    }

    /// <summary>
    /// Returns the part of the hit the shield could not take. Example with a 100 shield: a 30 hit
    /// leaves 70 and returns 0, then an 80 hit returns 10 and breaks it. A hit equal to the
    /// remainder returns 0 but still breaks the shield.
    /// </summary>
    public int doAbsorb(int damageVal)
    {
        int outVal = damageVal;
        if (absorbDamage>damageVal)
        {
            absorbDamage-=damageVal;
            outVal = 0;
        }
        else
        {
            outVal = damageVal - absorbDamage;
            absorbDamage= 0;
            absorbFinish = true;
            
        }
        return outVal;
    }

    public void addEffect()
    {
        // Stacks a full shield onto what remains, so 40 left plus a size of 100 gives 140.
        absorbDamage += maxAbsorbValue;
    }

	public override void exit () {
		base.exit ();
		// hitFx is not parented to the holder, so it is destroyed here explicitly.
		if(hitFx!=null){
			GameObject.Destroy(hitFx);
		} 
	}


}
