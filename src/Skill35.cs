/*
 * Casts a single-target skill that heals an ally or strikes an enemy, decided by race on the hit
 * frame. enter starts the skill animation, spawns the optional start effect and a move effect
 * above the caster, and records the target's race. On the first frame inside the [delay, delay +
 * 0.15) window of the skill state, updateCasting acts on the first unit from searchTargets. A unit
 * of the caster's race is healed by scaled formula damage and shown a heal number. Any other unit
 * with HP left is damaged, knocked back, possibly moved to a hurt state and given skill buffs. The
 * cast finishes once the skill state has been seen and left; exit destroys the effects and clears
 * the animator bool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Skill35 : HeroSkillBase
{
    private GameObject _myObj;

    private OrcSkillModel _skillModel;

    private float _elapseTime;

    private float _attackCostTime;

    /// <summary>
    /// Set after the hit frame so the heal or strike runs once per cast.
    /// </summary>
    private bool isDoHurt;

    private GameObject lightObj;

    private GameObject effectObj;

	private GameObject startFxGo;

    /// <summary>
    /// Becomes true once the skill state is seen; the end check needs it to avoid finishing before
    /// the state starts.
    /// </summary>
    private bool animatorPlaying;

    private int _targetRace;

    public Skill35(GameObject pMyObj ,OrcSkillModel skillModel):
        base(pMyObj,skillModel)
    {
        _myObj = pMyObj;
        _skillModel = skillModel;
    }
    
    public override bool castCondition()
    {
        return true;
    }
    
    public override bool castCondition(GameObject pTarget)
    {
		return true;
    }
    
    public override bool enter()
    {
        base.enter();
        
        //找到施法者并且播放对应的动画
        Animator ator = _myObj.GetComponent<Animator>();
        if (ator != null)
        {
            ActionUtil.PlayAction(ator, skillModel);
        }
        
        _elapseTime = 0;

        // Play time of the legacy Attack01 clip is length divided by speed, with attack_cost as
        // the fallback.
        if(_myObj.animation != null && _myObj.animation["Attack01"] != null){
            _attackCostTime = _myObj.animation["Attack01"].length / _myObj.animation["Attack01"].speed;
        }else{
            _attackCostTime = skillModel.attack_cost;
        }
        
        isDoHurt = false;
        
        animatorPlaying = false;

        // The start effect needs only start_fx. It spawns at the caster and is moved onto a bone
        // only when skeleton_path (bone|x|y|z) is also set; otherwise it stays unparented.
        if (_skillModel.start_fx.Length > 0) {
            startFxGo = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.start_fx), _myObj.transform.position, Quaternion.identity);
            if (_skillModel.skeleton_path.Length > 0) {
                string[] pList = _skillModel.skeleton_path.Split('|');
                string pObjName = pList[0];
                string px = pList[1];
                string py = pList[2];
                string pz = pList[3];
				Transform target = _myObj.transform.Find(pObjName);
                startFxGo.transform.parent = target;
                startFxGo.transform.localPosition = new Vector3(float.Parse(px, System.Globalization.CultureInfo.InvariantCulture), float.Parse(py, System.Globalization.CultureInfo.InvariantCulture), float.Parse(pz, System.Globalization.CultureInfo.InvariantCulture));
                startFxGo.transform.forward = _myObj.transform.forward;
            }
        }

        if (_skillModel.move_fx.Length > 0)
        {
            // Unlike a hit-frame spawn, the move effect is created at cast start, half a unit
            // above the caster and unparented.
            lightObj = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.move_fx), _myObj.transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
            lightObj.transform.forward = _myObj.transform.forward;
        }

        // _targetGo must be set and carry a VoStatusControll here, or this line throws.
        _targetRace = _targetGo.GetComponent<VoStatusControll>().raceType;

        return true;
    }
    
    public override void updateCasting()
    {
        _elapseTime += Time.deltaTime;
        
        //函数触发
        Animator ator = _myObj.GetComponent<Animator>();
        AnimatorStateInfo tAnimatorStateInfo = ator.GetCurrentAnimatorStateInfo(0);
        if (tAnimatorStateInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
        {
            if (tAnimatorStateInfo.normalizedTime >= skillModel.delay)
            {
                if (tAnimatorStateInfo.normalizedTime < skillModel.delay + 0.15f && !isDoHurt)
                {
                    VoStatusControll myStatus = _myObj.GetComponent<VoStatusControll>();
                    List<GameObject> tGos = OrcFindTargetManager.searchTargets(skillModel.target_type, _targetGo, _myObj, _targetRace);
                    // An empty search ends the cast at once; the return also skips the animation
                    // checks for this frame.
                    if (tGos.Count == 0)
                    {
                        isFinish = true;
                        nextState = VO_STATE.PREPARE_ATTACK;
                        nextTarget = _targetGo;
                        return;
                    }

                    // Only the first result is used, in whatever order searchTargets returns.
                    GameObject targetGo = tGos[0];

                    VoStatusControll targetStatus = targetGo.GetComponent<VoStatusControll>();
                    if (targetStatus.raceType == myStatus.raceType)
                    {
                        // Heal is formula damage times extra_param, parsed with the invariant
                        // culture and truncated: 200 damage with "0.5" heals 100. extra_param must
                        // be a valid number whenever this branch runs, or Parse throws.
                        int h = (int)(BattleFormula.attack(myStatus, targetStatus, _skillModel, _skillLevel).damage * float.Parse(_skillModel.extra_param, System.Globalization.CultureInfo.InvariantCulture));
                        targetStatus.addHp(h);
                        
                        //发送通知
                        if (SingletonUnity<OrcUiManager>.Instance != null)
                        {
                            // OrcUiManager is used when present; otherwise the chain falls back to
                            // the PVP or CRAFT panel by scene id, and any other scene shows no
                            // number.
                            SingletonUnity<OrcUiManager>.Instance.showUiNumber(h, targetGo.transform.position, true);
                        }
                        else if (SingletonUnity<LongExistManager>.Instance.getSceneId() == (int) BATTLE_SCENE.PVP)
                        {
                            UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).showUiNumber(h, targetGo.transform.position, true);
                        }
                        else if(SingletonUnity<LongExistManager>.Instance.getSceneId() == (int)BATTLE_SCENE.CRAFT)
                        {
                            UIManager.mInstance.GetTarget<CraftUiMain>(HudType.CraftMainPanel).showUiNumber(h, targetGo.transform.position, true);
                        }

                        targetStatus.createHpBar();

                        // The heal effect comes from a fixed resource path rather than hit_fx, and
                        // is stored in effectObj so exit destroys it.
                        effectObj = GameObject.Instantiate(Resources.Load("Fx/Common_Heal_Green_01"), targetGo.transform.position, Quaternion.identity) as GameObject;
                    }
                    else
                    {
                        // An enemy already at 0 HP gets nothing, but isDoHurt is still set, so the
                        // hit is not retried.
                        if (targetStatus.myHp > 0)
                        {
                            OrcHurtRet ret = BattleFormula.attack(myStatus, targetStatus, _skillModel, _skillLevel);
                            targetStatus.decreaseHp((int)ret.damage, qo, ret.crit);
                            OrcSkillManager.beatBack(targetGo, qo);
                            // Only a target that is idle or preparing to attack is switched to a
                            // hurt state; targets in other states keep theirs.
                            if (targetStatus.voState is LiveStatePrepareAttack || targetStatus.voState is LiveStateIdle) {
						        targetStatus.voState.transferState(new LiveStateHurt(targetGo, _myObj));
                            }
                        
                            // Buffs go only to the struck enemy; the heal branch applies none.
                            OrcBuffManager.afterSkillFx(targetGo, _myObj, _skillModel, _skillLevel);

                            if (_skillModel.hit_fx.Length > 0)
                            {
                                effectObj = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.hit_fx), targetGo.transform.position, Quaternion.identity);
                                effectObj.transform.forward = _myObj.transform.forward;
                            }
                        }
                    }

                    isDoHurt = true;
                }
            }
        }
        
        if (!animatorPlaying)
        {
            if (tAnimatorStateInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
            {
                animatorPlaying = true;
            }
        }

        // Finishes only after the state was seen and is no longer current. Otherwise the caster
        // keeps turning toward a target that still exists.
        if (!tAnimatorStateInfo.IsName("Base Layer."+ActionUtil.getActionById(skillModel.action_index)) && animatorPlaying)
        {
            isFinish = true;
            nextState = VO_STATE.PREPARE_ATTACK;
            nextTarget = _targetGo;
        }
        else if(_targetGo)
        {
            Quaternion targetRotation = Quaternion.LookRotation(_targetGo.transform.position - _myObj.transform.position, Vector3.up);
            // Slerp with deltaTime × 5 turns a share of the remaining angle each frame, e.g. 10%
            // at 50 fps.
            _myObj.transform.rotation = Quaternion.Slerp(_myObj.transform.rotation, targetRotation, Time.deltaTime * 5);
        }
    }
    
    private IEnumerator attackAndMove(GameObject attacker, GameObject attackee)
    {
        Vector3 towardVec = attackee.transform.position - attacker.transform.position; 
        Vector3 moveTarget = towardVec.normalized + attackee.transform.position;
        int frameCount = 0;
        while( frameCount <=4 )
        {
            if (towardVec.magnitude > 1.5f)
            {
                attacker.transform.position = Vector3.MoveTowards(attacker.transform.position, moveTarget, Time.deltaTime*2);
            }
            attackee.transform.position = Vector3.MoveTowards(attackee.transform.position, moveTarget, Time.deltaTime*5);
            frameCount++;
            
            yield return null;
        }
    }
    
    public override void exit()
    {
        // Each effect may be null if its fx string was empty, the wrong branch ran, or the hit
        // frame never came.
        if (effectObj != null)
        {
            GameObject.Destroy(effectObj);
        }

        if (startFxGo != null)
        {
            GameObject.Destroy(startFxGo);
        }

        if (lightObj != null)
        {
            GameObject.Destroy(lightObj);
        }
        
        //恢复动作
        Animator ator = _myObj.GetComponent<Animator>();
        if (ator != null)
        {
            // Clears the bool named by action_index, the same name the state checks use.
            ator.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
        }
        
    }
}
