/*
 * Decides which units a skill affects. The string overload reads a mode code, optionally followed
 * by a dash and one numeric parameter (angle, radius, distance or count), and picks from the
 * living units of the current scene's manager; the position overloads collect one race within a
 * flat radius. Most modes work on the side opposite the caster and overwrite the targetRace
 * argument from the caster's raceType. The preselected target is added first, and most modes
 * remove it again before adding their own picks, so the list can come back empty.
 */
using UnityEngine;
using System.Collections.Generic;

//OrcFindTargetEvent		//技能search target对象
//主要是用于寻找目标
public class OrcFindTargetManager {
	public OrcFindTargetManager() {
		
	}
	
	/// <summary>
	/// strs[0] selects the mode and strs[1], where a mode reads it, is its parameter; int.Parse
	/// throws on text that is not a whole number, while type_range_rect parses a float with
	/// invariant culture.
	/// </summary>
	public static List<GameObject> searchTargets(string targetType, GameObject mTarget, GameObject mMyObj, int targetRace){
		List<GameObject> targetObjs = new List<GameObject>(3);
		if(mTarget != null){
			targetObjs.Add(mTarget);
		}
		string[] strs = targetType.Split('-');
        int tempTargetType = int.Parse(strs[0]);
		// Keeps opponents within 10 of the caster whose direction lies less than strs[1] degrees
		// off the caster's forward. Example: 60 admits a unit 30 degrees to the side but not one
		// at 90, so the cone is twice the parameter wide. The preselected target is skipped
		// because it is already first.
		if(tempTargetType == OrcFindTargetEvent.type_scope){	//选定目标的扇形区域内的怪兽。
			if(mMyObj.GetComponent<VoStatusControll>().raceType == BattleUtils.RACE_PLAYER){
				targetRace = BattleUtils.RACE_ENEMY;
			}else{
				targetRace = BattleUtils.RACE_PLAYER;
            }
			HashSet<GameObject>livingObjs = getLivingObjs(targetRace);
			foreach(GameObject go in livingObjs){
				if(go == null){
					continue;
				}
				Vector3 targetDic = go.transform.position - mMyObj.transform.position;
				float angle = Mathf.Acos(Vector3.Dot(targetDic.normalized, (mMyObj.transform.forward.normalized)))*Mathf.Rad2Deg;
				if(angle < int.Parse(strs[1]) && targetDic.magnitude < 10){	//只有在扇形范围内只有
					if(go == mTarget){
						continue;
					}
					targetObjs.Add(go);
                }
            }
        } else if (tempTargetType == OrcFindTargetEvent.type_point) {	//选定目标的周围，以目标为圆心的范围的怪兽
			if(mMyObj.GetComponent<VoStatusControll>().raceType == BattleUtils.RACE_PLAYER){
				targetRace = BattleUtils.RACE_ENEMY;
			}else{
				targetRace = BattleUtils.RACE_PLAYER;
			}
			HashSet<GameObject>livingObjs = getLivingObjs(targetRace);
            foreach (GameObject go in livingObjs) {
				if(go == null){
					continue;
				}
				if (Vector3.Distance(go.transform.position, mTarget.transform.position) <= int.Parse(strs[1])) {//设定的半径范围
					if (go == mTarget) {//如果是选中的目标则除外
						continue;
					}
                    targetObjs.Add(go);
                }

            }
        } else if(tempTargetType == OrcFindTargetEvent.type_rect){//前方
			targetObjs.Remove(mTarget);
			if(mMyObj.GetComponent<VoStatusControll>().raceType == BattleUtils.RACE_PLAYER){
				targetRace = BattleUtils.RACE_ENEMY;
			}else{
				targetRace = BattleUtils.RACE_PLAYER;
			}
			HashSet<GameObject>livingObjs = getLivingObjs(targetRace);
			foreach(GameObject go in livingObjs){
				if(go == null || Vector3.Distance(go.transform.position, mMyObj.transform.position) > 12){
					continue;
				}
				targetObjs.Add(go);
            }
        }else if(tempTargetType == OrcFindTargetEvent.type_range_rect){//前方一定距离内
			targetObjs.Remove(mTarget);
			if(mMyObj.GetComponent<VoStatusControll>().raceType == BattleUtils.RACE_PLAYER){
				targetRace = BattleUtils.RACE_ENEMY;
			}else{
				targetRace = BattleUtils.RACE_PLAYER;
			}
			HashSet<GameObject>livingObjs = getLivingObjs(targetRace);
			foreach(GameObject go in livingObjs){
				if(go == null){
					continue;
				}
				if(Vector3.Distance(go.transform.position, mMyObj.transform.position) < float.Parse(strs[1], System.Globalization.CultureInfo.InvariantCulture)){
					targetObjs.Add(go);
				}
			}
        }else if(tempTargetType == OrcFindTargetEvent.type_self){//自己
			targetObjs.Remove(mTarget);
			HashSet<GameObject>livingObjs = getLivingObjs(mMyObj.GetComponent<VoStatusControll>().raceType);
			foreach(GameObject go in livingObjs){
				if(go == null){
					continue;
				}
				targetObjs.Add(go);
			}
		}else if(tempTargetType == OrcFindTargetEvent.type_random){//随机选择
			targetObjs.Remove(mTarget);
			HashSet<GameObject>livingObjs = getLivingObjs(mMyObj.GetComponent<VoStatusControll>().raceType);
			foreach(GameObject go in livingObjs){
				if(go == null){
					continue;
				}
				targetObjs.Add(go);
			}
			if(targetObjs.Count > 0){
				int ranTargetIndex = Random.Range(0, targetObjs.Count);
				GameObject randomTargetGo = targetObjs[ranTargetIndex];
				targetObjs.Clear();
				targetObjs.Add(randomTargetGo);
			}
		}else if(tempTargetType == OrcFindTargetEvent.type_oppo_center_closet){	//敌方最接近中心点的那个对象
			targetObjs.Remove(mTarget);
			if(mMyObj.GetComponent<VoStatusControll>().raceType == BattleUtils.RACE_PLAYER){
				targetRace = BattleUtils.RACE_ENEMY;
			}else{
				targetRace = BattleUtils.RACE_PLAYER;
			}
			float minDis = Vector3.Distance(mTarget.transform.position, mMyObj.transform.position);
			GameObject disGo = mTarget;
			HashSet<GameObject>livingObjs = getLivingObjs(targetRace);
			foreach(GameObject go in livingObjs){
				if(go == null){
					continue;
				}
				float tmpDis = Vector3.Distance(go.transform.position, mMyObj.transform.position);
				if(tmpDis < minDis){
					minDis = tmpDis;
					disGo = go;
				}
			}
			targetObjs.Add(disGo);
		}else if(tempTargetType == OrcFindTargetEvent.type_lose_blood){		//失血最高的我方人
			targetObjs.Remove(mTarget);
			int minHp = mMyObj.GetComponent<VoStatusControll>().myHp;
			GameObject minHpGo = mMyObj;
			HashSet<GameObject> livingObjs = getLivingObjs(mMyObj.GetComponent<VoStatusControll>().raceType);
			foreach(GameObject go in livingObjs){
				if(go == null){
					continue;
				}
				VoStatusControll vo = go.GetComponent<VoStatusControll>();
				int tmpMinHp = vo.myHp;
				int maxHp = vo.getMaxHp();
				if(tmpMinHp < minHp && tmpMinHp < maxHp){
					minHp = tmpMinHp;
					minHpGo = go;
				}
			}
			targetObjs.Add(minHpGo);
		}else if(tempTargetType == OrcFindTargetEvent.type_oppo_lose_blood){	//失血最高的敌人
			targetObjs.Remove(mTarget);
			if(mMyObj.GetComponent<VoStatusControll>().raceType == BattleUtils.RACE_PLAYER){
				targetRace = BattleUtils.RACE_ENEMY;
			}else{
				targetRace = BattleUtils.RACE_PLAYER;
			}
			int minHp = mTarget.GetComponent<VoStatusControll>().myHp;
			GameObject minHpGo = mTarget;
			HashSet<GameObject> livingObjs = getLivingObjs(targetRace);
			foreach(GameObject go in livingObjs){
				if(go == null || Vector3.Distance(go.transform.position, mMyObj.transform.position) > 10f){
					continue;
				}
				VoStatusControll vo = go.GetComponent<VoStatusControll>();
				int tmpMinHp = vo.myHp;
				int maxHp = vo.getMaxHp();
				if(tmpMinHp < minHp && tmpMinHp < maxHp){
					minHp = tmpMinHp;
					minHpGo = go;
				}
			}
			targetObjs.Add(minHpGo);
		}else if(tempTargetType == OrcFindTargetEvent.type_oppo_attack_distance_far){	//射程最远的敌人
			targetObjs.Remove(mTarget);
			if(mMyObj.GetComponent<VoStatusControll>().raceType == BattleUtils.RACE_PLAYER){
				targetRace = BattleUtils.RACE_ENEMY;
			}else{
				targetRace = BattleUtils.RACE_PLAYER;
			}
			float maxAtkDistance = mTarget.GetComponent<VoStatusControll>().heroModel.attack_distance;
			GameObject disGo = mTarget;
			HashSet<GameObject>livingObjs = getLivingObjs(targetRace);
			foreach(GameObject go in livingObjs){
				if(go == null || Vector3.Distance(go.transform.position, mMyObj.transform.position) > 10f){
					continue;
				}
				float tmpMinHp = go.GetComponent<VoStatusControll>().heroModel.attack_distance;
				if(tmpMinHp > maxAtkDistance){
					maxAtkDistance = tmpMinHp;
					disGo = go;
				}
			}
			targetObjs.Add(disGo);
		}else if(tempTargetType == OrcFindTargetEvent.type_oppo_random_omit){//除了目标敌人的随机3个敌人
			targetObjs.Remove(mTarget);
			if(mMyObj.GetComponent<VoStatusControll>().raceType == BattleUtils.RACE_PLAYER){
				targetRace = BattleUtils.RACE_ENEMY;
			}else{
				targetRace = BattleUtils.RACE_PLAYER;
			}
			HashSet<GameObject> livingObjs = getLivingObjs(targetRace);
			List<GameObject>allObjs = new List<GameObject>();
			GameObject randomTargetGo = null;
			foreach(GameObject go in livingObjs){
				if(go == null || Vector3.Distance(go.transform.position, mMyObj.transform.position) > 12f){
					continue;
				}
				allObjs.Add(go);
			}
			if(allObjs.Count > 0){
				int randomIndex = Random.Range(0, allObjs.Count);
				randomTargetGo = allObjs[randomIndex];
				
			}
			if(randomTargetGo != null){
				targetObjs.Add(randomTargetGo);
			}
			if(strs.Length == 2){	//只要3个人的范围人
				foreach(GameObject go in allObjs){
					if(Vector3.Distance(go.transform.position, randomTargetGo.transform.position) <= int.Parse(strs[1]) && go != randomTargetGo){
						targetObjs.Add(go);
					}
				}
			}
		}else if(tempTargetType == OrcFindTargetEvent.type_oppo_random){	//随机3个敌人
			targetObjs.Remove(mTarget);
			if(mMyObj.GetComponent<VoStatusControll>().raceType == BattleUtils.RACE_PLAYER){
				targetRace = BattleUtils.RACE_ENEMY;
			}else{
				targetRace = BattleUtils.RACE_PLAYER;
			}
			HashSet<GameObject> livingObjs = getLivingObjs(targetRace);
			List<GameObject>allObjs = new List<GameObject>();
			foreach(GameObject go in livingObjs){
				if(go == null || Vector3.Distance(go.transform.position, mMyObj.transform.position) > 10f){
					continue;
				}
				allObjs.Add(go);
			}
			for(int i = int.Parse(strs[1]); i > 0 && allObjs.Count > 0; i--){
				int randomIndex = Random.Range(0, allObjs.Count);
				GameObject tmpGo = allObjs[randomIndex];
				targetObjs.Add(tmpGo);
				allObjs.Remove(tmpGo);
			}
		}else if(tempTargetType == OrcFindTargetEvent.type_hurt_distance_far){	//最接近目标对象攻击距离的另一个敌人
			targetObjs.Remove(mTarget);
			if(mMyObj.GetComponent<VoStatusControll>().raceType == BattleUtils.RACE_PLAYER){
				targetRace = BattleUtils.RACE_ENEMY;
			}else{
				targetRace = BattleUtils.RACE_PLAYER;
			}
			HashSet<GameObject> livingObjs = getLivingObjs(targetRace);
			float minDis = Vector3.Distance(mMyObj.transform.position, mTarget.transform.position);
			GameObject disGo = mTarget;
			foreach(GameObject go in livingObjs){
				if(go == null || Vector3.Distance(go.transform.position, mMyObj.transform.position) > 10f){
					continue;
				}
				float tmpDis = Vector3.Distance(mMyObj.transform.position, go.transform.position);
				if(tmpDis > minDis){
					minDis = tmpDis;
					disGo = go;
				}
			}
			// Units are added only in this branch: every opponent within strs[1] of the pick,
			// including the pick itself at distance zero.
			if(strs.Length == 2){	//只要3个人的范围人
				int range = int.Parse(strs[1]);
				foreach(GameObject go in livingObjs){
					if(go == null){
						continue;
					}
					if(Vector3.Distance(go.transform.position, disGo.transform.position) <= range){
						targetObjs.Add(go);
					}
				}
			}
		}else if(tempTargetType == OrcFindTargetEvent.type_oppo_and_center_hp_most){	//血最多的敌人
			targetObjs.Remove(mTarget);
			if(mMyObj.GetComponent<VoStatusControll>().raceType == BattleUtils.RACE_PLAYER){
				targetRace = BattleUtils.RACE_ENEMY;
			}else{
				targetRace = BattleUtils.RACE_PLAYER;
			}
			HashSet<GameObject> livingObjs = getLivingObjs(targetRace);
			float maxHp = mTarget.GetComponent<VoStatusControll>().myHp;
			GameObject hpGo = mTarget;
			foreach(GameObject go in livingObjs){
				if(go == null || Vector3.Distance(go.transform.position, mMyObj.transform.position) > 10f){
					continue;
				}
				float tmpMaxHp = go.GetComponent<VoStatusControll>().myHp;
				if(tmpMaxHp > maxHp){
					maxHp = tmpMaxHp;
					hpGo = go;
				}
			}
			targetObjs.Add(hpGo);
		}else if(tempTargetType == OrcFindTargetEvent.type_owner_all){
			targetObjs.Remove(mTarget);
			targetObjs.Add(mMyObj);
		}else if(tempTargetType == OrcFindTargetEvent.type_lowSp){	//自己方的怒气最低的woman
			targetObjs.Remove(mTarget);
			HashSet<GameObject> livingObjs = getLivingObjs(mMyObj.GetComponent<VoStatusControll>().raceType);
			int minSp = mMyObj.GetComponent<VoStatusControll>().mySp;
			GameObject tmpGo = mMyObj;
			foreach(GameObject go in livingObjs){
				if(go == null){
					continue;
				}
				int tmpSp = go.GetComponent<VoStatusControll>().mySp;
				if(tmpSp < minSp){
					minSp = tmpSp;
					tmpGo = go;
				}
			}
			targetObjs.Add(tmpGo);
		}
		else if(tempTargetType == OrcFindTargetEvent.type_owner_and_center_losemost_blood)
		{
			targetObjs.Remove(mTarget);
			int minHp = mMyObj.GetComponent<VoStatusControll>().myHp;
			GameObject minHpGo = mMyObj;
			HashSet<GameObject> livingPlayerObjs = getLivingObjs(0);
			//优先找玩家方的掉血大于0,最多的角色
			foreach(GameObject go in livingPlayerObjs){
				if(go == null){
					continue;
				}
				VoStatusControll vo = go.GetComponent<VoStatusControll>();
               
				if (vo.myHp > 0 && vo.myHp < minHp)
				{
					minHpGo = go;
                    //取其中掉血最多的一个
				    minHp = vo.myHp;
				}
			}
			HashSet<GameObject> livingObjs = getLivingObjs(BattleUtils.RACE_ENEMY);
			foreach (GameObject go in livingObjs)
			{
				if (go == null || Vector3.Distance(go.transform.position, mMyObj.transform.position)>12f)
				{
					continue;
				}
				VoStatusControll vo = go.GetComponent<VoStatusControll>();

				if (vo.myHp > 0 && vo.myHp < minHp)
				{
					minHpGo = go;
				    minHp = vo.myHp;
				
				}
			}

			targetObjs.Add(minHpGo);
		}
		return targetObjs;
	}
	
	/// <summary>
	/// Distance is measured on the x-z plane, ignoring height, with a strict bound; units in any
	/// state are included.
	/// </summary>
	public static List<GameObject> searchTargets(Vector3 startPosition, int raceType, float radius){
		List<GameObject> targetObjs = new List<GameObject>(3);
		HashSet<GameObject>livingObjs = getLivingObjs(raceType);
		foreach(GameObject go in livingObjs){
			if(go == null){
				continue;
			}
			if(Vector2.Distance(new Vector2(startPosition.x, startPosition.z), new Vector2(go.transform.position.x, go.transform.position.z)) < radius){
				targetObjs.Add(go);
			}
		}
		return targetObjs;
	}
	
	/// <summary>
	/// Also drops units whose VoStatusControll is in LiveStateDie, even though they are still in
	/// the living table.
	/// </summary>
	public static List<GameObject> searchLiveTargets(Vector3 startPosition, int raceType, float radius){
		List<GameObject> targetObjs = new List<GameObject>(3);
		HashSet<GameObject>livingObjs = getLivingObjs(raceType);
		foreach(GameObject go in livingObjs){
			if(go == null || go.GetComponent<VoStatusControll>().voState is LiveStateDie){
				continue;
			}
			if(Vector2.Distance(new Vector2(startPosition.x, startPosition.z), new Vector2(go.transform.position.x, go.transform.position.z)) < radius){
				targetObjs.Add(go);
			}
		}
		return targetObjs;
	}
	
	/// <summary>
	/// Selects the living-unit table by scene id: PvP data, the craft scene, or the regular battle
	/// manager otherwise.
	/// </summary>
	public static HashSet<GameObject> getLivingObjs(int raceType){
		if(LongExistManager.Instance.getSceneId() == ConstGame.PVP_ID){
			return PvpDataManager.Instance.livingObjs.Get(raceType);
		}else if(LongExistManager.Instance.getSceneId() == ConstGame.CRAFT_ID){
			return CraftManager.Instance.livingObjs.Get(raceType);
		}else{
			return OrcBattleManager.Instance.livingObjs.Get(raceType);
		}
	}
	
}
