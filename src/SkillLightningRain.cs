/*
 * Runs a lightning storm on the legacy Animation system. enter plays "Attack02", takes the
 * attackee from the caster's previous state, spawns a lightning effect at that unit's position,
 * plays the storm sound and fixes that point as the strike centre. updateCasting then strikes four
 * times, 0.6 seconds apart, damaging every living unit of the opposite race within 3.5 of the
 * centre. After the fourth strike, the finish check hands over to PREPARE_ATTACK, targeting the
 * attackee.
 */
using UnityEngine;

public class SkillLightningRain : HeroSkillBase
{
    private GameObject _myObj;
    private GameObject _attackee;
    private bool actionStart = false;
    private float startTime = 0;
    private int effectCount = 0;

    private Vector3 _centralPosition;

    private float _attackCostTime;
    private float _elapseTime;
    private bool isDoHurt;

    public SkillLightningRain(GameObject pMyObj, OrcSkillModel skillModel)
        : base(pMyObj, skillModel)
    {
        _myObj = pMyObj;
    }

    public override bool castCondition()
    {
        NPCControl tmpNPCControl = _myObj.GetComponent<NPCControl>();
        GameObject tmpOne = GameObject.Find("mon_orcWarrior_master");

        // Casting needs an NPCControl that is currently in the prepare-attack or attack state.
        if (tmpNPCControl.voState is LiveStatePrepareAttack || tmpNPCControl.voState is LiveStateAttack) { return true; }
        return false;
    }

    public override bool castCondition(GameObject pTarget)
    {
            return true;
    }

    public override bool enter()
    {
        base.enter();

        if (_myObj.animation != null)
        {
            _myObj.animation.Stop();
            _myObj.animation.CrossFade("Attack02");
        }

        NPCControl npcControl = _myObj.GetComponent<NPCControl>();

        // The attackee is read from the previous state, which matches castCondition. If the
        // previous state is neither kind, _attackee keeps its earlier value.
        if (npcControl.voStatePrev is LiveStatePrepareAttack)
        {
            _attackee = ((LiveStatePrepareAttack)npcControl.voStatePrev).getAttackee();
        }
        else if (npcControl.voStatePrev is LiveStateAttack)
        {
            _attackee = ((LiveStateAttack)npcControl.voStatePrev).getAttackee();
        }

        _elapseTime = 0f;
        isDoHurt = false;
        startTime = 0;
        actionStart = true;
        effectCount = 0;
        _attackCostTime = 0.4f;
        GameObject.Instantiate(AssetsBundleManager.mInstance.getLightningRainEffect(), _attackee.transform.position, Quaternion.identity);

        // The centre is fixed at cast time, so the strikes do not follow the attackee if it moves.
        _centralPosition = _attackee.transform.position;

        AudioMgr.Play(global::AudioMgr.AudioID.SE_Skill_Storm);

        return true;
    }

    public override void updateCasting()
    {
        _elapseTime += Time.deltaTime;


        // The skill hands back control after 0.4 s at the earliest, once all four strikes have
        // landed, and updateCasting keeps being called only while the skill is active.
        if (_elapseTime >= _attackCostTime && !actionStart)
        {
            isFinish = true;

            nextState = VO_STATE.PREPARE_ATTACK;
            nextTarget = _attackee;
        }

        if (actionStart)
        {
            startTime += Time.deltaTime;

            // startTime resets to 0 rather than subtracting 0.6, so any overshoot is dropped.
            // Strikes land at roughly 0.6, 1.2, 1.8 and 2.4 seconds after enter.
            if (startTime >= 0.6f)
            {
                // The integer range excludes its maximum, so damage is 25 to 34. It is rolled once
                // per strike and shared by every unit that strike hits.
                int tmpDamage = Random.Range(25, 35);

                int tmpRace;
                // Race 0 targets race 1, and any other race targets race 0.
                if (_myObj.GetComponent<VoStatusControll>().raceType == 0)
                {
                    tmpRace = 1;
                }
                else
                {
                    tmpRace = 0;
                }

                System.Collections.Generic.HashSet<GameObject> tmpMonsters = OrcFindTargetManager.getLivingObjs(tmpRace);
                foreach (GameObject tmpObj in tmpMonsters)
                {
                    if (tmpObj == null)
                    {
                        continue;
                    }

                    NPCControl tmpNPCControl = tmpObj.GetComponent<NPCControl>();

                    if (tmpNPCControl.voState is LiveStateDie)
                    {
                        continue;
                    }

                    if (Vector3.Distance(tmpObj.transform.position, _centralPosition) < 3.5f)
                    {
                        tmpNPCControl.decreaseHp(tmpDamage);
                        // Only idle or prepare-attack units are switched to the hurt state. Other
                        // units just lose HP.
                        if (tmpNPCControl.voState is LiveStatePrepareAttack || tmpNPCControl.voState is LiveStateIdle)
                        {
                            tmpNPCControl.voState.transferState(new LiveStateHurt(tmpObj, _myObj));
                        }
                    }
                }

                startTime = 0;
                effectCount++;
            }
        }

        // Once actionStart is false, the finish check at the top fires on the next frame.
        if (effectCount >= 4)
        {
            actionStart = false;
        }
    }
}
