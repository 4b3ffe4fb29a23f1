/*
 * Teleports the hero beside a chosen target, fires a move effect at the skill's delay point and,
 * 0.1 seconds later, deals one hit to that target with knockback, a possible hurt reaction and a
 * short push. enter picks the target and places the hero. updateCasting drives the flash and the
 * hit through the isLightFlash and isDoHurt flags and keeps the hero turning toward the target.
 * The cast finishes once the animator leaves the skill state after having entered it, and exit
 * destroys the effects and restores the saved position and facing.
 */
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/**
 * 闪电侠增益技能 
 * 关键技能3
 */
public class Skill26 : HeroSkillBase
{

    private GameObject _myObj;
    private OrcSkillModel _skillModel;
    private float _elapseTime;
	private float _attackCostTime;
    private bool isDoHurt = false;
    private bool isLightFlash = false;
    /// <summary>
    /// Seconds since the move effect fired; reset at the flash so that the hit lands 0.1 seconds
    /// after it.
    /// </summary>
    private float _tmpTime;
    private GameObject lightObj = null;
    private List<GameObject> effectGos = null;
	private GameObject startFxGo = null;
    private int flashFxPosition;
    private bool animatorPlaying = false;//动画是否播放中各个小段之间切换会有瞬间置为0，因此需要该变量标识
    private Vector3 _startPosition;
    private Vector3 _startFoward;
    private int _targetRace;
    public Skill26(GameObject pMyObj, OrcSkillModel skillModel)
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

        Animator ator = _myObj.GetComponent<Animator>();

        if (ator != null)
        {
            ActionUtil.PlayAction(ator, skillModel);
        }
        _elapseTime = 0;
        _tmpTime = 0;

        animatorPlaying = false;
        if (_myObj.animation != null && _myObj.animation["Attack01"] != null)
        {
            _attackCostTime = _myObj.animation["Attack01"].length/_myObj.animation["Attack01"].speed;
        }
        else
        {
            _attackCostTime = skillModel.attack_cost; ;
        }
       isLightFlash = false;
       isDoHurt = false;
       _targetRace = _targetGo.GetComponent<VoStatusControll>().raceType;
       startFxGo = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.start_fx), _myObj.transform.position, Quaternion.identity);
       _startPosition = new Vector3(_myObj.transform.position.x, _myObj.transform.position.y, _myObj.transform.position.z);
       //先搜寻目标
       List<GameObject> enemyList = OrcFindTargetManager.searchTargets(skillModel.target_type, _targetGo, _myObj, _targetRace);
       // Only the first result is used, so the search must return at least one entry; indexing an
       // empty list throws.
       _targetGo = enemyList[0];
       VoStatusControll viewStatus = _myObj.GetComponent<VoStatusControll>();
       float distance = viewStatus.getAttackDistance();
       Vector3 direction = _myObj.transform.position - _targetGo.transform.position;
       // Facing from the original spot toward the target, restored in exit.
       _startFoward = -direction;
       // Subtracting the direction places the hero on the far side of the target at attack
       // distance. Example: hero at (0,0,0), target at (4,0,0) and distance 2 give a direction of
       // (-4,0,0) and a new position of (6,0,0), and forward (-4,0,0) then faces the target.
       _myObj.transform.position = _targetGo.transform.position - direction.normalized * distance;
       _myObj.transform.forward = direction;

        return true;
   }

   public override void updateCasting()
   {
       _elapseTime += Time.deltaTime;
       _tmpTime += Time.deltaTime;
       Animator ator = _myObj.GetComponent<Animator>();
       AnimatorStateInfo animaInfo = ator.GetCurrentAnimatorStateInfo(0);
       if (animaInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
       {
           if (animaInfo.normalizedTime >= _skillModel.delay)
           {
               // Fires once per cast, on the first frame whose normalized time is in [delay, delay
               // + 0.15); if every frame misses that window, neither the flash nor the hit
               // happens.
               if (animaInfo.normalizedTime < _skillModel.delay + 0.15f && !isLightFlash)
               {
                   if (_skillModel.move_fx.Length > 0)
                   {
                       Vector3 position = _myObj.transform.position;
                       lightObj = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.move_fx), position, Quaternion.identity);
                       lightObj.transform.forward = _myObj.transform.forward;
                   }
                   isLightFlash = true;
                   _tmpTime = 0;
               } 
           }
       }
       // The hit runs once, on the first frame more than 0.1 seconds after the flash.
       if (isLightFlash && !isDoHurt && _tmpTime > 0.1f)
       {
           isDoHurt = true;
           if (_skillModel.hit_fx.Length > 0) 
           {
               // The list exists only when a hit effect is configured, so the code below checks
               // effectGos for null instead of checking the name again.
               effectGos = new List<GameObject>();
           }
           VoStatusControll attacker = _myObj.GetComponent<VoStatusControll>();

           List<GameObject> enemyList = OrcFindTargetManager.searchTargets(skillModel.target_type, _targetGo, _myObj, _targetRace);
           GameObject go = _targetGo;
           {
               VoStatusControll status = go.GetComponent<VoStatusControll>();
               if (status != null)
               {
                   if (status.myHp > 0)
                   {
                       OrcHurtRet ret = BattleFormula.attack(qo.GetComponent<VoStatusControll>(), status, skillModel, _skillLevel);
                       status.decreaseHp((int)ret.damage, qo, ret.crit);
                       OrcSkillManager.beatBack(go, qo);
                       // Only a target that is idle or preparing to attack is switched to the hurt
                       // state; a target in any other state keeps it.
                       if (status.voState is LiveStatePrepareAttack || status.voState is LiveStateIdle)
                           status.voState.transferState(new LiveStateHurt(go, _myObj));
                       if (effectGos != null)
                       {
                           GameObject hitFxGo = (GameObject)GameObject.Instantiate(Resources.Load(_skillModel.hit_fx), go.transform.position, Quaternion.identity);
                           effectGos.Add(hitFxGo);
                       }
                   }
               }
               // The push runs only when the hero is not dead, the target is preparing to attack
               // and the scene is not the PVP one. It runs as a coroutine on the target's
               // component, so it stops if that object is disabled or destroyed.
               if (!(attacker.voState is LiveStateDie) && status.voState is LiveStatePrepareAttack && SingletonUnity<LongExistManager>.Instance.getSceneId() != ConstGame.PVP_ID)
               {
                   //目标移动动画
                   status.StartCoroutine(attackAndMove(_myObj, go));
               }
               // Applied whether or not damage was dealt.
               OrcBuffManager.afterSkillFx(go, _myObj, _skillModel, _skillLevel);
           }
       }
       if (!animatorPlaying)
       {
           if (animaInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)))
           {
               animatorPlaying = true;
           }
       }
       if (!animaInfo.IsName("Base Layer." + ActionUtil.getActionById(skillModel.action_index)) && animatorPlaying)
       {
           // Puts the hero back at its start as the cast ends; exit does the same and also
           // restores the facing.
           _myObj.transform.position = _startPosition;
           isFinish = true;
           nextState = VO_STATE.PREPARE_ATTACK;
           nextTarget = _targetGo;
       }
       else
       {
           //施法者需要面向目标
           if (_targetGo)
           {
               // Slerping by deltaTime * 5 turns the hero part of the way each frame, about 8% at
               // 60 frames per second.
               Quaternion rotation = Quaternion.LookRotation(_targetGo.transform.position - _myObj.transform.position, Vector3.up);
               _myObj.transform.rotation = Quaternion.Slerp(_myObj.transform.rotation, rotation, Time.deltaTime * 5.0f);
           }
       }



   }


   /// <summary>
   /// Pushes the attackee toward a point one unit past it along the line from the attacker, over
   /// five frames (frameCount 0 to 4) with one yield each. towardVec is taken once at the start, so
   /// the attacker follows at 2 units per second only if it began more than 1.5 units away. The
   /// attackee moves at 5 units per second, about 0.08 units per frame at 60 frames per second, so
   /// roughly 0.42 units in total, short of moveTarget.
   /// </summary>
   IEnumerator attackAndMove(GameObject attacker, GameObject attackee)
   {

       Vector3 towardVec = attackee.transform.position - attacker.transform.position;
       Vector3 moveTarget = towardVec.normalized + attackee.transform.position;
       int frameCount = 0;
       while (frameCount <= 4)
       {
           if (towardVec.magnitude > 1.5f)
           {
               attacker.transform.position = Vector3.MoveTowards(
                   attacker.transform.position, moveTarget, Time.deltaTime * 2.0f);
           }

           attackee.transform.position = Vector3.MoveTowards(
               attackee.transform.position, moveTarget, Time.deltaTime * 5.0f);
           frameCount++;
           yield return null;
       }
   }





   

   public override void exit()
   {
       if (effectGos != null)
       {
           foreach (GameObject go in effectGos)
           {
               GameObject.Destroy(go);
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
       Animator ator = _myObj.GetComponent<Animator>();

       if (ator != null)
       {
           ator.SetBool(ActionUtil.getActionById(skillModel.action_index), false);
       }
       _myObj.transform.position = _startPosition;
       _myObj.transform.forward = _startFoward;
	}
}
