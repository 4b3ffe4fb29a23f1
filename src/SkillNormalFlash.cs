/*
 * Runs a skill whose hit follows a flash effect. `enter` plays the animator action, can attach a
 * start effect to a bone, and parses `move_fx` into a flash time, a prefab path and an optional
 * placement mode. Each `updateCasting` frame watches the skill's base-layer state: the flash
 * spawns once in a 0.15 window from that normalized time, and the hit runs once 0.05 later. The
 * hit scales damage by a multi-cast count and an HP-based factor, and spawns hit effects per
 * victim. It then applies buffs, pushes, lifesteal, SP gain and healing, and sends on-screen
 * numbers to whichever UI is present. The cast ends when the animator leaves the state, and `exit`
 * then destroys the effects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SkillNormalFlash : HeroSkillBase
{
    private GameObject _myObj;
    private OrcSkillModel _skillModel;

    private float _elapseTime;
    private float _attackCostTime;
    private bool isDoHurt;
    /// <summary>
    /// Set when the flash has run this cast; the hit waits for it, so a missed flash window means
    /// no hit.
    /// </summary>
    private bool isLightFlash;
    private float _tmpTime;
    private GameObject lightObj;
    /// <summary>
    /// Created only when hit_fx is set; its presence then decides whether hit effects spawn per
    /// victim, and exit destroys what it holds.
    /// </summary>
    private List<GameObject> effectGos;
    private GameObject startFxGo;
    /// <summary>
    /// Normalized animation time that opens the flash window, parsed from the first part of
    /// move_fx.
    /// </summary>
    private float flashNormalizedTime;
    private string flashFxPath;
    /// <summary>
    /// Flash placement: 1 is the bone plus offset, 2 is the primary target, 3 is the centroid of
    /// found targets, and any other value is the caster's position.
    /// </summary>
    private int flashFxPosition;
    private bool animatorPlaying = false;	//动画是否已经在执行
    private int _targetRace;

    public SkillNormalFlash(GameObject pMyObj, OrcSkillModel skillModel) : base(pMyObj, skillModel)
    {
        _myObj = pMyObj;
        _skillModel = skillModel;
    }

    public override bool castCondition()
    {
        return true;
    }

    public override bool castCondition(GameObject pTarget)
    {
        return true;
    }

    public override bool enter()
    {
        base.enter();
        Animator animator = _myObj.GetComponent<Animator>();
        if (animator != null)
        {
            ActionUtil.PlayAction(animator, skillModel);
        }

        _elapseTime = 0;
        _tmpTime = 0;

        animatorPlaying = false;

        if (_myObj.animation != null && _myObj.animation["Attack01"] != null)
        {
            _attackCostTime = _myObj.animation["Attack01"].length / _myObj.animation["Attack01"].speed;
        }
        else
        {
            _attackCostTime = skillModel.attack_cost;
        }

        isLightFlash = false;
        isDoHurt = false;

        // skeleton_path is read as bone|x|y|z with invariant-culture offsets; unlike the flash,
        // the start effect stays parented to the bone.
        if (_skillModel.skeleton_path.Length > 0 && _skillModel.start_fx.Length > 0)
        {
            string[] skeletonPathSplit = _skillModel.skeleton_path.Split('|');
            string boneName = skeletonPathSplit[0];
            string offsetX = skeletonPathSplit[1];
            string offsetY = skeletonPathSplit[2];
            string offsetZ = skeletonPathSplit[3];
            Transform trans = _myObj.transform.Find(boneName);
            startFxGo = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.start_fx));
            startFxGo.transform.parent = trans;
            startFxGo.transform.localPosition = new Vector3(float.Parse(offsetX, System.Globalization.CultureInfo.InvariantCulture), float.Parse(offsetY, System.Globalization.CultureInfo.InvariantCulture), float.Parse(offsetZ, System.Globalization.CultureInfo.InvariantCulture));
        }

        // move_fx is read as time|path or time|path|position, so it needs at least two parts; a
        // time of 0.3 with position 2 flashes over the target. Without a third part,
        // flashFxPosition keeps its previous value, which is 0 on a fresh instance.
        string[] move_fx_array = _skillModel.move_fx.Split('|');
        flashNormalizedTime = float.Parse(move_fx_array[0], System.Globalization.CultureInfo.InvariantCulture);
        flashFxPath = move_fx_array[1];
        if (move_fx_array.Length >= 3)
        {
            flashFxPosition = int.Parse(move_fx_array[2]);
        }

        _targetRace = _targetGo.GetComponent<VoStatusControll>().raceType;
        return true;
    }

    public override void updateCasting()
    {
        _elapseTime += Time.deltaTime;
        _tmpTime += Time.deltaTime;

        Animator animator = _myObj.GetComponent<Animator>();

        AnimatorStateInfo animatorState = animator.GetCurrentAnimatorStateInfo(0);
        // The flash fires on the first frame of the skill state with normalized time in [t,
        // t+0.15); isLightFlash blocks repeats.
        if (animatorState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)) && animatorState.normalizedTime >= flashNormalizedTime
            && animatorState.normalizedTime < flashNormalizedTime + 0.15f && !isLightFlash)
        {

            if (_skillModel.move_fx.Length > 0)
            {
                Vector3 flashTargetPosition = _myObj.transform.position;
                if (flashFxPosition == 1)
                {
                    // A temporary child of the bone converts the local offset into a world point
                    // and is then destroyed; the flash itself is not parented, so it stays where
                    // it spawned.
                    string[] skeletonPathSplit = _skillModel.skeleton_path.Split('|');
                    string boneName = skeletonPathSplit[0];
                    string offsetX = skeletonPathSplit[1];
                    string offsetY = skeletonPathSplit[2];
                    string offsetZ = skeletonPathSplit[3];
                    Transform trans = _myObj.transform.Find(boneName);
                    GameObject temp = new GameObject();
                    temp.transform.parent = trans;
                    temp.transform.localPosition = new Vector3(float.Parse(offsetX, System.Globalization.CultureInfo.InvariantCulture), float.Parse(offsetY, System.Globalization.CultureInfo.InvariantCulture), float.Parse(offsetZ, System.Globalization.CultureInfo.InvariantCulture));
                    flashTargetPosition = temp.transform.position;
                    GameObject.Destroy(temp);
                }
                else if (flashFxPosition == 2)
                {
                    flashTargetPosition = _targetGo.transform.position;
                }
                else if (flashFxPosition == 3)
                {
                    // Averages the found targets on X and Z only, with Y set to 0: targets at x 2,
                    // z 4 and x 4, z 0 give (3, 0, 2).
                    List<GameObject> multiTargets = OrcFindTargetManager.searchTargets(skillModel.target_type, _targetGo, _myObj, _targetRace);
                    float sumX = 0;
                    float sumZ = 0;
                    int num = 0;
                    foreach (GameObject target in multiTargets)
                    {
                        sumX += target.transform.position.x;
                        sumZ += target.transform.position.z;
                        num++;
                    }

                    //找不到目标
                    if (num == 0)
                    {
                        // With no targets found, the cast is marked finished and the next state is
                        // PREPARE_ATTACK on the primary target.
                        isFinish = true;
                        nextState = VO_STATE.PREPARE_ATTACK;
                        nextTarget = _targetGo;
                    }

                    flashTargetPosition = new Vector3(sumX / num, 0, sumZ / num);
                }
                lightObj = (GameObject)GameObject.Instantiate(Resources.Load(flashFxPath), flashTargetPosition, Quaternion.identity);
                lightObj.transform.forward = _myObj.transform.forward;
            }

            isLightFlash = true;
            _tmpTime = 0;
        }

        if (isLightFlash && !isDoHurt)
        {
            // The hit comes 0.05 of the clip after the flash time, not after the flash frame: with
            // t 0.3 it runs on the first frame at or past 0.35, which can be the flash frame
            // itself.
            if (animatorState.normalizedTime >= flashNormalizedTime + 0.05f)
            {
                isDoHurt = true;

                if (_skillModel.hit_fx.Length > 0)
                {
                    // A fresh list for each cast; exit emptied the previous cast's list.
                    effectGos = new List<GameObject>();
                }

                VoStatusControll attackerStatusCtrl = _myObj.GetComponent<VoStatusControll>();

				float sumDamage = 0;
				int sumNum = 0;

                List<GameObject> targets = OrcFindTargetManager.searchTargets(skillModel.target_type, _targetGo, _myObj, _targetRace);
                foreach (GameObject tmpTargetGo in targets)
                {
                    VoStatusControll victimStatusCtrl = tmpTargetGo.GetComponent<VoStatusControll>();

                    if (victimStatusCtrl != null && victimStatusCtrl.myHp > 0)
                    {
                        //具体计算
                        OrcHurtRet ret = BattleFormula.attack(attackerStatusCtrl, victimStatusCtrl, _skillModel, _skillLevel);
						// times scales the whole hit. Above 1, a tip shows through OrcUiManager if
						// it exists, otherwise through the PVP or CRAFT panel chosen by scene id;
						// other scenes show none.
						int times = BattleFormula.isMultiCast(skillModel.id, _skillLevel);
						if (times > 1)
						{
							if(SingletonUnity<OrcUiManager>.Instance != null)
							{
								SingletonUnity<OrcUiManager>.Instance.showBattleTipFont(times, tmpTargetGo.transform.position);
							}			
							else
							{
								if (SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.PVP_ID)
								{
									UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).showBattleTipFont(times, tmpTargetGo.transform.position);
								}
								else if (SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.CRAFT_ID)
								{
									UIManager.mInstance.GetTarget<CraftUiMain>(HudType.CraftMainPanel).showBattleTipFont(times, tmpTargetGo.transform.position);
								}
							}
						}
						ret.damage *= times;

						// hpBigHurt turns the victim's HP fraction into a damage factor for this
						// skill id; 300 of 1000 HP passes 0.3. Damage 50 with times 2 gives 100,
						// and a factor of 1.2 makes it 120.
						float percenthp = victimStatusCtrl.myHp / (float)victimStatusCtrl.getMaxHp();
						float percenthurt = OrcSkillManager.hpBigHurt(_skillModel.id, percenthp);
						float tempdamage = ret.damage * percenthurt;
						// HP loss is truncated to int, while the sum used for lifesteal and
						// healing keeps the fraction.
						victimStatusCtrl.decreaseHp((int)tempdamage, qo, ret.crit);
						sumDamage += tempdamage;
						sumNum++;

                        OrcSkillManager.beatBack(tmpTargetGo, qo);
						if (victimStatusCtrl.voState is LiveStatePrepareAttack || victimStatusCtrl.voState is LiveStateIdle)
						{
							victimStatusCtrl.voState.transferState(new LiveStateHurt(tmpTargetGo, _myObj));
						}

                        if (effectGos != null)
                        {
                            GameObject effectObj = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.hit_fx), tmpTargetGo.transform.position, Quaternion.identity);
                            effectGos.Add(effectObj);
                        }
                    }
					//反击
					if (attackerStatusCtrl.voState is LiveStateDie == false && victimStatusCtrl.voState is LiveStatePrepareAttack
					    && SingletonUnity<LongExistManager>.Instance.getSceneId() != ConstGame.PVP_ID)
					{
						// Skipped in the PVP scene and when the caster is dead; targets at zero HP
						// also reach this check.
						victimStatusCtrl.StartCoroutine(attackAndMove(_myObj, tmpTargetGo));
					}

					// Buff effects go to every found target, including those that took no damage.
					OrcBuffManager.afterSkillFx(tmpTargetGo, _myObj, _skillModel, _skillLevel);
					
				}

				if (sumNum > 0) //有人才计算
				{
					float bloodGetNum = BattleFormula.bloodGet(attackerStatusCtrl, sumDamage / sumNum);
					attackerStatusCtrl.addHp((int)bloodGetNum);
				}

                // SP gain depends on targets.Count rather than on hits, so it applies even when
                // every found target was already at zero HP.
                if (targets.Count > 0)
                {
                    if (_skillModel.steal_sp > 0)
                    {
                        // SP grows linearly with level: steal_sp 10, level 3 and level_steal_sp
                        // 2.5 give 10 + (int)5.0 = 15.
                        int num = _skillModel.steal_sp + (int)((_skillLevel - 1) * _skillModel.level_steal_sp);
                        attackerStatusCtrl.changeSp(num);

                        if (SingletonUnity<OrcUiManager>.Instance != null)
						{
							SingletonUnity<OrcUiManager>.Instance.showUiEnergy(num, qo.transform.position);
						}
						else
						{
							if (SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.PVP_ID)
							{
								UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).showUiEnergy(num, qo.transform.position);
							}
							else if (SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.CRAFT_ID)
							{
								UIManager.mInstance.GetTarget<CraftUiMain>(HudType.CraftMainPanel).showUiEnergy(num, qo.transform.position);
							}
						}
                    }

                    // Heals add_hp percent of the average applied damage, on top of bloodGet
                    // lifesteal: add_hp 20 with an average of 150 heals 30.
                    if (_skillModel.add_hp > 0 && sumNum > 0)
					{
						float tempavgdamage = sumDamage / sumNum;
						int percenthp = (int)(_skillModel.add_hp / 100.0f * tempavgdamage);
						attackerStatusCtrl.addHp(percenthp);

						if (SingletonUnity<OrcUiManager>.Instance != null)
						{
							SingletonUnity<OrcUiManager>.Instance.showUiNumber(percenthp, qo.transform.position, true);
						}
						else
						{
							if (SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.PVP_ID)
							{
								UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).showUiNumber(percenthp, qo.transform.position, true);
							}
							else if (SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.CRAFT_ID)
							{
								UIManager.mInstance.GetTarget<CraftUiMain>(HudType.CraftMainPanel).showUiNumber(percenthp, qo.transform.position, true);
							}
						}

						attackerStatusCtrl.createHpBar();
					}
				}
            }
        }

        if (animatorPlaying == false)
        {
            if (animatorState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
            {
                animatorPlaying = true;
            }
        }

        // The cast finishes only after the animator has shown the skill state and then left it;
        // until then the caster keeps turning toward the target at deltaTime*5 of the remaining
        // angle per frame.
        if (animatorPlaying == true && animatorState.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)) == false)
        {
            isFinish = true;
			nextState = VO_STATE.PREPARE_ATTACK;
			nextTarget = _targetGo;
        }
        else
        {
            if (_targetGo)
            {
                Quaternion tmpSkillTargetDir = Quaternion.LookRotation(_targetGo.transform.position - _myObj.transform.position, Vector3.up);
                _myObj.transform.rotation = Quaternion.Slerp(_myObj.transform.rotation, tmpSkillTargetDir, Time.deltaTime * 5);
            }
        }
    }

	/// <summary>
	/// Pushes the target for five frames toward a point one unit past it at 5 units per second; the
	/// caster moves at 2 units per second only when they began more than 1.5 apart.
	/// </summary>
	private IEnumerator attackAndMove(GameObject attacker, GameObject attackee)
	{
		Vector3 towardVec = (attackee.transform.position - attacker.transform.position);
		Vector3 moveTarget = towardVec.normalized + attackee.transform.position;
		int frameCount = 0;
		while (frameCount <= 4)
		{
			if (towardVec.magnitude > 1.5f)
			{
				attacker.transform.position = Vector3.MoveTowards(attacker.transform.position, moveTarget, Time.deltaTime * 2f);
			}
			attackee.transform.position = Vector3.MoveTowards(attackee.transform.position, moveTarget, Time.deltaTime * 5f);
			frameCount++;
			yield return null;
		}

	}

    /// <summary>
    /// Destroys each spawned hit effect and empties the list, then the start and flash effects, and
    /// finally sets the action's animator bool false.
    /// </summary>
    public override void exit()
    {
        if (effectGos != null)
        {
            foreach (GameObject effectObj in effectGos)
            {
                GameObject.Destroy(effectObj);
            }
            effectGos.Clear();
        }

        if (startFxGo != null)
        {
            GameObject.Destroy(startFxGo);
        }

        if (lightObj != null)
        {
            GameObject.Destroy(lightObj);
        }

        Animator animator = _myObj.GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
        }
    }
}
