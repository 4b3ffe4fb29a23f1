/*
 * A star progress bar with one fixed star object per award threshold. ChangeData computes the
 * filled ratio and parses the map award string into thresholds and award ids. It then sets each
 * star as claimable, claimed-and-hidden or locked, updates the label, bar and marker point, and
 * hides the whole bar once every box is claimed. Clicking a claimable star sends an open-box
 * request through Messenger. The reply hides that star, marks it claimed, plays an effect, and
 * uses timers to recheck state and show the awards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StarProgress : MonoBehaviour
{
	public GameObject Effect_UIMap03;
	public UILabel Lab_StarProgress;
	public UISprite Spr_Point;
	public UISprite Spr_Bar;
	public UISprite Spr_Bg;
	/// <summary>
	/// Both object lists are indexed by threshold index, so each needs at least as many entries as
	/// the map has thresholds.
	/// </summary>
	public List<GameObject> Obj_StarList = new List<GameObject>();
	public List<GameObject> Effect_StarList = new List<GameObject>();
	
	private List<int> _starLevelList = new List<int>();
	private List<int> _awardIdList = new List<int>();
	
	private float _progress;
	private float _starCount;
	private float _maxStarCount;
	private GameObject _curStar;
	private int _getAwardBoxIndex;
	private MapInfo _MapInfo;
	
	public StarProgress()
	{
	}

	public void OnEnable()
	{
		// We don't want to see the effect when enable
		Effect_UIMap03.SetActive(false);
	}
	
	public void OnDisable()
	{
	}
	
	public void ChangeData(int starCount, int maxStarCount)
	{
		_starCount = starCount;
		_maxStarCount = maxStarCount;
		
		_MapInfo = Singleton<WorldCore>.Instance.GetMapInfo();
		// Float division, so 12 of 36 stars gives about 0.333. A maximum of 0 gives NaN or
		// infinity instead of throwing.
		_progress = (float)starCount / (float)maxStarCount;
		
		InitAward();
		InitUI();
		
		// already have got all the awards, hide the stars
		CheckStarGetState();
	}
	
	private void InitAward()
	{
		_starLevelList.Clear();
		_awardIdList.Clear();
		
		List<string> awardList = CFTools.GetList(_MapInfo.mapModel.award);
		// Each award entry splits on '|' into a star threshold and an award id.
		for (int i = 0; i < awardList.Count; i++)
		{
			List<int> subAwardList = CFTools.AddIntList(awardList[i], '|');
			// star count
			_starLevelList.Add(subAwardList[0]);
			// award id
			_awardIdList.Add(subAwardList[1]);
		}
	}
		
	/// <summary>
	/// show which stars can be got the awards
	/// </summary>
	private void InitUI()
	{
		for (int i = 0; i < _starLevelList.Count; i++)
		{
			Obj_StarList[i].SetActive(true);
			// The name "i_" carries the box index that the click and press handlers parse back.
			Obj_StarList[i].name = i + "_";
			Effect_StarList[i].SetActive(false);
			
			if (_starCount >= _starLevelList[i])
			{
				// An empty record counts as nothing claimed; otherwise the record is read at this
				// star's index.
				if (_MapInfo.boxAwardRecord.Count == 0 || (_MapInfo.boxAwardRecord.Count > 0 && !_MapInfo.boxAwardRecord[i]))
				{
					// A star that is reached but unclaimed shows its effect, claims on click, and
					// has no press tip.
					CFTools.SetGray(Obj_StarList[i], true);
					Effect_StarList[i].SetActive(true);
					UIEventListener.Get(Obj_StarList[i]).onClick = OnStarClickHandler;
					UIEventListener.Get(Obj_StarList[i]).onPress = null;
				}
				else
				{
					// A star that is reached and already claimed is hidden.
					Obj_StarList[i].SetActive(false);
				}

				Singleton<ModuleGuideManager>.Instance.IsSpecialGuild(103, Obj_StarList[i], i);
			}
			else
			{
				Effect_StarList[i].SetActive(false);
				// A star not yet reached can't be clicked; pressing it shows its threshold as a
				// tip.
				CFTools.SetGray(Obj_StarList[i], false);
				UIEventListener.Get(Obj_StarList[i]).onClick = null;
				UIEventListener.Get(Obj_StarList[i]).onPress = OnStarPressTipHandler;
			}
		}	
		
		Lab_StarProgress.text = _starCount + "/" + _maxStarCount;	
		// The bar is scaled along x by the ratio, and the point moves right from the bar's x by
		// width times the ratio; with width 400 and ratio 0.25 it sits 100 units in.
		Spr_Bar.transform.localScale = new Vector3(_progress, 1.0f, 1.0f);
		Spr_Point.transform.localPosition = new Vector3(Spr_Bar.transform.localPosition.x + Spr_Bar.width * _progress, Spr_Point.transform.localPosition.y, Spr_Point.transform.localPosition.z);
	}

	private void OnStarPressTipHandler(GameObject go, bool isPress)
	{
		int starCount = _starLevelList[CFTools.AddIntList(go.name, '_')[0]];
		if (isPress)
		{
			Singleton<ItemTipsManager>.Instance.Show(Locallanguage.GetFormat("co_032", "[ffd800]" + starCount + "[-]"), go.transform, go.transform.position, new Vector3(50, -50 ,0));
		}
		else
		{
			Singleton<ItemTipsManager>.Instance.Clear(go.transform);
		}
	}

	private void OnStarClickHandler(GameObject go)
	{
		MaskPanel.mInstance.Show(0.01f);
		// The clicked star is kept so the open effect can be placed on it when the reply arrives.
		_curStar = go;
		_getAwardBoxIndex = CFTools.AddIntList(go.name, '_')[0];
		
		// The mask is shown before this check, so a click on a claimed box closes it again.
		if (_MapInfo.boxAwardRecord[_getAwardBoxIndex])
		{
			MaskPanel.mInstance.Close();
			return;
		}
		SoundManager.Instance.Play(624);			
		// The listener is removed before it is added, so repeated clicks register the reply
		// handler once.
		Messenger.RemoveListener(ServerNetEvent.S2COpenStageBox.ToString(), OnOpenStageBoxHandler);
		Messenger.AddListener(ServerNetEvent.S2COpenStageBox.ToString(), OnOpenStageBoxHandler);
		game.module.battle.C2SOpenStageBox c2sStageBoxOpenResult = new game.module.battle.C2SOpenStageBox();
		c2sStageBoxOpenResult.box_index = _getAwardBoxIndex;
		c2sStageBoxOpenResult.chapter_index = Singleton<WorldCore>.Instance.SelectedChapterIndex;
		c2sStageBoxOpenResult.stage_type = (game.module.battle.StageType)Singleton<WorldCore>.Instance.SelectedStageTypeIndex;
		Messenger<game.module.battle.C2SOpenStageBox>.Invoke(ClientNetEvent.C2SOpenStageBox.ToString(), c2sStageBoxOpenResult);
	}
	
	private void OnOpenStageBoxHandler()
	{
		// The handler unregisters itself, so it runs once per request.
		Messenger.RemoveListener(ServerNetEvent.S2COpenStageBox.ToString(), OnOpenStageBoxHandler);
		
		Obj_StarList[_getAwardBoxIndex].SetActive(false);
		_MapInfo.UpdateBoxAwardRecord(_getAwardBoxIndex, true);

		// Deactivating and then activating the effect restarts it each time.
		Effect_UIMap03.SetActive(false);
		Effect_UIMap03.SetActive(true);
		Effect_UIMap03.transform.localPosition = _curStar.transform.localPosition;
		
		// Each timer is cleared by key before it is added, so only one of each stays pending.
		Singleton<TimerInterval>.Instance.Clear("Clear_StarProgress_Effect_Star");
		Singleton<TimerInterval>.Instance.Add("Clear_StarProgress_Effect_Star", CheckStarGetState, 0.0f, 2.0f, 1);
		
		Singleton<TimerInterval>.Instance.Clear("Clear_ShowStarAwardHandler");
		Singleton<TimerInterval>.Instance.Add("Clear_ShowStarAwardHandler", ShowStarAwardHandler, 0, 1, 1);
	}
	
	private List<ItemStruct> GetItemStructList
	{
		get
		{
			// Get the awards
			int awardId = _awardIdList[_getAwardBoxIndex];
			AwardModel awardModel = CTable<int, AwardModel, AwardList>.Find(awardId);
			List<string> awardList = CFTools.GetList(awardModel.award);
			
			List<ItemStruct> receiveItemList = new List<ItemStruct>();
			for (int i = 0; i < awardList.Count; i++)
			{
				List<int> subAwardList = CFTools.AddIntList(awardList[i], '|');
				// ItemStruct takes the first and third '|' fields of each reward entry.
				receiveItemList.Add(new ItemStruct(subAwardList[0], subAwardList[2]));
			}
			return receiveItemList;
		}
	}

	private void CheckStarGetState()
	{
		int taskCount = 0;
		for (int i = 0; i < _starLevelList.Count; i++)
		{
			// The bar hides when every threshold is both reached and claimed; with no thresholds
			// it hides at once.
			if (_starCount >= _starLevelList[i] && _MapInfo.boxAwardRecord[i])
			{
				taskCount++;
			}
		}
		
		if (taskCount >= _starLevelList.Count)
		{
			gameObject.SetActive(false);
		}
	}
	
	private void ShowStarAwardHandler()
	{
		// Unlike the map marker, no repositioning is needed here, because each star has a fixed
		// place.
		MaskPanel.mInstance.Close();
		AwardListPanel.Instance.Show(GetItemStructList);
	}
}
