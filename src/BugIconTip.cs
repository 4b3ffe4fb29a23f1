/*
 * A small tip dialog whose text is picked by a currency index through ChangeData. Both of its
 * buttons only hide it.
 */
using UnityEngine;

public class BugIconTip : MonoBehaviour {

    const int GoldIndex = 1;
    const int DiamondIndex = 2;
    public UILabel label;
    public UIButton Btn_OK;
    public UIButton Btn_Buy;
	// Use this for initialization
	void Start () {
        UIEventListener.Get(Btn_OK.gameObject).onClick = BtnOK_OnClickHandler;
        UIEventListener.Get(Btn_Buy.gameObject).onClick = BtnBuy_OnClickHandler;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    //透传参数
    public void ChangeData(int index)
    {
        // Index 1 and index 2 load different localized strings; any other index leaves the label
        // text unchanged.
        if (index == 1)
        {
            label.text = Locallanguage.Get("co_010");
        }
        if (index == 2)
        {
            label.text = Locallanguage.Get("co_011");
        }
    }

    void BtnOK_OnClickHandler(GameObject Go)
    {
        NGUITools.SetActive(gameObject, false);
    }

    /// <summary>
    /// The Buy button closes the tip exactly like OK; it sends no request.
    /// </summary>
    void BtnBuy_OnClickHandler(GameObject Go)
    {
        NGUITools.SetActive(gameObject, false);
    }
}
