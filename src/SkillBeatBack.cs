/*
 * Runs a short knock-back skill for NPC-controlled units. castCondition requires that the caster
 * is preparing or performing an attack on a living attackee. enter takes that attackee from the
 * previous state and plays a sound. updateCasting puts the attackee into a beat-back state 0.1 s
 * in and finishes at a fixed 0.4 s, returning to attack preparation.
 */
using UnityEngine;

public class SkillBeatBack : HeroSkillBase {
    
    private GameObject _myObj;
    private GameObject _targetObj;
    private float _elapseTime;
    private bool isDoHurt;
    private float _attackCostTime;
	
	public SkillBeatBack(GameObject pMyObj, OrcSkillModel pSkillModel) : base(pMyObj, pSkillModel)
	{
		_myObj = pMyObj;
	}
	
    /// <summary>
    /// Reads the unit's NPCControl rather than VoStatusControll. It passes when the current state
    /// is prepare-attack or attack and that state's attackee exists and is not dying.
    /// </summary>
    public override bool castCondition()
    {
        NPCControl myVoStatus = _myObj.GetComponent<NPCControl>();
        GameObject master = SingletonUnity<OrcBattleManager>.Instance.masterGo;
        if (myVoStatus.voState is LiveStatePrepareAttack)
        {
            GameObject attackee = ((LiveStatePrepareAttack)myVoStatus.voState).getAttackee();
            if (attackee != null && !(attackee.GetComponent<NPCControl>().voState is LiveStateDie))
            {
                return true;
            }
        }
        if (myVoStatus.voState is LiveStateAttack)
        {
            GameObject attackee = ((LiveStateAttack)myVoStatus.voState).getAttackee();
            if (attackee != null && !(attackee.GetComponent<NPCControl>().voState is LiveStateDie))
            {
                return true;
            }
        }
        
        return false;
    }
	public override bool castCondition(GameObject pTarget)
	{
		return true;
	}
	
    public override bool enter()
    {
		base.enter();
        NPCControl myVoStatus = _myObj.GetComponent<NPCControl>();
        // The legacy Animation clip is played only when the object has an Animation component.
        if ( _myObj.animation!= null)
        {
            _myObj.animation.Stop();
            _myObj.animation.CrossFade("Attack02");
        }
        // The target comes from the state held before the skill began, the same two state kinds
        // castCondition accepted.
        if (myVoStatus.voStatePrev is LiveStatePrepareAttack)
        {
            _targetObj = ((LiveStatePrepareAttack)myVoStatus.voStatePrev).getAttackee();
        }
        else if (myVoStatus.voStatePrev is LiveStateAttack)
        {
            _targetObj = ((LiveStateAttack)myVoStatus.voStatePrev).getAttackee();
        }
        _elapseTime = 0f;
        isDoHurt = false;
        // Fixed cast length of 0.4 s; unlike other skills it is not taken from the model or the
        // animation.
        _attackCostTime = 0.4f;
		AudioMgr.Play(AudioMgr.AudioID.SE_Skill_Att);
        return true;
    }

    public override void updateCasting()
    {
        _elapseTime += Time.deltaTime;
        // The push lands once, 0.1 s after enter. A target already in LiveStateBeatBack is not
        // re-entered, so its running push is not restarted; buff_value is passed to the new state.
        if (_elapseTime >= 0.1f && !isDoHurt)
        {
            isDoHurt = true;
            NPCControl nCtrl = _targetObj.GetComponent<NPCControl>();
            if (!(nCtrl.voState is LiveStateBeatBack))
            {
               nCtrl.voState.transferState(new LiveStateBeatBack(_targetObj, _myObj, skillModel.buff_value));
            }
        }
        // Completion is time-based only, with no Animator check. At 60 fps this is about 24
        // frames.
        if (_elapseTime >= _attackCostTime)
        {
            isFinish = true;
            nextState = VO_STATE.PREPARE_ATTACK;
            nextTarget = _targetObj;
        }
    }
    
}
