/*
 * Two-button prompt: both buttons hide it, and the buy button also switches the game to the
 * recharge part.
 */
using UnityEngine;

public class ChatBugDiamond : MonoBehaviour {

    public UIButton Btn_Buy;
    public UIButton Btn_OK;

	// Use this for initialization
	void Start ()
    {
        UIEventListener.Get(Btn_Buy.gameObject).onClick = BtnBuy_OnClickHandler;
        UIEventListener.Get(Btn_OK.gameObject).onClick = BtnOK_OnClickHandler;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    //确定购买
    void BtnBuy_OnClickHandler(GameObject obj)
    {
        // The prompt is hidden before the recharge part is entered.
        NGUITools.SetActive(gameObject, false);
        GameStatus.Instance.Go(PartType.Recharge);
    }

    //确定
    void BtnOK_OnClickHandler(GameObject obj)
    {
        NGUITools.SetActive(gameObject, false);
    }

}
