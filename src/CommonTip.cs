/*
 * Shows a localized tip chosen by an integer index and hides itself when OK is clicked. Start
 * wires the button, and ChangeData stores the index and sets the label text without depending on
 * Start having run.
 */
using UnityEngine;

public class CommonTip : MonoBehaviour
{
    public UILabel lbl_Tip;
    public UIButton btn_OK;
    public int _index;
	// Use this for initialization
	void Start () {
        // Assigning with = replaces any click handler already set on this button's listener
        // instead of adding to it.
        UIEventListener.Get(btn_OK.gameObject).onClick = BtnOK_OnClickHandler;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Indexes 0 to 7 each pick a text, and any other value still stores the index but leaves the
    /// label text unchanged.
    /// </summary>
    public void ChangeData(int index)
    {
        _index = index;
        switch (index)
        {
            case 0:
                this.lbl_Tip.text = Locallanguage.Get("Guild_056");
                break;
            case 1:
                // The first argument is the total minus the remainder: mobaiAll 5 and mobaiLeft 2
                // pass 3 and 5.
                this.lbl_Tip.text = Locallanguage.GetFormat("Guild_062", Singleton<SocietyCore>.Instance.mobaiAll - Singleton<SocietyCore>.Instance.mobaiLeft, Singleton<SocietyCore>.Instance.mobaiAll);
                break;
            case 2:
                this.lbl_Tip.text = Locallanguage.Get("Guild_063");
                break;
            case 3:
                this.lbl_Tip.text = Locallanguage.Get("Guild_064");
                break;
            case 4:
                this.lbl_Tip.text = Locallanguage.Get("Guild_104");
                break;
            case 5:
                this.lbl_Tip.text = Locallanguage.Get("2108");
                break;
            case 6:
                this.lbl_Tip.text = Locallanguage.Get("sy_jjc_58");
                break;
            case 7:
                this.lbl_Tip.text = Locallanguage.Get("2103");
                break;
            default:
                break;
        }
    }

    void BtnOK_OnClickHandler(GameObject Go)
    {
        // Deactivating instead of destroying keeps the object, so a later ChangeData call can
        // refill it before it is shown again.
        NGUITools.SetActive(this.gameObject, false);
        if (_index == 1)
        {
        }
    }
}
