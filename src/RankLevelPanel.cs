/*
 * Shows one ranking list in an NGUI scroll panel, along with the local player's own rank row.
 * SetInfo records the requested rank type in the static RANKTYPE and resets the scroll position. A
 * per-type helper then points the static _ioRankPlayerList at the matching list held by the
 * RankCore singleton and fills the "myself" labels and rank-change arrow from the shared s2cRank
 * reply. SetInfo finishes by passing that list's Count to the LoopScrollView, so the helper must
 * run first. Init instead builds one cloned RankLevelInfo row per player-level entry under the
 * grid, and ClearGridList destroys the rows it created.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.question;
using System;

public class RankLevelPanel : MonoBehaviour
{
    /// <summary>
    /// Clipped panel whose position and clip offset are put back to fixed values on each refresh,
    /// so a new list does not open at the old scroll position.
    /// </summary>
    public UIPanel levelScroll;
    /// <summary>
    /// Rank-change widgets: after each refresh exactly one of Spr_RankingUp, Spr_RankingUp0 and
    /// Spr_RankingDown is active, chosen by the sign of my_rank_change.
    /// </summary>
    public UILabel Lbl_RankingUp;
    public UISprite Spr_RankingUp;
    public UISprite Spr_RankingUp0;
    public UISprite Spr_RankingDown;
    public UILabel Lbl_RankingDown;
    /// <summary>
    /// Labels for the local player's own row, filled from NetData and the rank reply rather than
    /// from the list.
    /// </summary>
    public UILabel Lbl_MyselfRanking;
    public UILabel Lbl_MyselfName;
    public UILabel Lbl_MyselfLevel;
    public UIGrid grid;
    /// <summary>
    /// Template cloned once per list entry by Init; each clone's InfoLevelRank component receives
    /// the entry, its index and the reply page.
    /// </summary>
    public GameObject RankLevelInfo;

    /// <summary>
    /// Static, so it is shared by every RankLevelPanel and keeps the last list chosen by SetInfo.
    /// It holds a reference to a RankCore list, not a separate list.
    /// </summary>
    public static List<IORankPlayer> _ioRankPlayerList;
    /// <summary>
    /// The rank reply last read from RankCore by a SetInfo helper; it supplies my_rank and
    /// my_rank_change.
    /// </summary>
    S2CRank _s2cRank;
    /// <summary>
    /// Rows created by Init, kept so ClearGridList can destroy exactly those objects.
    /// </summary>
    List<GameObject> _GridList = new List<GameObject>();
    /// <summary>
    /// Recycling list view: initialised in Start, then reset and given an item count by each
    /// SetInfo call.
    /// </summary>
    public LoopScrollView m_scrollView;

    /// <summary>
    /// Last rank type passed to SetInfo; it is static, so it is the same for every instance.
    /// </summary>
    public static IORankType RANKTYPE;

    void Start()
    {
        // One-time setup of the loop view, which SetInfo later resets and refills.
        m_scrollView.Init(true);
    }

    void OnEnable()
    {

    }

    /// <summary>
    /// Entry point for showing a rank type; RankPanel.OpenRankPanelHandler calls it after switching
    /// its tabs.
    /// </summary>
    public void SetInfo(IORankType InType)
    {
        levelScroll.transform.localPosition = new Vector3(-22f, 138f, 0f);
        levelScroll.clipOffset = new Vector2(0f, 0f);

        // Stored before the switch, so it is updated even for a type the switch does not handle.
        RANKTYPE=InType;

        // A type with no case here leaves _ioRankPlayerList and the own-row widgets as the
        // previous call set them.
        switch(InType)
        {
            case IORankType.RANK_PLAYER_LEVEL:
                SetInfo_Level();
                break;
            case IORankType.RANK_ARENA_POSITION:
                SetInfo_ArenaPosition();
                break;
            case IORankType.RANK_ARENA_WIN:
                SetInfo_ArenaWins();
                break;
            case IORankType.RANK_BATTLE_FORCE:
                SetInfo_BATTLE_FORCE();
                break;
            case IORankType.RANK_HERO_COUNT:
                SetInfo_HERO_COUNT();
                break;
            case IORankType.RANK_HERO_STARS:
                SetInfo_HERO_STARS();
                break;

        }
        // The order matters: the grid is laid out and the view reset before the item count is set.
        // For a list of 50 players, the view is told to show 50 items.
        grid.Reposition();
        m_scrollView.Reset();
        m_scrollView.UpdateListItem(_ioRankPlayerList.Count);
    }
  
    /// <summary>
    /// Every SetInfo_ helper follows the same steps and differs only in which RankCore list it
    /// assigns to _ioRankPlayerList.
    /// </summary>
    private void SetInfo_Level()
    {
        _ioRankPlayerList = Singleton<RankCore>.Instance.rankPlayerLevelList;
        _s2cRank = Singleton<RankCore>.Instance.s2cRank;

        // Name and level always come from the local player data, whichever rank type is shown.
        Lbl_MyselfName.text = NetData.mPlayerData.mName;
        Lbl_MyselfLevel.text = NetData.mPlayerData.mLevel.ToString();
        Lbl_MyselfRanking.text = _s2cRank.my_rank.ToString();

        // The sign selects the sprite. A change of 3 shows Spr_RankingUp with "3", a change of 0
        // shows only Spr_RankingUp0 and sets no number, and -2 takes the else branch.
        if (_s2cRank.my_rank_change == 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(true);
        }
        else if (_s2cRank.my_rank_change > 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(true);
            Lbl_RankingUp.text = _s2cRank.my_rank_change.ToString();
        }
        else
        {
            Spr_RankingDown.gameObject.SetActive(true);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            // Math.Abs makes the label show only the size, such as "2" for -2; the down sprite
            // shows the direction.
            Lbl_RankingDown.text = Math.Abs(_s2cRank.my_rank_change).ToString();
        }
    }

    /// <summary>
    /// Same steps as SetInfo_Level, using the arena-position list.
    /// </summary>
    private void SetInfo_ArenaPosition()
    {
        _ioRankPlayerList = Singleton<RankCore>.Instance.rankArenaPositionList;
        _s2cRank = Singleton<RankCore>.Instance.s2cRank;

        Lbl_MyselfName.text = NetData.mPlayerData.mName;
        Lbl_MyselfLevel.text = NetData.mPlayerData.mLevel.ToString();
        Lbl_MyselfRanking.text = _s2cRank.my_rank.ToString();

        if (_s2cRank.my_rank_change == 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(true);
        }
        else if (_s2cRank.my_rank_change > 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(true);
            Lbl_RankingUp.text = _s2cRank.my_rank_change.ToString();
        }
        else
        {
            Spr_RankingDown.gameObject.SetActive(true);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Lbl_RankingDown.text = Math.Abs(_s2cRank.my_rank_change).ToString();
        }
    }
    /// <summary>
    /// Same steps as SetInfo_Level, using the arena-wins list.
    /// </summary>
    private void SetInfo_ArenaWins()
    {
        _ioRankPlayerList = Singleton<RankCore>.Instance.rankArenaWinList;
        _s2cRank = Singleton<RankCore>.Instance.s2cRank;

        Lbl_MyselfName.text = NetData.mPlayerData.mName;
        Lbl_MyselfLevel.text = NetData.mPlayerData.mLevel.ToString();
        Lbl_MyselfRanking.text = _s2cRank.my_rank.ToString();

        if (_s2cRank.my_rank_change == 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(true);
        }
        else if (_s2cRank.my_rank_change > 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(true);
            Lbl_RankingUp.text = _s2cRank.my_rank_change.ToString();
        }
        else
        {
            Spr_RankingDown.gameObject.SetActive(true);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Lbl_RankingDown.text = Math.Abs(_s2cRank.my_rank_change).ToString();
        }
    }
   /// <summary>
   /// Same steps as SetInfo_Level, using the battle-force list.
   /// </summary>
   private  void SetInfo_BATTLE_FORCE()
    {
        _ioRankPlayerList = Singleton<RankCore>.Instance.rankBattleForceList;
        _s2cRank = Singleton<RankCore>.Instance.s2cRank;

        Lbl_MyselfName.text = NetData.mPlayerData.mName;
        Lbl_MyselfLevel.text = NetData.mPlayerData.mLevel.ToString();
        Lbl_MyselfRanking.text = _s2cRank.my_rank.ToString();

        if (_s2cRank.my_rank_change == 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(true);
        }
        else if (_s2cRank.my_rank_change > 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(true);
            Lbl_RankingUp.text = _s2cRank.my_rank_change.ToString();
        }
        else
        {
            Spr_RankingDown.gameObject.SetActive(true);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Lbl_RankingDown.text = Math.Abs(_s2cRank.my_rank_change).ToString();
        }
        Debug.Log(Time.realtimeSinceStartup);
    }

   /// <summary>
   /// Same steps as SetInfo_Level, using the hero-count list.
   /// </summary>
   private void SetInfo_HERO_COUNT()
   {
       _ioRankPlayerList = Singleton<RankCore>.Instance.rankHeroCountList;
       _s2cRank = Singleton<RankCore>.Instance.s2cRank;

       Lbl_MyselfName.text = NetData.mPlayerData.mName;
       Lbl_MyselfLevel.text = NetData.mPlayerData.mLevel.ToString();
       Lbl_MyselfRanking.text = _s2cRank.my_rank.ToString();

       if (_s2cRank.my_rank_change == 0)
       {
           Spr_RankingDown.gameObject.SetActive(false);
           Spr_RankingUp.gameObject.SetActive(false);
           Spr_RankingUp0.gameObject.SetActive(true);
       }
       else if (_s2cRank.my_rank_change > 0)
       {
           Spr_RankingDown.gameObject.SetActive(false);
           Spr_RankingUp0.gameObject.SetActive(false);
           Spr_RankingUp.gameObject.SetActive(true);
           Lbl_RankingUp.text = _s2cRank.my_rank_change.ToString();
       }
       else
       {
           Spr_RankingDown.gameObject.SetActive(true);
           Spr_RankingUp0.gameObject.SetActive(false);
           Spr_RankingUp.gameObject.SetActive(false);
           Lbl_RankingDown.text = Math.Abs(_s2cRank.my_rank_change).ToString();
       }
   }

    /// <summary>
    /// Same steps as SetInfo_Level, using the hero-stars list.
    /// </summary>
    private void SetInfo_HERO_STARS()
    {
        _ioRankPlayerList = Singleton<RankCore>.Instance.rankHeroStarList;
        _s2cRank = Singleton<RankCore>.Instance.s2cRank;

        Lbl_MyselfName.text = NetData.mPlayerData.mName;
        Lbl_MyselfLevel.text = NetData.mPlayerData.mLevel.ToString();
        Lbl_MyselfRanking.text = _s2cRank.my_rank.ToString();

        if (_s2cRank.my_rank_change == 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(true);
        }
        else if (_s2cRank.my_rank_change > 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(true);
            Lbl_RankingUp.text = _s2cRank.my_rank_change.ToString();
        }
        else
        {
            Spr_RankingDown.gameObject.SetActive(true);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Lbl_RankingDown.text = Math.Abs(_s2cRank.my_rank_change).ToString();
        }
    }


    /// <summary>
    /// Builds real row objects for the player-level list instead of using the loop view. Its list
    /// and reply are locals, so the static _ioRankPlayerList and the _s2cRank field keep their
    /// values.
    /// </summary>
    public void Init()
    {
        levelScroll.transform.localPosition = new Vector3(-22f, 138f, 0f);
        levelScroll.clipOffset = new Vector2(0f, 0f);

        // Clears rows left by an earlier Init first, so calling it again does not add duplicate
        // rows.
        ClearGridList();
        List<IORankPlayer> _ioRankPlayerList = Singleton<RankCore>.Instance.rankPlayerLevelList;
        S2CRank _s2cRank = Singleton<RankCore>.Instance.s2cRank;

        Lbl_MyselfName.text = NetData.mPlayerData.mName;
        Lbl_MyselfLevel.text = NetData.mPlayerData.mLevel.ToString();
        Lbl_MyselfRanking.text = _s2cRank.my_rank.ToString();

        if (_s2cRank.my_rank_change == 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(true);
        }
        else if (_s2cRank.my_rank_change > 0)
        {
            Spr_RankingDown.gameObject.SetActive(false);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(true);
            Lbl_RankingUp.text = _s2cRank.my_rank_change.ToString();
        }
        else
        {
            Spr_RankingDown.gameObject.SetActive(true);
            Spr_RankingUp0.gameObject.SetActive(false);
            Spr_RankingUp.gameObject.SetActive(false);
            Lbl_RankingDown.text = Math.Abs(_s2cRank.my_rank_change).ToString();
        }

        for (int i = 0; i < _ioRankPlayerList.Count; i++)
        {

            GameObject _go = UnityEngine.Object.Instantiate(RankLevelInfo) as GameObject;
            // Setting transform.parent keeps the world transform, so localScale is set back to one
            // on the next lines.
            _go.transform.parent = grid.transform;
            _go.SetActive(true);
            _go.transform.localScale = Vector3.one;
            // The row index i and the reply's page let each row work out its own position in the
            // ranking.
            _go.GetComponent<InfoLevelRank>().Init(_ioRankPlayerList[i], i, _s2cRank.page);
            _GridList.Add(_go);
        }

        // Lays out the new grid children, which were added without positions.
        grid.Reposition();
    }

    /// <summary>
    /// Destroys only the rows tracked in _GridList, then empties the list so a later Init starts
    /// from zero.
    /// </summary>
    public void ClearGridList()
    {
        for (int i = 0; i < _GridList.Count; i++)
        {
            NGUITools.Destroy(_GridList[i]);
        }

        _GridList.Clear();
    }


    void Update()
    {

    }
}
