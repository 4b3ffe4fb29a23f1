/*
 * Tornado skill. enter plays the skill action and resets hit tracking. During a short window after
 * skillModel.delay it spawns the tornado effect once, aligned with the caster's forward. It then
 * looks up three named child transforms as hit points. While the effect exists, each frame checks
 * every living race-0 unit against each hit point on the ground plane, and hits each unit at most
 * once per cast. A hit applies damage and knockback, and interrupts the unit into a jump unless
 * its current skill grants immunity. The skill finishes when the animator leaves the skill state.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillTornado : HeroSkillBase
{
    private GameObject _myObj;

    private GameObject bulletGo;

    private Transform[] bulletElements;

    private float _elapseTime;

    /// <summary>
    /// Instance ids of units already hit in this cast. enter creates it and exit clears it.
    /// </summary>
    private HashSet<int> hasHurtGos;

    private bool animatorPlaying;
	
	public SkillTornado(GameObject pMyObj,OrcSkillModel skillModel):base(pMyObj,skillModel){
		_myObj = pMyObj;
	}
	
	public override bool castCondition(){ return true; }
	
	public override bool castCondition(GameObject pTarget){ return true; }

	public override bool enter()
    {
		base.enter();

        _elapseTime = 0f;

        Animator animator = _myObj.GetComponent<Animator>();

		if (animator != null) { 
            ActionUtil.PlayAction(animator, skillModel);
		}

        hasHurtGos = new HashSet<int>();

        animatorPlaying = false;
		
		return true;
	}

    public override void updateCasting()
    {
        if (isFinish)
        {
            return;
        }

        _elapseTime += Time.deltaTime;

        Animator animator = _myObj.GetComponent<Animator>();

        AnimatorStateInfo currentBaseState = animator.GetCurrentAnimatorStateInfo(0);

        // Latches true the first time the animator is seen in the skill state.
        if (!animatorPlaying)
        {
            if (currentBaseState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
            {
                animatorPlaying = true;
            }
        }

        // Finishing does not return here. The hit checks below still run this frame, and later
        // frames return at the top.
        if (!currentBaseState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)) && animatorPlaying)
        {
            isFinish = true;
            nextState = VO_STATE.PREPARE_ATTACK;
            nextTarget = _targetGo;
        }

        // With delay 0.5, the tornado spawns on a frame where normalizedTime is in [0.5, 0.65).
        if (currentBaseState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
        {
            if (currentBaseState.normalizedTime >= skillModel.delay)
            {
                if (currentBaseState.normalizedTime < skillModel.delay + 0.15f)
                {
                    if (bulletGo == null)
                    {
                        bulletGo = (GameObject)GameObject.Instantiate(Resources.Load(skillModel.start_fx), _myObj.transform.position, Quaternion.identity);
                        bulletGo.transform.forward = _myObj.transform.forward;
                        bulletElements = new Transform[] { 
                        bulletGo.transform.Find("Mon_C2honglong_70021_Attack1_02/longyuanfeng01"),
                        bulletGo.transform.Find("Mon_C2honglong_70021_Attack1_02/longyuanfeng02"),
                        bulletGo.transform.Find("Mon_C2honglong_70021_Attack1_02/longyuanfeng03")};
                    }
                }
            }
        }

        if (bulletGo != null)
        {
            // Always targets race 0, whatever the caster's race.
            HashSet<GameObject> livingSet = OrcFindTargetManager.getLivingObjs(0);
            
            foreach (Transform bullet in bulletElements)
            {
                foreach (GameObject living in livingSet)
                {
                    if (living == null)
                    {
                        continue;
                    }
                    VoStatusControll status = living.GetComponent<VoStatusControll>();

                    // Units are tracked by object instance id, so one hit per unit even when several
                    // parts overlap it.
                    if (hasHurtGos.Contains(living.GetInstanceID()))
                    {
                        continue;
                    }
                    // Distance ignores height: a unit at (1, 0, 0) and a hit point at (0, 5, 0)
                    // are 1 apart, under 1.2, so it is hit.
                    if (Vector2.Distance(new Vector2(bullet.position.x, bullet.position.z), new Vector2(living.transform.position.x, living.transform.position.z)) < 1.2f)
                    {

                        bool hasImmunity = false;
                        if (status.voState is LiveStateSkilling)
                        {
                            // Immunity only prevents the interrupt and jump; damage and knockback
                            // below still apply.
                            int immunity_buff = ((LiveStateSkilling)status.voState).getSkillInfo().skillModel.immunity_buff;
                            if (immunity_buff == 1)
                            {
                                hasImmunity = true;
                            }
                        }

                        if (!hasImmunity)
                        {
                            //interrupt action
                            status.interruptFarAttack();
                            status.voState.transferState(new LiveStateJump(living, _myObj, 0.8f));
                        }
                        // Damage is computed from the status of qo, not of _myObj, and qo is also
                        // passed as the source.
                        OrcHurtRet orcHurtRet = BattleFormula.attack(qo.GetComponent<VoStatusControll>(), status, skillModel, _skillLevel);
                        status.decreaseHp((int)orcHurtRet.damage, qo, orcHurtRet.crit);

                        OrcSkillManager.beatBack(living, qo);
                        hasHurtGos.Add(living.GetInstanceID());
                    }
                }
            }
        }
    }
	
	/// <summary>
	/// Reverses enter and the spawn: destroys the effect, drops the hit points, empties the hit set
	/// and clears the action flag.
	/// </summary>
	public override void exit(){
        
        if (bulletGo != null)
        {
            GameObject.Destroy(bulletGo);
        }

        bulletElements = null;

        hasHurtGos.Clear();

		Animator animator = _myObj.GetComponent<Animator>();
		if(animator!=null){
            animator.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
		}
	}
}
