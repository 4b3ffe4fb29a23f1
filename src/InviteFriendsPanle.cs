/*
 * Shows the player's invite code and four reward tiles, sends a typed code to the server, and
 * shares the code through the Facebook calls. setProgressInfo is the data entry point: it keeps
 * the code for copying and sharing and rebuilds the tiles. Clear destroys the tiles again when the
 * panel is disabled.
 */
using System.Collections.Generic;
using game.module.mail;
using game.module.task;
using UnityEngine;
using game.module.award;

public class InviteFriendsPanle : BasePanelScript
{
		public GameObject activeBtn;
		public GameObject shareBtn;
		public GameObject inviteBtn;
		public UIInput input;
		public UILabel progressLable;
		public InviteFriendsGird inviteFriendsGrid;
		private string myselfInvite;
		private List<GameObject> inviteGridList = new List<GameObject>(); 

		private void Awake(){
				UIEventListener.Get (activeBtn).onClick = activeHandler;
				UIEventListener.Get (shareBtn).onClick = ShareHandler;
				UIEventListener.Get (inviteBtn).onClick = InviteHandler;
				// Tapping the code label copies the stored code.
				UIEventListener.Get (progressLable.gameObject).onClick = CopyOnClickHandler;
		}

		void OnDisable(){
				Clear ();
		}

		private void CopyOnClickHandler(GameObject go)
		{
				if( null == go )
				{
						return;
				}
				// Until setProgressInfo has run, myselfInvite has not been assigned.
				DranenorUtil.copyTextToClipboard( myselfInvite );
                Singleton<SystemTipsManager>.Instance.FloatTip("内容已复制到剪切板");
		}

		public void setProgressInfo(S2CInviteList msg){

				myselfInvite = msg.invite_str;
				progressLable.text = "邀请码：" + msg.invite_str;
				// Old tiles are destroyed before new ones are built, so repeated messages do not
				// stack tiles.
				Clear ();
				for (int i=0; i<4; i++) {
						GameObject aa = GameObject.Instantiate(inviteFriendsGrid.gameObject) as GameObject;
						aa.SetActive(true);
						aa.transform.parent = this.transform;
						// Tiles are 230 units apart starting at -339, giving x values of -339,
						// -109, 121 and 351.
						aa.transform.localPosition = new Vector3(-339f + (float)i * 230f, -76.2f, 0);
						aa.transform.localScale = Vector3.one;
						InviteFriendsGird gridItem = aa.GetComponent<InviteFriendsGird>();
						// Tile i gets row i of the InviteModel table, so the table needs at least
						// four rows.
						gridItem.InitInfo(msg, CTable<int, InviteModel, InviteList>.list[i]);
						inviteGridList.Add(aa);
				}
		}

		private void Clear(){
				for (int i=0; i<inviteGridList.Count; i++) {
						GameObject.Destroy(inviteGridList[i]);
				}
				// The list is emptied right away even though Destroy happens at frame end, so
				// later calls never touch these objects again.
				inviteGridList.Clear();
		}


		private void activeHandler(GameObject obj){
				if (input.value.Length == 0) {
						Singleton<SystemTipsManager>.Instance.FloatTip (Locallanguage.Get ("award_21"));
						return;
				}

				C2SInviteConvert msg = new C2SInviteConvert ();
				msg.invite_str = input.value;
				Messenger<C2SInviteConvert>.Invoke (ClientNetEvent.C2SInviteConvert.ToString (), msg);

				// The input is cleared right after sending, without waiting for a reply.
				input.value = string.Empty;
		}

		private void ShareHandler(GameObject obj){
				// The message text is formatted with the player's invite code, and the image
				// address is built from the game manager's IP on port 8080.
				TALNORELSharingAndFriends.Instance.U2NSendLinkToFacebook (Locallanguage.Get ("co_054"),
				                                                      Locallanguage.Get ("co_054"),
				                                                      Locallanguage.GetFormat ("co_055", myselfInvite),
				                                                      Locallanguage.Get ("co_069"),
				                                                      "http://" + SingletonUnity<GameManager>.Instance.GetIP() + ":8080/download?file=login_pic.jpg");
		}

		private void InviteHandler(GameObject obj){
				TALNORELSharingAndFriends.Instance.U2NSendRequestInvitationToFacebook (Locallanguage.Get ("co_054"),
				                                                                   Locallanguage.GetFormat ("co_054", "123456789"));
		}
}
