/*
 * Post-battle damage table. Show rebuilds five BattleMemberData rows, pairing the i-th player unit
 * with the i-th monster from BattleCore. It adds up each row's rounded hero realattack into the
 * total label, and registers the panel with UIManager if it is not already open. The close button
 * asks UIManager to close the panel. OnDisable then calls OnCloseHandler if one is set.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 战斗数据
/// </summary>
public class BattleDataPanel : BasePanelScript
{
	public UIButton Btn_Close;
	public UILabel Lab_TotalHurt;
	public Transform Obj_Member;

	public Callback OnCloseHandler;

	protected static BattleDataPanel _instance = null;
	public static BattleDataPanel Instance
	{
		get
		{
			if (_instance == null)
			{
				// The panel is looked up through UIManager on first access and cached once the
				// lookup returns a non-null value.
				_instance = UIManager.mInstance.GetTarget<BattleDataPanel>(HudType.BattleDataPanel);
			}
			return _instance;
		}
	}

	private List<HeroCore> _HeroList;
	private List<HeroCore> _MonsterList;
	private List<BattleMemberData> _BattleMemberDataList = new List<BattleMemberData>();

	private void Awake()
	{
	}

	private void OnEnable()
	{
	}

	private void Start()
	{
		UIEventListener.Get(Btn_Close.gameObject).onClick = OnBtnCloseClickHandler;
	}

	private void Update()
	{
	}

	/// <summary>
	/// This fires on any deactivation of the object, not only after the close button.
	/// </summary>
	private void OnDisable()
	{
		//如果有回调
		if (OnCloseHandler != null)
		{
			OnCloseHandler();
		}
	}

	public void Show()
	{
		InitData();
		InitUI();
		if(!UIManager.mInstance.Exist(HudType.BattleDataPanel))
		{
			UIManager.mInstance.AddOpen(HudType.BattleDataPanel,PanelCloseType.None);
		}
	}

	/// <summary>
	/// 数据初始化
	/// </summary>
	private void InitData()
	{
	}

	/// <summary>
	/// UI界面初始化
	/// </summary>
	private void InitUI()
	{
		// Earlier rows are destroyed first, so repeated Show calls do not stack duplicate rows.
		ClearItemList();
		CreateItemList();
	}

	/// <summary>
	/// 创建里面需要的BattleMemberData
	/// </summary>
	private void CreateItemList()
	{
		_HeroList = Singleton<BattleCore>.Instance.playerList;
		_MonsterList = Singleton<BattleCore>.Instance.monsterList;

		int totalHurt = 0;
		// There are always five rows, whatever the list sizes. Missing slots pass null, which
		// InitHero and InitMonster ignore, so a row with neither side stays hidden.
		for (int i = 0; i < 5; i++)
		{
			GameObject go = Singleton<HudManager>.Instance.Create("BattleDataPanel/BattleMemberData", Obj_Member.transform);
			BattleMemberData item = go.GetComponent<BattleMemberData>();
			item.InitUI();
			item.InitHero(i < _HeroList.Count ? _HeroList[i] : null);
			item.InitMonster(i < _MonsterList.Count ? _MonsterList[i] : null);
			// Rows are stacked 105 units apart going down. Row 0 sits at y 0 and row 4 at y -420.
			item.transform.localPosition = new Vector3(0,-105 * i , 0);
			_BattleMemberDataList.Add(item);

			// Each row is rounded up before summing, so 10.2 and 3.1 give 11 + 4 = 15, not 14.
			// Rows without a hero add the empty model that InitUI creates.
			totalHurt += Mathf.CeilToInt(item.GetHeroStatisticsModel.realattack);
		}

		Lab_TotalHurt.text = totalHurt +"";
	}

	/// <summary>
	/// 清空BattleMemberData
	/// </summary>
	private void ClearItemList()
	{
		for (int i = 0; i < _BattleMemberDataList.Count; i++)
		{
			Destroy(_BattleMemberDataList[i].gameObject);
		}
		_BattleMemberDataList.Clear();
	}

	#region 事件监听

	private void OnBtnCloseClickHandler(GameObject go)
	{
		UIManager.mInstance.Close(HudType.BattleDataPanel, PanelCloseType.None);
	}

	#endregion
}
