/*
 * Runs the ranking window. The tab and sub-tab buttons each send a C2SRank request for page 0 of
 * one rank type through Messenger, and this panel changes no visuals when a button is clicked. An
 * OpenRankPanel message then switches the highlighted tab, button and sub-tab row, and hands the
 * type to RankLevelPanel.SetInfo, which shows the list. OpenPlayerDetail messages open the plain
 * or hero detail panel depending on the type. Messenger listeners are added in OnEnable and
 * removed in OnDisable and on close. Closing can also send a request to show the arena panel.
 */
using UnityEngine;
using Data;
using game.module.question;
using game.module.battle;

public class RankPanel : BasePanelScript
{

    /// <summary>
    /// Close button; its handler also backtracks and may return to the arena.
    /// </summary>
    public GameObject Btn_Close;

    /// <summary>
    /// Main-tab pairs: each sprite is the selected look and each button the clickable look.
    /// OpenRankPanelHandler shows the sprite and hides the button only for the selected tab.
    /// </summary>
    public UISprite Spr_Level;
    public UIButton Btn_Level;
    public UISprite Spr_Arena;
    public UIButton Btn_Arena;
    public UISprite Spr_Battle;
    public UIButton Btn_Battle;
    public UISprite Spr_Hero;
    public UIButton Btn_Hero;

    /// <summary>
    /// Sub-tab pairs for the arena tab (position, wins) and the hero tab (count, stars), switched
    /// in the same way as the main tabs.
    /// </summary>
    public GameObject Btn_ArenaPosition;
    public UISprite Spr_ArenaPosition;
    public GameObject Btn_ArenaWin;
    public UISprite Spr_ArenaWin;
    public GameObject Btn_HeroCount;
    public UISprite Spr_HeroCount;
    public GameObject Btn_HeroStar;
    public UISprite Spr_HeroStar;

    /// <summary>
    /// Sub-tab rows: the hero row is shown only for hero types and the arena row only for arena
    /// types.
    /// </summary>
    public GameObject TabMenuHeroH;
    public GameObject TabMenuArenaH;

    /// <summary>
    /// Object carrying the RankLevelPanel component that shows the list for the chosen type.
    /// </summary>
    public GameObject RankLevelPanel;

    /// <summary>
    /// Detail panels that OpenPlayerDetailHandler activates; this class never hides them.
    /// </summary>
    public GameObject detailPanel;
    public GameObject detailHeroPanel;
   

    /// <summary>
    /// Assigning onClick with "=" replaces any earlier delegate, so re-enabling does not stack
    /// click handlers. The Messenger listeners added here are matched by removals in OnDisable.
    /// </summary>
    void OnEnable()
    {
        UIEventListener.Get(Btn_Close).onClick = BtnClose_OnClickHandler;
        UIEventListener.Get(Btn_Level.gameObject).onClick = new UIEventListener.VoidDelegate(BtnLevel_OnClickHandler);
        UIEventListener.Get(Btn_Arena.gameObject).onClick = new UIEventListener.VoidDelegate(BtnArena_OnClickHandler);
        UIEventListener.Get(Btn_Battle.gameObject).onClick = new UIEventListener.VoidDelegate(BtnBattle_OnClickHandler);
        UIEventListener.Get(Btn_Hero.gameObject).onClick = new UIEventListener.VoidDelegate(BtnHero_OnClickHandler);

        UIEventListener.Get(Btn_ArenaPosition).onClick = new UIEventListener.VoidDelegate(ArenaPosition_OnClickHandler);
        UIEventListener.Get(Btn_ArenaWin).onClick = new UIEventListener.VoidDelegate(ArenaWin_OnClickHandler);
        UIEventListener.Get(Btn_HeroCount).onClick = new UIEventListener.VoidDelegate(HeroCount_OnClickHandler);
        UIEventListener.Get(Btn_HeroStar).onClick = new UIEventListener.VoidDelegate(HeroStar_OnClickHandler);

        Messenger<OpenPlayerDetailMsg>.AddListener(RankChannel.Get(RankMsg.OpenPlayerDetail), OpenPlayerDetailHandler);
        Messenger<OpenRankPanelMsg>.AddListener(RankChannel.Get(RankMsg.OpenRankPanel), OpenRankPanelHandler);
    }

    void OnDisable()
    {
        Messenger<OpenPlayerDetailMsg>.RemoveListener(RankChannel.Get(RankMsg.OpenPlayerDetail), OpenPlayerDetailHandler);
        Messenger<OpenRankPanelMsg>.RemoveListener(RankChannel.Get(RankMsg.OpenRankPanel), OpenRankPanelHandler);
    }

    /// <summary>
    /// Deactivating the panel and closing it through UIManager comes before the one-step backtrack
    /// and the optional return to the arena.
    /// </summary>
    void BtnClose_OnClickHandler(GameObject go)
    {
        NGUITools.SetActive(gameObject, false);
        UIManager.mInstance.Close();      

        Singleton<BacktrackManager>.Instance.Back(1);

        Messenger<OpenPlayerDetailMsg>.RemoveListener(RankChannel.Get(RankMsg.OpenPlayerDetail), OpenPlayerDetailHandler);
        Messenger<OpenRankPanelMsg>.RemoveListener(RankChannel.Get(RankMsg.OpenRankPanel), OpenRankPanelHandler);

        // When arenaToRank is set, closing sends a C2SViewArenaPanel request to reopen the arena.
        // The flag is cleared first, so this happens once per arena-to-rank visit.
        if (Singleton<RankCore>.Instance.arenaToRank)
        {
            Singleton<RankCore>.Instance.arenaToRank = false;
            C2SViewArenaPanel c2sviewarenapanel = new C2SViewArenaPanel();
            Messenger<C2SViewArenaPanel>.Invoke(Data.ClientNetEvent.C2SViewArenaPanel.ToString(), c2sviewarenapanel);
        }

    }

    /// <summary>
    /// Sends a request only; the tabs change when the matching OpenRankPanel message arrives and
    /// OpenRankPanelHandler runs.
    /// </summary>
    public void BtnLevel_OnClickHandler(GameObject Go)
    {
        C2SRank _c2sRank = new C2SRank();
        _c2sRank.rank_type = IORankType.RANK_PLAYER_LEVEL;
        _c2sRank.page = 0;

        Messenger<C2SRank>.Invoke(Data.ClientNetEvent.C2SRank.ToString(), _c2sRank);

    }

    /// <summary>
    /// The arena main tab asks for RANK_ARENA_POSITION, which shows the position sub-tab as
    /// selected.
    /// </summary>
    public void BtnArena_OnClickHandler(GameObject Go)
    {
        C2SRank _c2sRank = new C2SRank();
        _c2sRank.rank_type = IORankType.RANK_ARENA_POSITION;
        _c2sRank.page = 0;

        Messenger<C2SRank>.Invoke(Data.ClientNetEvent.C2SRank.ToString(), _c2sRank);

        Debug.Log("BtnArena_OnClickHandler Time:" + Time.realtimeSinceStartup);
    }

    public void BtnBattle_OnClickHandler(GameObject Go)
    {
        C2SRank _c2sRank = new C2SRank();
        _c2sRank.rank_type = IORankType.RANK_BATTLE_FORCE;
        _c2sRank.page = 0;

        Messenger<C2SRank>.Invoke(Data.ClientNetEvent.C2SRank.ToString(), _c2sRank);
    }

    /// <summary>
    /// The hero main tab asks for RANK_HERO_COUNT, which shows the count sub-tab as selected.
    /// </summary>
    public void BtnHero_OnClickHandler(GameObject Go)
    {
        C2SRank _c2sRank = new C2SRank();
        _c2sRank.rank_type = IORankType.RANK_HERO_COUNT;
        _c2sRank.page = 0;

        Messenger<C2SRank>.Invoke(Data.ClientNetEvent.C2SRank.ToString(), _c2sRank);
    }

    /// <summary>
    /// Sub-tab handlers send the same request as the main tabs but with the specific type, always
    /// asking for page 0.
    /// </summary>
    public void ArenaPosition_OnClickHandler(GameObject Go)
    {
        C2SRank _c2sRank = new C2SRank();
        _c2sRank.rank_type = IORankType.RANK_ARENA_POSITION;
        _c2sRank.page = 0;

        Messenger<C2SRank>.Invoke(Data.ClientNetEvent.C2SRank.ToString(), _c2sRank);
    }

    public void ArenaWin_OnClickHandler(GameObject Go)
    {
        C2SRank _c2sRank = new C2SRank();
        _c2sRank.rank_type = IORankType.RANK_ARENA_WIN;
        _c2sRank.page = 0;

        Messenger<C2SRank>.Invoke(Data.ClientNetEvent.C2SRank.ToString(), _c2sRank);
    }
    public void HeroCount_OnClickHandler(GameObject Go)
    {
        C2SRank _c2sRank = new C2SRank();
        _c2sRank.rank_type = IORankType.RANK_HERO_COUNT;
        _c2sRank.page = 0;

        Messenger<C2SRank>.Invoke(Data.ClientNetEvent.C2SRank.ToString(), _c2sRank);
    }
    public void HeroStar_OnClickHandler(GameObject Go)
    {
        C2SRank _c2sRank = new C2SRank();
        _c2sRank.rank_type = IORankType.RANK_HERO_STARS;
        _c2sRank.page = 0;

        Messenger<C2SRank>.Invoke(Data.ClientNetEvent.C2SRank.ToString(), _c2sRank);
    }

    /// <summary>
    /// For each type, the selected main-tab sprite gets depth 12 and the others get -1. The
    /// matching main button is hidden and the rest are shown, and only the relevant sub-tab row is
    /// visible. For RANK_ARENA_WIN, for example, Spr_Arena is at depth 12 and Btn_Arena is hidden.
    /// TabMenuArenaH is shown with Btn_ArenaPosition clickable and Spr_ArenaWin marked as selected.
    /// </summary>
    public void OpenRankPanelHandler(OpenRankPanelMsg openRankPanelMsg)
    {
        Debug.Log("OpenRankPanelHandler Time:" + Time.realtimeSinceStartup);
        switch (openRankPanelMsg.IORankType)
        {
            // The level and battle-force cases hide both sub-tab rows but leave the sub-tab pairs
            // inside them as they were.
            case IORankType.RANK_PLAYER_LEVEL:
                Spr_Level.gameObject.SetActive(true);
                Spr_Level.depth = 12;
                Spr_Arena.gameObject.SetActive(false);
                Spr_Arena.depth = -1;
                Spr_Battle.gameObject.SetActive(false);
                Spr_Battle.depth = -1;
                Spr_Hero.gameObject.SetActive(false);
                Spr_Hero.depth = -1;

                Btn_Level.gameObject.SetActive(false);
                Btn_Arena.gameObject.SetActive(true);
                Btn_Battle.gameObject.SetActive(true);
                Btn_Hero.gameObject.SetActive(true);

                TabMenuHeroH.SetActive(false);
                TabMenuArenaH.SetActive(false);
                break;
            case IORankType.RANK_ARENA_POSITION:
                Spr_Level.gameObject.SetActive(false);
                Spr_Level.depth = -1;
                Spr_Arena.gameObject.SetActive(true);
                Spr_Arena.depth = 12;
                Spr_Battle.gameObject.SetActive(false);
                Spr_Battle.depth = -1;
                Spr_Hero.gameObject.SetActive(false);
                Spr_Hero.depth = -1;

                Btn_Level.gameObject.SetActive(true);
                Btn_Arena.gameObject.SetActive(false);
                Btn_Battle.gameObject.SetActive(true);
                Btn_Hero.gameObject.SetActive(true);

                TabMenuHeroH.SetActive(false);
                TabMenuArenaH.SetActive(true);

                Btn_ArenaPosition.SetActive(false);
                Spr_ArenaPosition.gameObject.SetActive(true);
                Btn_ArenaWin.SetActive(true);
                Spr_ArenaWin.gameObject.SetActive(false);
                break;
            case IORankType.RANK_ARENA_WIN:
                Spr_Level.gameObject.SetActive(false);
                Spr_Level.depth = -1;
                Spr_Arena.gameObject.SetActive(true);
                Spr_Arena.depth = 12;
                Spr_Battle.gameObject.SetActive(false);
                Spr_Battle.depth = -1;
                Spr_Hero.gameObject.SetActive(false);
                Spr_Hero.depth = -1;

                Btn_Level.gameObject.SetActive(true);
                Btn_Arena.gameObject.SetActive(false);
                Btn_Battle.gameObject.SetActive(true);
                Btn_Hero.gameObject.SetActive(true);

                TabMenuHeroH.SetActive(false);
                TabMenuArenaH.SetActive(true);

                Btn_ArenaPosition.SetActive(true);
                Spr_ArenaPosition.gameObject.SetActive(false);
                Btn_ArenaWin.SetActive(false);
                Spr_ArenaWin.gameObject.SetActive(true);
                break;
            case IORankType.RANK_BATTLE_FORCE:
                Spr_Level.gameObject.SetActive(false);
                Spr_Level.depth = -1;
                Spr_Arena.gameObject.SetActive(false);
                Spr_Arena.depth = -1;
                Spr_Battle.gameObject.SetActive(true);
                Spr_Battle.depth = 12;
                Spr_Hero.gameObject.SetActive(false);
                Spr_Hero.depth = -1;

                Btn_Level.gameObject.SetActive(true);
                Btn_Arena.gameObject.SetActive(true);
                Btn_Battle.gameObject.SetActive(false);
                Btn_Hero.gameObject.SetActive(true);

                TabMenuHeroH.SetActive(false);
                TabMenuArenaH.SetActive(false);
                break;
            case IORankType.RANK_HERO_COUNT:
                Spr_Level.gameObject.SetActive(false);
                Spr_Level.depth = -1;
                Spr_Arena.gameObject.SetActive(false);
                Spr_Arena.depth = -1;
                Spr_Battle.gameObject.SetActive(false);
                Spr_Battle.depth = -1;
                Spr_Hero.gameObject.SetActive(true);
                Spr_Hero.depth = 12;

                Btn_Level.gameObject.SetActive(true);
                Btn_Arena.gameObject.SetActive(true);
                Btn_Battle.gameObject.SetActive(true);
                Btn_Hero.gameObject.SetActive(false);

                TabMenuHeroH.SetActive(true);
                TabMenuArenaH.SetActive(false);

                Btn_HeroCount.SetActive(false);
                Spr_HeroCount.gameObject.SetActive(true);
                Btn_HeroStar.SetActive(true);
                Spr_HeroStar.gameObject.SetActive(false);
                break;
            case IORankType.RANK_HERO_STARS:
                Spr_Level.gameObject.SetActive(false);
                Spr_Level.depth = -1;
                Spr_Arena.gameObject.SetActive(false);
                Spr_Arena.depth = -1;
                Spr_Battle.gameObject.SetActive(false);
                Spr_Battle.depth = -1;
                Spr_Hero.gameObject.SetActive(true);
                Spr_Hero.depth = 12;

                Btn_Level.gameObject.SetActive(true);
                Btn_Arena.gameObject.SetActive(true);
                Btn_Battle.gameObject.SetActive(true);
                Btn_Hero.gameObject.SetActive(false);

                TabMenuHeroH.SetActive(true);
                TabMenuArenaH.SetActive(false);

                Btn_HeroCount.SetActive(true);
                Spr_HeroCount.gameObject.SetActive(false);
                Btn_HeroStar.SetActive(false);
                Spr_HeroStar.gameObject.SetActive(true);


                break;
        }
        // Runs after the tabs are switched; it still runs for a type with no case, with the tab
        // visuals left unchanged.
        RankLevelPanel _rankLevelPanel = RankLevelPanel.GetComponent<RankLevelPanel>();
        _rankLevelPanel.SetInfo(openRankPanelMsg.IORankType);
    }

    /// <summary>
    /// Hero-count and hero-stars types open detailHeroPanel, and the other four listed types open
    /// detailPanel. Any other type does nothing.
    /// </summary>
    private void OpenPlayerDetailHandler(OpenPlayerDetailMsg openPlayerDetailMsg)
    {
        switch (openPlayerDetailMsg.IORankType)
        {
            case IORankType.RANK_PLAYER_LEVEL:
            case IORankType.RANK_ARENA_WIN:
            case IORankType.RANK_BATTLE_FORCE:
            case IORankType.RANK_ARENA_POSITION:
                detailPanel.gameObject.SetActive(true);
                break;
            case IORankType.RANK_HERO_COUNT:
            case IORankType.RANK_HERO_STARS:
                detailHeroPanel.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }

    void Update()
    {

    }
}
