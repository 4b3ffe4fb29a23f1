/*
 * Lets the player page through the secret map entries in SecretMapCTable.list with a page
 * switcher, and has a description area that folds open and shut. On enable it wires the title and
 * close buttons. InitUI then builds the switcher, starts it on an entry chosen from the server
 * point id or the player's level, and collapses the description. Each page change broadcasts the
 * chosen SecretMapModel on the "SecretMapChange" channel. On disable the switcher registered under
 * "SecretDifficultyPanel" is cleared, so every enable builds a fresh one.
 */
using UnityEngine;
using System.Collections.Generic;

public class SecretDifficultyPanel : BasePanelScript
{
	public UISprite Spr_Mask;
	public UISprite Spr_Close;
	public UISprite Btn_title;
	public UILabel Lab_title;
	public UISprite Spr_Direc;
	public Transform Obj_Title;
	public GameObject Obj_DescInfo;
	public UILabel Lab_desc;
	public UIScrollBar scrollBar;
	public UIScrollView scrollView;
	private DataSwitch _dataSwitch;
	private List<SecretMapModel> _secretMapModelList;
	private SecretMapModel _curSecretMapModel;
	private bool _isOpen = true;
	
	void OnEnable()
	{
        UIEventListener.Get(Btn_title.gameObject).onPress = OnUnfoldHandler;
		UIEventListener.Get(Spr_Close.gameObject).onClick = OnCloseHandler;
		InitUI();
	}
	void OnDisable()
	{
		Singleton<DataSwitchManager>.Instance.Clear("SecretDifficultyPanel");
	}
	/// <summary>
	/// 初始化UI
	/// </summary>
	void InitUI()
	{
		// Without player data nothing is built, because choosing the start entry and the page
		// label both read the player's level.
		if (NetData.mPlayerData == null) { return; }
		_secretMapModelList = SecretMapCTable.list;
		InitDataSwitch();
		scrollView.transform.localPosition = new Vector3(-195,-30,0);
		scrollView.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        SetUnfold(false);
	}
	#region -- 难度切换
	/// <summary>
	/// 初始化难度切换数据
	/// </summary>
	public void InitDataSwitch()
	{
		_dataSwitch = Singleton<DataSwitchManager>.Instance.PageSwitch("PageSwitchSimple", Obj_Title, "SecretDifficultyPanel", Vector3.zero);
		_dataSwitch.InitUI(OnChangeHandler, DSCallbackType.PageNum, 350);
		// Switcher pages are 1-based, so the 0-based index gets one added here; OnChangeHandler
		// subtracts it again when indexing the list.
		_dataSwitch.ChangeData(_secretMapModelList.Count, 1,GetCurCopyIndex()+1, true, false);
		// A non-zero server copy id locks the switcher, so the player cannot change difficulty
		// while that copy is set.
		if (Singleton<SecretFormationCore>.Instance.ServerCopyId != 0)
		{
			_dataSwitch.SetEnabled(false,false,false,false);
		}
	}
	/// <summary>
	/// 获取当前副本下标
	/// </summary>
	private int GetCurCopyIndex()
	{
		// With a server point id, the result is the index of the entry whose id matches it, or 0
		// if none does. Otherwise it is the entry just before the first whose lv is above the
		// player's level. Example: lv values 10, 20, 30 with player level 25 gives 1. If no entry
		// is above the level, index stays 0. If the first entry is already above it, -1 is clamped
		// to 0.
		int index = 0;
		for (int i = 0; i < _secretMapModelList.Count; i++)
        {
			if (Singleton<SecretFormationCore>.Instance.ServerPointId != 0)
			{
				if (_secretMapModelList[i].id == Singleton<SecretFormationCore>.Instance.ServerPointId)
				{
					index = i;
					break;
				}
			}
			else if (_secretMapModelList[i].lv > NetData.mPlayerData.mLevel)
			{
				index = i - 1;
				break;
			}
		}
		index = Mathf.Max(index, 0);
		return index;
	}
	/// <summary>
	/// 切换难度
	/// </summary>
	/// <param name="curPage">Current page.</param>
	/// <param name="maxPage">Max page.</param>
	void OnChangeHandler(int curPage, int maxPage)
	{
		_curSecretMapModel = _secretMapModelList[curPage - 1];
		// Entries above the player's level use a label key offset by 6. Example: locked difficulty
		// 2 gives "sy_base0" + 8 = "sy_base08"; unlocked it gives "sy_base02".
		int insertNum = _curSecretMapModel.lv > NetData.mPlayerData.mLevel ? 6 :0;
		_dataSwitch.SetLabelShow(Locallanguage.Get("sy_base0"+(_curSecretMapModel.difficulty + insertNum)));
		Messenger<SecretMapModel>.Invoke(SecretMapChannel.Get("SecretMapChange"), _curSecretMapModel);
	}
	#endregion
	/// <summary>
	/// 切换视图
	/// </summary>
	/// <param name="button">Button.</param>
	/// <param name="isPressed">If set to <c>true</c> is pressed.</param>
	void OnUnfoldHandler(GameObject button, bool isPressed)
	{
		// Pressing only nudges the label down 2 units as press feedback; the fold toggles on
		// release, and SetUnfold puts the label back at 0.
		if (isPressed)
		{
			Lab_title.transform.localPosition = new Vector3(0, -2, 0);
			return;
		}
		_isOpen = !_isOpen;
		SetUnfold(_isOpen);
	}
	/// <summary>
	/// 设置开启或关闭
	/// </summary>
	/// <param name="isOpen">If set to <c>true</c> is open.</param>
	void SetUnfold(bool isOpen)
	{
		_isOpen = isOpen;
		Lab_title.transform.localPosition = new Vector3(0, 0, 0);
		if (!_isOpen)
		{
			// Collapsing hides the description text at once; expanding restores it only in
			// TweenScaleComplete, after the 0.1 s scale tween ends.
			Lab_desc.gameObject.transform.localScale = new Vector3(1, 0, 1);
			Spr_Direc.transform.localRotation = Quaternion.Euler(0, 0, 180);
			Spr_Mask.transform.localScale = new Vector3(0, 0, 0);
		}
		else
		{
			Spr_Direc.transform.localRotation = Quaternion.Euler(0, 0, 0);
			Spr_Mask.transform.localScale = new Vector3(1, 1, 1);
		}
		// The scroll bar returns to 0 on every toggle, so the text is always shown from the top.
		scrollBar.value = 0;
		iTween.ScaleTo(Obj_DescInfo, iTween.Hash(
            "scale", _isOpen ? Vector3.one : new Vector3(1, 0, 1),
            "time", 0.1f,"islocal",true,"oncomplete", "TweenScaleComplete", "oncompletetarget", gameObject));
	}
	/// <summary>
	/// 伸缩动画完成
	/// </summary>
	void TweenScaleComplete()
	{
		if (_isOpen)
		{
			Lab_desc.gameObject.transform.localScale = new Vector3(1, 1, 1);
		}
	}
	void OnCloseHandler(GameObject button)
	{
		// Closing leaves for the lobby rather than just hiding this panel.
		Singleton<GameStatus>.Instance.Go(PartType.Lobby);
	}
}
