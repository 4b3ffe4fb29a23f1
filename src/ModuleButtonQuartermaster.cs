/*
 * AnimatorEnd plays one of Idle_01, Idle_02 or Idle_03 at random, because the integer Random.Range
 * excludes its upper bound of 4.
 */
using UnityEngine;
public class ModuleButtonQuartermaster : ModuleButton
{
    public Animator anim;
    public override void Init()
    {
        base.Init();
    }
    public override void OnHover()
    {
        base.OnHover();

    }
    public void AnimatorEnd()
    {
        int random = Random.Range(1, 4);
        anim.Play("Idle_0" + random);
    }
}
