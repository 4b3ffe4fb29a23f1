/*
 * Makes an avatar that stays in place and casts. SetBuilding fixes it as an obstacle and starts
 * the skill loop at once. Searches only acquire targets, and death plays the animation without
 * touching movement or the removal delay.
 */
using UnityEngine;

public class AvatarBuilding : AvatarBase {
    public void SetBuilding(Vector3 _pos)
    {
        navmeshAgent.enabled = false;
        navMeshObstacle.enabled = !navmeshAgent.enabled;
        tran.position = _pos;

        OnSkill();
    }
    
    //查找敌人
    protected override void SearchEnemy()
    {
        AvatarBase enemy = Singleton<SearchManager>.Instance.GetOpponent(id);
        //搜索视野范围内的敌人
        if (enemy != null && enemy.isDead == false)
        {
            tranTarget = enemy.tran;
            oppnentRadius = enemy.navmeshAgent.radius;      //获取敌对方半径

            // There is no range check or movement here; any live opponent sends the avatar
            // straight into casting.
            OnSkill();
        }
    }

    //技能
    protected override void OnSkill()
    {
        squence.Run();
        BindUpdate(SkillUpdate);
    }
    //技能中
    protected override void SkillUpdate()
    {
        squence.Update();
    }
    //死亡
    protected override void OnDead()
    {
        // remove_time is left unchanged, so unless BuildDead raised it, the inherited DeadUpdate
        // removes the avatar after the default 1 s.
        if (isDead == false)
        {
            animator.speed = 1;
            isDead = true;
            SingletonUnity<AnimatorManager>.Instance.DoAct(animator, AnimatorType.Dead_01, true);
        }
    }
}
