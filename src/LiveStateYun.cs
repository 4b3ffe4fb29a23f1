/*
 * Stuns or freezes a unit for a set time. enter pauses the animator when frozen or raises the hit
 * flag otherwise, and spawns an effect at a height picked by the effect type. update counts time
 * and then destroys the effect and returns to PREPARE_ATTACK on the attacker. exit undoes the
 * animator change and removes the effect if it is still there.
 */
using UnityEngine;

public class LiveStateYun: VisibleObjectState{

	protected GameObject _attacker;
	
	protected float _yunTime = 0;
	
	protected float _yunTotalTime;
	
	protected GameObject _yunObj;
	
	protected string _yunFx;
	
	protected bool _isFrozen;
	/// <summary>
	/// yunFx, when not empty, must be "path|type" with an integer type. A value with no '|' fails
	/// on the second index, and a type that is not a number makes int.Parse throw.
	/// </summary>
	public LiveStateYun(GameObject myHero, GameObject attacker, float yunTime, string yunFx = null, bool pIsFrozen = false): base(myHero) {
		_attacker = attacker;
		_yunTotalTime = yunTime;
		_yunFx = yunFx;
		_isFrozen = pIsFrozen;
	}
	
	public override void enter() {
		if(_gameObject.animation != null) {
			_gameObject.animation.Stop();
		}
		
		Animator animator = _gameObject.GetComponent<Animator>();
		if(animator != null) {
			if(_isFrozen) {
			// Freezing sets the animator speed to 0 instead of playing a hit, and exit puts the
			// speed back to 1.
			animator.speed = 0;
			} else {
				animator.SetBool(ActionUtil.ACTION_HIT, true);
			}
		}
		
		_yunTime = 0;
		int fxType = 2;//默认特效在脚底发出
		string resPath = "Fx/Common_Debuff_Stun_01";
		if(_yunFx!=null && _yunFx.Length>0) {
			string[] yunStrs = _yunFx.Split(new char[]{'|'});
			resPath = yunStrs[0];
			fxType = int.Parse(yunStrs[1]);
			 
		}
		AvatarBase avatar = _gameObject.GetComponent<AvatarBase>();
		float fxPosHeight = OrcSkillManager.getHitPosition(fxType, avatar.height);
		_yunObj = (GameObject)GameObject.Instantiate(Resources.Load(resPath), _gameObject.transform.position+new Vector3(0, fxPosHeight, 0), Quaternion.identity);
		
	}
	
	public override void update(float dt) {
		_yunTime+=dt;
		// The state ends on the first frame where elapsed time is strictly greater than the total,
		// so a 0 total ends it on the first update.
		if(_yunTime>_yunTotalTime) {
			if(_yunObj!=null) {
				GameObject.Destroy(_yunObj);
			}
			
			VoStatusControll statusControll = _gameObject.GetComponent<VoStatusControll>();
			transferState(VO_STATE.PREPARE_ATTACK, _attacker);
			
		}
	}
	
	public override void exit() {
		if(_yunObj!=null) {
			GameObject.Destroy(_yunObj);
		}
		
		Animator animator = _gameObject.GetComponent<Animator>();
		if(animator != null) {
			if(_isFrozen) {
			animator.speed = 1;
			} else {
				animator.SetBool(ActionUtil.ACTION_HIT, false);
			}
		}
	}
}
