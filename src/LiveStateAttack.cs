/*
 * Plays one melee attack for a unit, then hands the unit back to the prepare-attack state. enter
 * starts the attack animation, works out how long the clip lasts and sets the unit's y position to
 * 0. update, called with the frame time, deals the unit's attack value once after 0.1 s and starts
 * a short shove coroutine on the target. It turns toward the target until the clip time has
 * passed, then transfers to PREPARE_ATTACK. dieTarget drops the target when it dies, and exit
 * resets the hit flags.
 */
using System.Collections;
using UnityEngine;

public class LiveStateAttack : VisibleObjectState {
	private GameObject _attackee;  // 攻击目标
	
	private float _elapseTime;
	/// <summary>
	/// Clip length divided by playback speed, so a 1 s clip at speed 2 lasts 0.5 s; it falls back
	/// to 0.5 s when there is no Attack01 clip.
	/// </summary>
	private float _attackCostTime;
	private bool isDoHurt;
	private bool isFarAttack;//如果是远程攻击，3d模型显示的动画比较提前
	
	public LiveStateAttack(GameObject myHero) : base(myHero){
	}
	
	public LiveStateAttack(GameObject myHero, GameObject targetHero): base(myHero){
		_attackee = targetHero;
	}
	
	public void setAttackee(GameObject pAttackee) {
		_attackee = pAttackee;
	}
	
	public GameObject getAttackee() {
		return _attackee;
	}
	
	public override void enter() {
		Animator animator = _gameObject.GetComponent<Animator>();
		if(animator != null){
			animator.SetBool(ActionUtil.ACTION_ATTACK, true);
		}
		if(_gameObject.animation != null){
			_gameObject.animation.Stop();
			_gameObject.animation.CrossFade("Attack01");
		}
		_elapseTime = 0.0f;
		
		// 获得攻击动作的时间
		if(_gameObject.animation != null && _gameObject.animation["Attack01"] != null){
			_attackCostTime = _gameObject.animation["Attack01"].length/_gameObject.animation["Attack01"].speed;
		}else{
			_attackCostTime = 0.5f;
		}
		// attacker 坐标调整
		_gameObject.transform.position = new Vector3(_gameObject.transform.position.x, 0, _gameObject.transform.position.z);
	}
	
	// 没帧调用
	public override void update(float dt) {
		_elapseTime += dt;
		
		// Damage lands once, 0.1 s in; isDoHurt stays set until exit clears it.
		if(_elapseTime >= 0.1f && ! isDoHurt && ! isFarAttack){
			isDoHurt = true;
			VoStatusControll attackxx = _gameObject.GetComponent<VoStatusControll>();
			// Damage is the attacker's raw attack value, with no formula applied.
			int damage = attackxx.heroModel.attack;
			
			if(_attackee != null ){
				NPCControl attackee = _attackee.GetComponent<NPCControl>();
				if(attackee != null && attackee.myHp > 0){
					attackee.decreaseHp(damage);
					if(attackee.voState is LiveStatePrepareAttack || attackee.voState is LiveStateIdle){
						attackee.voState.transferState(new LiveStateHurt(_attackee, _gameObject));
					}
				}
				// The shove coroutine runs on the target's component, so it continues even after
				// this state is left.
				if (attackee != null && !(attackxx.voState is LiveStateDie) && !(attackee.voState is LiveStateDie))
				{
                    attackee.StartCoroutine(attackAndMove(_gameObject, _attackee));
				}
			}
		}
		
		// 动作结束
		//执行滞后缓冲 客户端表现层 原地待命
		if(_elapseTime >= _attackCostTime){
			// When the clip time is up, the unit goes to PREPARE_ATTACK with the same target,
			// which may be null after dieTarget.
			transferState(VO_STATE.PREPARE_ATTACK, _attackee);
		}else{
			if(_attackee){
                Quaternion targetRotation = Quaternion.LookRotation(_attackee.transform.position - _gameObject.transform.position, Vector3.up);   
                // Turns a fraction of the way each frame: with deltaTime 0.02, the factor is 0.1,
                // so each frame closes 10% of the remaining angle.
                _gameObject.transform.rotation = Quaternion.Slerp(_gameObject.transform.rotation, targetRotation, Time.deltaTime * 5f);
			}
		}
	}

    // 激战的效果
	private IEnumerator attackAndMove(GameObject attacker, GameObject attackee) {
		Vector3 towardVec = attackee.transform.position - attacker.transform.position;
		// The push point is one unit past the target along the line from attacker to target.
		Vector3 moveTarget = towardVec.normalized + attackee.transform.position;
		
		int frameCount = 0;
		// Runs for five frames (0 to 4), moving both units toward that point by at most 5 ×
		// deltaTime each frame, about 0.08 units per frame at 60 fps.
		while(frameCount <=4){
			attacker.transform.position = Vector3.MoveTowards(attacker.transform.position, moveTarget, Time.deltaTime * 5f);
			attackee.transform.position = Vector3.MoveTowards(attackee.transform.position, moveTarget, Time.deltaTime * 5f);
			frameCount ++;
			yield return null;
		}
	}
	
	public override void dieTarget(GameObject pDieTargetHero){
		// Clears the target only if it is the one that died; update then skips both the hit and
		// the turn.
		if(_attackee == pDieTargetHero){
			_attackee = null;
		}
	}
	
	public override void exit(){
        isDoHurt = false;
        isFarAttack = false;
	}
}
