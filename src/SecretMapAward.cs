/*
 * A tappable reward chest on the secret map. ChangeData stores the point's secret id and the
 * current map id from SecretFormationCore, then shows the object only when the core returns a
 * random award for that id. A tap plays the opening effect and hands the rest to a TimerInterval
 * entry, which sends a claim request, hides the effect and lists the award items in
 * AwardListPanel. Callbacks set by the owning scene let it hide the guide marker and re-centre the
 * camera through the callback given to AwardListPanel.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.secret;

public class SecretMapAward : CButtonBase {
	public Transform Effect_Box;
	public FXBase Effect_BoxOpen;
	private int _secretMapId;
	private int _secretId;
	private SecretRandomAward _secretRandomAward;
	private SecretMapAwardType _SecretMapAwardType = global::SecretMapAwardType.No;
	public Callback OnResetCameraPositionHandler;
	public Callback OnHideJanTouHandler;
	public override void InitAwake() {
		Effect_Box.transform.localPosition = new Vector3(-0.2f, 0.9f, -0.2f);
		Effect_BoxOpen.transform.localPosition = new Vector3(1, 1, -1.5f);
		Effect_BoxOpen.transform.localScale = new Vector3(4, 4, 4);
		Effect_BoxOpen.time = 100000;
		Effect_BoxOpen.gameObject.SetActive(false);
	}
	public override void Init() {
		base.Init();
	}

	public int SecretMapId { get { return _secretMapId; } }
	public int SecretId { get { return _secretId; } }
	public SecretMapAwardType SecretMapAwardType { get { return _SecretMapAwardType; } }

	public void ChangeData(int secretId) {
		_secretId = secretId;
		_secretMapId = Singleton<SecretFormationCore>.Instance.CurSecretMapId;
		ChangeAwardStatus();
	}

	public override void OnClick() {
		base.OnClick();
		// The award is looked up again at tap time; if there is none, the tap does nothing and no
		// effect is shown.
		_secretRandomAward = Singleton<SecretFormationCore>.Instance.GetSecretRandomAward(_secretId);
		if (_secretRandomAward == null) {
			return;
		}
		Effect_BoxOpen.gameObject.SetActive(true);
		// The rest of the opening runs later from a TimerInterval entry under a fixed key, so the
		// opening effect stays visible until then.
		Singleton<TimerInterval>.Instance.Add("SecretMapAward_ShowAwardBoxItems", ShowAwardBoxItemsHandler, 0, 1, 1);
	}

	/// <summary>
	/// The Yes/No type set here is what SecretScene.InitMap reads to place the view and guide, and
	/// the refresh broadcast calls this on every chest.
	/// </summary>
	public void ChangeAwardStatus() {
		_secretRandomAward = Singleton<SecretFormationCore>.Instance.GetSecretRandomAward(_secretId);
		if (_secretRandomAward == null) {
			_SecretMapAwardType = global::SecretMapAwardType.No;
			this.gameObject.SetActive(false);
		} else {
			_SecretMapAwardType = global::SecretMapAwardType.Yes;
			this.gameObject.SetActive(true);
		}
	}

	private void ShowAwardBoxItemsHandler() {
		if (OnHideJanTouHandler != null) {
			OnHideJanTouHandler();
		}
		// The secret id is sent as copy_id; the items shown come from the award cached at tap
		// time, not from a server reply.
		C2SSecretRandomAward node = new C2SSecretRandomAward();
		node.copy_id = _secretId;
		Messenger<C2SSecretRandomAward>.Invoke(ClientNetEvent.C2SSecretRandomAward.ToString(), node);
		Effect_BoxOpen.gameObject.SetActive(false);
		AwardListPanel.Instance.Show(GetItemStructList, ResetCameraPositionHandler);
	}

	private void ResetCameraPositionHandler() {
		if (OnResetCameraPositionHandler != null) {
			OnResetCameraPositionHandler();
		}
	}

	/// <summary>
	/// Builds a new list on each read, one ItemStruct per award entry, so an award with two entries
	/// gives two items.
	/// </summary>
	private List<ItemStruct> GetItemStructList {
		get {
			List<ItemStruct> temp = new List<ItemStruct>();
			for (int i = 0; i < _secretRandomAward.secretAward.Count; i++) {
				temp.Add(new ItemStruct(_secretRandomAward.secretAward[i].award_id, _secretRandomAward.secretAward[i].award_cnt));
			}
			return temp;
		}
	}

}
