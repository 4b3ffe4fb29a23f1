/*
 * The OK button ends the battle: it calls the end handler, sets status to END and sends the end
 * message. The handler is rebound on each enable.
 */
using UnityEngine;


public class TimePausePanel : MonoBehaviour
{

    public UIButton btn_ok;
    public UILabel label;

    void OnEnable()
    {
        UIEventListener.Get(btn_ok.gameObject).onClick = BtnOk_OnClickHandler;
    }

    void BtnOk_OnClickHandler(GameObject go)
    {
        if (null != go)
        {
            SingletonUnity<OrcUiManager>.Instance.OnClickButtonEnd(null);
            SingletonUnity<OrcBattleManager>.Instance.battleStatus = BattleStatus.END;
            SingletonUnity<OrcUiManager>.Instance.sendEndBattle(0, false, -1);
        }
    }

}
