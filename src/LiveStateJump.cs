/*
 * Plays a short hop: for the first 0.4 seconds the object rises 2.5 units per second, then it
 * sinks at the same rate, peaking at about 1 unit. After 0.8 seconds it returns to PREPARE_ATTACK
 * against the stored attacker. Enter and exit both put the object back at height zero and toggle
 * the Animator hit flag.
 */
using UnityEngine;

public class LiveStateJump : VisibleObjectState
{
	private GameObject _attacker;

	private float _jumpTime;

	private float _jumpDistance;

	private GameObject _yunObj;

	public LiveStateJump(GameObject myHero, GameObject attacker, float jumpDistance)
		: base(myHero)
	{
		_attacker = attacker;
		_jumpDistance = jumpDistance;
	}

	public override void enter()
	{
		Resources.Load(string.Empty);
		if (_gameObject.animation != null)
		{
			_gameObject.animation.Stop();
		}

		Animator component = _gameObject.GetComponent<Animator>();
		if (component != null)
		{
			component.SetBool(ActionUtil.ACTION_HIT, true);
		}
		_jumpTime = 0f;
		_gameObject.transform.position = new Vector3(_gameObject.transform.position.x, 0f, _gameObject.transform.position.z);
	}

	public GameObject getAttacker()
	{
		return _attacker;
	}

	public override void update(float dt)
	{
		_jumpTime += dt;
		float num = 0.8f;
		float num2 = 0.4f;
		float num3 = 2.5f;
		if (_jumpTime > num)
		{
			VoStatusControll component = _gameObject.GetComponent<VoStatusControll>();
			transferState(VO_STATE.PREPARE_ATTACK, _attacker);
			// Height is reset here as well, because the rise and fall steps are sums of uneven dt
			// values and need not cancel exactly.
			_gameObject.transform.position = new Vector3(_gameObject.transform.position.x, 0f, _gameObject.transform.position.z);
		}
		else if (_jumpTime < num2)
		{
			_gameObject.transform.position = new Vector3(_gameObject.transform.position.x, _gameObject.transform.position.y + dt * num3, _gameObject.transform.position.z);
		}
		else
		{
			_gameObject.transform.position = new Vector3(_gameObject.transform.position.x, _gameObject.transform.position.y - dt * num3, _gameObject.transform.position.z);
		}
	}

	public override void exit()
	{
		_gameObject.transform.position = new Vector3(_gameObject.transform.position.x, 0f, _gameObject.transform.position.z);
		Animator component = _gameObject.GetComponent<Animator>();
		if (component != null)
		{
			component.SetBool(ActionUtil.ACTION_HIT, false);
		}
	}
}
