/*
 * Confirmation popup for leaving the guild. OK sends a quit request with choose_type 0 and leaves
 * the popup open. The popup closes itself and the current UI only when the quit-success message
 * arrives while it is enabled. Cancel just hides it.
 */
using UnityEngine;
using game.module.guild;

public class QuitSocietySureTip : MonoBehaviour {

    public UIButton btn_OK;
    public UIButton btn_Cancel;

	// Use this for initialization
	void Start () {

        UIEventListener.Get(btn_OK.gameObject).onClick = BtnOK_OnClickHandler;
        UIEventListener.Get(btn_Cancel.gameObject).onClick = BtnCancel_OnClickHandler;
	}

    void OnEnable()
    {
        Messenger<SocietyQuitSuccessMsg>.AddListener(SocietyChannel.Get(SocietyMsg.SocietyQuitSuccess), SocietyQuitSuccessOnHandler);
    }
  	void OnDisable() {
        Messenger<SocietyQuitSuccessMsg>.RemoveListener(SocietyChannel.Get(SocietyMsg.SocietyQuitSuccess), SocietyQuitSuccessOnHandler);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void BtnOK_OnClickHandler(GameObject Go)
    {
        C2SGuildQuit c2sGuildQuit = new C2SGuildQuit();
        c2sGuildQuit.choose_type = 0;
        // The popup stays visible until the success message arrives, so a failed quit leaves it
        // open.
        Messenger<C2SGuildQuit>.Invoke(ClientNetEvent.C2SGuildQuit.ToString(), c2sGuildQuit);
    }

    void BtnCancel_OnClickHandler(GameObject Go)
    {
        NGUITools.SetActive(this.gameObject, false);
    }

    void SocietyQuitSuccessOnHandler(SocietyQuitSuccessMsg societyQuitSuccessMsg)
    {
        NGUITools.SetActive(this.gameObject, false);
        // Closes the current UI after hiding the popup.
        UIManager.mInstance.Close();
    }
}
