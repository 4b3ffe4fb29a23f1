/*
 * Keeps an allied unit with a leader, which becomes the battle master when none is set. While the
 * leader is neither pathing nor click-moving, it scans for an enemy. On finding one, it switches
 * itself to a chase and pulls idle or following allies within 8 units into the same chase.
 * Movement starts only after moveToward sets isStartFollow, and then only while the leader is
 * pathing, copying the leader's path direction at a fixed speed of 4. endAdjust stops the move
 * animation and marks the adjustment done.
 */
using UnityEngine;
using System.Collections;

public class LiveStateFollow : VisibleObjectState
{
	private GameObject _followTarget;
	private Quaternion rotateAngle;
	public bool isStartFollow = false;
	private float smoothTime = 0.8f;
	private Vector3 velocity = Vector3.zero;
	
	
	public LiveStateFollow(GameObject pGo, GameObject pFollowTarget):base(pGo)
	{
		_followTarget = pFollowTarget;
	}
	
	public bool isFinishAdjust
	{
		get;set;
	}
	
	public override void enter ()
	{
		Animator animator = _gameObject.GetComponent<Animator>();
		if(animator != null)
		{
			animator.SetFloat(ActionUtil.ACTION_MOVE, 1);
		}
		isFinishAdjust = false;
		isStartFollow = false;
	}
	
	public bool isFollowerPathing()
	{
		bool pathingFinal = true;
		VoStatusControll vo = _followTarget.GetComponent<VoStatusControll>();
		if(!(vo.voState is LiveStatePathing) 
		   && !(vo.voState is LiveStateClickMove))
		{
			pathingFinal = false;
		}
		
		return pathingFinal;
	}

	/// <summary>
	/// Returns the first living race-1 object within the alert distance plus 5, in the order
	/// livingObjs yields them, which is not necessarily the nearest.
	/// </summary>
	public GameObject searchTarget()
	{
		GameObject instance = null;
		var enemys = SingletonUnity<OrcBattleManager>.Instance.livingObjs.Get(1);
		VoStatusControll vo = _gameObject.GetComponent<VoStatusControll>();
		float distance = vo.getAlertDistance() + 5;
		foreach(var enemy in enemys)
		{
			if (enemy== null)
			{
				continue;
			}
			float finalDistance = Vector3.Distance(enemy.transform.position, _gameObject.transform.position);
			if(finalDistance <= distance
			   && !(enemy.GetComponent<VoStatusControll>().voState is LiveStateDie))
			{
				instance = enemy;
				break;
			}
		}
		return instance;
	}
	
	public override void update (float dt)
	{
		if (_followTarget == null)
        {
            _followTarget = SingletonUnity<OrcBattleManager>.Instance.masterGo;
        }
		if (_followTarget == _gameObject)
        {
            // A unit set to follow itself goes back to pathing.
            transferState(VO_STATE.PATHING);
            return;
        }
        if (!isFollowerPathing())
		{
			GameObject instance = searchTarget();
			if(instance != null)
			{
				//start chase
				ArrayList enemys = new ArrayList();
				enemys.Add(instance);
				// Every recruited ally receives this same one-enemy list, so the group converges
				// on the same enemy.
				transferState(new LiveStateChase(_gameObject, enemys, true));
				var allies = SingletonUnity<OrcBattleManager>.Instance.livingObjs.Get(_gameObject.GetComponent<VoStatusControll>().raceType);
				foreach(var tmpGo in allies)
				{
					if (tmpGo == null || tmpGo.GetComponent<VoStatusControll>().voState is LiveStateDie)
					{
						continue;
					}
					float finalDistance = Vector3.Distance(_gameObject.transform.position, tmpGo.transform.position);
					if(finalDistance > 8)
					{
						continue;
					}
					if(tmpGo.GetComponent<VoStatusControll>().voState is LiveStateFollow
					   || tmpGo.GetComponent<VoStatusControll>().voState is LiveStateIdle)
					{
						tmpGo.GetComponent<VoStatusControll>().voState.transferState(new LiveStateChase(tmpGo, enemys, true));
					}
				}
				return;
			}
		}
		// update returns here, before moving and before the cooldown tick, until moveToward has
		// been called.
		if(!isStartFollow)
		{
			return;
		}
		
		VoStatusControll vIdle = _gameObject.GetComponent<VoStatusControll>();
		VoStatusControll vPathing = _followTarget.GetComponent<VoStatusControll>();
		
		if(vPathing.voState is LiveStatePathing)
		{
			Vector3 towardVec3 = (vPathing.voState as LiveStatePathing).pathTowardVec3;
			// The step uses a fixed 4 units per second, not the unit's own move speed.
			_gameObject.transform.position += towardVec3.normalized *dt * 4;
			Quaternion ang = Quaternion.LookRotation(towardVec3, Vector3.up);
			_gameObject.transform.rotation = Quaternion.Slerp(_gameObject.transform.rotation, ang, dt*4);
		}
		//chount attack cd in chaseing status
		LiveStatePrepareAttack libs = _gameObject.GetComponent<VoStatusControll>().stateMap[VO_STATE.PREPARE_ATTACK] as LiveStatePrepareAttack;
		libs.updateSkillCd(dt);
	}
	
	public void endAdjust()
	{
		isFinishAdjust = true;
		Animator animator = _gameObject.GetComponent<Animator>();
		if(animator != null)
		{
			animator.SetFloat(ActionUtil.ACTION_MOVE, 0);
		}
		
	}
	
	public void moveToward()
	{
		isStartFollow = true;
		Animator animator = _gameObject.GetComponent<Animator>();
		if(animator != null)
		{
			animator.SetFloat(ActionUtil.ACTION_MOVE, 1);
		}
	}
	
	public override void exit ()
	{
		Animator animator = _gameObject.GetComponent<Animator>();
		if(animator != null)
		{
			animator.SetFloat(ActionUtil.ACTION_MOVE, 0);
		}
	}
}
