/*
 * Confirmation pop-up for resetting the arena cooldown. Init shows the cost from others entry 1280
 * as "X" plus its value. OK sends a C2SArenaResetCd request through Messenger and leaves the panel
 * open. Cancel and close only hide it.
 */
using UnityEngine;
using game.module.battle;

public class ResetTimePanel : MonoBehaviour {

	public GameObject Btn_Cancel;
	public GameObject Btn_Ok;
	public GameObject Btn_Close;
	public UILabel Lbl_Count;
	
	private void OnEnable()
	{
		UIEventListener.Get(Btn_Cancel).onClick = MenuCancael_OnHandler;
		UIEventListener.Get(Btn_Ok).onClick = MenuOk_OnHandler;
		UIEventListener.Get(Btn_Close).onClick = MenuClose_OnHandler;
	}
	
	public void Init()
	{
		OthersModel othersModel = CTable<int, OthersModel, OthersList>.Find(1280);
		Lbl_Count.text = "X" + othersModel.value;
	}

	public void MenuCancael_OnHandler(GameObject go)
	{
		NGUITools.SetActive(gameObject, false);
	}
	public void MenuOk_OnHandler(GameObject go)
	{
		C2SArenaResetCd c2SArenaResetCd = new C2SArenaResetCd();
		// The Messenger key is the enum name of ClientNetEvent.C2SArenaResetCd. The request
		// carries no fields.
		Messenger<C2SArenaResetCd>.Invoke(ClientNetEvent.C2SArenaResetCd.ToString(), c2SArenaResetCd);
	}
	public void MenuClose_OnHandler(GameObject go)
	{
		NGUITools.SetActive(gameObject, false);
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
