/*
 * Drives the secret map scene, with the button and award lists paired by index. Outside battle it
 * listens for map-change and award-refresh broadcasts. A map change reads the map's secret ids and
 * finds the next point to challenge from the server copy id. It then gives every button and award
 * slot its id and status, which also moves the fog, view and guide marker. In battle, InitBattle
 * switches to the battle camera and objects, places the path at the chosen point and hides the
 * chests, and InitTowerMonster then puts the building at that point.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.secret;
public class SecretScene : SingletonUnity<SecretScene> {
	public GameObject objMap;
	public GameObject objBattle;
	public Transform tranWay;
	public GameObject objMapCamera;
	public GameObject objBattleCamera;
	public GameObject objViewUI;
	private int currentPoint;
	public List<SecretMapAward> secretMapAwardList = new List<SecretMapAward>();
	public List<SecretMapButton> secretMapButtonList = new List<SecretMapButton>();
	public SecretMoveFog moveFog;
	public Transform CurPointGuide;
	private int _curChallengeSecretId;
	private List<int> _secretIdList;
	private int maxCount = 4;
	public float fightPos = 8.1f;
	/// <summary>
	/// In battle no listeners are added and maxCount stays 4; otherwise maxCount becomes the button
	/// count and the difficulty HUD is opened.
	/// </summary>
	private void Awake() {
		if (Singleton<SecretFormationCore>.Instance.isBattle) {
		} else {
			maxCount = secretMapButtonList.Count;
			// Removing before adding keeps a single registration of each handler when Awake and
			// OnEnable both run.
			RemoveListeners();
			AddListeners();
			UIManager.mInstance.Open(HudType.ChooseDifficulty);
		}
	}

	void OnEnable() {
		if (!Singleton<SecretFormationCore>.Instance.isBattle) {
			RemoveListeners();
			AddListeners();
		}
	}

	void OnDisable() {
		RemoveListeners();
	}

	private void AddListeners() {
		Messenger<SecretMapModel>.AddListener(SecretMapChannel.Get("SecretMapChange"), OnSecretMapChangedHandler);
		Messenger.AddListener(SecretMapChannel.Get("RefreshMapAward"), OnUpdateMapAwardHandler);
	}

	private void RemoveListeners() {
		Messenger<SecretMapModel>.RemoveListener(SecretMapChannel.Get("SecretMapChange"), OnSecretMapChangedHandler);
		Messenger.RemoveListener(SecretMapChannel.Get("RefreshMapAward"), OnUpdateMapAwardHandler);
	}
	/// <summary>
	/// Stores index as the current point, sets SecretCore.index only while it is still -1, moves
	/// the fog to the button and places the view over it; any award slot of type Yes then takes
	/// over the view and guide, the last such slot winning.
	/// </summary>
	public void InitMap(int index) {
		if (objMapCamera == null)
			return;
		Singleton<SecretFormationCore>.Instance.currentPoint = index;
		if (SecretCore.index == -1) {
			SecretCore.index = index;
		}
		objMapCamera.SetActive(true);
		objBattleCamera.SetActive(false);
		objMap.SetActive(true);
		objBattle.SetActive(false);
		CurPointGuide.gameObject.SetActive(false);
		Vector3 position = secretMapAwardList[index].transform.position;
		moveFog.SetMove(secretMapButtonList[index].tran.position, index);
		// The check uses the award slot's position, but the view moves to the button's; when they
		// differ the camera is re-centred and the guide sits 7 units above the button.
		if (position != objViewUI.transform.position) {
			objViewUI.transform.position = secretMapButtonList[index].transform.position;
			Messenger<Vector3>.Invoke("ResetCameraPosition", objViewUI.transform.position);
			CurPointGuide.gameObject.SetActive(true);
			CurPointGuide.localPosition = new Vector3(secretMapButtonList[index].transform.localPosition.x, 7, secretMapButtonList[index].transform.localPosition.z);
		}
		for (int i = 0; i < secretMapAwardList.Count; i++) {
			if (secretMapAwardList[i].SecretMapAwardType == SecretMapAwardType.Yes) {
				objViewUI.transform.position = secretMapAwardList[i].transform.position;
				CurPointGuide.gameObject.SetActive(true);
				CurPointGuide.localPosition = new Vector3(secretMapAwardList[i].transform.localPosition.x, 2, secretMapAwardList[i].transform.localPosition.z);
			}
		}
	}

	public void InitBattle(int index) {
		currentPoint = index;
		objMapCamera.SetActive(false);
		objBattleCamera.SetActive(true);
		objMap.SetActive(false);
		objBattle.SetActive(true);
		// Out-of-range indexes fall back to point 3; for example, index 5 with maxCount 4 uses
		// point 3.
		if (index >= maxCount || index < 0) {
			index = 3;
		}
		currentPoint = index;
		Vector3 vector = secretMapButtonList[index].transform.position;
		objViewUI.transform.position = vector;
		moveFog.SetMove(secretMapButtonList[index].tran.position, index);
		// The path sits fightPos units toward -z from the point; with 8.1 and a point at z 20 it
		// lands at z 11.9.
		vector.z -= fightPos;
		tranWay.position = vector;
		// Chest colliders and components are disabled before the chest objects are hidden.
		for (int i = 0; i < secretMapAwardList.Count; i++) {
			secretMapAwardList[i].GetComponent<SphereCollider>().enabled = false;
			secretMapAwardList[i].enabled = false;
		}
		for (int i = 0; i < secretMapAwardList.Count; i++) {
			secretMapAwardList[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Uses currentPoint from the last InitBattle and does nothing when the building or its avatar
	/// is missing.
	/// </summary>
	public void InitTowerMonster() {
		HeroCore herocore = Singleton<PlayerCore>.Instance.FindBuilding();
		if (herocore != null) {
			AvatarBase avatar = herocore.avatar;
			if (avatar != null) {
				Vector3 position = secretMapButtonList[currentPoint].SetBattleTower();
				(avatar as AvatarBuilding).SetBuilding(position);
			}
		}
	}

	public void InitAward(int id) {
	}

	public void InitBattleButton(int id) {
	}

	/// <summary>
	/// The map's secret field is read into ids with '|' as separator; the challenge id must be
	/// found before the slots are built, because their statuses compare against it.
	/// </summary>
	public void OnSecretMapChangedHandler(SecretMapModel secretMapModel) {
		Singleton<SecretFormationCore>.Instance.CurSecretMapId = secretMapModel.id;
		_secretIdList = CFTools.AddIntList(secretMapModel.secret, '|');
		_curChallengeSecretId = GetCurChallengeSecretId();
		InitMapButtonAndAwardBtnList();
	}

	/// <summary>
	/// Walks buttons and awards in step, so secretMapAwardList needs at least as many entries as
	/// the button list; slots past the id list are hidden and given id 0.
	/// </summary>
	private void InitMapButtonAndAwardBtnList() {
		int secretId = 0;
		if (CurPointGuide != null) {
			CurPointGuide.gameObject.SetActive(false);
		}
		SecretBtnStatus tempSecretBtnStatus = SecretBtnStatus.NoChallenge;
		SecretMapButton tempMapBtn;
		SecretMapAward tempMapAwardBtn;
		for (int i = 0; i < secretMapButtonList.Count; i++) {
			tempMapBtn = secretMapButtonList[i];
			tempMapAwardBtn = secretMapAwardList[i];
			tempMapAwardBtn.OnResetCameraPositionHandler = OnResetCameraPositionHandler;
			tempMapAwardBtn.OnHideJanTouHandler = OnHideJanTouHandler;
			if (i >= _secretIdList.Count) {
				if (tempMapBtn != null) {
					tempMapBtn.gameObject.SetActive(false);
					tempMapBtn.ChangeData(0, SecretBtnStatus.NoChallenge);
				}
				if (tempMapAwardBtn != null) {
					tempMapAwardBtn.gameObject.SetActive(false);
					tempMapAwardBtn.ChangeData(0);
				}
				continue;
			} else {
				secretId = _secretIdList[i];
				if (tempMapAwardBtn != null) {
					tempMapAwardBtn.ChangeData(secretId);
				}
				// With ids 101, 102 and 103 and current 102, the slots become ChallengeOver,
				// CurChallenge and NoChallenge; with current 104 the last slot becomes
				// AllChallengeOver.
				if (_curChallengeSecretId > secretId) {
					// Only a cleared point in the last used slot counts as AllChallengeOver.
					if (i >= Mathf.Min(secretMapButtonList.Count, _secretIdList.Count) - 1) {
						tempSecretBtnStatus = SecretBtnStatus.AllChallengeOver;
					} else {
						tempSecretBtnStatus = SecretBtnStatus.ChallengeOver;
					}
				} else if (_curChallengeSecretId == secretId) {
					tempSecretBtnStatus = SecretBtnStatus.CurChallenge;
				} else if (_curChallengeSecretId < secretId) {
					tempSecretBtnStatus = SecretBtnStatus.NoChallenge;
				}
				if (tempSecretBtnStatus == SecretBtnStatus.CurChallenge && tempMapBtn != null) {
					// The fog starts two points behind the current one, clamped at 0; current slot
					// 3 starts it at slot 1.
					moveFog.Init(secretMapButtonList[Mathf.Max(i - 2, 0)].tran.position, Mathf.Max(i - 2, 0));
					InitMap(i);
				} else if (tempSecretBtnStatus == SecretBtnStatus.AllChallengeOver) {
					// With every point cleared, the view returns to point 0 with the guide hidden,
					// unless GetAwardIsActive is true for this id, in which case it stays here.
					if (!Singleton<SecretFormationCore>.Instance.GetAwardIsActive(secretId)) {
						InitMap(0);
						CurPointGuide.gameObject.SetActive(false);
						CurPointGuide.localPosition = tempMapBtn.transform.localPosition;
					} else {
						InitMap(i);
					}
					moveFog.Init(secretMapButtonList[i].tran.position, i);
				}
				if (tempMapBtn != null) {
					tempMapBtn.gameObject.SetActive(true);
					tempMapBtn.ChangeData(secretId, tempSecretBtnStatus);
				}
			}
		}
	}

	/// <summary>
	/// A server copy id of 0 maps to the first id. A matching id gives the next one, or the last id
	/// plus 1 when it is the last; for example, 101, 102, 103 with copy 103 gives 104. An unmatched
	/// copy id also gives the first id, so the list must not be empty.
	/// </summary>
	private int GetCurChallengeSecretId() {
		int tempSecretId = 0;
		int tempCopyId = Singleton<SecretFormationCore>.Instance.ServerCopyId;
		if (tempCopyId == 0) {
			tempSecretId = _secretIdList[0];
			return tempSecretId;
		} else {
			for (int i = 0; i < _secretIdList.Count; i++) {
				if (tempCopyId == _secretIdList[i]) {
					if (i >= _secretIdList.Count - 1) {
						tempSecretId = _secretIdList[_secretIdList.Count - 1] + 1;
					} else {
						tempSecretId = _secretIdList[i + 1];
					}
					return tempSecretId;
				}
			}
		}
		return _secretIdList[0];
	}

	/// <summary>
	/// Null slots are skipped; each chest re-queries its award and shows or hides itself.
	/// </summary>
	private void OnUpdateMapAwardHandler() {
		for (int i = 0; i < secretMapAwardList.Count; i++) {
			if (secretMapAwardList[i] == null) {
				continue;
			}
			secretMapAwardList[i].ChangeAwardStatus();
		}
	}

	private void OnHideJanTouHandler() {
		CurPointGuide.gameObject.SetActive(false);
	}

	/// <summary>
	/// A fully cleared current point sends the view back to point 0 with no guide; otherwise the
	/// guide is shown 7 units above the current button. The camera is re-centred on the chosen
	/// button in both cases.
	/// </summary>
	private void OnResetCameraPositionHandler() {
		SecretMapButton secretMapButton = secretMapButtonList[Singleton<SecretFormationCore>.Instance.currentPoint];
		if (secretMapButton.SecretBtnStatus == SecretBtnStatus.AllChallengeOver) {
			Singleton<SecretFormationCore>.Instance.currentPoint = 0;
			secretMapButton = secretMapButtonList[Singleton<SecretFormationCore>.Instance.currentPoint];
		} else {
			CurPointGuide.gameObject.SetActive(true);
			CurPointGuide.localPosition = new Vector3(secretMapButton.transform.localPosition.x, 7, secretMapButton.transform.localPosition.z);
		}
		Messenger<Vector3>.Invoke("ResetCameraPosition", secretMapButton.transform.position);
	}
}
