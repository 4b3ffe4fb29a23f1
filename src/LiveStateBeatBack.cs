/*
 * Pushes a struck object away from its attacker. enter raises the hit flag and casts a ray of
 * length 10 from just above the object's feet, along the direction from the attacker to the
 * object, and shortens the push if something blocks it. It then fixes the end point at ground
 * level. update slides the object there and, unless the object is dying, hands it over to
 * preparing an attack on the same attacker.
 */
using UnityEngine;

public class LiveStateBeatBack : VisibleObjectState
{
	private GameObject _attacker;
	private Vector3 endPosition;
	private float _beatBackDistance;

	public LiveStateBeatBack(GameObject myHero, GameObject attacker, float beatBackDistance) : base(myHero)
	{
		_attacker = attacker;
		_beatBackDistance = beatBackDistance;
	}

	public override void enter ()
	{
		var animator = _gameObject.GetComponent<Animator>();
		if(animator != null)
		{
			animator.SetBool(ActionUtil.ACTION_HIT, true);
		}

		//run into wall
		Vector3 origin = new Vector3(_gameObject.transform.position.x, 0.2f, _gameObject.transform.position.z);
		// This direction is taken between the full 3D positions, and only its normalized form sets
		// the end point below.
		Vector3 toward = _gameObject.transform.position - _attacker.transform.position;
		
		Ray ray = new Ray (origin, toward);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit,10)){
			Vector3 intersection = hit.point;

			float distance = Vector3.Distance(intersection, origin);
			if( distance < _beatBackDistance)
			{
				// Example: a requested push of 3 with a hit at 2 becomes 1.5; a hit at 0.3 gives
				// -0.2, which is clamped to 0 so the object stays in place.
				distance -= 0.5f;//cause wall block too,remain 0.5 distance
				distance = distance<0f? 0f:distance;
				_beatBackDistance = distance;
			}
		}
		endPosition = origin + _beatBackDistance * toward.normalized;

		endPosition.y = 0;
	}
	public override void update (float dt)
	{
		VoStatusControll voStatus = _gameObject.GetComponent<VoStatusControll>();
		if(Vector3.Distance(endPosition, _gameObject.transform.position)<0.1f)
		{
			if(!(voStatus.voState is LiveStateDie))
			{
				transferState(VO_STATE.PREPARE_ATTACK, _attacker);
			}
		}
		// The speed is four times the hero model's move_speed, and this line still runs in the
		// same frame that calls transferState.
		_gameObject.transform.position = Vector3.MoveTowards(_gameObject.transform.position, endPosition, Time.deltaTime * voStatus.heroModel.move_speed * 4);
		
	}
	public override void exit ()
	{
		var animator = _gameObject.GetComponent<Animator>();
		if(animator != null)
		{
			animator.SetFloat(ActionUtil.ACTION_MOVE, 0);
		}
	}
}
