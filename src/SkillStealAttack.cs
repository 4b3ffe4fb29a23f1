/*
 * Buff-applying skill. enter plays the skill action and records the target's race. During a short
 * window after skillModel.delay it spawns a start effect once, optionally attached to a bone. On
 * the first frame that effect exists, it searches targets by target type and race. Each found unit
 * that has no ChangePropertyBuff gets one, plus a hit effect. The skill finishes when the animator
 * leaves the skill state it entered, and exit destroys the effects.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillStealAttack : HeroSkillBase{

	protected float castSkillTime = 0.2f;
	
	private GameObject _myObj;

	private OrcSkillModel _skillModel;
	
	private float _attackCostTime;

    protected float _elapseTime;

    protected Transform bulletTransform;

    protected GameObject explosionGo;

    private GameObject startFxGo;

    private GameObject hitFxGo;

    private bool isAddBuff;

    private bool animatorPlaying;

    /// <summary>
    /// Read in enter, which therefore requires _targetGo to be set and to carry VoStatusControll.
    /// </summary>
    private int _targetRace;
	
	public SkillStealAttack(GameObject pMyObj,OrcSkillModel skillModel):base(pMyObj,skillModel){
		_myObj = pMyObj;
		_skillModel = skillModel;
	}
	
	public override bool castCondition(){ return true; }
	
	public override bool castCondition(GameObject pTarget){ return true; }

	public override bool enter(){
		
		base.enter();
		
		Animator animator = _myObj.GetComponent<Animator>();

		if (animator != null)
        {
            ActionUtil.PlayAction(animator, skillModel);
		}
		
        _elapseTime = 0;

        if (_myObj.animation != null && _myObj.animation["Attack01"] != null)
        {
            _attackCostTime = _myObj.animation["Attack01"].length / _myObj.animation["Attack01"].speed;
        }
        else
        {
            // Without a legacy "Attack01" clip, the duration comes from the skill model's
            // attack_cost.
            _attackCostTime = skillModel.attack_cost;
        }

        isAddBuff = false;

        animatorPlaying = false;

        _targetRace = _targetGo.GetComponent<VoStatusControll>().raceType;
		
		return true;
	}

    public override void updateCasting()
    {
        _elapseTime += Time.deltaTime;

        Animator animator = _myObj.GetComponent<Animator>();

        AnimatorStateInfo currentBaseState = animator.GetCurrentAnimatorStateInfo(0);

        if (currentBaseState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
        {
            if (currentBaseState.normalizedTime >= skillModel.delay)
            {
                // With delay 0.3, the start effect spawns on a frame where normalizedTime is in
                // [0.3, 0.45).
                if (currentBaseState.normalizedTime < skillModel.delay + 0.15f)
                {
                    if (startFxGo == null)
                    {
                        startFxGo = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.start_fx), _myObj.transform.position, Quaternion.identity);
                        // skeleton_path is "bone|x|y|z" and needs at least four parts. For
                        // example, "Hand|0|0.5|0" parents the effect to the child at path Hand,
                        // offset (0, 0.5, 0).
                        if (_skillModel.skeleton_path.Length > 0 && _skillModel.start_fx.Length > 0)
                        {
                            string[] skeletons = _skillModel.skeleton_path.Split('|');
                            string bone1 = skeletons[0];
                            string x1 = skeletons[1];
                            string y1 = skeletons[2];
                            string z1 = skeletons[3];
                            // If the path is not found, Find returns null and the effect is left
                            // unparented, so the offset is taken in world space.
                            Transform bone1Body = _myObj.transform.Find(bone1);
                            startFxGo.transform.parent = bone1Body;
                            startFxGo.transform.localPosition = new Vector3(float.Parse(x1, System.Globalization.CultureInfo.InvariantCulture), float.Parse(y1, System.Globalization.CultureInfo.InvariantCulture), float.Parse(z1, System.Globalization.CultureInfo.InvariantCulture));
                        }
                    }
                }
            }
        }

        // Runs once, on the first frame the start effect exists; isAddBuff blocks later passes.
        if (startFxGo != null && !isAddBuff)
        {
            List<GameObject> objs = OrcFindTargetManager.searchTargets(skillModel.target_type, _targetGo, _myObj, _targetRace);

            foreach (GameObject obj in objs)
            {
                // Buffs do not stack: any existing ChangePropertyBuff, from any source, makes the
                // unit skip this one.
                bool findChangePropertyBuff = false;
                foreach (OrcBuffBase buff in obj.GetComponent<VoStatusControll>().buffList)
                {
                    if (buff is ChangePropertyBuff)
                    {
                        findChangePropertyBuff = true;
                        break;
                    }
                }
                if (!findChangePropertyBuff)
                {
                    hitFxGo = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.hit_fx), obj.transform.position, Quaternion.identity);
                    obj.GetComponent<VoStatusControll>().buffList.Add(new ChangePropertyBuff(obj, _myObj, _skillModel, _skillLevel));
                }
            }

            // Set even when no targets were found, so no second search happens.
            isAddBuff = true;
        }

        if (!animatorPlaying)
        {
            if (currentBaseState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
            {
                animatorPlaying = true;
            }
        }

        // Requires animatorPlaying, so a frame before the skill state starts does not end the
        // skill.
        if (!currentBaseState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)) && animatorPlaying)
        {
            isFinish = true;
            nextState = VO_STATE.PREPARE_ATTACK;
            nextTarget = _targetGo;
        }
    }
	
	/// <summary>
	/// Only effects still referenced are destroyed here.
	/// </summary>
	public override void exit(){
        if (startFxGo != null)
        {
            GameObject.Destroy(startFxGo);
        }

        if (hitFxGo != null)
        {
            GameObject.Destroy(hitFxGo);
        }

		Animator animator = _myObj.GetComponent<Animator>();
		if(animator!=null){
            animator.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
		}
	}
}
