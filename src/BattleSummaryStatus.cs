/*
 * Opens the stage summary panel for a stage chosen through SetParams. SetParams also picks the
 * summary kind and sets the world, stage type, chapter and stage indices from the stage id. When
 * the world map list isn't loaded yet, entry asks for it and opens the panel once UpdateMapList
 * arrives.
 */
using UnityEngine;

public class BattleSummaryStatus : PartBase<BattleSummaryPanelType>
{
	private BattleSummaryPanel _BattleSummaryPanel;	

	private int _stageId;
	private bool _prejudge;
	
	public BattleSummaryStatus() : base()
	{}
	
	public override void OnWait ()
	{
		base.OnWait ();
		OnEnter ();

	}

	public override void OnEnter ()
	{
		base.OnEnter ();
		if(WorldCore.Instance.mapList == null)
		{
			Messenger.RemoveListener(BattleMapChannel.Get("UpdateMapList"),OnBattleSummaryPanelHandler);
			Messenger.AddListener(BattleMapChannel.Get("UpdateMapList"),OnBattleSummaryPanelHandler);
			WorldCore.Instance.SendMapList();
		}else
		{
			GoBattleSummary();
		}		
	}
	
	private void OnBattleSummaryPanelHandler()
	{
		Messenger.RemoveListener(BattleMapChannel.Get("UpdateMapList"),OnBattleSummaryPanelHandler);
		GoBattleSummary();
	}
		
	private void GoBattleSummary()
	{
		if(WorldCore.Instance._battle_summary_type == BATTLE_SUMMARY_TYPE.ENEMY_INVADE)
		{
			UIManager.mInstance.CloseAll ();
			_BattleSummaryPanel = UIManager.mInstance.AddOpen<BattleSummaryPanel>(HudType.BattleSummaryPanel,PanelCloseType.None);
		}else
		{
			// Normal summaries need the stage to exist in the loaded map data; otherwise a tip is
			// shown and no panel opens.
			if(!WorldCore.Instance.ExsitStage(_stageId))
			{
				SystemTipsManager.Instance.FloatTip(Locallanguage.Get("1608"));
				return ;
			}
			UIManager.mInstance.CloseAll ();
			_BattleSummaryPanel = UIManager.mInstance.AddOpen<BattleSummaryPanel>(HudType.BattleSummaryPanel,PanelCloseType.None);
		}
	}
	
	public override void Update ()
	{
			
		base.Update ();
	}

	public override void OnExit ()
	{
		base.OnExit ();
	}

	public override void SetParams (params object[] args)
	{
		base.SetParams (args);	
		// Defaults are reset on each call so that an earlier prejudge flag or enemy-invade mode
		// doesn't carry over. Two arguments add a prejudge flag; three add a hard level and switch
		// to enemy invade.
		_prejudge = false;
		_stageId = (int)args[0];
		WorldCore.Instance._battle_summary_type = BATTLE_SUMMARY_TYPE.NORMAL;
		if(args.Length == 2)
		{
			_prejudge = (bool)args[1];
		}else if( args.Length == 3)
		{
			int hard_level = (int)args[2];
			WorldCore.Instance._battle_summary_type = BATTLE_SUMMARY_TYPE.ENEMY_INVADE;			
			SecretCore.Instance.hard_level = hard_level;			
		}
		WorldCore.Instance.SelectedWorldIndex = WorldCore.Instance.GetWorldId(_stageId) - 1;
		// The id's decimal digits are split by position. For 10203, digit 0 gives stage type 1,
		// digits 1-2 give chapter 2-1=1 and digits 3-4 give stage 3-1=2, so ids need at least five
		// digits.
		WorldCore.Instance.SelectedStageTypeIndex = int.Parse((_stageId + string.Empty).Substring(0,1));
		WorldCore.Instance.SelectedChapterIndex = int.Parse((_stageId + string.Empty).Substring(1,2)) - 1;
		WorldCore.Instance.SelectedStageIndex = int.Parse((_stageId + string.Empty).Substring(3,2)) - 1;
	}

	public override void Goto(params int[] args)
	{
		base.Goto (args);
	}
}
