/*
 * Confirms buying extra arena attacks. Init shows the amount from the Others entry keyed 1281, OK
 * sends a purchase request, and cancel or close hide the panel.
 */
using UnityEngine;

using game.module.battle;

public class BuyTimesPanel : MonoBehaviour
{
		
		public GameObject Btn_Cancel;
		public GameObject Btn_Ok;
		public GameObject Btn_Close;
		public UILabel Lbl_Count;
		
		void OnEnable ()
		{
		
				UIEventListener.Get (Btn_Cancel).onClick = MenuCancael_OnHandler;
				UIEventListener.Get (Btn_Ok).onClick = MenuOk_OnHandler;
				UIEventListener.Get (Btn_Close).onClick = MenuClose_OnHandler;
		
		}

		public void Init ()
		{
				// Init is not called from OnEnable, so the label keeps its old text until a caller
				// runs it.
				OthersModel model = CTable<int,OthersModel,OthersList>.Find (1281);			
				Lbl_Count.text = "X" + model.value;
		}
		
		public void MenuCancael_OnHandler (GameObject go)
		{
				NGUITools.SetActive (this.gameObject, false);
		}
		
		public void MenuOk_OnHandler (GameObject go)
		{
				// The request carries no fields, and the panel stays open after sending it.
				C2SArenaBuyAttackCount msg = new C2SArenaBuyAttackCount ();
				Messenger<C2SArenaBuyAttackCount>.Invoke (ClientNetEvent.C2SArenaBuyAttackCount.ToString (), msg);
		}
	
		public void MenuClose_OnHandler (GameObject go)
		{
				NGUITools.SetActive (this.gameObject, false);
		}
	
		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{
		
		}
}
