/*
 * Confirmation dialog for dismissing the guild. OK sends C2SGuildQuit with choose_type 2 and
 * leaves the dialog open. Cancel hides the dialog.
 */
using UnityEngine;
using game.module.guild;

public class DisMissSocietyTip : MonoBehaviour
{
    public UIButton btn_OK;
    public UIButton btn_Cancel;
	// Use this for initialization
	void Start () 
    {
        UIEventListener.Get(btn_OK.gameObject).onClick = BtnOK_OnClickHandler;
        UIEventListener.Get(btn_Cancel.gameObject).onClick = BtnCancel_OnClickHandler;
	}


    void OnEnable()
    {
       
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnDisable()
    {

    }

    private void BtnOK_OnClickHandler(GameObject Go)
    {
        C2SGuildQuit c2sGuildQuit = new C2SGuildQuit();
        // The same value 2 is sent by DismissPart, whose own comment marks it as a dismissal
        // request.
        c2sGuildQuit.choose_type = 2;
        Messenger<C2SGuildQuit>.Invoke(ClientNetEvent.C2SGuildQuit.ToString(), c2sGuildQuit);

        
               
    }

    private void BtnCancel_OnClickHandler(GameObject Go)
    {
        NGUITools.SetActive(this.gameObject, false);
    }
}
