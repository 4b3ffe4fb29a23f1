/*
 * Shows the detail popup for a ranked player, including battle force and a grid of that player's
 * heroes. On each enable it binds the mask click, clears the hero boxes left from the last showing
 * and reads RankCore's current player detail. A real player is filled from the detail's own fields
 * and hero list. A robot is filled from the robot table, and its team is built through a chain of
 * table lookups and MonsterCore. Clicking the mask hides the panel.
 */
using UnityEngine;
using game.module.question;
using System.Collections.Generic;

public class DetailRankPanel : MonoBehaviour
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
    /// 战斗力
    /// </summary>
    public UILabel Lbl_FightingCapacityValue;

    /// <summary>
    /// 头像
    /// </summary>
    public UISprite spr_Icon;

    /// <summary>
    /// 头像框
    /// </summary>
    public UISprite spr_HeadFrame;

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
        // Assigning onClick replaces any earlier handler, so enabling the panel again does not
        // stack handlers. The binding is made before Init fills the panel.
        UIEventListener.Get(Mask.gameObject).onClick = Mask_OnClickHandler;
        Init();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Destroys the boxes from the previous showing so the two players' heroes are never mixed
        // in the grid.
        ClearGridList();

        // RankCore's curPlayerDetail must be filled before the panel is enabled. Both branches
        // below read it.
        S2CPlayerDetail data = Singleton<RankCore>.Instance.curPlayerDetail;

        // A robot_id of 0 or less marks a real player. Any positive id is looked up in the robot
        // table in the else branch.
        if (data.rank_player.robot_id <= 0)
        {
            #region set icon
            //如果icon大于100， 说明用的是头像库里的图片
            if (data.rank_player.icon > 100 && data.rank_player.icon < 200)
            {
                //find in base head circle
                var bHead = CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(data.rank_player.icon);
                // Icons from 101 to 199 use the head-circle table and others use the hero table.
                // For example, 120 reads a head-circle row and 1001 reads a hero row. Both get a
                // "C" prefix.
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

            // A VIP level of 0 hides the VIP icon. The level label is written only when the icon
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
            Lbl_FightingCapacityValue.text = data.rank_player.battle_force.ToString();

            // A real player's heroes come from hero_simple_info, and each box looks up the
            // hero-table row of its template id for the icon.
            int _HeroCount = data.hero_simple_info.Count;
            if (_HeroCount == 0)
            {
                Lbl_Tip.gameObject.SetActive(true);
            }
            else
            {
                Lbl_Tip.gameObject.SetActive(false);
                for (int i = 0; i < _HeroCount; i++)
                {
                    IOHeroSimpleInfo hero = data.hero_simple_info[i];
                    var heroModel = CTable<int, HeroModel, HeroList>.Find(hero.template_id);

                    // Boxes are parented to the grid, have their colliders turned off so they take
                    // no clicks, and are tracked for ClearGridList.
                    _herobox = Singleton<HudManager>.Instance.CreateHeroBox(grid.transform, Vector3.zero, false);
                    _herobox.ChangeData(hero.template_id, heroModel.icon, hero.level, hero.star_count, hero.advance_grade);
                    _herobox.SetBoxCollider(false);
                    _GridList.Add(_herobox);
                }
                grid.Reposition();
            }
        }

        else //robot detail
        {
            // The robot row gives a formation id. The battle-monster row for that id gives a
            // monster string, and MonsterCore turns that string into the hero cores shown in the
            // grid.
            var _robot = CTable<int, RobotModel, RobotList>.Find(data.rank_player.robot_id);
            int _formation = _robot.formation;

            var _mon = CTable<int, BattleMonsterModel, BattleMonsterList>.Find(_formation);
            string _monster = _mon.monster;


            List<HeroCore> _cores = Singleton<MonsterCore>.Instance.GetRobotList(_monster);
            // Team level, VIP, head icon and battle force all come from the robot row. Only the
            // name is taken from the detail message.
            Lbl_TeamLv.text = _robot.teamlevel.ToString();
            if (_robot.viplv == 0)
            {
                Spr_VipLv.gameObject.SetActive(false);
            }
            else
            {
                Spr_VipLv.gameObject.SetActive(true);
                Lbl_VipLv.text = _robot.viplv.ToString();
            }
            spr_Icon.spriteName = "C" + _robot.headicon;
            // Every robot uses this one fixed head frame instead of a head_frame_id lookup.
            spr_HeadFrame.spriteName = "sy_headicon_1";

            Lbl_FightingCapacityValue.text = _robot.fighting.ToString();
            Lbl_PlayerName.text = data.rank_player.name.ToString();

            // A robot whose monster string yields no hero cores shows the tip label instead of
            // boxes.
            if (_cores.Count == 0)
            {
                Lbl_Tip.gameObject.SetActive(true);
            }
            else
            {
                Lbl_Tip.gameObject.SetActive(false);
                for (int i = 0; i < _cores.Count; i++)
                {
                   _herobox = Singleton<HudManager>.Instance.CreateHeroBox(grid.transform, Vector3.zero, false);

                    // A robot hero's quality is passed in the slot where a player hero's advance
                    // grade goes.
                    _herobox.ChangeData(_cores[i].mProtoId, _cores[i].heroModel.icon, _cores[i].mLevel, _cores[i].mStar, _cores[i].mQuality);
                    _herobox.SetBoxCollider(false);
                    _GridList.Add(_herobox);
                }
                // Lays out the grid once, after every robot hero box exists.
                grid.Reposition();
            }
        }
    }
    /// <summary>
    /// 遮罩按钮
    /// </summary>
    /// <param name="go"></param>
    private void Mask_OnClickHandler(GameObject go)
    {
        // Hiding the game object closes the popup. The next activation rebinds the mask and
        // rebuilds everything.
        NGUITools.SetActive(gameObject,false);
    }

    /// <summary>
    /// 清空GridList
    /// </summary>
    public void ClearGridList()
    {
        // Destroys every tracked box and then empties the list, so it never holds destroyed
        // objects.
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
