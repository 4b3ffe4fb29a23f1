/*
 * Fires a delayed homing projectile at a hero. Init sets the target, the damage and the start
 * point. Each frame the code re-reads the target avatar's position and waits out coolTime. It then
 * eases the ball toward that point, and once the ball is close enough it applies the damage
 * through the hero's attribute change and removes itself.
 */
using UnityEngine;

public class AllFire : GameBase
{
    HeroCore targetHero;
    Vector3 pos;
    public float damage;
    bool isRun;
    public GameObject particle_Ball;
    public GameObject particle_Fx;
    Transform tranBall;

    public float Smooth = 5;
    public AttributeType attributeType = AttributeType.Hp;
    public float miniRange = 0.4f;
    public float coolTime = 2.3f;

    public override void OnBaseStart()
    {
        base.OnBaseStart();
        tranBall = particle_Ball.transform;
    }

    public override void OnBaseUpdate()
    {
        base.OnBaseUpdate();
        if (targetHero != null &&  targetHero.avatar != null)
        {
            // Aims half a unit above the avatar's origin; if the avatar goes away, pos keeps the
            // last aimed point, so the ball still finishes its flight there.
            pos = targetHero.avatar.tran.position;
            pos.y += 0.5f;
        }
        if (isRun)
        {
            // Each frame the ball covers a fraction deltaTime * Smooth of the remaining gap, e.g.
            // 0.02 s * 5 = 10%, so it slows as it nears and relies on miniRange to end the flight.
            tranBall.position = Vector3.Lerp(tranBall.position, pos, Time.deltaTime * Smooth);
            if (Vector3.Distance(tranBall.position, pos) < miniRange)
            {
                OnHit();
            }
        }
        else
        {
            // coolTime is counted down on the field itself, and Init does not restore it.
            coolTime -= Time.deltaTime;
            if (coolTime < 0)
            {
                isRun = true;
            }
        }
    }

    public void OnHit()
    {
        if (targetHero != null && targetHero.avatar != null)
        {
            Singleton<DamageColor>.Instance.Set(attributeType, damage, targetHero, false);
            targetHero.ChangeAttribute(attributeType, damage);
        }
        Remove();
    }

    public void Init(HeroCore _heroCore, float _damage,Vector3 ballPos)
    {
        targetHero = _heroCore;
        damage = _damage;
        if (_heroCore.avatar != null)
        {
            particle_Ball.transform.position = ballPos;
        }
        else
        {
            Remove();
        }
        isRun = false;
    }
}
