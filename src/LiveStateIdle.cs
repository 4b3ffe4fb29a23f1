/*
 * Idle behaviour that watches for enemies: each frame it collects the living, non-dying objects of
 * the opposite race within the object's alert distance. As soon as one exists, it switches to
 * LiveStateChase with that list. It also hands the same list to idle allies of its own race within
 * 8 units, so a whole group wakes together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LiveStateIdle : VisibleObjectState
{
	public LiveStateIdle(GameObject pGo)
		: base(pGo)
	{
	}

	public ArrayList searchTarget()
	{
		ArrayList arrayList = new ArrayList();
		int num;
		if (_gameObject.GetComponent<VoStatusControll>().raceType == 0)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		// Race 0 looks for race 1, and every other race looks for race 0. A missing set returns
		// null, which update treats like an empty list.
		HashSet<GameObject> livingObjs = OrcFindTargetManager.getLivingObjs(num);
		if (livingObjs == null)
		{
			return null;
		}
		VoStatusControll component = _gameObject.GetComponent<VoStatusControll>();
		float alertDistance = component.getAlertDistance();
		foreach (GameObject item in livingObjs)
		{
			if (!(item == null))
			{
				float num2 = Vector3.Distance(item.transform.position, _gameObject.transform.position);
				if (num2 <= alertDistance && (item.GetComponent<VoStatusControll>().voState as LiveStateDie) == null)
				{
					arrayList.Add(item);
				}
			}
		}
		return arrayList;
	}

	public override void enter()
	{
		if (_gameObject.animation != null)
		{
			_gameObject.animation.Stop();
			_gameObject.animation.CrossFade("Idle");
		}

		Animator component = _gameObject.GetComponent<Animator>();
		if (component != null)
		{
			component.SetFloat(ActionUtil.ACTION_MOVE, 0f);
		}
	}

	public override void update(float dt)
	{
		ArrayList arrayList = searchTarget();
		if (arrayList == null || arrayList.Count <= 0)
		{
			return;
		}
		
		transferState(new LiveStateChase(_gameObject, arrayList, true));
		HashSet<GameObject> hashSet = SingletonUnity<OrcBattleManager>.Instance.livingObjs.Get(_gameObject.GetComponent<VoStatusControll>().raceType);
		foreach (GameObject item in hashSet)
		{
			// Missing, dying and farther-than-8 allies are skipped, and only allies still in
			// LiveStateIdle are switched, so allies that are already chasing keep their targets.
			if (item == null || (item.GetComponent<VoStatusControll>().voState as LiveStateDie) != null || !(Vector3.Distance(_gameObject.transform.position, item.transform.position) <= 8f))
			{
				continue;
			}
			if ((item.GetComponent<VoStatusControll>().voState as LiveStateIdle) != null)
			{
				item.GetComponent<VoStatusControll>().voState.transferState(new LiveStateChase(item, arrayList, true));
			}
		}
	}

	public override void exit()
	{
	}
}
