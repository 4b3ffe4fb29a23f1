/*
 * Runs a skill that sends a projectile effect past the target and shoves aside and damages
 * whatever that projectile's inner element passes close to. enter resets the per-cast state,
 * starts the cast animation and the optional start effect, and records the target's race.
 * updateCasting is driven frame by frame by the Animator's base-layer state: it spawns the
 * projectile once inside a short window after the delay point, tests nearby targets against it,
 * and marks the skill finished when the animation state is left. exit destroys the spawned effects
 * and clears the animation flag. hasHurtGos persists across frames so that each target is handled
 * at most once per cast.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillGoAndPush : HeroSkillBase
{
    private GameObject _myObj;
    private GameObject startFxGo;
    private GameObject bulletGo;
    private Transform bulletElement;
    private float _elapseTime = 0f;
    /// <summary>
    /// Uuids of targets already handled this cast. It is recreated in enter and cleared in exit, so
    /// exit needs enter to have run first.
    /// </summary>
    private HashSet<int> hasHurtGos;
    /// <summary>
    /// Caster-to-target vector captured when the projectile spawns. It is both the reference for
    /// choosing the push side and the unrotated push vector, so its length carries into the push.
    /// </summary>
    private Vector3 _moveToward;
    /// <summary>
    /// Set once the skill's animation state is first seen. Leaving that state afterwards then means
    /// the animation ended, not that it has not started yet.
    /// </summary>
    private bool animatorPlaying = false;
    private int _targetRace;

    public SkillGoAndPush(GameObject pMyObj, OrcSkillModel skillModel)
        : base(pMyObj, skillModel)
    {
        _myObj = pMyObj;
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
        _elapseTime = 0f;
        Animator animator = _myObj.GetComponent<Animator>();

        if (animator != null)
        {
            ActionUtil.PlayAction(animator, skillModel);
        }

        hasHurtGos = new HashSet<int>();

        // When start_fx is empty, no start effect is created and skeleton_path is not read here.
        if (skillModel.start_fx.Length > 0)
        {
            startFxGo = (GameObject)Object.Instantiate(Resources.Load(skillModel.start_fx), qo.transform.position, Quaternion.identity);

            // skeleton_path is read as "childPath|x|y|z" and needs at least four fields. The
            // offsets parse with the invariant culture, so "0.5" means one half on any system
            // locale. If Find returns null, the effect ends up unparented.
            if (skillModel.skeleton_path.Length > 0) {
                string[] tmpStrArr = skillModel.skeleton_path.Split('|');
                string pathStr = tmpStrArr[0];
                string tmpPosX = tmpStrArr[1];
                string tmpPosY = tmpStrArr[2];
                string tmpPosZ = tmpStrArr[3];

                Transform targetParent = _myObj.transform.Find(pathStr);
                startFxGo.transform.parent = targetParent;
                startFxGo.transform.localPosition = new Vector3(float.Parse(tmpPosX, System.Globalization.CultureInfo.InvariantCulture), float.Parse(tmpPosY, System.Globalization.CultureInfo.InvariantCulture), float.Parse(tmpPosZ, System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        animatorPlaying = false;

        // _targetGo must carry a VoStatusControll. Its race is read once here and reused for every
        // target search in this cast.
        _targetRace = _targetGo.GetComponent<VoStatusControll>().raceType;

        return true;
    }

    public override void updateCasting()
    {
        if (isFinish) return;

        Animator animator = _myObj.GetComponent<Animator>();
        AnimatorStateInfo aniStateInfo = animator.GetCurrentAnimatorStateInfo(0);
        // The animation may not have entered the skill state on the first frames after enter, so
        // finishing waits until the state has been seen at least once.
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

        // The projectile spawns at most once per cast, on the first frame whose normalized time
        // lies in [delay, delay + 0.1). Example: delay 0.3 spawns it in [0.3, 0.4). If no frame
        // falls inside that window, no projectile appears and nothing is pushed.
        if (bulletGo == null)
        {
            if (aniStateInfo
                .IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
            {
                if (aniStateInfo.normalizedTime >= skillModel.delay)
                {
                    if (aniStateInfo.normalizedTime < skillModel.delay + 0.1f)
                    {
                        Vector3 positionCreate = qo.transform.position + new Vector3(0f, 1, 0f);

                        if (skillModel.skeleton_path.Length > 0)
                        {
                            string[] tmpStrArr = skillModel.skeleton_path.Split('|');
                            string pathStr = tmpStrArr[0];
                            string tmpPosX = tmpStrArr[1];
                            string tmpPosY = tmpStrArr[2];
                            string tmpPosZ = tmpStrArr[3];

                            // A throwaway GameObject converts the local bone offset under qo into
                            // a world position and is then destroyed. Without skeleton_path, the
                            // spawn point is one unit above qo.
                            Transform targetParent = qo.transform.Find(pathStr);
                            GameObject tmpObj = new GameObject();
                            tmpObj.transform.parent = targetParent;
                            tmpObj.transform.localPosition = new Vector3(float.Parse(tmpPosX, System.Globalization.CultureInfo.InvariantCulture), float.Parse(tmpPosY, System.Globalization.CultureInfo.InvariantCulture), float.Parse(tmpPosZ, System.Globalization.CultureInfo.InvariantCulture));

                            positionCreate = tmpObj.transform.position;
                            Object.Destroy(tmpObj);
                        }

                        bulletGo = (GameObject)Object.Instantiate(Resources.Load(skillModel.move_fx), positionCreate, Quaternion.identity);
                        bulletGo.transform.forward = _targetGo.transform.position - _myObj.transform.position;
                        _moveToward = _targetGo.transform.position - _myObj.transform.position;

                        // The prefab child named "GameObject" is the point used for hit tests, so
                        // the move_fx prefab must contain it.
                        bulletElement = bulletGo.transform.Find("GameObject");
                    }
                }
            }
        }

        if (bulletGo != null)
        {
            // Targets are searched again on every frame while the projectile exists, so targets
            // that move into its path are caught later.
            List<GameObject> tmpTargets = OrcFindTargetManager.searchTargets(skillModel.target_type, _targetGo, _myObj, _targetRace);

            foreach (GameObject tmpAimtedTarget in tmpTargets)
            {

                VoStatusControll tmpAimtedVoStatus = tmpAimtedTarget.GetComponent<VoStatusControll>();
                if (hasHurtGos.Contains(tmpAimtedVoStatus.uuid) || tmpAimtedVoStatus.voState is LiveStateDie)
                {

                    continue;
                }

                Vector3 tmpDiff = tmpAimtedTarget.transform.position - bulletElement.position;
                // Distance is measured in the XZ plane only, so height is ignored. Example: a
                // target at (0.6, 5, 0.6) and the element at the origin gives about 0.85, which
                // counts as a hit.
                float distance = Vector2.Distance(new Vector2(tmpAimtedTarget.transform.position.x, tmpAimtedTarget.transform.position.z), new Vector2(bulletElement.position.x, bulletElement.position.z));
                if (distance < 1f)
                {

                    Quaternion tmpPivitRotation = new Quaternion();

                    // The sign of the cross product's y shows which side of the travel line the
                    // target is on. Example: with _moveToward (0,0,1), a target at (1,0,0) gives y
                    // = -1, which selects +90°, so the push is (0,0,1) rotated to (1,0,0) and the
                    // target is shoved to the right, away from the path.
                    if (Vector3.Cross(tmpDiff, _moveToward).y > 0)
                    {

                        tmpPivitRotation.eulerAngles = new Vector3(0f, -90f, 0f);
                    }
                    else
                    {

                        tmpPivitRotation.eulerAngles = new Vector3(0f, 90f, 0f);
                    }


                    Vector3 pushDriection = tmpPivitRotation * _moveToward;

                    bool immunity = false;
                    // A target that is casting a skill whose model has immunity_buff 1 is neither
                    // pushed nor damaged.
                    if (tmpAimtedVoStatus.voState is LiveStateSkilling)
                    {
                        int immun = ((LiveStateSkilling)tmpAimtedVoStatus.voState).getSkillInfo().skillModel.immunity_buff;
                        if (immun == 1)
                        {
                            immunity = true;
                        }
                    }
                    if (!immunity)
                    {
                        // The push state is applied before the damage, and the damage is then
                        // checked against the target's current HP.
                        tmpAimtedVoStatus.voState.transferState(new LiveStatePush(tmpAimtedTarget, _myObj, pushDriection));

                        if (tmpAimtedVoStatus != null && tmpAimtedVoStatus.myHp > 0)
                        {
                            OrcHurtRet ret = BattleFormula.attack(qo.GetComponent<VoStatusControll>(), tmpAimtedVoStatus, skillModel, _skillLevel);
                            tmpAimtedVoStatus.decreaseHp((int)ret.damage, qo, ret.crit);


                            OrcSkillManager.beatBack(tmpAimtedTarget, _myObj);
                        }

                    }

                    // Immune targets are recorded too, so they are not tested again during this
                    // cast.
                    hasHurtGos.Add(tmpAimtedVoStatus.uuid);

                }
            }
        }
    }

    public override void exit()
    {
        if (bulletGo != null)
        {
            Object.Destroy(bulletGo);
        }

        if (startFxGo != null)
        {
            Object.Destroy(startFxGo);
        }

        bulletElement = null;

        hasHurtGos.Clear();

        if (skillModel.sound != null)
        {
            if (skillModel.sound.Length > 0)
            {
            }
        }

        Animator animator = qo.GetComponent<Animator>();


        if (animator != null)
        {
            // Clears the Animator bool named after the skill action, which ends the cast animation
            // flag.
            animator.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
        }
    }
}
