/*
 * Plays a claw skill: once the animation passes its delay point, it spawns a hit effect facing
 * qo's forward and deals area damage at each of the effect's three claw children on the first
 * frame that claw becomes active. enter resets the per-cast flags, starts the animation and an
 * optional bone-attached start effect, and parses move_fx. updateCasting keeps turning the caster
 * toward the target until the animation leaves the skill state, then hands over to PREPARE_ATTACK.
 * exit destroys the spawned effects and clears the animation bool.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillHadisi2 : HeroSkillBase
{
    private GameObject _myObj;
    private OrcSkillModel _skillModel;

    private float _elapseTime;
    /// <summary>
    /// Set in enter from the legacy Animation clip "Attack01" as length / speed, for example 1.2 /
    /// 2 = 0.6 seconds. When that clip is absent, skill attack_cost is used instead.
    /// </summary>
    private float _attackCostTime;

    /// <summary>
    /// Becomes true when the hit effect is spawned. It keeps the spawn to one per cast and turns on
    /// the claw checks.
    /// </summary>
    private bool isLightFlash;
    private float _tmpTime;

    private GameObject hitFxObj;

    private List<GameObject> effectGos;

    private GameObject startFxGo;

    private string flashFxPath;
    private int flashFxPosition;

    /// <summary>
    /// One flag per claw child, so each claw deals damage at most once per cast.
    /// </summary>
    private bool zhua1Cast;
    private bool zhua2Cast;
    private bool zhua3Cast;

    private bool animatorPlaying = false;

    public SkillHadisi2(GameObject pMyObj, OrcSkillModel skillModel)
        : base(pMyObj, skillModel)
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

        _elapseTime = 0f;
        _tmpTime = 0f;

        if (_myObj.animation != null && _myObj.animation["Attack01"] != null)
        {
            _attackCostTime = _myObj.animation["Attack01"].length / _myObj.animation["Attack01"].speed;
        }
        else
        {
            _attackCostTime = skillModel.attack_cost;
        }

        isLightFlash = false;

        zhua1Cast = false;
        zhua2Cast = false;
        zhua3Cast = false;

        animatorPlaying = false;

        // The start effect needs both skeleton_path and start_fx to be non-empty. skeleton_path
        // uses the "childPath|x|y|z" form.
        if (_skillModel.skeleton_path.Length > 0 && _skillModel.start_fx.Length > 0)
        {
            string[] tmpStrArr = _skillModel.skeleton_path.Split('|');
            string pathStr = tmpStrArr[0];
            string tmpPosX = tmpStrArr[1];
            string tmpPosY = tmpStrArr[2];
            string tmpPosZ = tmpStrArr[3];

            Transform targetParent = _myObj.transform.Find(pathStr);

            startFxGo = GameObject.Instantiate(Resources.Load(_skillModel.start_fx)) as GameObject;
            startFxGo.transform.parent = targetParent;
            startFxGo.transform.localPosition = new Vector3(float.Parse(tmpPosX, System.Globalization.CultureInfo.InvariantCulture), float.Parse(tmpPosY, System.Globalization.CultureInfo.InvariantCulture), float.Parse(tmpPosZ, System.Globalization.CultureInfo.InvariantCulture));
        }

        // move_fx is read as "path|int" with an optional second field. Example: "Fx/Flash|2" gives
        // path "Fx/Flash" and position 2. Without the second field, flashFxPosition keeps its
        // earlier value.
        string[] tmpArr = _skillModel.move_fx.Split('|');
        flashFxPath = tmpArr[0];
        if (tmpArr.Length >= 2)
        {
            flashFxPosition = int.Parse(tmpArr[1]);
        }

        return true;
    }

    public override void updateCasting()
    {
        _elapseTime += Time.deltaTime;
        _tmpTime += Time.deltaTime;

        Animator animator = _myObj.GetComponent<Animator>();
        //处理过程持续播放问题
        AnimatorStateInfo aniStateInfo = animator.GetCurrentAnimatorStateInfo(0);
        // The hit effect spawns once, on the first frame with normalized time in [delay, delay +
        // 0.15).
        if (aniStateInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)) && aniStateInfo.normalizedTime >= _skillModel.delay && aniStateInfo.normalizedTime < _skillModel.delay + 0.15f && !isLightFlash)
        {
            hitFxObj = (GameObject.Instantiate(Resources.Load(_skillModel.hit_fx), _myObj.transform.position, Quaternion.identity) as GameObject);
            hitFxObj.transform.forward = qo.transform.forward;
            isLightFlash = true; 
           _tmpTime = 0f;
        }

        if (isLightFlash)
        {
            // The claw children are looked up on each frame. The hit_fx prefab must contain all
            // three of them.
            Transform yingya1 = hitFxObj.transform.Find("Hadisi_zhuazi/yingya1");
            Transform yingya2 = hitFxObj.transform.Find("Hadisi_zhuazi/yingya2");
            Transform yingya3 = hitFxObj.transform.Find("Hadisi_zhuazi/yingya3");

            // The else-if chain handles at most one claw per frame. If two claws turn on together,
            // the second is handled on a later frame, provided it is still active then.
            if (yingya1.gameObject.activeSelf && !zhua1Cast)
            {
                zhua1Cast = true;
                doHurt(yingya1.position);
            }
            else if (yingya2.gameObject.activeSelf && !zhua2Cast)
            {
                zhua2Cast = true;
                doHurt(yingya2.position);
            }
            else if (yingya3.gameObject.activeSelf && !zhua3Cast)
            {
                zhua3Cast = true;
                doHurt(yingya3.position);
            }

            if (_skillModel.hit_fx.Length > 0)
            {
                effectGos = new List<GameObject>();
            }
        }

        if (!animatorPlaying)
        {
            if (aniStateInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
            {
                animatorPlaying = true;
            }
        }
        // Before the animation ends, the caster turns toward the target. Slerp with a factor of
        // deltaTime * 5 covers about 8% of the remaining angle per frame at 60 fps.
        if ((!aniStateInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index))) && animatorPlaying)
        {

            isFinish = true;

            nextState = VO_STATE.PREPARE_ATTACK;
            nextTarget = _targetGo;
        }
            else if (_targetGo)
            {
                Quaternion quat = Quaternion.LookRotation(_targetGo.transform.position - _myObj.transform.position, Vector3.up);
                _myObj.transform.rotation = Quaternion.Slerp(_myObj.transform.rotation, quat, Time.deltaTime * 5);
            }
    }

    private void doHurt(Vector3 initPosition)
    {
        VoStatusControll attacker = _myObj.GetComponent<VoStatusControll>();
            // Searches a radius of 0.88 around the claw position for the target's race. One unit
            // can be hit by more than one claw.
            List<GameObject> tmpTargetObjs = OrcFindTargetManager.searchTargets(initPosition, _targetGo.GetComponent<VoStatusControll>().raceType, 0.88f);

        foreach (GameObject tmpObj in tmpTargetObjs)
        {
            VoStatusControll tmpVoStatusObj = tmpObj.GetComponent<VoStatusControll>();
                // Units that are missing a VoStatusControll or have no HP left are skipped.
                if (tmpVoStatusObj != null && tmpVoStatusObj.myHp > 0)
            {
                OrcHurtRet ret = BattleFormula.attack(qo.GetComponent<VoStatusControll>(), tmpVoStatusObj, skillModel, _skillLevel);
                tmpVoStatusObj.decreaseHp((int)ret.damage, qo, ret.crit);

                OrcSkillManager.beatBack(tmpObj, qo);
            }
        }
    }

    public override void exit()
    {
        if (effectGos != null)
        {
            foreach (GameObject tmpObj in effectGos)
            {
                Object.Destroy(tmpObj);
            }
            effectGos.Clear();
        }

        if (startFxGo != null)
        {
            Object.Destroy(startFxGo);
        }

        if (hitFxObj != null)
        {
            Object.Destroy(hitFxObj);
        }

        Animator anim = _myObj.GetComponent<Animator>();
        if (anim != null)
        {
            anim.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
        }
    }
}
