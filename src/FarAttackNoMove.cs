/*
 * Plays a skill with no travelling projectile. enter starts the animation; update then moves
 * through CAST_SKILL, CAST_SKILL_EFFECT and TARGET_EXPLOSION, each step set by how far the
 * attacker's animation has played. Entering TARGET_EXPLOSION spawns hit effects on every searched
 * target. About 0.2 seconds later, a single pass applies damage, energy, buffs, energy steal and
 * healing based on damage dealt. Three seconds after the explosion, or on interrupt, the hit
 * effects and bullet are destroyed and exit is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class FarAttackNoMove : FarAttackFlow 
{
	private Vector3 moveToward;
	private HashSet<int> doAttackList;
	/// <summary>
	/// Every hit effect spawned in TARGET_EXPLOSION; explosionGo keeps only the last one, so
	/// cleanup goes through this set.
	/// </summary>
	private HashSet<GameObject> _hitFxSet;
	
	/// <summary>
	/// Ensures the damage pass in TARGET_EXPLOSION runs once, even though that state is updated for
	/// about three seconds.
	/// </summary>
	private bool doAttack = false;
	
	private int _targetRace;

	public FarAttackNoMove (GameObject pAttacker, GameObject pAttackee, OrcSkillModel skillModel, int skillLevel) 
		: base(pAttacker, pAttackee, skillModel, skillLevel)
	{

	}

	public override void enter()
	{
		Animator animator = mAttacker.GetComponent<Animator>();
		if (animator != null) {
			ActionUtil.PlayAction(animator, _skillModel);
		}
		
		// Called before the sets below are created, which works only because the CAST_SKILL case
		// touches neither set.
		switchStatus(AttackFlowStatus.CAST_SKILL);
		
		doAttackList = new HashSet<int>();
		_hitFxSet = new HashSet<GameObject>();
		
		_targetRace = mAttackee.GetComponent<VoStatusControll>().raceType;
	}
	
	public override void switchStatus(AttackFlowStatus targetStatus)
	{
		mFlowStatus = targetStatus;
		_elapseTime = 0;
		switch (targetStatus) {
			case AttackFlowStatus.CAST_SKILL:
				break;
		case AttackFlowStatus.CAST_SKILL_EFFECT:
				if (_skillModel.start_fx.Length > 0) {
					startFxGo = (GameObject)GameObject.Instantiate (Resources.Load (_skillModel.start_fx), mAttacker.transform.position, Quaternion.identity);

					// skeleton_path is "bone|x|y|z": the effect is parented to the named child of
					// the attacker and offset locally. For example, a value of "bone|0|1.5|0"
					// gives a local position of (0, 1.5, 0). Parsing uses the invariant culture so
					// that "1.5" reads the same in any locale.
					if (_skillModel.skeleton_path.Length > 0) {
						string[] paramarray = _skillModel.skeleton_path.Split ('|');
						string bone = paramarray [0];
						string x = paramarray [1];
						string y = paramarray [2];
						string z = paramarray [3];

						Transform rtrans = mAttacker.transform.Find (bone);
						startFxGo.transform.parent = rtrans;
						startFxGo.transform.localPosition = new Vector3 (float.Parse(x, System.Globalization.CultureInfo.InvariantCulture), float.Parse(y, System.Globalization.CultureInfo.InvariantCulture), float.Parse(z, System.Globalization.CultureInfo.InvariantCulture));
					}
				}
				_elapseTime = 0;
				break;
			case AttackFlowStatus.BULLET_FLY:
				if (startFxGo != null) {
					GameObject.Destroy(startFxGo);
				}
				GameObject moveFxGo = (GameObject)GameObject.Instantiate (Resources.Load (_skillModel.move_fx), mAttacker.transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
				moveToward = mAttackee.transform.position - mAttacker.transform.position;
	
				bulletTransform = moveFxGo.transform;
				moveFxGo.transform.forward = moveToward;
				_elapseTime = 0;
				break;
			case AttackFlowStatus.TARGET_EXPLOSION:
				if (startFxGo != null) {
					GameObject.Destroy(startFxGo);
				}
				
				// One hit effect per target. hit_fx is "path" or "path|hit", where hit is passed
				// with the avatar's height to getHitPosition to lift the effect; targets without
				// AvatarBase get height 0.
				List<GameObject> targets = OrcFindTargetManager.searchTargets (_skillModel.target_type, mAttackee, mAttacker, _targetRace);
				foreach (GameObject go in targets) {
					if (_skillModel.hit_fx.Length > 0) {
						string[] paramarray = _skillModel.hit_fx.Split ('|');
						string path = paramarray [0];
						int hit = 0;
						if (paramarray.Length == 2) {
							hit = int.Parse(paramarray [1]);
						}
						float height = 0.0f;
						AvatarBase ab = go.GetComponent<AvatarBase>();
						if (ab != null) {
							height = OrcSkillManager.getHitPosition(hit, ab.height);
						}
						explosionGo = (GameObject)GameObject.Instantiate (Resources.Load (path), go.transform.position + new Vector3(0, height, 0), Quaternion.identity);
						_hitFxSet.Add(explosionGo);
					}
				}
				
				_elapseTime = 0;
				break;
			case AttackFlowStatus.FINISH:
				if (_hitFxSet.Count > 0) {
					foreach (GameObject go in _hitFxSet) {
						GameObject.Destroy(go);
					}
					_hitFxSet.Clear();
				}
			
				if (bulletTransform != null) {
					GameObject.Destroy(bulletTransform.gameObject);
				}
				exit();
				break;
			case AttackFlowStatus.INTERRUPT:
				if (startFxGo != null) {
					GameObject.Destroy(startFxGo);
				}
			
				if (bulletTransform != null) {
					GameObject.Destroy(bulletTransform.gameObject);
				}
			
				if (_hitFxSet.Count > 0) {
					foreach (GameObject go in _hitFxSet) {
						GameObject.Destroy(go);
					}
					_hitFxSet.Clear();
				}
				exit();
				break;
				
		}
	}
	
	public override void update()
	{
		_sumElapseTime += Time.deltaTime;
		// A missing attacker or attackee, or more than 10 seconds in total, interrupts the flow.
		if (mAttackee == null || mAttacker == null || _sumElapseTime > 10f) {
			switchStatus(AttackFlowStatus.INTERRUPT);
			return;
		}

		switch (mFlowStatus) {
			case AttackFlowStatus.CAST_SKILL:
				Animator animator = mAttacker.GetComponent<Animator>();
				AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
				// The start effect appears at half the skill's delay, for example at
				// normalizedTime 0.25 when delay is 0.5.
				if (stateInfo.IsName("Base Layer." + ActionUtil.getActionById(_skillModel.action_index)) 
					&& stateInfo.normalizedTime >= _skillModel.delay / 2f) {
					switchStatus(AttackFlowStatus.CAST_SKILL_EFFECT);
				} else {
					_elapseTime += Time.deltaTime;
				}
	
				break;
			case AttackFlowStatus.CAST_SKILL_EFFECT:
				 animator = mAttacker.GetComponent<Animator>();
				 stateInfo = animator.GetCurrentAnimatorStateInfo(0);
				// The explosion needs a frame within 0.15 of delay; without one, the flow stays
				// here until the 10-second interrupt.
				if (stateInfo.IsName("Base Layer." + ActionUtil.getActionById(_skillModel.action_index)) 
					&& stateInfo.normalizedTime >= _skillModel.delay && stateInfo.normalizedTime < _skillModel.delay + 0.15f) {
						switchStatus(AttackFlowStatus.TARGET_EXPLOSION);
				} else {
					_elapseTime += Time.deltaTime;
				}
				break;
			case AttackFlowStatus.BULLET_FLY:
			
				break;
			case AttackFlowStatus.TARGET_EXPLOSION:
			
				_elapseTime += Time.deltaTime;
				// _elapseTime was reset on entering this state, so damage lands 0.2 seconds after
				// the hit effects appear.
				if (_elapseTime >= 0.2f && !doAttack) {
					float totalDamage = 0;
					int attackedCount = 0;
					List<GameObject> targets = OrcFindTargetManager.searchTargets (_skillModel.target_type, mAttackee, mAttacker, _targetRace);
					foreach (GameObject go in targets) {
						VoStatusControll vsc = go.GetComponent<VoStatusControll>();
						OrcHurtRet hurtRet = BattleFormula.attack(mAttacker.GetComponent<VoStatusControll>(), vsc, _skillModel, _skillLevel);
						// Only targets that still have HP and take positive damage count toward
						// the heal average; energy and buffs below still apply to every target.
						if (hurtRet.damage > 0 && vsc != null && vsc.myHp > 0) {

							int count = BattleFormula.isMultiCast(_skillModel.id, _skillLevel);
							if (count > 1) {
								// Multicast tips and the other popups below go to OrcUiManager
								// when it exists; otherwise they go to the PVP or craft panel,
								// matched by scene ID; in any other scene nothing is shown.
								if (SingletonUnity<OrcUiManager>.Instance != null) {
									SingletonUnity<OrcUiManager>.Instance.showBattleTipFont(count, go.transform.position);
								} else {
									if (SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.PVP_ID) {
										UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).showBattleTipFont(count, go.transform.position);
									} else if (SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.CRAFT_ID) {
										UIManager.mInstance.GetTarget<CraftUiMain>(HudType.CraftMainPanel).showBattleTipFont(count, go.transform.position);
									}
								}
							}

							// The HP lost is scaled by the target's HP ratio, but totalDamage
							// below adds the unscaled damage.
							float fdam = hurtRet.damage * OrcSkillManager.hpBigHurt(_skillModel.id, vsc.myHp / vsc.getMaxHp());
						
							vsc.decreaseHp((int)fdam, mAttacker, hurtRet.crit);
						
							//击退被打对象
							OrcSkillManager.beatBack(go, mAttacker);
							totalDamage += hurtRet.damage;
							attackedCount ++;
						}
						
						if (_skillModel.add_sp > 0) {
							// Energy gained grows with hero level: add_sp plus level_sp for each
							// level above 1. The popup shows only add_sp.
							go.GetComponent<VoStatusControll>().changeSp(_skillModel.add_sp + _skillModel.level_sp * (BattleFormula.getHeroLevel(mAttacker.GetComponent<VoStatusControll>()) - 1));

							if (SingletonUnity<OrcUiManager>.Instance != null) {
								SingletonUnity<OrcUiManager>.Instance.showUiEnergy(_skillModel.add_sp, go.transform.position);
							} else {
								if (SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.PVP_ID) {
									UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).showUiEnergy(_skillModel.add_sp, go.transform.position);
								} else if (SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.CRAFT_ID) {
									UIManager.mInstance.GetTarget<CraftUiMain>(HudType.CraftMainPanel).showUiEnergy(_skillModel.add_sp, go.transform.position);
								}
							}
						}
					
						OrcBuffManager.afterSkillFx(go, mAttacker, _skillModel, _skillLevel);
					}
				
					VoStatusControll voMine = mAttacker.GetComponent<VoStatusControll>();
				
					if (_skillModel.steal_sp > 0) {
						voMine.changeSp(_skillModel.steal_sp);
					}
				
					// Heals a percentage of the average unscaled damage. For example, hits of 300
					// and 500 average 400, and add_hp 25 heals 100. The attackedCount check keeps
					// the division from running with zero.
					if (_skillModel.add_hp > 0 && attackedCount > 0) {
						//最后基于总伤害和目标个数计算血量恢复
						float averageHurt = totalDamage/attackedCount;
						int addhp = (int) (_skillModel.add_hp / 100.0f * averageHurt);
						voMine.addHp(addhp);
						if (SingletonUnity<OrcUiManager>.Instance != null) {
							SingletonUnity<OrcUiManager>.Instance.showUiNumber(addhp, mAttacker.transform.position, true);
						} else {
							if (SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.PVP_ID) {
								UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).showUiNumber(addhp, mAttacker.transform.position, true);
							} else if (SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.CRAFT_ID) {
								UIManager.mInstance.GetTarget<CraftUiMain>(HudType.CraftMainPanel).showUiNumber(addhp, mAttacker.transform.position, true);
							}
						}

						voMine.createHpBar();
					}
				
					doAttack = true;
				}
			
				// Three seconds after the explosion, the flow finishes.
				if (_elapseTime > 3f) {
					switchStatus(AttackFlowStatus.FINISH);
				}
				break;
		}
	}
	

}
