/*
 * Drives an object toward the nearest living opponent until it is within attack range, then passes
 * it on to the attack flow. Targets come from the list given to the constructor. When auto
 * switching is on, every 15th frame they also come from a range search of the opposite race. While
 * moving, it steers around same-race allies that are attacking or casting and stand nearer the
 * target. When no target is left, the private transferState picks the next state by scene and
 * race.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using game.module.battle;

public class LiveStateChase : VisibleObjectState
{
	private ArrayList _chaseTargetList;
	private GameObject _chaseTarget;
	private Vector3 _endPosition;
	private Vector3 _deltaPosition;
	private bool isAutoSwitchTarget;
	
	public LiveStateChase(GameObject pGo, ArrayList pEnemyList, bool pAutoSwitchTarget=true) : base(pGo)
	{
		_chaseTargetList = pEnemyList;
		isAutoSwitchTarget = pAutoSwitchTarget;
	}

	/// <summary>
	/// Keeps the closest entry that is non-null, not dying and within 50 units. _chaseTarget is not
	/// cleared first, so when nothing qualifies the previous target stays.
	/// </summary>
	public void pickTarget()
	{
		float nearestDistance = 50f;
		foreach(object enemyTarget in _chaseTargetList)
		{
			GameObject go = (GameObject)enemyTarget;
			if( go == null)
			{
				continue;
			}
			if( go.GetComponent<VoStatusControll>().voState is LiveStateDie)
			{
				continue;
			}
			float tmpDistance = Vector3.Distance(go.transform.position, _gameObject.transform.position);
			if(tmpDistance < nearestDistance)
			{
				nearestDistance = tmpDistance;
				_chaseTarget = go;
			}
		}
		
		
	}

	/// <summary>
	/// Searches the opposite race (race 0 maps to 1, any other race to 0) within the alert
	/// distance, which is scaled by 4 in scene 103. It takes the closest result under 15 units and
	/// overwrites pickTarget's choice: with a list enemy at 10 and a searched one at 12, the one at
	/// 12 wins.
	/// </summary>
	public void checkNearEnemys()
	{
		VoStatusControll vo = _gameObject.GetComponent<VoStatusControll>();
		int raceType;
		if(vo.raceType == 0)
		{
			raceType = 1;
		}
		else
		{	
			raceType = 0;
		}
		//init max finding dis
		float nearestDistance = 15f;
		float ratio = 1f;
		if( SingletonUnity<LongExistManager>.Instance.getSceneId() == 103)
		{
			ratio = 4f;
		}
		List<GameObject> liveObjs = OrcFindTargetManager.searchLiveTargets(_gameObject.transform.position, raceType, vo.getAlertDistance() * ratio);
		foreach(var go in liveObjs)
		{
			float tmpDistance = Vector3.Distance(go.transform.position, _gameObject.transform.position);
			if(tmpDistance < nearestDistance)
			{
				nearestDistance = tmpDistance;
				_chaseTarget = go;
			}
		}
		
	}
	
	public GameObject getTarget()
	{
		return _chaseTarget;
	}
	
	public override void enter ()
	{
		pickTarget();
		// With no target the move animation is not started, and update then falls through to
		// transferState on its first frame.
		if(_chaseTarget == null)
		{
			Debug.Log("chase target is null!");
			return;
		}
		
		var animator = _gameObject.GetComponent<Animator>();
		if(animator != null)
		{
			animator.SetFloat(ActionUtil.ACTION_MOVE, 1);
		}
		_gameObject.transform.position = new Vector3(_gameObject.transform.position.x, 0, _gameObject.transform.position.z);
	}
	
	public override void update(float dt)
	{
		VoStatusControll voStatusControll = _gameObject.GetComponent<VoStatusControll>();
		//chase target must be die or change target
		if(Time.frameCount%15==0 && isAutoSwitchTarget)
		{
			pickTarget();
			checkNearEnemys();
			// Because checkNearEnemys runs after pickTarget, the range search has the final say on
			// the target.
			if(_chaseTarget==null || _chaseTarget.GetComponent<VoStatusControll>().voState is LiveStateDie )
			{
				transferState();
				return;
			}
		}
		if( _chaseTarget == null || _chaseTarget.GetComponent<VoStatusControll>().voState is LiveStateDie)
		{
			_chaseTarget = null;
			pickTarget();
		}
		
		if(_chaseTarget == null )
		{
			transferState();
			return;
		}
		
		// By default the object heads straight at the target; the loop below may replace this with
		// a detour point.
		_deltaPosition = _chaseTarget.transform.position;
		HashSet<GameObject> obstacleList = OrcFindTargetManager.getLivingObjs(voStatusControll.raceType);
		foreach(var go in obstacleList)
		{
			if(go == null
			   || !(go.GetComponent<VoStatusControll>().voState is LiveStateSkilling || go.GetComponent<VoStatusControll>().voState is LiveStatePrepareAttack)
			   || go == _gameObject
			   )
			{
				continue;
			}
			float safeDistance = 1.2f;
			float tmpDistance = Vector3.Distance(_gameObject.transform.position, go.transform.position);
			// Only the first qualifying ally within 1.2 units that is closer to the target than
			// this object causes a detour; the break skips the rest.
			if(tmpDistance <safeDistance )
			{
				if(Vector3.Distance(_gameObject.transform.position, _chaseTarget.transform.position) > 
				   Vector3.Distance(go.transform.position, _chaseTarget.transform.position))
				{
					// The turn grows as the gap shrinks. At 0.6 units it is (1-0.5)*90+90 = 135
					// degrees away from the direction to the blocker; near 0 it approaches 180,
					// and at 1.2 it is 90.
					float angle = (1 - tmpDistance/safeDistance)*90+90;
					Quaternion rotateAngle = Quaternion.Euler(0, angle, 0);
					Vector3 myVec3 = go.transform.position - _gameObject.transform.position;
					Vector3 targetVec3 = _chaseTarget.transform.position - go.transform.position;
					Vector3 crossVec3 = Vector3.Cross(targetVec3, myVec3);
					// The sign of the cross product's y picks the side on which to pass the
					// blocker by mirroring the turn.
					if(crossVec3.y > 0)
					{
						rotateAngle = Quaternion.Euler(0, -angle, 0);
					}
					Vector3 towardVec3 = rotateAngle * myVec3;
					// The detour point lies one unit from this object along the rotated direction.
					// Camera follow, switched off here, is switched back on in exit.
					_deltaPosition = _gameObject.transform.position + towardVec3.normalized;
					//diable camfollow
					Singleton<OrcCameraManager>.Instance.disableCameraFollow(_gameObject);
					break;
				}
			}
		}
		
		float safeAttackDistance;
		safeAttackDistance = voStatusControll.getAttackDistance();
		// The 0.01 margin counts an object standing exactly at attack distance as in range.
		if(Vector3.Distance(_gameObject.transform.position, _chaseTarget.transform.position) < safeAttackDistance+ 0.01f)
		{
			// In the craft scene, only objects whose PlayerId matches the local player send the
			// prepare-attack switch with the target's uuid. Every object there then goes idle
			// locally instead of entering the attack state.
			if(SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.CRAFT_ID)
			{
				if(_gameObject.GetComponent<CraftStatusController>().PlayerId==NetData.mPlayerData.mID)
				{
					int uuid = _chaseTarget.GetComponent<VoStatusControll>().uuid;
					List<int> idList = new List<int>();
					idList.Add(uuid);
					Singleton<CraftNet>.Instance.sendSwitchStatus(_gameObject, PVP_STATE.PVP_STATE_PREPARE_ATTACK, idList);
				}

				transferState(VO_STATE.IDLE);
			}
			else
			{
				transferState(VO_STATE.PREPARE_ATTACK, _chaseTarget);
			}
			return;
		}
		
		// Facing turns toward the target itself while the position moves toward _deltaPosition,
		// which may be the detour point.
		Quaternion ang = Quaternion.LookRotation(_chaseTarget.transform.position - _gameObject.transform.position, Vector3.up);
		_gameObject.transform.rotation = Quaternion.Slerp(_gameObject.transform.rotation, ang, Time.deltaTime*6);
		
		float moveSpeed = voStatusControll.getMoveSpeed();
		_gameObject.transform.position = Vector3.MoveTowards(_gameObject.transform.position, _deltaPosition, dt * moveSpeed);
		
		//chount attack cd in chaseing status
		LiveStatePrepareAttack libs = _gameObject.GetComponent<VoStatusControll>().stateMap[VO_STATE.PREPARE_ATTACK] as LiveStatePrepareAttack;
		// This needs stateMap to hold a LiveStatePrepareAttack under PREPARE_ATTACK, so that its
		// skill cooldown keeps advancing while chasing.
		libs.updateSkillCd(dt);
	}
	
	public override void exit ()
	{
		var animator = _gameObject.GetComponent<Animator>();
		if(animator != null)
		{
			animator.SetFloat(ActionUtil.ACTION_MOVE, 0);
		}
		//restore camera follow
		Singleton<OrcCameraManager>.Instance.enableCameraFollow(_gameObject);
	}
	
	public override void dieTarget (GameObject pDieTargetHero)
	{
		if(_gameObject == pDieTargetHero)
		{
			_gameObject = null;
		}
	}
	
	/// <summary>
	/// Fallback when no target remains. In scene 103, race 1 idles and other races move to their
	/// birth point; in the craft scene, all objects idle. Elsewhere the master goes back to
	/// pathing, race 1 idles, race 0 follows the master, and any other race gets no transition.
	/// </summary>
	private void transferState()
	{
		VoStatusControll voStatusControl = _gameObject.GetComponent<VoStatusControll>();
		if( SingletonUnity<LongExistManager>.Instance.getSceneId() == 103)
		{	if(voStatusControl.raceType == 1)
			{
				//monster
				transferState(new LiveStateIdle(_gameObject));
			}
			else
			{
				//player
				transferState(VO_STATE.MOVE_TO_BORN);
			}
		}
		else if( SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.CRAFT_ID)
		{
			transferState(VO_STATE.IDLE);
		}
		else
		{
			//master
			if(_gameObject == SingletonUnity<OrcBattleManager>.Instance.masterGo)
			{
				transferState(VO_STATE.PATHING);
			}
			else
			{
				if(voStatusControl.raceType == 1)
				{
					//monster
					transferState(new LiveStateIdle(_gameObject));
				}
				else if(voStatusControl.raceType == 0)
				{
					transferState(new LiveStateFollow(_gameObject, SingletonUnity<OrcBattleManager>.Instance.masterGo ));
				}
			}
		}
	}
}
