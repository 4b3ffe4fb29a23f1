/*
 * Fan-of-arrows skill. enter records the caster's position and plays the skill action.
 * updateCasting spawns seven arrows once, while the animation is in a short window after
 * skillModel.delay. The arrows fly from that recorded position toward the target, spread 10
 * degrees apart. Each frame every arrow moves forward, and an arrow that comes within 0.6 units of
 * a living unit of the opposing race is destroyed. That unit takes damage and knockback, may
 * switch to a hurt state, and the caster gains lifesteal. The skill finishes after the animator
 * has been in the skill state and then left it. exit destroys any arrows still flying.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillSectorArrow : HeroSkillBase{

	private GameObject _myObj;

    private Vector3 _startPosition;

    private float delaySeconds;

    /// <summary>
    /// Set once the animator is seen in the skill state. Finishing requires it, so frames before
    /// the state is entered do not end the skill.
    /// </summary>
    private bool animatorPlaying;
	
	public SkillSectorArrow(GameObject pMyObj,OrcSkillModel skillModel):base(pMyObj,skillModel){
		_myObj = pMyObj;
	}
	
	public override bool castCondition(){ return true; }
	
	public override bool castCondition(GameObject pTarget){ return true; }

	public override bool enter(){

		base.enter();

        delaySeconds = 0f;
		
		// Arrows spawn 1 unit above this point, not above the caster's current position.
		_startPosition = _myObj.transform.position;

		Animator animator = _myObj.GetComponent<Animator>();
		if(animator!=null){
            ActionUtil.PlayAction(animator, skillModel);
		}

        animatorPlaying = false;

        return true;
	}

    /// <summary>
    /// Holds the arrows between frames, and its being empty is the spawn guard. If every arrow is
    /// removed while still inside the spawn window, a new fan is spawned.
    /// </summary>
    private List<GameObject> arrowList = new List<GameObject>();

    private void createArrows()
    {
        // q is reused for each arrow. Multiplying it on the right turns the arrow about its own up
        // axis after it has been aimed.
        Quaternion q = new Quaternion();
        
        float ag = 10f;
                
        // Each arrow first aims at the target, including any height difference, then is turned by
        // 0, -10, -20, -30, +10, +20 or +30 degrees, a 60-degree fan.
        GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(skillModel.move_fx), _startPosition + new Vector3(0f,1f,0f), Quaternion.identity);
        go.transform.forward = _targetGo.transform.position - _startPosition;
        arrowList.Add(go);

        GameObject go1 = (GameObject)GameObject.Instantiate(Resources.Load(skillModel.move_fx), _startPosition + new Vector3(0f, 1f, 0f), Quaternion.identity);
        go1.transform.forward = _targetGo.transform.position - _startPosition;
        q.eulerAngles = new Vector3(0, -ag, 0);
        go1.transform.rotation = go1.transform.rotation * q;
        arrowList.Add(go1);

        GameObject go2 = (GameObject)GameObject.Instantiate(Resources.Load(skillModel.move_fx), _startPosition + new Vector3(0f, 1f, 0f), Quaternion.identity);
        go2.transform.forward = _targetGo.transform.position - _startPosition;
        q.eulerAngles = new Vector3(0, -ag * 2, 0);
        go2.transform.rotation = go2.transform.rotation * q;
        arrowList.Add(go2);

        GameObject go3 = (GameObject)GameObject.Instantiate(Resources.Load(skillModel.move_fx), _startPosition + new Vector3(0f, 1f, 0f), Quaternion.identity);
        go3.transform.forward = _targetGo.transform.position - _startPosition;
        q.eulerAngles = new Vector3(0, -ag * 3, 0);
        go3.transform.rotation = go3.transform.rotation * q;
        arrowList.Add(go3);

        GameObject go4 = (GameObject)GameObject.Instantiate(Resources.Load(skillModel.move_fx), _startPosition + new Vector3(0f, 1f, 0f), Quaternion.identity);
        go4.transform.forward = _targetGo.transform.position - _startPosition;
        q.eulerAngles = new Vector3(0, ag, 0);
        go4.transform.rotation = go4.transform.rotation * q;
        arrowList.Add(go4);

        GameObject go5 = (GameObject)GameObject.Instantiate(Resources.Load(skillModel.move_fx), _startPosition + new Vector3(0f, 1f, 0f), Quaternion.identity);
        go5.transform.forward = _targetGo.transform.position - _startPosition;
        q.eulerAngles = new Vector3(0, ag * 2, 0);
        go5.transform.rotation = go5.transform.rotation * q;
        arrowList.Add(go5);

        GameObject go6 = (GameObject)GameObject.Instantiate(Resources.Load(skillModel.move_fx), _startPosition + new Vector3(0f, 1f, 0f), Quaternion.identity);
        go6.transform.forward = _targetGo.transform.position - _startPosition;
        q.eulerAngles = new Vector3(0, ag * 3, 0);
        go6.transform.rotation = go6.transform.rotation * q;
        arrowList.Add(go6);
    }

	public override void updateCasting(){

		if(isFinish){
			return;
		}

        Animator animator = _myObj.GetComponent<Animator>();

        AnimatorStateInfo currentBaseState = animator.GetCurrentAnimatorStateInfo(0);

        // Spawn window: with delay 0.4, arrows appear on a frame where normalizedTime is in [0.4,
        // 0.55). If no frame falls inside it, no arrows spawn.
        if (currentBaseState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
        {
            if (currentBaseState.normalizedTime >= skillModel.delay)
            {
                if (currentBaseState.normalizedTime < skillModel.delay + 0.15f)
                {
                    if (arrowList.Count == 0)
                    {
                        createArrows();
                    }
                }
            }
        }

        if (!animatorPlaying)
        {
            if (currentBaseState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
            {
                animatorPlaying = true;
            }
        }

        // At this point normalizedTime belongs to the state the animator moved to, so the skill
        // ends 20% into that next state.
        if (!currentBaseState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)) && animatorPlaying)
        {
            if (currentBaseState.normalizedTime >= 0.2f)
            {
                isFinish = true;
                nextState = VO_STATE.PREPARE_ATTACK;
                nextTarget = _targetGo;
            }
        }

        for (int i = arrowList.Count - 1; i >= 0; i--)
        {
            GameObject arrow = arrowList[i];
            int raceType;

            // Race 0 targets race 1; any other race targets race 0.
            if (_myObj.GetComponent<VoStatusControll>().raceType == 0)
            {
                raceType = 1;
            }
            else
            {
                raceType = 0;
            }

            HashSet<GameObject> livingSet = OrcFindTargetManager.getLivingObjs(raceType);

            foreach (GameObject target in livingSet)
            {
                if (target == null)
                {
                    continue;
                }

                // Removes the 1-unit spawn height so the distance is measured at the target's
                // level.
                float distance = Vector3.Distance(target.transform.position, arrow.transform.position-new Vector3(0f,1f,0f));
                if (distance > 20f)
                {
                    continue;
                }

                // Hit radius is 0.6 units.
                if (distance < 0.6f)
                {
                    // Removing index i is safe because the loop runs from the end of the list.
                    arrowList.RemoveAt(i);
                    GameObject.Destroy(arrow);

                    VoStatusControll myStatus = _myObj.GetComponent<VoStatusControll>();

                    if (target != null)
                    {
                        VoStatusControll targetStatus = target.GetComponent<VoStatusControll>();

                        // A dead target, or one without VoStatusControll, still uses up the arrow
                        // but takes no damage.
                        if (targetStatus != null && targetStatus.myHp > 0)
                        {
                            OrcHurtRet orcHurtRet = BattleFormula.attack(qo.GetComponent<VoStatusControll>(), targetStatus, skillModel, _skillLevel);
                            targetStatus.decreaseHp((int)orcHurtRet.damage, qo, orcHurtRet.crit);

                            OrcSkillManager.beatBack(target, qo);

                            ActionUtil.attackMove(_myObj, target);

                            // Only idle or prepare-attack targets are switched to LiveStateHurt;
                            // units in other states keep their state.
                            if (targetStatus.voState is LiveStatePrepareAttack || targetStatus.voState is LiveStateIdle)
                            {
                                targetStatus.voState.transferState(new LiveStateHurt(target, _myObj));
                            }
							
							// Lifesteal applies only to positive damage, and the amount is
							// truncated to int.
							if (orcHurtRet.damage > 0){
								float blood_plus = BattleFormula.bloodGet(myStatus,orcHurtRet.damage);
								myStatus.addHp((int)blood_plus);
							}
                        }
                    }

                    // One arrow hits at most one unit.
                    break;
                }
            }


            // Each arrow advances 12 * deltaTime along its forward, for example 0.24 units at 50
            // fps.
            arrow.transform.position = Vector3.MoveTowards(arrow.transform.position, arrow.transform.position + arrow.transform.forward, Time.deltaTime * 12);
        }
	}
	
	/// <summary>
	/// Clears the arrow list so a later cast of this instance starts a fresh fan.
	/// </summary>
	public override void exit(){
        for (int i = 0; i <= arrowList.Count - 1; i++)
        {
            GameObject arrowGo = arrowList[i];
            GameObject.Destroy(arrowGo);
        }
        arrowList.Clear();

		Animator animator = _myObj.GetComponent<Animator>();
		if(animator!=null){
            animator.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
		}
	}
}
