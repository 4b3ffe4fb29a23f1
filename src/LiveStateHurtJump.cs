/*
 * Works like the plain hurt reaction but also knocks the unit up and along _towardVec3, then
 * returns it to preparing an attack on the attacker. Without a "Damage" clip the reaction lasts
 * 0.4 s, and exit snaps the unit back to ground height.
 */
using UnityEngine;

public class LiveStateHurtJump : VisibleObjectState
{
	private GameObject _attacker;
	private float damageCostTime;
	private float _damageTime;
	private string goName;
	private Vector3 _towardVec3;
	private float vY;
	private float vX;
	
	public LiveStateHurtJump(GameObject myHero, GameObject attacker, Vector3 pTowardVec3):base(myHero)
	{
		_attacker = attacker;
		_towardVec3 = pTowardVec3;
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
			damageCostTime = 0.4f;
		}

		Animator animator = _gameObject.GetComponent<Animator>();
		if(animator != null)
		{
			animator.SetBool(ActionUtil.ACTION_HIT, true);
		}

		vY = 3;
		vX = 3;
	}
	
	public GameObject getAttacker()
	{
		return _attacker;
	}
	
	public override void update(float dt)
	{		
		_damageTime += dt;
		if(_damageTime > damageCostTime)
		{
			if (_gameObject == null)
			{
				Debug.Log("hurt status exception:" + goName);
			}
			transferState(VO_STATE.PREPARE_ATTACK, _attacker);
		}
		else
		{
			vY -= Time.deltaTime * 12; 
			// The unit moves horizontally at 3 units/s along the direction, and its vertical speed
			// equals vY, which starts at 3 and drops by 12 per second. It peaks at 0.25 s, and at
			// 0.4 s it has a net rise of 3·0.4−6·0.16 = 0.24.
			Vector3 deltaVec = _towardVec3.normalized + (vY/vX )*new Vector3(0, 1, 0); 
			_gameObject.transform.position += deltaVec * Time.deltaTime * 3;
		}
	}
	public override void exit ()
	{
		// This removes any height still left from the arc, such as the 0.24 remaining at the 0.4 s
		// fallback.
		_gameObject.transform.position = new Vector3(_gameObject.transform.position.x, 0, _gameObject.transform.position.z);
		Animator animator = _gameObject.GetComponent<Animator>();
		if(animator != null)
		{
			animator.SetBool(ActionUtil.ACTION_HIT, false);
		}
	}
}
