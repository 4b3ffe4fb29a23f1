/*
 * On click, this sends the tower box open request with false and then moves the button to
 * (100,100,100).
 */
using UnityEngine;

public class TowerAwardButton : CButtonBase
{
    public override void OnClick()
    {
        base.OnClick();
        Singleton<TowerMapCore>.Instance.SendC2SOpenTowerBox(false);
        tran.position = Vector3.one * 100;
    }
}
