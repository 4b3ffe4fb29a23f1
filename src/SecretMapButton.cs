/*
 * A map point that opens the battle preview for its secret id. SecretScene sets the id and status
 * through ChangeData. A tap is refused with a floating tip when the point is locked or fully
 * cleared, when an award is still unclaimed, or when the player's level is below the map's lv.
 * Otherwise the tap records the id as current in SecretFormationCore before showing the preview,
 * and confirming the preview opens the formation panel.
 */
using UnityEngine;

public class SecretMapButton : CButtonBase {
	private int _secretMapId;
	private int _secretId;
	private SecretBtnStatus _secretBtnStatus;
	public GameObject objTowerMonster;
	public SecretFog fog;
	public void ChangeData(int secretId, SecretBtnStatus secretBtnStatus) {
		_secretId = secretId;
		_secretBtnStatus = secretBtnStatus;
		_secretMapId = Singleton<SecretFormationCore>.Instance.CurSecretMapId;
	}

	public SecretBtnStatus SecretBtnStatus { get { return _secretBtnStatus; } }

	public override void OnClick() {
		base.OnClick();
		if (_secretBtnStatus == global::SecretBtnStatus.NoChallenge || _secretBtnStatus == global::SecretBtnStatus.AllChallengeOver) {
			Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_base17"));
			return;
		}
		if (Singleton<SecretFormationCore>.Instance.HasAwardNoGet) {
			Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("1619"));
			return;
		}
		if (CTable<int, SecretMapModel, SecretMapList>.Find(_secretMapId).lv > NetData.mPlayerData.mLevel) {
			Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.GetFormat("sy_base25", CTable<int, SecretMapModel, SecretMapList>.Find(_secretMapId).lv));
			return;
		}
		Singleton<SecretFormationCore>.Instance.CurSecretId = _secretId;
		BattleInfoPreviewPanel.Instance.Show(BattleType.SecretBase, _secretId, onConfirmHandler);
	}

	private void onConfirmHandler() {
		SecretHeroFormationPanel.Instance.Show(0);
	}

	/// <summary>
	/// Hides the tower model and returns the point's world position, which SecretScene uses to
	/// place the player's building.
	/// </summary>
	public Vector3 SetBattleTower() {
		Vector3 position = tran.position;
		objTowerMonster.SetActive(false);
		return position;
	}

	public void SetFog() {
	}

}
