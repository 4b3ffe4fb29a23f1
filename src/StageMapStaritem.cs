/*
 * A single movable star marker on the stage map that points at the next unclaimed star-count box
 * award. ChangeData stores the star totals, fetches the map info from WorldCore and parses the
 * map's award string into index-aligned threshold and award-id lists. It then places the marker on
 * the stage where the running star total first reaches an unclaimed threshold, and hides it once
 * every box is claimed. A click with enough stars sends an open-box request through Messenger; the
 * reply handler marks the box claimed, plays an effect and, through timers, rechecks state, shows
 * the awards and moves the marker on. A click with too few stars opens itemlist with the targeted
 * box's rewards instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StageMapStaritem : MonoBehaviour
{
	public GameObject Effect_UIMap03;
	public UISprite star;
	public StageAwardItemList itemlist;
	/// <summary>
	/// Star thresholds parsed from the map award string, index-aligned with _awardIdList and with
	/// _MapInfo.boxAwardRecord.
	/// </summary>
	private List<int> _starLevelList = new List<int>();
	private List<int> _awardIdList = new List<int>();
	/// <summary>
	/// Index of the box the marker currently targets; stays -1 until ResetStarPos places the
	/// marker, and GetItemList reads it.
	/// </summary>
	private int nIndex=-1;
	/// <summary>
	/// One-based position of the stage the marker sits on (loop index plus one), passed to
	/// itemlist.
	/// </summary>
	private int nCurStageIndex=-1;
	private int stageid=-1;
	private float _starCount;
	private float _maxStarCount;
	private GameObject _curStar;
	/// <summary>
	/// Box index parsed from the clicked object's name, kept for the server reply handler and
	/// GetItemStructList.
	/// </summary>
	private int _getAwardBoxIndex;
	private MapInfo _MapInfo;
	/// <summary>
	/// Threshold of the targeted box, compared with _starCount when the marker is clicked.
	/// </summary>
	private int nNeedStar;

	public StageMapStaritem()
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
		// Order matters: InitAward must fill the lists before InitUI and ResetStarPos read them,
		// and CheckStarGetState runs last so it can hide the marker even after ResetStarPos
		// activated it.
		_starCount = starCount;
		_maxStarCount = maxStarCount;
		
		_MapInfo = Singleton<WorldCore>.Instance.GetMapInfo();
		
		InitAward();
		InitUI();
		
		ResetStarPos();
		// already have got all the awards, hide the stars
		CheckStarGetState();
	}

	/// <summary>
	/// show which stars can be got the awards
	/// </summary>
	private void InitUI()
	{
		// The press handler parses the box index from the object name, so it relies on
		// ResetStarPos having renamed this object to the form "index_".
		UIEventListener.Get(gameObject).onPress = OnStarPressTipHandler;

		// Notifies the guide manager once for each threshold the current star total already meets,
		// passing that box index.
		for (int i = 0; i < _starLevelList.Count; i++)
		{
			if (_starCount >= _starLevelList[i])
			{
				Singleton<ModuleGuideManager>.Instance.IsSpecialGuild(103, gameObject, i);
			}
		}
	}
	/// <summary>
	/// move the star to the position of the stage holding the next award
	/// </summary>
	private void ResetStarPos()
	{
		// StaratList holds the map's stage ids, and PositionList holds one entry per stage split
		// on '|', each entry giving x and y split on ','.
		List<int>StaratList=CFTools.AddIntList(_MapInfo.mapModel.stages);
		StageInfo tempInfo=null;
		int currentNum=0;
		int tempNum=0;
		bool isBreak=false;
		List<string> PositionList=CFTools.GetList(_MapInfo.mapModel.position, '|');

		// Walks the stages in order. tempNum sums the stars earned, and currentNum adds 3 for each
		// stage with no stars, so their sum is the total if every starless stage were done with 3
		// stars. Example with stage stars 3, 0, 2 and threshold 6: after stage 0 the sum is 3;
		// after stage 1 it is 3 + 3 = 6, so the marker lands on stage 1.
		for (int i=0;i<StaratList.Count;i++)
		{
			tempInfo = Singleton<WorldCore>.Instance.GetStageInfo(i);
			if(tempInfo.Stars<=0)
			{
				currentNum+=3;
			}
			List<int> positins=CFTools.AddIntList(PositionList[i],',');

			tempNum+=tempInfo.Stars;

			// After the first placement, later stages still add to the totals but never move the
			// marker.
			if(!isBreak)
			{
				// Thresholds are tried in order, and the first unclaimed one the projected total
				// reaches wins.
				for(int j=0;j<_starLevelList.Count&&!isBreak;j++)
				{
					if(tempNum+currentNum>=_starLevelList[j]&&!_MapInfo.boxAwardRecord[j])
					{
						// The marker sits 50 units left of and 50 above the stage's position.
						this.transform.localPosition=new Vector3(positins[0]-50,positins[1]+50,0);
						this.transform.localScale=Vector3.one;
						this.gameObject.SetActive(true);
						nNeedStar=_starLevelList[j];
						star.gameObject.SetActive(true);
						// The guide is notified only when the stars actually earned meet the
						// threshold, not the projected total.
						if(tempNum>=_starLevelList[j])
						{
							Singleton<ModuleGuideManager>.Instance.IsSpecialGuild(103, gameObject, j);
						}
						UIEventListener.Get(gameObject).onClick = OnStarClickHandler;
						// The name encodes the box index as "j_", which the click and press
						// handlers parse back.
						name=j+"_";
						nIndex=j;
						nCurStageIndex=i+1;
						stageid=StaratList[i];
						Debug.Log("我进来了");
						isBreak = true;
					}
					else if(!_MapInfo.boxAwardRecord[j])
					{
						// This branch is for an unclaimed threshold the projected total has not
						// reached, which places the marker only on the last stage.
						if(j!=0 && _MapInfo.boxAwardRecord[j-1] && i==StaratList.Count-1)
						{
							this.transform.localPosition=new Vector3(positins[0]-50,positins[1]+50,0);
							this.transform.localScale=Vector3.one;
							this.gameObject.SetActive(true);
							nNeedStar=_starLevelList[j];
							star.gameObject.SetActive(true);

							UIEventListener.Get(gameObject).onClick = OnStarClickHandler;
							name=j+"_";
							nIndex=j;
							nCurStageIndex=i+1;
							stageid=StaratList[i];
							Debug.Log("我进来了");
							isBreak = true;
							if(tempNum>=_starLevelList[j])
							{
								Singleton<ModuleGuideManager>.Instance.IsSpecialGuild(103, gameObject, j);
							}
						}
						// This check does not depend on the one above, so on the last stage the
						// first unclaimed threshold places the marker whether or not the previous
						// box is claimed.
						if(i==StaratList.Count-1)
						{
							this.transform.localPosition=new Vector3(positins[0]-50,positins[1]+50,0);
							this.transform.localScale=Vector3.one;
							this.gameObject.SetActive(true);
							nNeedStar=_starLevelList[j];
							star.gameObject.SetActive(true);
							UIEventListener.Get(gameObject).onClick = OnStarClickHandler;
							name=j+"_";
							nIndex=j;
							nCurStageIndex=i+1;
							stageid=StaratList[i];
							Debug.Log("我进来了");
							isBreak = true;
							if(tempNum>=_starLevelList[j])
							{
								Singleton<ModuleGuideManager>.Instance.IsSpecialGuild(103, gameObject, j);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// init data 
	/// </summary>
	private void InitAward()
	{
		_starLevelList.Clear();
		_awardIdList.Clear();
		
		// Each award entry splits on '|' into a star threshold and an award id; for example
		// "6|101" gives threshold 6 and award 101.
		List<string> awardList = CFTools.GetList(_MapInfo.mapModel.award);
		for (int i = 0; i < awardList.Count; i++)
		{
			List<int> subAwardList = CFTools.AddIntList(awardList[i], '|');
			// star count
			_starLevelList.Add(subAwardList[0]);
			// award id
			_awardIdList.Add(subAwardList[1]);
		}
	}

	private void OnStarPressTipHandler(GameObject go, bool isPress)
	{
		// The box index comes from the pressed object's name. Pressing shows a localized tip with
		// the threshold wrapped in NGUI colour tags, and releasing clears the tip anchored to this
		// transform.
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
		// nNeedStar was set by ResetStarPos for the box the marker targets.
		if(_starCount>=nNeedStar)
		{
			Debug.Log("我的星星够了");
			// The mask is shown before the early return for a claimed box, so that path closes
			// the mask again.
			MaskPanel.mInstance.Show(0.01f);
			_curStar = star.gameObject;
			_getAwardBoxIndex = CFTools.AddIntList(go.name, '_')[0];
		
			if (_MapInfo.boxAwardRecord[_getAwardBoxIndex])
			{
				MaskPanel.mInstance.Close();
				return;
			}
			SoundManager.Instance.Play(624);			
			// The listener is removed before it is added, so repeated clicks leave only one
			// registration for the reply.
			Messenger.RemoveListener(ServerNetEvent.S2COpenStageBox.ToString(), OnOpenStageBoxHandler);
			Messenger.AddListener(ServerNetEvent.S2COpenStageBox.ToString(), OnOpenStageBoxHandler);
			game.module.battle.C2SOpenStageBox c2sStageBoxOpenResult = new game.module.battle.C2SOpenStageBox();
			c2sStageBoxOpenResult.box_index = _getAwardBoxIndex;
			// The request carries the box index and WorldCore's selected chapter and stage type.
			c2sStageBoxOpenResult.chapter_index = Singleton<WorldCore>.Instance.SelectedChapterIndex;
			c2sStageBoxOpenResult.stage_type = (game.module.battle.StageType)Singleton<WorldCore>.Instance.SelectedStageTypeIndex;
			Messenger<game.module.battle.C2SOpenStageBox>.Invoke(ClientNetEvent.C2SOpenStageBox.ToString(), c2sStageBoxOpenResult);
		}
		else
		{
			Debug.Log("我的星星不够");
			// With too few stars, itemlist gets the targeted box's rewards, the current and needed
			// stars, the stage position and the stage id.
			itemlist.ChangeData(GetItemList, (int)_starCount,nNeedStar,nCurStageIndex,stageid);
			itemlist.gameObject.SetActive(true);
		}
	}
		
	private void OnOpenStageBoxHandler()
	{
		// The handler unregisters itself, so it runs once per request.
		Messenger.RemoveListener(ServerNetEvent.S2COpenStageBox.ToString(), OnOpenStageBoxHandler);
		
		star.gameObject.SetActive(false);
		_MapInfo.UpdateBoxAwardRecord(_getAwardBoxIndex, true);

		// Deactivating and then activating the effect restarts it each time a box opens.
		Effect_UIMap03.SetActive(false);
		Effect_UIMap03.SetActive(true);
		Effect_UIMap03.transform.localPosition = _curStar.transform.localPosition;
		
		// Each timer is cleared by key before it is added, so only one of each stays pending. One
		// timer rechecks whether everything is claimed, and the other shows the awards.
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
				// Each reward entry splits on '|'; ItemStruct takes the first and third fields,
				// and the second is not read.
				receiveItemList.Add(new ItemStruct(subAwardList[0], subAwardList[2]));
			}
			return receiveItemList;
		}
	}

	private List<ItemStruct> GetItemList
	{
		get
		{
			// Get the awards
			int awardId = _awardIdList[nIndex];
			AwardModel awardModel = CTable<int, AwardModel, AwardList>.Find(awardId);
			List<string> awardList = CFTools.GetList(awardModel.award);
			
			List<ItemStruct> receiveItemList = new List<ItemStruct>();
			for (int i = 0; i < awardList.Count; i++)
			{
				List<int> subAwardList = CFTools.AddIntList(awardList[i], '|');
				receiveItemList.Add(new ItemStruct(subAwardList[0], subAwardList[2]));
			}
			return receiveItemList;
		}
	}

	private void CheckStarGetState()
	{
		// Counts boxes that are both reached and claimed, and hides the object when that count
		// covers every threshold. With no thresholds, 0 >= 0 hides it at once.
		int taskCount = 0;
		for (int i = 0; i < _starLevelList.Count; i++)
		{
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
		// This closes the mask shown on click. ResetStarPos runs after UpdateBoxAwardRecord, so it
		// moves the marker to the next unclaimed box.
		MaskPanel.mInstance.Close();
		AwardListPanel.Instance.Show(GetItemStructList);
		ResetStarPos();
	}
}
