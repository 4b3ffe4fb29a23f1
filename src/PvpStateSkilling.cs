/*
 * State a PvP hero is in while casting a skill. The constructor binds the target to the skill.
 * enter starts the skill, plays its sound, puts the hero at height zero and calls changeSp with
 * 85. update drives casting and turns the hero toward the target until the skill reports it is
 * finished. After that it either returns to the previous state or, for the locally controlled hero
 * only, sends one switch-state request through PvpNet to prepare an attack on the skill's next
 * target.
 */
using UnityEngine;

public class PvpStateSkilling : VisibleObjectState
{
    public int SkillIndex { get; set; }

    HeroSkillBase heroSkill;

    public GameObject _targetObj;

    public PvpStateSkilling(GameObject pMyObj, GameObject pTargetObj, HeroSkillBase pHeroSkill, int skillIndex) : base(pMyObj)
    {
        _targetObj = pTargetObj;
        heroSkill = pHeroSkill;

        pHeroSkill.setTargetObject(pTargetObj);

        SkillIndex = skillIndex;
    }

    public GameObject getAttackee()
    {
        return _targetObj;
    }

    public HeroSkillBase getSkillInfo()
    {
        return heroSkill;
    }

    bool skillCouldCast = false;
    bool isSendEndSkilling = false;

    public override void enter()
    {
        PlayerStatusController statusCtrl = _gameObject.GetComponent<PlayerStatusController>();
        heroSkill.enter();

        // play skill sound
        if (heroSkill.skillModel.sound != null)
        {
            if (heroSkill.skillModel.sound.Length > 0)
            {
                SoundManager.Instance.PlayRaw(heroSkill.skillModel.sound);
            }
        }


        {
            _gameObject.transform.position = new Vector3(_gameObject.transform.position.x, 0, _gameObject.transform.position.z);
        }

        // 改变怒气值
        statusCtrl.changeSp(85);

        // Reset on each entry so a state object that is entered again can send its request again.
        isSendEndSkilling = false;
    }

    public override void update(float dt)
    {
        VoStatusControll statusCtrl = _gameObject.GetComponent<VoStatusControll>();

        if (heroSkill.isFinish)
        {
            if (heroSkill.nextState == VO_STATE.PREVIOUS)
            {
                transferState(statusCtrl.voStatePrev);
            }
            else
            {
                // The flag limits the request to one per finish, since update keeps running every
                // frame until the state changes.
                if (!isSendEndSkilling && _gameObject == PvpManager.Instance.masterGo)
                {
                    Singleton<PvpNet>.Instance.sendSwitchState(
                        _gameObject.transform.position.x, _gameObject.transform.position.z,
                    game.module.battle.PVP_STATE.PVP_STATE_PREPARE_ATTACK, heroSkill.nextTarget, 0, 0
                    );

                    isSendEndSkilling = true;
                }
            }
            return;
        }

        heroSkill.updateCasting();

        // The Slerp factor is deltaTime times 6, so at 60 frames per second the hero closes about
        // a tenth of the remaining turn each frame.
        Quaternion rot = Quaternion.LookRotation(_targetObj.transform.position - _gameObject.transform.position, Vector3.up);
        _gameObject.transform.rotation = Quaternion.Slerp(
            _gameObject.transform.rotation,
            rot,
            Time.deltaTime * 6);
    }

    public override void exit()
    {
        heroSkill.exit();
    }
}
