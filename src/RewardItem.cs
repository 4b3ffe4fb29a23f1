/*
 * Reward popup that hides its own GameObject when OK is clicked. The handler is assigned on every
 * enable, replacing the old one rather than stacking.
 */
using UnityEngine;
using game.module.question;
public class RewardItem : MonoBehaviour 
{
    public UIGrid GridParent;
    public UIButton btn_OK;
    void OnEnable()
    {
        UIEventListener.Get(btn_OK.gameObject).onClick = Enter_OnClickHandler;
    }
    private void Enter_OnClickHandler(GameObject go)
    {
        if( null != go )
        { 
            this.gameObject.SetActive(false);
        }
    }
}
