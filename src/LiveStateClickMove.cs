/*
 * Walks an object to a clicked point at its move speed, then looks for opponents within 12 units.
 * If any living one is found, it starts a chase against all of them with auto switching; otherwise
 * it resumes pathing. The attack cooldown in the prepare-attack state ticks every frame
 * throughout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LiveStateClickMove : VisibleObjectState
{
	public LiveStateClickMove(GameObject myHero, Vector3 targetPosition):base(myHero)
	{
		endPosition = targetPosition;
	}
	
	public Vector3 endPosition{
		get;
		set;
	}
	
	public override void enter ()
	{
		// Both the legacy "Run" clip and the Animator move float are set, so either animation
		// setup shows running.
		if(_gameObject.animation != null)
		{
			_gameObject.animation.Stop();
			_gameObject.animation.CrossFade("Run");
		}
		Animator animator = _gameObject.GetComponent<Animator>();
		if(animator != null)
		{
			animator.SetFloat(ActionUtil.ACTION_MOVE, 1);
		}
	}
	
	public override void update(float dt)
	{
		// An exact comparison is enough, because MoveTowards lands on the target once the
		// remaining distance fits in one step.
		if(endPosition != _gameObject.transform.position)
		{
			float moveSpeed = _gameObject.GetComponent<VoStatusControll>().getMoveSpeed();
			_gameObject.transform.position = Vector3.MoveTowards(_gameObject.transform.position, endPosition, Time.deltaTime*moveSpeed);
		}
		else
		{
			VoStatusControll voStatus = _gameObject.GetComponent<VoStatusControll>();
			Vector3 refPos = _gameObject.transform.position;
			// Race 0 searches race 1; any other race searches race 0.
			int another_race_type = 0;
			if(voStatus.raceType == 0)
			{
				another_race_type = 1;
			}
			List<GameObject> queryList = OrcFindTargetManager.searchTargets(refPos,another_race_type, 12);
			ArrayList enemyList = new ArrayList();
			foreach(var target in queryList)
			{
				if(target.GetComponent<VoStatusControll>().voState is LiveStateDie)
				{
					//consider death state in search 
					continue;
				}
				enemyList.Add(target);
			}
			if(enemyList.Count == 0)
			{
				transferState(VO_STATE.PATHING);
			}
			else
			{
				transferState(new LiveStateChase(_gameObject, enemyList, true));
			}
		}
		//chount attack cd in chaseing status
		LiveStatePrepareAttack libs = _gameObject.GetComponent<VoStatusControll>().stateMap[VO_STATE.PREPARE_ATTACK] as LiveStatePrepareAttack;
		libs.updateSkillCd(dt);
	}
}
