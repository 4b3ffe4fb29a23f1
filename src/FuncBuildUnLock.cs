/*
 * Building form of an unlock entry: after the base parses the module, it sets both the locked and
 * unlocked sprites to "Func_" plus the module name and resizes them to the sprite's size. For
 * example, module "Shop" uses sprite "Func_Shop".
 */
using UnityEngine;

public class FuncBuildUnLock : FuncUnLock
{
    public UISprite Spr_FuncLock;
    public UISprite Spr_FuncUnLock;

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    private void Start()
    {
        if (Spr_FuncLock != null)
        {
            CFTools.SetGray(Spr_FuncLock.gameObject, false);
        }
    }

    public override void ChangeData(string module, bool isLast)
    {
        base.ChangeData(module, isLast);
        Spr_FuncLock.spriteName = "Func_" + module;
        Spr_FuncLock.MakePixelPerfect();

        Spr_FuncUnLock.spriteName = "Func_" + module;
        Spr_FuncUnLock.MakePixelPerfect();
    }
}
