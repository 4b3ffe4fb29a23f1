/*
 * Result popup whose OK button hides it; setData writes a localized message in dark blue for any
 * value except 0.
 */
using game.module.mail;
using game.module.task;
using UnityEngine;
using game.module.award;

public class ActiveResultPanle : BasePanelScript
{
		public GameObject OkBtn;
		public UILabel resultLable;

		private void Awake(){
				UIEventListener.Get (OkBtn).onClick = OkHandler;
		}

		private void OkHandler(GameObject aa){
				SetShow (false);
		}

		public void setData(int aa){
				// For 0 the label keeps its current text and color.
				if (aa == 0) {

				} else {
						resultLable.text = Locallanguage.Get ("award_23");
						resultLable.color = new Color (12.0f / 255.0f, 35.0f / 255.0f, 81.0f / 255.0f);
				}
		}

}
