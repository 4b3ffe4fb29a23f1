/*
 * Pre-battle preview screen. Show stores the battle type, stage id and the confirm/back callbacks
 * both on the panel and in the BattleInfoPreviewCore singleton, so BackShow can rebuild the same
 * view later. InitUI loads a SecretModel or a StageModel for the stage id and parses its monster
 * and award id lists. It fills the two grids with MonsterBodyContent and ItemBox children, then
 * registers the panel with UIManager. Confirm and back both close the panel through UIManager
 * before running their callbacks. Clear destroys the created children on every Show and on
 * disable.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 暗影神殿开启前界面
/// </summary>
public class BattleInfoPreviewPanel : BasePanelScript
{
	public UILabel Lab_TiLi;
	public UIButton Btn_Ok;
	public UISprite Spr_Close;
	public UIGrid ScrollViewAward;
	public UIGrid MonsterListGrid;

	private StageModel _stageModel;
	private SecretModel _secretModel;
	private BattleType _battleType;
	private int _stageId;
	private List<int> _monsterIdList;
	private List<int> _awardIdList;
	private Callback _onConfirmHandler;
	private Callback _onBackHandler;

	private ItemBox _itemBox;
	private List<ItemBox> _itemBoxList = new List<ItemBox>();
	private List<MonsterBodyContent> _bodyContentList = new List<MonsterBodyContent>();

	/// <summary>
	/// 单例
	/// </summary>
	protected static BattleInfoPreviewPanel _instance = null;
	public static BattleInfoPreviewPanel Instance
	{
		get
		{
			if (_instance == null)
			{
				// Resolved through UIManager on first access and cached after that.
				_instance = UIManager.mInstance.GetTarget<BattleInfoPreviewPanel>(HudType.BattleInfoPreviewPanel);
			}
			return _instance;
		}
	}
	
	private void Awake()
	{
	}

	private void OnEnable()
	{
		// The onClick assignment replaces any earlier delegate, so binding again on each enable
		// does not stack handlers.
		UIEventListener.Get(Btn_Ok.gameObject).onClick = OnConfirmHandler;
		UIEventListener.Get(Spr_Close.gameObject).onClick = OnBackHandler;
	}

	private void Start()
	{
	
	}

	private void Update()
	{
	}

	private void OnDisable()
	{
		// Destroying the children on disable means the next Show always starts from empty grids.
		Clear();
	}

	/// <summary>
	/// 从战斗过程回退回来
	/// </summary>
	public void BackShow()
	{
		// Replays whatever the last Show call stored in the singleton.
		Show(Singleton<BattleInfoPreviewCore>.Instance.BattleType,
		     Singleton<BattleInfoPreviewCore>.Instance.StageId,
		     Singleton<BattleInfoPreviewCore>.Instance.OnConfirmHandler,
		     Singleton<BattleInfoPreviewCore>.Instance.OnBackHandler);
	}

	/// <summary>
	/// 显示
	/// </summary>
	/// <param name="battleType">Battle type.</param>
	/// <param name="stageId">Stage identifier.</param>
	public void Show(BattleType battleType, int stageId, Callback onConfirmHandler = null, Callback onBackHandler = null)
	{
		_battleType = battleType;
		_stageId = stageId;
		_onConfirmHandler = onConfirmHandler;
		_onBackHandler = onBackHandler;

		// These copies live in the shared core rather than on the panel, so BackShow can restore
		// them after this panel has been closed.
		Singleton<BattleInfoPreviewCore>.Instance.BattleType = battleType;
		Singleton<BattleInfoPreviewCore>.Instance.StageId = stageId;
		Singleton<BattleInfoPreviewCore>.Instance.OnConfirmHandler = onConfirmHandler;
		Singleton<BattleInfoPreviewCore>.Instance.OnBackHandler = onBackHandler;

		// Clearing must come before InitUI, or children from the previous Show would stay in the
		// grids next to the new ones.
		Clear();
		InitUI();
	}

	/// <summary>
	/// 初始化界面
	/// </summary>
	private void InitUI()
	{
		// SecretBase battles read the secret table and show its strength. Every other battle type
		// reads the stage table and shows winenergy.
		if (_battleType == BattleType.SecretBase)
		{
			_secretModel = CTable<int, SecretModel, SecretList>.Find(_stageId);
			// Each id parsed from the table string becomes one grid entry in InitMonster or
			// InitReward.
			_monsterIdList = CFTools.AddIntList(_secretModel.monstershow);
			_awardIdList = CFTools.AddIntList(_secretModel.award);
			Lab_TiLi.text = _secretModel.strength+"";
		}
		else
		{
			_stageModel = CTable<int, StageModel, StageList>.Find(_stageId);
			_monsterIdList = CFTools.AddIntList(_stageModel.monstershow);
			_awardIdList = CFTools.AddIntList(_stageModel.award);
			Lab_TiLi.text = _stageModel.winenergy +"";
		}

		InitMonster();
		InitReward();

		UIManager.mInstance.AddOpen(HudType.BattleInfoPreviewPanel,PanelCloseType.None);	
	}

	/// <summary>
	/// 初始化怪物
	/// </summary>
	private void InitMonster()
	{
		for (int i = 0; i < _monsterIdList.Count; i++)
		{
			GameObject go = Singleton<HudManager>.Instance.Create("BattleInfoPreviewPanel/MonsterBodyContent", MonsterListGrid.transform);
			MonsterBodyContent monsterBodyContent = go.GetComponent<MonsterBodyContent>();
			// Each monster entry receives its id and its slot index in the list.
			monsterBodyContent.ChangeData(_monsterIdList[i],i);

			_bodyContentList.Add(monsterBodyContent);
		}
		MonsterListGrid.enabled = true;
		// Repositioning happens once all children exist, so the grid lays out the full set.
		MonsterListGrid.Reposition();
		MonsterListGrid.onReposition = ResetMonsterPosition;
	}

	private void ResetMonsterPosition()
	{
		// After the layout, the grid is pinned back to x -400.
		MonsterListGrid.transform.localPosition = new Vector3(-400,0,0);
	}

	/// <summary>
	/// 初始化奖励
	/// </summary>
	private void InitReward()
	{
		for (int i = 0; i < _awardIdList.Count; i++)
		{
			// One ItemBox is created per award id, at the grid origin, with no count shown.
			_itemBox = Singleton<HudManager>.Instance.CreateItemBox(ScrollViewAward.transform, Vector3.zero, false);
			_itemBox.ChangeData(_awardIdList[i],0,GridItemNumType.None);
			_itemBoxList.Add(_itemBox);
		}
		ScrollViewAward.enabled = true;
		ScrollViewAward.Reposition();
		ScrollViewAward.onReposition = ResetAwardPosition;

	}

	private void ResetAwardPosition()
	{
	}
	
	/// <summary>
	/// 清除
	/// </summary>
	private void Clear()
	{
		//清除奖励
		for (int i = 0; i < _itemBoxList.Count; i++)
		{
			Destroy(_itemBoxList[i].gameObject);
		}
		_itemBoxList.Clear();
		//清除怪物
		for (int i = 0; i < _bodyContentList.Count; i++)
		{
			Destroy(_bodyContentList[i].gameObject);
		}
		_bodyContentList.Clear();
	}

	#region 事件监听

	/// <summary>
	/// 点击确认按钮
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnConfirmHandler(GameObject button)
	{
		// When the required strength is above current energy, the energy purchase flow opens and
		// the method returns. The panel stays open and the confirm callback does not run. For
		// example, strength 6 with energy 5 opens the purchase flow.
		if(_secretModel.strength > NetData.mPlayerData.mEnergy)
		{
			GameAssistManager.DoBuyEnergy();   //打开购买体力界面
			return;
		}
		// The panel is closed before the callback, so the callback runs with the preview already
		// gone.
		UIManager.mInstance.Close(HudType.BattleInfoPreviewPanel, PanelCloseType.None);
		if (_onConfirmHandler != null)
		{
			_onConfirmHandler();
		}
	}

	/// <summary>
	/// 点击退出按钮
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnBackHandler(GameObject button)
	{
		// As with confirm, the panel closes first and the back callback runs afterwards, if one
		// was given.
		UIManager.mInstance.Close(HudType.BattleInfoPreviewPanel, PanelCloseType.None);
		if (_onBackHandler != null)
		{
			_onBackHandler();
		}

	}
	#endregion
}
