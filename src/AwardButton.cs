/*
 * Button that swaps a box object for an effect object and calls the award effect when clicked.
 */
using UnityEngine;

public class AwardButton : CButtonBase
{
    /// <summary>
    /// bt挂载类
    /// </summary>
    public FXAward fxAward;

    public GameObject ojbBox;
    public GameObject objFx;

    /// <summary>
    /// 点击函数重载
    /// </summary>
    public override void OnClick()
    {
        base.OnClick();
        // Both objects must be assigned whenever fxAward is.
        if (fxAward != null)
        {
            ojbBox.SetActive(false);
            objFx.SetActive(true);
            fxAward.GetAward();
        }
    }
}
