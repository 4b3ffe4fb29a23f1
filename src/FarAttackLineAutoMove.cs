/*
 * Runs a line skill whose projectile path is driven by its own animation. After the caster's
 * action reaches its delay point, the move effect is spawned at the caster facing the target, and
 * a named child inside it serves as the moving hit point. Every frame while the effect's named
 * animation plays, units from the target search that are within bullet_offset of that child take
 * damage and skill effects once each, tracked by uuid. The flow finishes when that animation state
 * has played through once, and is interrupted after 10 seconds or when either unit disappears.
 */
using System.Collections.Generic;
using UnityEngine;

public class FarAttackLineAutoMove : FarAttackFlow
{
    private int attackCount = 1;
    private Vector3 moveToward;
    private HashSet<int> doAttackList;

    private int _targetRace;

    private string bullet_name;
    private float bullet_offset;
    private string animatorName;
    /// <summary>
    /// Spawned move effect; it owns the bullet child, so destroying it also removes the object
    /// behind bulletTransform.
    /// </summary>
    private GameObject _moveFxGo;

    /// <summary>
    /// Set once the effect's animator has entered the named state, so that a state which finished
    /// earlier is not taken as the end.
    /// </summary>
    private bool animatorPlaying;

    public FarAttackLineAutoMove(GameObject pAttacker, GameObject pAttackee, OrcSkillModel skillModel, int skillLevel)
        : base(pAttacker, pAttackee, skillModel, skillLevel)
    {
    }
    
    public override void enter()
    {
        Animator fmAnimator = this.mAttacker.GetComponent<Animator>();
        if (fmAnimator != null)
        {
            ActionUtil.PlayAction(fmAnimator, this._skillModel);
        }
        _targetRace = mAttackee.GetComponent<VoStatusControll>().raceType;
 
        // CAST_SKILL does not use the values parsed below, so parsing after the switch works.
        this.switchStatus(AttackFlowStatus.CAST_SKILL);
        doAttackList = new HashSet<int>();

        // extra_param holds 'animatorState|childName|hitRadius'; e.g. 'Fly|Bullet|1.5' hits units
        // within 1.5 units of the child named 'Bullet' while the state 'Fly' plays.
        string[] paramStrs=_skillModel.extra_param.Split('|');
        animatorName=paramStrs[0];
        bullet_name=paramStrs[1];
        bullet_offset=float.Parse(paramStrs[2], System.Globalization.CultureInfo.InvariantCulture);
        animatorPlaying = false;
    }

    public override void switchStatus(AttackFlowStatus targetStatus)
    {
        this.mFlowStatus = targetStatus;
        this._elapseTime = 0;
        switch (targetStatus)
        {
           
            case AttackFlowStatus.CAST_SKILL:
                if (this._skillModel.start_fx.Length > 0)
                {
                    this.startFxGo = GameObject.Instantiate(Resources.Load(this._skillModel.start_fx), this.mAttacker.transform.position, Quaternion.identity) as GameObject;

                    if (this._skillModel.skeleton_path.Length > 0)
                    {
                        string[] paramStrs = _skillModel.skeleton_path.Split('|');
                        string path = paramStrs[0];
                        string offsetX = paramStrs[1];
                        string offsetY = paramStrs[2];
                        string offsetZ = paramStrs[3];
                        Transform pTransform = mAttacker.transform.Find(path);
                        startFxGo.transform.parent = pTransform;
                        startFxGo.transform.localPosition = new Vector3(float.Parse(offsetX, System.Globalization.CultureInfo.InvariantCulture), float.Parse(offsetY, System.Globalization.CultureInfo.InvariantCulture), float.Parse(offsetZ, System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
                break;
            case AttackFlowStatus.BULLET_FLY:

                if(startFxGo!=null){
                    GameObject.Destroy(startFxGo);
                }
                
                 // Nothing in this class moves the effect; its own animation moves the bullet
                 // child.
                 _moveFxGo = GameObject.Instantiate(Resources.Load(this._skillModel.move_fx),this.mAttacker.transform.position,Quaternion.identity)as GameObject;
               

                moveToward = this.mAttackee.transform.position - this.mAttacker.transform.position;
                // If no child has this name, bulletTransform stays null, and BULLET_FLY does
                // nothing until the 10-second cap interrupts the flow.
                bulletTransform = _moveFxGo.transform.Find(bullet_name);
                _moveFxGo.transform.forward=moveToward;
                this._elapseTime = 0;

                break;
            case AttackFlowStatus.TARGET_EXPLOSION:
                break;

            case AttackFlowStatus.FINISH:
                if (this.explosionGo != null)
                {
                    GameObject.Destroy(this.explosionGo);
                }

                if (this._moveFxGo != null)
                {
                    GameObject.Destroy(this._moveFxGo);
                }
                break;
            case AttackFlowStatus.INTERRUPT:
                if (this.startFxGo != null)
                {
                    GameObject.Destroy(this.startFxGo);
                }

                if (this._moveFxGo != null)
                {
                    GameObject.Destroy(_moveFxGo);
                }

                if (this.explosionGo != null)
                {
                    GameObject.Destroy(this.explosionGo);
                }
                break;
        }
    }
    public override void update()
    {
        // switchStatus never resets _sumElapseTime, so it limits the whole flow to 10 seconds.
        this._sumElapseTime += Time.deltaTime;

        if (this.mAttackee == null || this.mAttacker == null || this._sumElapseTime>10)
        {
            this.switchStatus(AttackFlowStatus.INTERRUPT);
            return;
        }

        switch (this.mFlowStatus)
        {
           
            case AttackFlowStatus.CAST_SKILL:
                Animator fmAnimator = this.mAttacker.GetComponent<Animator>();
                AnimatorStateInfo info = fmAnimator.GetCurrentAnimatorStateInfo(0);
                // The launch fires only while normalizedTime is within 0.15 after delay, e.g.
                // between 0.4 and 0.55 for a delay of 0.4.
                if (info.IsName("Base Layer." + ActionUtil.getActionById(_skillModel.action_index)) && info.normalizedTime >= _skillModel.delay && info.normalizedTime < _skillModel.delay + 0.15f)
                {
                    this.switchStatus(AttackFlowStatus.BULLET_FLY);
                    
                }
                else
                {
                    this._elapseTime += Time.deltaTime;
                }
                break;
            case AttackFlowStatus.BULLET_FLY:
               if(bulletTransform!=null){
                        fmAnimator = this._moveFxGo.GetComponent<Animator>();
                        info = fmAnimator.GetCurrentAnimatorStateInfo(0);
                        if(!animatorPlaying && info.IsName("Base Layer." + animatorName))
                        {
                            animatorPlaying=true;
                        }
                        // A normalizedTime of 1 or more means the named state has played through
                        // once.
                        if (info.normalizedTime >= 1.0f && animatorPlaying)
                {
                    switchStatus(AttackFlowStatus.FINISH);
                }
                else
                {
                     List<GameObject> findGoList= OrcFindTargetManager.searchTargets(_skillModel.target_type, mAttackee, mAttacker,_targetRace);
                        foreach ( GameObject findGo in findGoList)
                            {
                                VoStatusControll vo = findGo.GetComponent<VoStatusControll>();
                                int id = vo.uuid;	
                                // Units already hit, or in the dying state, are skipped, so each
                                // unit is damaged at most once per cast.
                                if (doAttackList.Contains(id) || vo.voState is LiveStateDie)
                                {
                                   continue;
                                }
                                // This distance is full 3D, from the bullet child to the unit's
                                // pivot.
                                if (Vector3.Distance(bulletTransform.position, findGo.transform.position) < bullet_offset)
                                {
                                    OrcHurtRet ret = BattleFormula.attack(mAttacker.GetComponent<VoStatusControll>(), vo, _skillModel, _skillLevel);
                                    // The hit record and the buff step below still run when the
                                    // unit's hp has already reached zero.
                                    if (vo != null && vo.myHp > 0)
                                    {
                                        vo.decreaseHp((int)ret.damage, mAttacker, ret.crit);
                                        OrcSkillManager.beatBack(findGo, mAttacker);
                                    }
                                    doAttackList.Add(id);
                                OrcBuffManager.afterSkillFx(findGo, mAttacker, this._skillModel, _skillLevel);
                                }
                            }
                }
               }
                break;

            default:
                break;
        }
    }
}
