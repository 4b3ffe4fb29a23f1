/*
 * Moves the object along the battle manager's waypoint list. On entry it gathers at the waypoint
 * after the nearest one, putting every other living race-0 object into LiveStateFollow and moving
 * each to a staggered slot behind that point. Once this object and all of them are in place, it
 * restores HP and SP in some scenes, releases the followers and walks on through the remaining
 * waypoints. In any frame where a race-1 object comes within alert distance, it switches to chase
 * instead, and on the first such switch it may turn the camera.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LiveStatePathing : VisibleObjectState
{
	private int pathIndex;

	public Vector3[] pathList;

	/// <summary>
	/// The waypoint where the group gathers, set in enter.
	/// </summary>
	public Vector3 adjustTargetPosition;

	/// <summary>
	/// True while the gathering phase runs; inside this class only enter turns it on.
	/// </summary>
	public bool isAdjustPosition;

	private bool hasAdjustMy;

	/// <summary>
	/// A latch so that finishing a gathering (restore, advance, release followers) runs only once.
	/// </summary>
	private bool beginAddSp;

	public Vector3 pathTowardVec3;

	public LiveStatePathing(GameObject pGo)
		: base(pGo)
	{
		pathIndex = 0;
		string wayPath = SingletonUnity<OrcBattleManager>.Instance.wayPath;
		pathList = SingletonUnity<OrcBattleManager>.Instance.pathVec3.ToArray();
	}

	public void retsetPathStart()
	{
		pathIndex = 0;
	}

	public override void enter()
	{
		if (_gameObject.animation != null)
		{
			_gameObject.animation.Stop();
			_gameObject.animation.CrossFade("Run");
		}
		else
		{
			Animator component = _gameObject.GetComponent<Animator>();
			if (component != null)
			{
				component.SetFloat(ActionUtil.ACTION_MOVE, 1f);
			}
		}
		// Past the end of the path, the index is clamped and no gathering is set up.
		if (pathIndex >= pathList.Length)
		{
			pathIndex = pathList.Length - 1;
			return;
		}
		// Only waypoints closer than 10 units count as nearest; if none is in range, pathIndex
		// keeps its current value.
		float num = 10f;
		for (int i = 0; i < pathList.Length; i++)
		{
			float num2 = Vector3.Distance(pathList[i], _gameObject.transform.position);
			if (num2 < num)
			{
				num = num2;
				pathIndex = i;
			}
		}
		// The group gathers at the waypoint after the nearest one, unless the nearest one is
		// already the last.
		if (pathIndex < pathList.Length - 1)
		{
			pathIndex++;
		}
		_gameObject.transform.position = new Vector3(_gameObject.transform.position.x, 0f, _gameObject.transform.position.z);
		adjustTargetPosition = pathList[pathIndex];
		// At the last waypoint, the facing comes from the segment that ends there; otherwise it
		// comes from the segment that starts there.
		if (pathIndex == pathList.Length - 1)
		{
			pathTowardVec3 = adjustTargetPosition - pathList[pathIndex - 1];
		}
		else
		{
			pathTowardVec3 = pathList[pathIndex + 1] - adjustTargetPosition;
		}
		isAdjustPosition = true;
		hasAdjustMy = false;
		beginAddSp = false;
	}

	/// <summary>
	/// Returns the first race-1 object in the set that is present, not dying and within alert
	/// distance, or null. Which match comes first depends on the set's iteration order.
	/// </summary>
	public GameObject searchTarget()
	{
		GameObject result = null;
		HashSet<GameObject> livingObjs = SingletonUnity<OrcBattleManager>.Instance.livingObjs.Get(1);
		VoStatusControll component = _gameObject.GetComponent<VoStatusControll>();
		float alertDistance = component.getAlertDistance();
		foreach (GameObject item in livingObjs)
		{
			if (!(item == null))
			{
				float num = Vector3.Distance(item.transform.position, _gameObject.transform.position);
				if (num <= alertDistance && (item.GetComponent<VoStatusControll>().voState as LiveStateDie) == null)
				{
					result = item;
					break;
				}
			}
		}
		return result;
	}

	public override void update(float dt)
	{
		GameObject gameObject = searchTarget();
		if (gameObject != null)
		{
			VoStatusControll component = gameObject.GetComponent<VoStatusControll>();
			int num;
			if (_gameObject.GetComponent<VoStatusControll>().raceType == 0)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			// The chase list holds every present, non-dying object of the opposite race, not only
			// the one that triggered the switch.
			HashSet<GameObject> hashSet = SingletonUnity<OrcBattleManager>.Instance.livingObjs.Get(num);
			ArrayList arrayList = new ArrayList();            

			foreach (GameObject item in hashSet)
			{
				if (!(item == null))
				{
					if ((item.GetComponent<VoStatusControll>().voState as LiveStateDie) != null)
					{
						continue;
					}
					
					arrayList.Add(item);
				}
			}
			transferState(new LiveStateChase(_gameObject, arrayList, true));
			MouseFollow_ForRPG_CSharp component2 = Camera.main.gameObject.GetComponent<MouseFollow_ForRPG_CSharp>();
			if (component2 != null)
			{
				// The camera turns by 90 degrees once per battle and only when the chapter id is
				// not 0, and the start tip is shown with it. isCameraRotate also gates the restore
				// in addHpAndSp.
				if (SingletonUnity<OrcBattleManager>.Instance.orcChapterModel.id != 0 && !SingletonUnity<OrcBattleManager>.Instance.isCameraRotate)
				{
					component2.RotateAngle -= 90f;
					SingletonUnity<OrcBattleManager>.Instance.isCameraRotate = true;
					if (SingletonUnity<PanelBattleScript>.Instance != null)
					{
						SingletonUnity<PanelBattleScript>.Instance.GameStartTipGo.SetActive(true);
					}
				}
			}
			return;
		}
		// Walking past the last waypoint ends pathing in a new idle state.
		if (pathIndex >= pathList.Length)
		{
			transferState(new LiveStateIdle(_gameObject));
			return;
		}
		VoStatusControll component3 = _gameObject.GetComponent<VoStatusControll>();
		if (isAdjustPosition)
		{
			// Gathering takes every other living race-0 object and sorts them by ascending attack
			// distance, so shorter-ranged ones get the slots nearest the gather point.
			HashSet<GameObject> hashSet2 = SingletonUnity<OrcBattleManager>.Instance.livingObjs.Get(0);
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject item2 in hashSet2)
			{
				if (item2 == null || item2 == _gameObject || (item2.GetComponent<VoStatusControll>().voState as LiveStateDie) != null)
				{
					continue;
				}
				
					list.Add(item2);
			}
			list.Sort((GameObject go1, GameObject go2) => go1.GetComponent<VoStatusControll>().getAttackDistance().CompareTo(go2.GetComponent<VoStatusControll>().getAttackDistance()));
			bool flag = true;
			for (int i = 0; i < list.Count; i++)
			{
					GameObject gameObject3 = list[i];
				    VoStatusControll component4 = gameObject3.GetComponent<VoStatusControll>();
					// Each ally is put into LiveStateFollow, led by this object, if it is not
					// already in that state.
					if ((component4.voState as LiveStateFollow) == null)
					{
						component4.voState.transferState(new LiveStateFollow(gameObject3, _gameObject));
					}
					LiveStateFollow liveStateFollow = component4.voState as LiveStateFollow;
					if (!liveStateFollow.isFinishAdjust)
					{
						// Slot i lies 1.3*(i+1) behind the gather point along the path and 1.4 to
						// one side, alternating sides. With the path heading along +z, ally 0 goes
						// to point + (1.4, 0, -1.3) and ally 1 goes to point + (-1.4, 0, -2.6).
						Vector3 vector = pathTowardVec3.normalized * 1.3f * (i + 1);
						Vector3 vector2 = Quaternion.Euler(new Vector3(0f, ((i + 1) % 2 == 0) ? (-90f) : 90f, 0f)) * pathTowardVec3.normalized * 1.4f;
						Vector3 vector3 = adjustTargetPosition - vector + vector2;
						if (Vector3.Distance(vector3, gameObject3.transform.position) < 0.1f)
						{
							liveStateFollow.endAdjust();
						}
						else
						{
							gameObject3.transform.position = Vector3.MoveTowards(gameObject3.transform.position, vector3, dt * component4.getMoveSpeed() * 1.5f);
							Quaternion b = Quaternion.LookRotation(vector3 - gameObject3.transform.position, Vector3.up);
							gameObject3.transform.rotation = Quaternion.Slerp(gameObject3.transform.rotation, b, dt * 4f);
						}
						// Any ally not yet finished clears flag, so the group completes only in a
						// frame where every ally had already reported done.
						flag = false;
					}
			}
			// Once this object is within 0.1 units, hasAdjustMy latches and its run animation
			// stops while it waits for the allies.
			if (!hasAdjustMy && Vector3.Distance(adjustTargetPosition, _gameObject.transform.position) > 0.1f)
			{
				Quaternion b2 = Quaternion.LookRotation(adjustTargetPosition - _gameObject.transform.position, Vector3.up);
				_gameObject.transform.rotation = Quaternion.Slerp(_gameObject.transform.rotation, b2, dt * 4f);
				_gameObject.transform.position = Vector3.MoveTowards(_gameObject.transform.position, adjustTargetPosition, dt * component3.getMoveSpeed() * 1.5f);
			}
			else
			{
				hasAdjustMy = true;
				Animator component5 = _gameObject.GetComponent<Animator>();
				if (component5 != null)
				{
					component5.SetFloat(ActionUtil.ACTION_MOVE, 0f);
				}
			}
			// When every ally and this object are in place, the group restores HP and SP, ends
			// gathering, aims at the next waypoint, lets the followers move on and restarts the
			// run animation.
			if (flag && hasAdjustMy && !beginAddSp)
			{
				beginAddSp = true;
				addHpAndSp(list);
				isAdjustPosition = false;
				pathIndex++;
				for (int j = 0; j < list.Count; j++)
				{
					GameObject gameObject4 = list[j];
					VoStatusControll component6 = gameObject4.GetComponent<VoStatusControll>();
					LiveStateFollow liveStateFollow2 = component6.voState as LiveStateFollow;
					liveStateFollow2.moveToward();
				}
				Animator component7 = _gameObject.GetComponent<Animator>();
				if (component7 != null)
				{
					component7.SetFloat(ActionUtil.ACTION_MOVE, 1f);
				}
			}
		}
		else
		{
			// Outside gathering, the object walks at a fixed 4 units per second regardless of its
			// move speed, and each waypoint it reaches advances the index.
			Vector3 vector4 = pathList[pathIndex];
			if (Vector3.Distance(vector4, _gameObject.transform.position) > 0.1f)
			{
				Quaternion b3 = Quaternion.LookRotation(vector4 - _gameObject.transform.position, Vector3.up);
				_gameObject.transform.rotation = Quaternion.Slerp(_gameObject.transform.rotation, b3, Time.deltaTime * 4f);
				_gameObject.transform.position = Vector3.MoveTowards(_gameObject.transform.position, vector4, dt * 4f);
			}
			else
			{
				pathIndex++;
			}
		}
		// Skill cooldowns keep ticking while pathing; frames that switch to chase or idle return
		// before reaching this.
		LiveStatePrepareAttack liveStatePrepareAttack = _gameObject.GetComponent<VoStatusControll>().stateMap[VO_STATE.PREPARE_ATTACK] as LiveStatePrepareAttack;
		liveStatePrepareAttack.updateSkillCd(dt);
	}

	private void addHpAndSp(List<GameObject> myGoList)
	{
		int sceneId = SingletonUnity<LongExistManager>.Instance.getSceneId();
		// Restores happen only in scene 103, or in scene 102 after the camera has turned, and they
		// cover the listed allies and this object.
		if ((sceneId == 102 && SingletonUnity<OrcBattleManager>.Instance.isCameraRotate) || sceneId == 103)
		{
				for (int i = 0; i < myGoList.Count; i++)
				{
					GameObject oneGo = myGoList[i];
					addOneHpAndSp(oneGo);
				}
				addOneHpAndSp(_gameObject);
		}
	}

	private void addOneHpAndSp(GameObject oneGo)
	{
		VoStatusControll component = oneGo.GetComponent<VoStatusControll>();
		// Nothing happens without heroBean, and only positive recovery values are applied.
		if (component.heroBean != null)
		{
			if (component.heroBean.hpRecovery > 0)
			{
				component.addHp(component.heroBean.hpRecovery);
			}
			if (component.heroBean.enRecovery > 0)
			{
				component.changeSp(component.heroBean.enRecovery);
			}
		}
	}

	private IEnumerator beginNextWave(float totalDelayTime, List<GameObject> myGoList)
	{
		yield return new WaitForSeconds(totalDelayTime);
	}

	public override void exit()
	{
	}
}
