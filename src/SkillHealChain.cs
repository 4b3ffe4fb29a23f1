/*
 * Heals with a chain effect: inside a short window after the animation's delay point, it heals up
 * to two random targets from a search and also heals qo. Stretched chain effects are drawn from qo
 * to the first target and from the first target to the second. addEffect and hpTip collect
 * everything they spawn into _flashObjs and effectGoSet, which exit destroys. The skill finishes
 * when the Animator leaves the skill state, and the next state is PREPARE_ATTACK.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillHealChain : HeroSkillBase
{
    private GameObject _flashChain;
    private float _elapseTime;

    private bool _isCastFlash;
    private bool _hitTarget;

    private List<GameObject> _flashObjs;

    private List<GameObject> effectGoSet;

    private float _hitElapseTime;

    private bool animatorPlaying = false;

    private int _targetRace;

    public SkillHealChain(GameObject pMyObj, OrcSkillModel skillModel)
        : base(pMyObj, skillModel)
    {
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
        Animator animator = qo.GetComponent<Animator>();

        if (animator != null)
        {
            ActionUtil.PlayAction(animator, skillModel);
        }
        _elapseTime = 0f;
        _isCastFlash = false;
        _hitTarget = false;

        _flashObjs = new List<GameObject>();

        effectGoSet = new List<GameObject>();

        animatorPlaying = false;

        _targetRace = _targetGo.GetComponent<VoStatusControll>().raceType;

        return true;
    }

    public override void updateCasting()
    {
        _elapseTime += Time.deltaTime;

        Animator animator = qo.GetComponent<Animator>();
        AnimatorStateInfo aniStateInfo = animator.GetCurrentAnimatorStateInfo(0);
        if (aniStateInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
        {
            if (aniStateInfo.normalizedTime >= skillModel.delay)
            {
                // The heal fires once, on the first frame with normalized time in [delay, delay +
                // 0.15).
                if (aniStateInfo.normalizedTime < skillModel.delay + 0.15f && !_isCastFlash)
                {
                    _isCastFlash = true;
                    _hitElapseTime = 0;

                    List<GameObject> tmpTargets = OrcFindTargetManager.searchTargets(skillModel.target_type, _targetGo, qo, _targetRace);

                    List<GameObject> tmpSelectGo = new List<GameObject>();

                    GameObject tmpObj1 = null;
                    GameObject tmpObj2 = null;
                    if (tmpTargets.Count > 0)
                    {
                        // Random.Range with ints excludes its maximum, so the index is valid.
                        // Removing the first pick makes the second pick a different object.
                        // Example: 3 targets, index 1 is chosen, then the second is picked from
                        // the 2 that remain.
                        int targetIndex1 = Random.Range(0, tmpTargets.Count);
                        tmpObj1 = tmpTargets[targetIndex1];
                        tmpTargets.Remove(tmpObj1);

                    }
                    // A second target exists only if a first was found and other candidates
                    // remain, so the chain has at most two links.
                    if (tmpObj1 != null && tmpTargets.Count > 0)
                    {
                        int targetIndex2 = Random.Range(0, tmpTargets.Count);
                        tmpObj2 = tmpTargets[targetIndex2];
                    }
					
					if (tmpObj1 != null) {
						addEffect(qo, tmpObj1);
						hpTip(tmpObj1);
						}
					if (tmpObj2 != null) {
						addEffect(tmpObj1, tmpObj2);
						hpTip(tmpObj2);
						}

					// qo is healed even when the search finds no targets. If qo is among the
					// search results, it can be healed twice.
					hpTip(qo);
                }
            }
        }
        //处理过程持续播放问题
        if (!animatorPlaying)
        {
            if (aniStateInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
            {
                animatorPlaying = true;
            }
        }
        if ((!aniStateInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index))) && animatorPlaying)
        {

            isFinish = true;

            nextState = VO_STATE.PREPARE_ATTACK;
            nextTarget = _targetGo;
        }
    }

    private void addEffect(GameObject startObj, GameObject endObj)
    {
        // The chain sits at the midpoint, raised by 0.6, and is stretched along its forward axis.
        // Example: start (0,0,0) and end (4,0,0) give position (2,0.6,0) with a z-scale of 4 + 2 =
        // 6.
        Vector3 positionCreate = (endObj.transform.position - startObj.transform.position) / 2 + startObj.transform.position;

        float distance = Vector3.Distance(endObj.transform.position, startObj.transform.position) + 2f;
        GameObject bulletGo = (GameObject)Object.Instantiate(Resources.Load(skillModel.move_fx), positionCreate + new Vector3(0, 0.6f, 0), Quaternion.identity);

        bulletGo.transform.forward = endObj.transform.position - startObj.transform.position;
        bulletGo.transform.localScale = new Vector3(1f, 1, distance);
        _flashObjs.Add(bulletGo);
    }

    private void hpTip(GameObject aObj)
    {
        VoStatusControll attackVo = aObj.GetComponent<VoStatusControll>();

        // Dead units get no heal, no number and no effect.
        if (attackVo.voState is LiveStateDie)
        {
            return;
        }

        // The heal amount comes from qo's stats, the skill model and the skill level.
        int tmpArmor = BattleFormula.healCalc(qo.GetComponent<VoStatusControll>(), skillModel, _skillLevel);
        attackVo.addHp(tmpArmor);

        // The floating number goes to the orc UI when it exists, otherwise to the PvP or craft
        // panel that matches the scene. In any other case, no number is shown.
        if (SingletonUnity<OrcUiManager>.Instance != null)
        {
            SingletonUnity<OrcUiManager>.Instance.showUiNumber(tmpArmor, aObj.transform.position, true);
        }
        else if (SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.PVP_ID)
        {
            UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).showUiNumber(tmpArmor, aObj.transform.position, true);
        }
        else if (SingletonUnity<LongExistManager>.Instance.getSceneId() == ConstGame.CRAFT_ID)
        {
            UIManager.mInstance.GetTarget<CraftUiMain>(HudType.CraftMainPanel).showUiNumber(tmpArmor, aObj.transform.position, true);
        }

        attackVo.createHpBar();

        // The heal effect is recorded so that exit destroys it.
        GameObject _hitEffectObj = GameObject.Instantiate(Resources.Load("Fx/Common_Heal_Green_01"), aObj.transform.position, Quaternion.identity) as GameObject;
        effectGoSet.Add(_hitEffectObj);
    }

    public override void exit()
    {

        if (_flashChain != null)
        {
            Object.Destroy(_flashChain);
        }

        if (_flashObjs != null)
        {
            foreach (GameObject tmpObj in _flashObjs)
            {
                Object.Destroy(tmpObj);
            }
            _flashObjs.Clear();
        }

        if (effectGoSet != null)
        {
            foreach (GameObject tmpObj in effectGoSet)
            {
                Object.Destroy(tmpObj);
            }
            effectGoSet.Clear();
        }

        Animator animator = qo.GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
        }
    }
}
