/*
 * Turns a typed key into a C2SKeyConvert request, and shows and fills the linked result panel when
 * the award channel reports result 1.
 */
using game.module.mail;
using game.module.task;
using UnityEngine;
using game.module.award;

public class ActivePanel : BasePanelScript
{
		public GameObject OkBtn;
		public UIInput input;
		public ActiveResultPanle activeResultPanel;

		/// <summary>
		/// The listener is added in OnEnable and removed in OnDisable.
		/// </summary>
		private void Awake(){
				// The click handler is assigned with =, so it replaces any earlier handler on the
				// button instead of adding one.
				UIEventListener.Get (OkBtn).onClick = OnOkHandler;
		}

		void OnEnable(){
				Messenger<int>.AddListener (AwardChannel.Get (AwardMsg.openOnlineResult), open);
		}


		void OnDisable(){
				Messenger<int>.RemoveListener (AwardChannel.Get (AwardMsg.openOnlineResult), open);
		}

		private void OnOkHandler(GameObject aa){
				// Empty input only shows a localized tip, and no request is sent.
				if (input.value.Length == 0) {
						Singleton<SystemTipsManager>.Instance.FloatTip (Locallanguage.Get ("award_22"));
						return;
				}

				C2SKeyConvert msg = new C2SKeyConvert ();
				msg.key = input.value;
				Messenger<C2SKeyConvert>.Invoke (ClientNetEvent.C2SKeyConvert.ToString (), msg);
		}

		private void open(int aa){
				// Any value other than 1 is ignored, so setData is only ever called with 1 from
				// here.
				if (aa == 1) {
						activeResultPanel.SetShow (true);
						activeResultPanel.setData (aa);
				}
		}
}
