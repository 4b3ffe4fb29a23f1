/*
 * Shoves the hit unit along towardVec at 8 units per second of Time.deltaTime, playing the hit
 * animation. Once it is more than 1.2 units from where the push began, it moves to PREPARE_ATTACK
 * against the attacker, and exit clears the hit flag.
 */
using UnityEngine;

public class LiveStatePush: VisibleObjectState {

	private GameObject _attacker;
	
	private Vector3 _towardVec;
	
	private Vector3 _startPosition;
	
	public LiveStatePush(GameObject myHero, GameObject attacker, Vector3 towardVec): base(myHero) {
		_attacker = attacker;
		_towardVec = towardVec;
	}
	
	public override void enter() {
		VoStatusControll controll = _gameObject.GetComponent<VoStatusControll>();
		if(_gameObject.animation != null && _gameObject.animation["Damage"] != null) {//hit
			_gameObject.animation.Stop();
			_gameObject.animation.CrossFade("Damage");
		}
		
		Animator animator = _gameObject.GetComponent<Animator>();
		if(animator != null) {
			animator.SetBool(ActionUtil.ACTION_HIT, true);
		}
		
		// The start point is taken on enter, so the 1.2-unit limit is measured from where this
		// push began.
		_startPosition = _gameObject.transform.position;
	}
	
	public override void update(float dt) {
		// MoveTowards caps each step at the length of towardVec, so the per-frame step is the
		// smaller of that length and Time.deltaTime times 8.
		_gameObject.transform.position = Vector3.MoveTowards(_gameObject.transform.position, _gameObject.transform.position + _towardVec, Time.deltaTime * 8);
		
		// This distance check is the only transfer in this class, so the push lasts until the unit
		// has covered 1.2 units.
		if(Vector3.Distance(_gameObject.transform.position, _startPosition)>1.2f) {
			transferState(VO_STATE.PREPARE_ATTACK, _attacker);
		}
	}
	
	public override void exit() {
		Animator animator = _gameObject.GetComponent<Animator>();
		if(animator != null) {
			animator.SetBool(ActionUtil.ACTION_HIT, false);
		}
	}
}
