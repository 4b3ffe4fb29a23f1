/*
 * Holds battle data that lives across scene loads: the current scene id, which the battle states
 * compare with CRAFT_STAGE and ELITE_STAGE, the stage id, hero and enemy lists, and the t1 and t2
 * buffers. Setting T starts a fresh t1 and empties t2.
 */
using UnityEngine;
using System.Collections.Generic;

using game.module.battle;
public class LongExistManager : SingletonUnity<LongExistManager>
{
	private int _sceneId;
	public Dictionary<int, HeroTowerEndBean> endHeroInfoMap = new Dictionary<int, HeroTowerEndBean> ();
	private List<int> heroIds;
	private long t;

	public long T {
		
		get {
			return t;
		}
		// Every assignment, even of the same value, replaces t1 with a new BeanAttack1 and empties
		// t2, or creates t2 the first time.
		set {
			t = value;
			t1 = new BeanAttack1 ();
			if (t2 != null) {
				t2.Clear ();
			} else {
				t2 = new List<C2SC> ();
			}
		}
	}
	/*
	 * 战斗数据1接收
	 */

	public BeanAttack1 t1 {
	    get;
	    set;
	}
	
	public List<C2SC> t2 {
	    get;
	    set;
	}
	
	
	public bool isAutoFight { get; set; }
	
	private List<HeroCore> enemyList;
	private int stageId;
	
	void Awake()
	{
		// DontDestroyOnLoad keeps this object and its data through scene changes.
		DontDestroyOnLoad(gameObject);
		isAutoFight = false;
	}
	
	public int getSceneId() {
		return _sceneId;
	}
	
	public void setSceneId(int pId) {
		_sceneId = pId;
	}
	
	public List<int> getHeroIds() {
		return heroIds;
	}
	
	/// <summary>
	/// Sorts the given list in place and keeps that same list. The sort is by attack_distance in
	/// descending order, so distances 1, 5 and 3 end up ordered 5, 3, 1.
	/// </summary>
	public void setHeroIds(List<int> pIds) {
		heroIds = pIds;
		heroIds.Sort((int left, int right)=> { 
			OrcHeroModel lModel = CTable<int, OrcHeroModel, OrcHeroList>.Find(left);
			OrcHeroModel rModel = CTable<int, OrcHeroModel, OrcHeroList>.Find(right);
			//倒排，攻击距离远的先出手
			return -lModel.attack_distance.CompareTo(rModel.attack_distance);
		});
	}
	
	public int getStageId() {
		return stageId;
	}
	
	public void setStageId(int pStageId) {
		stageId = pStageId;
	}

	public List<HeroCore> EnemyList {
		get {
			return this.enemyList;
		}
		set {
			enemyList = value;
		}
	}
}
