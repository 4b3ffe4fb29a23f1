/*
 * Plays a short hit reaction, then sends the unit back to preparing an attack on its attacker. The
 * reaction lasts the legacy "Damage" clip's length divided by its speed, or 0.3 s without that
 * clip; for example, a length of 0.6 at speed 2 gives 0.3 s.
 */
using UnityEngine;

public class LiveStateHurt : VisibleObjectState
{
	private GameObject _attacker;
	private float damageCostTime;
	private float _damageTime;
	private string goName;
	
	public LiveStateHurt(GameObject myHero, GameObject attacker):base(myHero)
	{
		_attacker = attacker;
	}
	public override void enter ()
	{
		goName = _gameObject.name;
		if(_gameObject.animation != null && _gameObject.animation["Damage"] != null)
		{
			_gameObject.animation.Stop();
			_gameObject.animation.CrossFade("Damage");
			damageCostTime = _gameObject.animation["Damage"].length / _gameObject.animation["Damage"].speed;
		}
		else
		{
			damageCostTime = 0.3f;
		}
		
		Animator animator = _gameObject.GetComponent<Animator>();
		if(animator != null)
		{
			animator.SetBool(ActionUtil.ACTION_HIT, true);
		}
		
	}
	
	public GameObject getAttacker()
	{
		return _attacker;
	}
	
	public override void update(float dt)
	{
		
		_damageTime += dt;
		LiveStatePrepareAttack prepareState = _gameObject.GetComponent<VoStatusControll>().stateMap[VO_STATE.PREPARE_ATTACK] as LiveStatePrepareAttack;
		// The prepare-attack state's cast delay keeps counting down during the reaction.
		prepareState.skillCastDelay -= dt;
		if(_damageTime > damageCostTime)
		{
			if (_gameObject == null)
            {
                Debug.Log("hurt status exception:" + goName);
            }
            transferState(VO_STATE.PREPARE_ATTACK, _attacker);
		}
	}
	public override void exit ()
	{
		// This clears the hit flag that enter set, whichever state comes next.
		Animator animator = _gameObject.GetComponent<Animator>();
		if(animator != null)
		{
			animator.SetBool(ActionUtil.ACTION_HIT, false);
		}
	}
}
