using UnityEngine;

/// <summary>
/// ModuleNameId.cs
/// Des: 引导步骤模块数据
/// </summary>

public class ModuleNameId
{
    public int id;
    public string name;//模块名
    public GameObject guideBtn;//目标UI
    /// <summary>
    /// Jump type: 1 is a normal guide, 2 a main city module guide, 3 a sub-module guide.
    /// </summary>
    public int type;//跳转类型 1 普通引导 2 主城模块引导 3 子模块引导
    /// <summary>
    /// 0 closes the page on the jump and 1 keeps it open.
    /// </summary>
    public int changUi;//模块跳转是否关闭页面 0 关闭 1 不关闭
    public GuideStepType stepType;//步骤类型
    public ModuleGuideModel data;//引导表数据
}
