/*
 * A ModuleButton variant that switches on its attached effect object during Init. Hover and leave
 * keep the base rim behaviour.
 */
using UnityEngine;

public class ModuleBtnCreazy : ModuleButton
{
    public GameObject objFx;

    public override void Init()
    {
        base.Init();
        objFx.SetActive(true);
    }

    public override void OnHover()
    {
        base.OnHover();
    }

    public override void OnOver()
    {
        base.OnOver();
    }
}
