/*
 * Each time the panel is enabled, shows the player's best and current arena rank and the reward
 * for the current rank's bracket, read from CompetitiveRewardList.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaRulePanel : MonoBehaviour
{
		public UILabel Lbl_HighestHistoryForce;
		public UILabel Lbl_HighestHistoryForceDi;
		
		public UILabel Lbl_CurrentRankingForce;
		public UISprite Sprite3;
		public UILabel Label0;
		public UILabel Label1;
		public UILabel Label2;
		public UILabel Label3;
		public UILabel Lbl_Award;
		public UIPanel scrollView;
		void OnEnable ()
		{
				SetScrollView ();
				Init ();
		}
		
		public void SetScrollView ()
		{
				scrollView.transform.localPosition = new Vector3 (0f, -3, 0f);	
				scrollView.clipOffset = new Vector2 (0f, 3);
		}
		
		public void Init ()
		{
				// Maps the current rank to the bracket's starting rank, which is the table key.
				// Ranks 1–3 map to themselves, 4–10 to 4, 11–50 to 11, 51–100 to 51, 101–1000 to
				// 101, 1001–3000 to 1001 and anything above 3000 to 3001. Rank 75 looks up key 51,
				// and values below 1 pass through unchanged.
				int rank = 0;
				int record = Singleton<ArenaCore>.Instance.s2cViewArenaPanel.current_rank;
				Lbl_HighestHistoryForce.text = Singleton<ArenaCore>.Instance.s2cViewArenaPanel.best_rank.ToString ();
				Lbl_HighestHistoryForceDi.text = Singleton<ArenaCore>.Instance.s2cViewArenaPanel.best_rank.ToString ();
				Lbl_CurrentRankingForce.text = Singleton<ArenaCore>.Instance.s2cViewArenaPanel.current_rank.ToString ();
				if (record < 4) {
						rank = record;
				} else if (record > 3 && record < 11) {
						rank = 4;
				} else if (record > 10 && record < 51) {
						rank = 11;
				} else if (record > 50 && record < 101) {
						rank = 51;
				} else if (record > 100 && record < 1001) {
						rank = 101;
				} else if (record > 1000 && record < 3001) {
						rank = 1001;
				} else if (record > 3000) {
						rank = 3001;
				}		
				CompetitiveRewardModel model = CTable<int,CompetitiveRewardModel,CompetitiveRewardList>.Find (rank);
				string range = model.range;
				string award = model.award;
				if(award!=null)
				{
					// The award string is split on '-' and '|', and each odd-indexed part is an
					// amount shown as "X" plus that part in the next label. Eight parts mean four
					// pairs, which is the only case where the fourth sprite and label are shown.
					// For "a-10|b-20|c-30", Label0 to Label2 show X10, X20 and X30.
					string[] temp = award.Split (new char[]{'-','|'});
					List<UILabel> labelList = new List<UILabel>();
					labelList.Add(Label0);
		            labelList.Add(Label1);
		            labelList.Add(Label2);
					labelList.Add(Label3);
					if (temp.Length == 8) {
						Sprite3.gameObject.SetActive (true);	
						Label3.gameObject.SetActive (true);	
					} else {
						Sprite3.gameObject.SetActive (false);	
						Label3.gameObject.SetActive (false);	
					}	
					int index=0;
					for (int i = 1; i < temp.Length; i += 2) {
						labelList[index].text = "X" + temp [i];
						index++;
					}
				}
				// Ranks below 3001 use the sy_jjc_03 format and higher ranks use sy_jjc_04; both
				// are filled with the bracket's range text.
				if(record < 3001)
				{
					Lbl_Award.text = string.Format (Locallanguage.Get ("sy_jjc_03"), range);					
				}else{
					Lbl_Award.text = string.Format (Locallanguage.Get ("sy_jjc_04"), range);					
				}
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
