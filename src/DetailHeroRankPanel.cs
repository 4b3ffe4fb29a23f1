/*
 * Shows the detail popup for a player picked from the hero-count or hero-star rankings. Each time
 * the panel is enabled, Init reads the player detail that RankCore currently holds, fills the
 * header labels and icons, and rebuilds a grid of hero boxes from it. The boxes from the previous
 * showing are destroyed first. Clicking the mask hides the panel, so the next activation runs Init
 * again with whatever detail RankCore holds then.
 */
using UnityEngine;
using game.module.question;
using System.Collections.Generic;

public class DetailHeroRankPanel : MonoBehaviour
{
    //编号
    public int id;

    /// <summary>
    /// 提示
    /// </summary>
    public UILabel Lbl_Tip;

    /// <summary>
    /// 等级
    /// </summary>
    public UILabel Lbl_TeamLv;

    /// <summary>
    /// 名字
    /// </summary>
    public UILabel Lbl_PlayerName;

    /// <summary>
    /// VIP等级
    /// </summary>
    public UILabel Lbl_VipLv;

    /// <summary>
    /// VIP图标
    /// </summary>
    public UISprite Spr_VipLv;

    /// <summary>
    /// 工会名
    /// </summary>
    public UILabel Lbl_UnionName;

    /// <summary>
    /// 头像
    /// </summary>
    public UISprite spr_Icon;

    /// <summary>
    /// 头像框
    /// </summary>
    public UISprite spr_HeadFrame;

    /// <summary>
    /// 星数
    /// </summary>
    public UILabel Lbl_HeroStarCount;

    /// <summary>
    /// 星数标题
    /// </summary>
    public UILabel Lbl_StarsTitle;

    /// <summary>
    /// 英雄数
    /// </summary>
    public UILabel Lbl_HeroesTitle;

    /// <summary>
    /// 半透明背景区域
    /// </summary>
    public UISprite Mask;

    /// <summary>
    /// 英雄
    /// </summary>
    public UIGrid grid;

    /// <summary>
    /// 英雄Box
    /// </summary>
    private HeroBox _herobox;

    /// <summary>
    /// 滚动条
    /// </summary>
    public UIPanel heroesScrollView;

    /// <summary>
    /// hero prefab
    /// </summary>
    public GameObject Hero;

    /// <summary>
    /// 英雄Box组
    /// </summary>
    private List<HeroBox> _GridList = new List<HeroBox>();

    /// <summary>
    /// OnEnable
    /// </summary>
    public void OnEnable()
    {
        // Init runs on every activation, so the panel shows RankCore's current detail, not the one
        // shown last time.
        Init();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Resets both the clip offset and the local position of the scroll view, so each showing
        // starts from the same scrolled place rather than where the last one was left.
        heroesScrollView.clipOffset = new Vector2(0, 0);
        heroesScrollView.transform.localPosition = new Vector3(3, -88, 0);
        UIEventListener.Get(Mask.gameObject).onClick = Mask_OnClickHandler;
        // Destroys the hero boxes built on the previous showing before new ones are added under
        // the grid.
        ClearGridList();

        // RankCore's curPlayerDetail must be filled before the panel is enabled, because every
        // field below is read from it.
        S2CPlayerDetail data = Singleton<RankCore>.Instance.curPlayerDetail;

        #region set icon
        //如果icon大于100， 说明用的是头像库里的图片
        if ( data.rank_player.icon > 100 && data.rank_player.icon < 200)
        {
            //find in base head circle
            var bHead = CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(data.rank_player.icon);
            // Icons from 101 to 199 come from the head-circle table and all others from the hero
            // table, so 150 reads a head-circle row and 200 reads a hero row. Either way the
            // sprite name gets a "C" prefix.
            spr_Icon.spriteName = "C" + bHead.iconName;
        }
        else
        {
            //find in hero list
            var head = CTable<int, HeroModel, HeroList>.Find(data.rank_player.icon);
            spr_Icon.spriteName = "C" + head.icon;
        }
        #endregion

        spr_HeadFrame.spriteName = CTable<int, HeadFrameModel, HeadFrameList>.Find(data.rank_player.head_frame_id).icon_name;

        Lbl_TeamLv.text = data.rank_player.level.ToString();
        Lbl_PlayerName.text = data.rank_player.name.ToString();

        // A VIP level of 0 hides the VIP icon, and the level label is written only when the icon
        // is shown.
        if (data.rank_player.vip_level == 0)
        {
            Spr_VipLv.gameObject.SetActive(false);
        }
        else
        {
            Spr_VipLv.gameObject.SetActive(true);
            Lbl_VipLv.text = data.rank_player.vip_level.ToString();
        }

        Lbl_UnionName.text = data.rank_player.guild_name;

        #region set hero count or hero stars
        // One number label shows the hero count on the hero-count ranking and the star total on
        // any other ranking, with the matching title turned on. If RankCore holds no count info,
        // the label keeps its previous text.
        if (data.rank_type == IORankType.RANK_HERO_COUNT)
        {
            Lbl_StarsTitle.gameObject.SetActive(false);
            Lbl_HeroesTitle.gameObject.SetActive(true);
            if (Singleton<RankCore>.Instance.currentRankCountInfo != null)
            {
                Lbl_HeroStarCount.text = Singleton<RankCore>.Instance.currentRankCountInfo.hero_count.ToString();
            }
        }
        else
        {
            Lbl_StarsTitle.gameObject.SetActive(true);
            Lbl_HeroesTitle.gameObject.SetActive(false);
            if (Singleton<RankCore>.Instance.currentRankCountInfo != null)
            {
                Lbl_HeroStarCount.text = Singleton<RankCore>.Instance.currentRankCountInfo.hero_stars.ToString();
            }
        }
        #endregion

        int _HeroCount = data.hero_all.Count;
        // An empty hero list shows the tip label instead of hero boxes.
        if (_HeroCount == 0)
        {
            Lbl_Tip.gameObject.SetActive(true);
        }
        else
        {
            Lbl_Tip.gameObject.SetActive(false);
            for (int i = 0; i < _HeroCount; i++)
            {
                IOHeroSimpleInfo hero = data.hero_all[i];
                var heroModel = CTable<int, HeroModel, HeroList>.Find(hero.template_id);

                // Each box is created under the grid, filled from its hero-table row and given no
                // collider, so it takes no clicks. It is kept in _GridList so ClearGridList can
                // destroy it later.
                _herobox = Singleton<HudManager>.Instance.CreateHeroBox(grid.transform, Vector3.zero, false);
                _herobox.ChangeData(hero.template_id, heroModel.icon, hero.level, hero.star_count, hero.advance_grade);
                _herobox.SetBoxCollider(false);
                _GridList.Add(_herobox);
            }
            // Lays out the grid once, after all boxes have been added.
            grid.Reposition();
        }
    }

    /// <summary>
    /// 遮罩按钮
    /// </summary>
    /// <param name="go"></param>
    private void Mask_OnClickHandler(GameObject go)
    {
        // Closing the popup means deactivating its game object, so reopening it goes through
        // OnEnable and Init again.
        NGUITools.SetActive(gameObject,false);
    }

    /// <summary>
    /// 清空GridList
    /// </summary>
    public void ClearGridList()
    {
        // Destroys each box's game object, then empties the list so the next Init starts with no
        // boxes.
        for (int i = 0; i < _GridList.Count; i++)
        {
            NGUITools.Destroy(_GridList[i].gameObject);
        }
        _GridList.Clear();
    }

    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {
    }
}
