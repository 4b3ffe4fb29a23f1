/*
 * Plays a knock-up hit: the object flies in an arc along the stored direction, and on landing it
 * spawns the hit effect, deals damageVal to each object that searchTargets returns within radius
 * 3, and pushes each one back from the attacker. vY starts at 8 in enter and drops by 20 per
 * second, so a landing can only be detected after about 0.4 seconds. Unless the object is dying by
 * then, it moves on to PREPARE_ATTACK against the same attacker.
 */
using System.Collections.Generic;
using UnityEngine;

public class LiveStateHurtPao : VisibleObjectState
{
	private GameObject _attacker;

	private float _damageTime;

	private string goName;

	private Vector3 _towardVec3;

	private float vY;

	private float vX;

	private int damageVal;

	private string hitFxStr;

	/// <summary>
	/// Stays 1 unless the object has a VoStatusControll; in that case the object's own raceType
	/// becomes the race searched on landing.
	/// </summary>
	private int targetRace = 1;

	public LiveStateHurtPao(GameObject myHero, GameObject attacker, Vector3 pTowardVec3, int pDamage, string pHitFxStr)
		: base(myHero)
	{
		_attacker = attacker;
		_towardVec3 = pTowardVec3;
		VoStatusControll component = myHero.GetComponent<VoStatusControll>();
		if (component != null)
		{
			targetRace = component.raceType;
		}
		damageVal = pDamage;
		hitFxStr = pHitFxStr;
	}

	public override void enter()
	{
		goName = _gameObject.name;
		Animator component = _gameObject.GetComponent<Animator>();
		if (component != null)
		{
			component.SetBool(ActionUtil.ACTION_HIT, true);
		}
		vY = 8f;
		vX = 3f;
	}

	public GameObject getAttacker()
	{
		return _attacker;
	}

	public override void update(float dt)
	{
		_damageTime += dt;
		if (vY < 0f && _gameObject.transform.position.y <= 0f)
		{
			_gameObject.transform.position = new Vector3(_gameObject.transform.position.x, 0f, _gameObject.transform.position.z);
			Object.Instantiate(Resources.Load(hitFxStr), _gameObject.transform.position, Quaternion.identity);
			List<GameObject> arrayList = OrcFindTargetManager.searchTargets(_gameObject.transform.position, targetRace, 3f);
			for (int i = 0; i < arrayList.Count; i++)
			{
				GameObject gameObject = arrayList[i];
				VoStatusControll component = gameObject.GetComponent<VoStatusControll>();
				component.decreaseHp(damageVal, _attacker, false);
				OrcSkillManager.beatBack(gameObject, _attacker);
			}

			if ((_gameObject.GetComponent<VoStatusControll>().voState as LiveStateDie) == null)
			{
				transferState(VO_STATE.PREPARE_ATTACK, _attacker);
			}
		}
		else
		{
			vY -= Time.deltaTime * 20f;
			// The upward part is vY/vX, which is 8/3 at the start, so the rise begins about 2.7
			// times as steep as the horizontal step of 3 units per second.
			Vector3 vector = (_towardVec3.normalized + vY / vX * new Vector3(0f, 1f, 0f)) * Time.deltaTime * 3f;
			_gameObject.transform.position += vector;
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
