/*
 * Dismissal prompt panel. OK sends a C2SGuildQuit request with choose_type 2, and Cancel hides
 * OptionPanel rather than this component's own object.
 */
using UnityEngine;
using game.module.guild;

public class DismissPart : MonoBehaviour
{
    //继续解散
    public GameObject Btn_Cancel;
    //确认解散
    public GameObject Btn_OK;
    //提示面板
    public GameObject OptionPanel;
	// Use this for initialization
	void Start () 
    {
        // The button fields are already GameObjects, so .gameObject returns the same object.
        UIEventListener.Get(Btn_OK.gameObject).onClick = BtnOK_OnClickHandler;
        UIEventListener.Get(Btn_Cancel.gameObject).onClick = BtnCancel_OnClickHandler;
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    private void BtnOK_OnClickHandler(GameObject obj)
    {
        C2SGuildQuit c2sGuildQuit = new C2SGuildQuit();

        //申请解散
        c2sGuildQuit.choose_type = 2;
        Messenger<C2SGuildQuit>.Invoke(ClientNetEvent.C2SGuildQuit.ToString(), c2sGuildQuit);
        
    }

    private void BtnCancel_OnClickHandler(GameObject obj)
    {
        this.OptionPanel.SetActive(false);
    }
}
