/*
 * Projectile behaviours that fly a weapon object from its own position to targetAvatar with iTween
 * and resolve the hit when the tween ends. FarWeapon follows a three-point arc and LineWeapon a
 * straight two-point path. Both build the vect3 path and move_time in Init, start the tween in
 * Run, and have BeHit called when the path finishes. When Init finds no target, nothing is built
 * or started.
 */
using UnityEngine;

//远程武器
public class FarWeapon : WeaponBase
{
    public override void Init(WeaponData weaponData)
    {
        base.Init(weaponData);

        if (targetAvatar != null)
        {
            vect3 = new Vector3[3];
            vect3[0] = tran.position;

            vect3[2] = targetAvatar.tran.position;
            vect3[1] = (vect3[0] + vect3[2]) / 2;

            float s = Vector3.Distance(tran.position, targetAvatar.tran.position);

            // Short shots cap the arc height at the distance itself, e.g. s = 2 gives a peak only
            // 2 units above the midpoint.
            if (s < 3)
            {
                weaponData.shootModel.parabolaHeight = s;
            }

            vect3[1].y += weaponData.shootModel.parabolaHeight;
            // The endpoint aims at the target's mid-height rather than its feet.
            vect3[2].y += targetAvatar.height / 2;
            // shootModel.time acts as a speed: 10 units at 5 gives a 2 second flight.
            move_time = s / weaponData.shootModel.time;


            Debug.Log("========================S:" + Vector3.Distance(tran.position, targetAvatar.tran.position) + "*********************** v:" + weaponData.shootModel.time + " T:" + move_time);
            Run();
        }
    }
    
    public void Run()
    {
        // "oncomplete" names the BeHit method, which iTween invokes on this object when the path
        // is finished.
        iTween.MoveTo(this.gameObject, iTween.Hash("path", vect3, "time", move_time, "orienttopath", true, "looptype", weaponData.shootModel.looptype, "easetype", weaponData.shootModel.easetype, "oncomplete", "BeHit"));
    }

    public void BeHit()
    {
        Remove();
        if (targetAvatar != null)
        {
            Singleton<FXmanager>.Instance.Play(weaponData.shootModel.detectModel.fxModel, targetAvatar.tran);

            HeroCore h = Singleton<PlayerCore>.Instance.FindHero(weaponData.shootModel.Shootid);

            HeroCore he = Singleton<PlayerCore>.Instance.FindHero(targetAvatar.id);
            // Damage and the hit sound are applied only when the hero found by Shootid exists, has
            // an avatar, and that avatar is within 2 units of the projectile.
            if (h != null && h.avatar != null && ECMathf.Distance(h.avatar.tran, tran) < 2)
            {
                    h.ChangeAttribute(weaponData.damageData);
                    SoundManager.Instance.Play(weaponData.shootModel.detectModel.soundId);
            }

        }
    }
}

//直线武器
public class LineWeapon : WeaponBase
{
    public override void Init(WeaponData weaponData)
    {
        base.Init(weaponData);

        if (targetAvatar != null)
        {
            vect3 = new Vector3[2];
            vect3[0] = tran.position;
            vect3[1] = targetAvatar.tran.position;

            vect3[1].y += targetAvatar.height / 2;
            // With lockY set to 1 the end height is pinned at 0.02, keeping the shot near ground
            // level.
            if (weaponData.shootModel.lockY == 1)
            {
                vect3[1].y = 0.02f;
            }
            move_time = Vector3.Distance(tran.position, targetAvatar.tran.position) / weaponData.shootModel.time;
            Run();
        }
    }

    public void Run()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("path", vect3, "time", move_time, "orienttopath", true, "looptype", weaponData.shootModel.looptype, "easetype", weaponData.shootModel.easetype, "oncomplete", "BeHit"));

    }

    public void BeHit()
    {
        Remove();
        if (targetAvatar != null)
        {
            Singleton<FXmanager>.Instance.Play(weaponData.shootModel.detectModel.fxModel, targetAvatar.tran);

            HeroCore h = Singleton<PlayerCore>.Instance.FindHero(weaponData.shootModel.Shootid);

            HeroCore he =  Singleton<PlayerCore>.Instance.FindHero(targetAvatar.id);
            if (h != null && h.avatar != null && ECMathf.Distance(h.avatar.tran, tran) < 2)
            {
                    h.ChangeAttribute(weaponData.damageData);
                    SoundManager.Instance.Play(weaponData.shootModel.detectModel.soundId);
            }
          
        }
    }
}
