/*
 * Plays a PvP hero's death and cleans up the buffs it caused. On entry it plays the legacy or
 * Animator death animation, the death sound and the race's death effect. It then strips every
 * skill buff caused by this hero from the living objects that OrcFindTargetManager returns for
 * arguments 0 and 1. When the dead hero is the local player, the screen turns grey and a
 * ten-second countdown runs on the HUD label. update records when the Animator reaches the death
 * state, and exit destroys coinsEffect if one was set.
 */
using game.module.battle;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PvpStateDie : LiveStateDie
{
    private float dieCostTime;
    private float dieAnimateTime;
    private GameObject coinsEffect;
    private bool animatorPlaying;
    public PvpStateDie(GameObject pGo)
        : base(pGo)
    {

    }

    public override void enter()
    {
        if (_gameObject.animation != null)
        {
            // 播放死亡动作
            _gameObject.animation.Stop();
            _gameObject.animation.CrossFade("Dead");
        }
        else 
        {
            // Without legacy animation, dieCostTime starts at zero.
            dieCostTime = 0;
        }

        Animator animator = _gameObject.GetComponent<Animator>();
        if (animator != null) 
        {
            animator.SetBool(ActionUtil.ACTION_DIE, true);
        }

        #region 音效相关
        // 死亡音效
        string dieSound = _gameObject.GetComponent<VoStatusControll>().heroModel.die_sound;
        // A null or empty die_sound plays nothing.
        if (dieSound != null && dieSound.Length > 0)
        {
            SoundManager.Instance.PlayRaw(dieSound);
        }
        #endregion


        #region 死亡效果
        OrcSkillManager.dieEffect(_gameObject.GetComponent<VoStatusControll>().raceType);
        #endregion


        animatorPlaying = false;
        PlayerStatusController statusCtrl = _gameObject.GetComponent<PlayerStatusController>();
        // Buffs belong to this hero when their causer_uuid equals this uuid.
        int uuId = statusCtrl.uuid;
        #region 移除我造成的所有技能buff
        HashSet<GameObject> allMonsterObjs = OrcFindTargetManager.getLivingObjs(0);
        // Null objects and objects already in LiveStateDie are skipped.
        foreach (GameObject monsterObj in allMonsterObjs)
        {
            if (monsterObj == null)
            {
                continue;
            }

            VoStatusControll voStatus = monsterObj.GetComponent<VoStatusControll>();
            if (voStatus.voState is LiveStateDie)
            {
                continue;
            }
            List<Buff4Skill> buffSkillList = monsterObj.GetComponent<VoStatusControll>().buffSkillList;
            // Walks the list backwards so that RemoveAt does not shift entries not yet visited.
            for (int index = buffSkillList.Count - 1; index >= 0; index--)
            {
                if (buffSkillList[index].causer_uuid == uuId)
                {
                    Buff4Skill tmp = buffSkillList[index];
                    buffSkillList.RemoveAt(index);
                    // 减速的debuff消失
                    if (tmp.type == 1)
                    {
                        float cdRate = monsterObj.GetComponent<VoStatusControll>().getSkillCdRate();
                        // On removing a type 1 buff, the animator speed is set to 1 / cdRate, so
                        // rate 1.25 gives 0.8 and rate 1 gives normal speed.
                        monsterObj.GetComponent<Animator>().speed = 1 / cdRate;
                    }
                }
            }
        }

        // Applies the same removal to the objects returned for argument 1.
        HashSet<GameObject> allMasterObjs = OrcFindTargetManager.getLivingObjs(1);
        foreach (GameObject masterObj in allMasterObjs)
        {
            if (masterObj == null)
            {
                continue;
            }
            VoStatusControll voStatus = masterObj.GetComponent<VoStatusControll>();
            if (voStatus.voState is LiveStateDie)
            {
                continue;
            }
            List<Buff4Skill> buffSkillList = masterObj.GetComponent<VoStatusControll>().buffSkillList;
            for (int index = buffSkillList.Count - 1; index >= 0; index--)
            {
                if (buffSkillList[index].causer_uuid == uuId)
                {
                    Buff4Skill tmp = buffSkillList[index];
                    buffSkillList.RemoveAt(index);
                    // 减速的debuff消失
                    if (tmp.type == 1)
                    {
                        float cdRate = masterObj.GetComponent<VoStatusControll>().getSkillCdRate();
                        masterObj.GetComponent<Animator>().speed = 1 / cdRate;
                    }
                }
            }
        }
        #endregion
        // 如果是主角死亡
        if (statusCtrl.PlayerId == NetData.mPlayerData.mID) 
        {
            reBurnParse();
        }
    }

    // 主角重生
    private void reBurnParse()
    {
        Camera.main.GetComponent<SceneGray>().enabled = true;
        // The coroutine is started on the PvpManager component, which runs it.
        SingletonUnity<PvpManager>.Instance.StartCoroutine(reBornCountDown());
    }
    
    public override void update(float dt)
    {
        Animator animator = _gameObject.GetComponent<Animator>();
        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
        // animatorPlaying becomes true on the first frame the base layer is in the die state and
        // then stays true.
        if (!animatorPlaying && info.IsName("Base Layer." + ActionUtil.ACTION_DIE))
        {
            animatorPlaying = true;
        }
    }

    public override void exit()
    {
        if (coinsEffect != null) 
        {
            GameObject.Destroy(coinsEffect);
        }
    }

    // 重生倒数
    private IEnumerator reBornCountDown() 
    {
        var cd_time_label = UIManager.mInstance.GetTarget<PvpUiMain>(HudType.PvpMainPanel).cd_time_label;
        cd_time_label.gameObject.SetActive(true);
        cd_time_label.text = string.Empty;
        // The label starts empty, then after each one-second wait shows 10, then 9, down to 1; the
        // routine ends 0.4 s after showing 1.
        int cd_time = 10;
        while (cd_time > 0) 
        {
            yield return new WaitForSeconds(1);
            cd_time_label.text = cd_time.ToString();
            cd_time--;
        }
        yield return new WaitForSeconds(0.4f);
    }
}
