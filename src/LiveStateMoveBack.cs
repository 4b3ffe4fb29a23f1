/*
 * Walks the object back to its spawn point at 1.5 times its move speed, turning smoothly toward
 * it, and switches to IDLE once it is within 0.1 units.
 */
using UnityEngine;

public class LiveStateMoveBack : VisibleObjectState
{
	private Vector3 bornPosition;

	public LiveStateMoveBack(GameObject pGo, Vector3 bornPosition)
		: base(pGo)
	{
		this.bornPosition = bornPosition;
	}

	public override void enter()
	{
		Animator component = _gameObject.GetComponent<Animator>();
		if (component != null)
		{
			component.SetFloat(ActionUtil.ACTION_MOVE, 1f);
		}
	}

	public override void update(float dt)
	{
		if (Vector3.Distance(bornPosition, _gameObject.transform.position) < 0.1f)
		{
			transferState(VO_STATE.IDLE);
			return;
		}

		VoStatusControll component = _gameObject.GetComponent<VoStatusControll>();
		// MoveTowards does not overshoot the target, so a later frame reaches the 0.1 check.
		_gameObject.transform.position = Vector3.MoveTowards(_gameObject.transform.position, bornPosition, dt * component.getMoveSpeed() * 1.5f);
		Quaternion b = Quaternion.LookRotation(bornPosition - _gameObject.transform.position, Vector3.up);
		_gameObject.transform.rotation = Quaternion.Slerp(_gameObject.transform.rotation, b, dt * 4f);
	}

	public override void exit()
	{
	}
}
