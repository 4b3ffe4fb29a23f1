/*
 * Builds a tower-climb battle in one `start` call. It loads the stage row, map and waypoint path,
 * then spawns the player's heroes, using stored tower HP and energy when present. It picks a
 * master that the camera follows and sets up the camera from the stage config. It then spawns
 * living enemies, sorted by attack distance, at configured slots. Last it opens the battle UI and
 * marks the battle in progress. One `race_uuid` counter numbers heroes and then enemies, so ids
 * never collide within the battle.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using game.module.battle;

/// <summary>
/// 爬塔GamePlay相关处理
/// </summary>
public class TowerGamePlay : OrcGamePlay {
		

		public TowerGamePlay(OrcBattleManager pBattleMng):base(pBattleMng){
		}
		
		#region implemented abstract members of GamePlay
		
		/// <summary>
		/// `gamePlayId` is the key into the stage table; every later step reads its fields from
		/// that row.
		/// </summary>
		public override void  start (int gamePlayId)
		{
				//--加载场景--
				OrcStageModel oneStageData = CTable<int,OrcStageModel,OrcStageList>.Find(gamePlayId);
				_battleManager.camera_set = oneStageData.camera_set;
				_battleManager.orcStageModel = oneStageData;
				//load map
				UnityEngine.Object mapObj = Resources.Load(oneStageData.map_name);
				GameObject scene = UnityEngine.Object.Instantiate(mapObj) as GameObject;	
				//如果场景有自定义的跟随摄像机，则启用	
				Transform follow_camera =  scene.transform.Find("follow_camera");
				// The map's own camera, if any, is attached under the main camera with zero offset
				// so it moves with the view.
				if(follow_camera!=null){
					follow_camera.rotation = Quaternion.Euler(Vector3.zero);
					follow_camera.gameObject.transform.parent = Camera.main.gameObject.transform;
					follow_camera.localPosition = Vector3.zero;
				}
				//load way
				UnityEngine.Object wayObj = Resources.Load(oneStageData.way_path);
				GameObject waypath = (GameObject)UnityEngine.Object.Instantiate(wayObj,Vector3.zero,Quaternion.identity);
				// The path's nodes are kept on the manager; the hero placement below reads its
				// first two nodes.
				_battleManager.pathVec3 = waypath.GetComponent<iTweenPath>().nodes;
				_battleManager.wayPath = "path";
				_battleManager.uiSkillList = new List<HeroAndSkill>();
				_battleManager.enemyUiSkills = new List<HeroAndSkill>();
				//generate my heroes
				List<int> heroIds =  SingletonUnity<LongExistManager>.Instance.getHeroIds();
				HashSet<GameObject> livingSet ;
				livingSet = new HashSet<GameObject>();		
				//生成位置和战场对象绑定
				_battleManager.livingObjs.Bind((int)BattleOrcType.MY_RACE,livingSet);		
				
				GameObject master = null;
				// The master is the hero with the smallest attack_distance; the first hero is taken
				// while none is chosen, so one with 8 or more can lead too.
				float minAttackDis = 8f;
				// Shared with the enemy loop: with 3 heroes, they get 1 to 3 and the first enemy
				// gets 4.
				int race_uuid = 1;
				// `born_position` is "x_y"; the second value is used as the world z coordinate.
				string[] mapBornPosStrArr = oneStageData.born_position.Split(new char []{'_'});
				float x = float.Parse(mapBornPosStrArr[0], System.Globalization.CultureInfo.InvariantCulture);
				float y = float.Parse( mapBornPosStrArr[1], System.Globalization.CultureInfo.InvariantCulture);
				for (int i = 0; i < heroIds.Count; i ++) {	
						int heroId = heroIds [i];
						OrcHeroModel oneHeroModel = CTable<int,OrcHeroModel,OrcHeroList>.Find (heroId);
						UnityEngine.Object hero = Resources.Load (oneHeroModel.model);
						// Spawned at the origin; `initMyGoPosition` repositions the whole group
						// after the loop.
						GameObject one = UnityEngine.Object.Instantiate (hero, new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
						one.tag = "race_my";
						VoStatusControll vo = one.AddComponent<VoStatusControll> ();
						vo.OwnPlayerId = NetData.mPlayerData.mID;
						vo.heroModel = oneHeroModel;
						vo.raceType = 0;
						vo.uuid = race_uuid ++;
						vo.skillIndex = 0;
						//initialize skill order
						initSkillOrder (oneHeroModel, vo);
						if (master == null || oneHeroModel.attack_distance < minAttackDis) {
								minAttackDis = oneHeroModel.attack_distance;
								master = one;
						}
						HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHeroCore (heroId);
						vo.heroCore = heroCore;
						OrcHeroBean bean = genereateHeroBean (oneHeroModel, heroCore);
						vo.heroBean = bean;
						IOHeroCost heroCost = Singleton<TowerMapCore>.Instance.GetIOHeroCost(heroId);
						// A stored cost entry means the hero fought earlier on this tower. Its HP
						// is read as parts per thousand of full HP: `left_hp` 500 with `bean.hp`
						// 2000 gives 1000.
						if(heroCost!=null)
						{
							//爬塔活动有自定义的血量百分比和能量值
							vo.myHp = heroCost.left_hp*bean.hp/1000;
							// Stored energy replaces init_sp.
							vo.mySp = heroCost.left_energy;
						}
						else
						{
							vo.myHp = bean.hp;
							vo.mySp = bean.init_sp;
						}
				
						
						livingSet.Add (one);
						SingletonUnity<OrcBattleManager>.Instance.myBaseInfoList.Add(new HeroSimpleInfoBean(vo.uuid,heroId,heroCore.mLevel,heroCore.mQuality,heroCore.mStar));
				}
				//重置出生位置
				initMyGoPosition(livingSet,master,new Vector3(x,0,y),_battleManager.pathVec3[1]-_battleManager.pathVec3[0]);
				_battleManager.masterGo = master;
						
				//创建摄像机
				string camera_setStr = oneStageData.camera_set;
				// `camera_set` holds eight underscore-separated numbers, in this order: zoom
				// speed, move speed, rotate speed, rotate angle, distance, view angle, shake
				// intensity and count.
				string[] cameraArray = camera_setStr.Split (new char[]{'_'});
				MouseFollow_ForRPG_CSharp mf = Camera.main.gameObject.AddComponent<MouseFollow_ForRPG_CSharp> ();
				mf.target = _battleManager.masterGo;
				mf.ZoomSpeed = float.Parse (cameraArray [0], System.Globalization.CultureInfo.InvariantCulture);	
				mf.MovingSpeed = float.Parse (cameraArray [1], System.Globalization.CultureInfo.InvariantCulture);
				mf.RotateSpeed = float.Parse (cameraArray [2], System.Globalization.CultureInfo.InvariantCulture);
				mf.RotateAngle = float.Parse (cameraArray [3], System.Globalization.CultureInfo.InvariantCulture);
				mf.distance = float.Parse (cameraArray [4], System.Globalization.CultureInfo.InvariantCulture);
				mf.ViewAngle = float.Parse (cameraArray [5], System.Globalization.CultureInfo.InvariantCulture);
				mf.shakeIntensity = float.Parse (cameraArray [6], System.Globalization.CultureInfo.InvariantCulture);
				mf.count = float.Parse (cameraArray [7], System.Globalization.CultureInfo.InvariantCulture);
						
				//初始化AI
				foreach (GameObject one in livingSet) {	
						initStatus (one);
				}
						
				HashSet<GameObject> enemySet ;
				enemySet = new HashSet<GameObject>();				
				//生成位置和战场对象绑定
				_battleManager.livingObjs.Bind((int)BattleOrcType.ENEMY_RACE,enemySet);
				List<HeroCore> enemyHeroes = SingletonUnity<LongExistManager>.Instance.EnemyList;
				//按照攻击距离配置有小到大的顺序出怪
				enemyHeroes.Sort(delegate(HeroCore hero1,HeroCore hero2) {
					OrcHeroModel heroModel1 = CTable<int,OrcHeroModel,OrcHeroList>.Find(hero1.monsterModel.id>0?hero1.monsterModel.hero:hero1.mProtoId);
					OrcHeroModel heroModel2 = CTable<int,OrcHeroModel,OrcHeroList>.Find(hero2.monsterModel.id>0?hero2.monsterModel.hero:hero2.mProtoId);
					return heroModel1.attack_distance.CompareTo(heroModel2.attack_distance);
				});
				string[] enemyPosition = oneStageData.enemy_position.Split (new string[] { "|" }, StringSplitOptions.None);
				int index = 0;
				foreach (HeroCore heroCore in enemyHeroes)
				{
						// Dead enemies are skipped without advancing `index`, so the next living
						// one takes the free slot. `enemy_position` needs one "|" entry per living
						// enemy.
						if(heroCore.attribute[AttributeType.Hp]<=0)
						{
							continue;
						}
						//在目标配置位置生成怪物
						string aOnePosition = enemyPosition[index];
						string[] aOnePositionArr = aOnePosition.Split (new char[]{'_'});
						float enemyx = float.Parse (aOnePositionArr[0], System.Globalization.CultureInfo.InvariantCulture );
						float enemyy = float.Parse(aOnePositionArr[1], System.Globalization.CultureInfo.InvariantCulture);
						OrcHeroModel oneHeroModel = CTable<int,OrcHeroModel,OrcHeroList>.Find (heroCore.monsterModel.id>0?heroCore.monsterModel.hero:heroCore.mProtoId);
						OrcHeroBean enemyBean = new OrcHeroBean();
						MonsterModel monsterModel = new MonsterModel();
						// Enemies with monster id 0 get stats built from their core. Monsters keep
						// an empty bean and instead get their MonsterModel row.
						if(heroCore.monsterModel.id ==0)
						{
								enemyBean = genereateHeroBean (oneHeroModel, heroCore);
						}
						else
						{
								monsterModel = CTable<int,MonsterModel,MonsterList>.Find(heroCore.monsterModel.id);
						}
						UnityEngine.Object myObj = Resources.Load (oneHeroModel.model);
						GameObject enemy = UnityEngine.Object.Instantiate (myObj, new Vector3 (enemyx, 0, enemyy), Quaternion.identity) as GameObject;
						enemy.tag = "race_enemy";
						VoStatusControll voAi = enemy.AddComponent<VoStatusControll> ();
						voAi.heroModel = oneHeroModel;
						voAi.heroBean = enemyBean;
						voAi.monsterModel = monsterModel;
						voAi.heroCore = heroCore;
						voAi.raceType = 1;
						voAi.uuid = race_uuid ++;
						voAi.skillIndex = 0;
						//initialize skill order
						initSkillOrder (oneHeroModel, voAi);
						initStatus (enemy);
						// Current HP keeps the stored ratio: max HP 3000 with attribute Hp 400 of
						// HpMax 1200 gives 1000.
						voAi.myHp = (int)(voAi.getMaxHp() * heroCore.attribute[AttributeType.Hp] / heroCore.attribute[AttributeType.HpMax]);
						voAi.mySp = (int)(heroCore.attribute[AttributeType.Energy]);
						//增加到战场上
						enemySet.Add (enemy);
						index ++;
						// Same id choice as the sort and the model lookup above.
						int enemyHeroId = heroCore.monsterModel.id > 0 ? heroCore.monsterModel.hero : heroCore.mProtoId;
						SingletonUnity<OrcBattleManager>.Instance.enemyBaseInfoList.Add(new HeroSimpleInfoBean(voAi.uuid,enemyHeroId,heroCore.mLevel,heroCore.mQuality,heroCore.mStar));
				}
						//UI
						SingletonUnity<OrcUiManager>.Instance.battle ();
						// A value of 1 switches the battle panel into auto fight at once.
						if (oneStageData.is_auto_skill == 1) {
								//直接打开自动战斗
								SingletonUnity<PanelBattleScript>.Instance.forceAutoFight ();
						}
						//播放背景音乐
						OrcAudioManager.Instance.PlayMusic (400);
	            // --initialize data --            
	            if (_battleManager.battleStatus == BattleStatus.NOTSTART) {
	                _battleManager.battleStatus = BattleStatus.PROGRESS;
	            }
		}


		#endregion
}
