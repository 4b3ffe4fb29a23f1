using UnityEngine;

/// <summary>
/// Main panel of the craft battle: the damage, heal and energy popups (from BattleBasePanelScript),
/// the big-skill buttons of the player's heroes, and the battle time once the server starts the
/// battle.
/// </summary>
public class CraftUiMain : BattleBasePanelScript
{
    /// <summary>
    /// 技能按钮的格子
    /// </summary>
    public UIGrid heroSkillGrid;

    /// <summary>
    /// 战斗时间
    /// </summary>
    public UILabel timeLabel;

    private bool isBattle = false;
    private float battleTime = 0;

    /// <summary>
    /// 战斗开始前的准备：计时归零
    /// </summary>
    public void Init()
    {
        isBattle = false;
        battleTime = 0;
        if (timeLabel != null)
        {
            timeLabel.text = CFTools.GetFormatTime(0, ":");
        }
    }

    /// <summary>
    /// 开始战斗计时
    /// </summary>
    public void startBattle()
    {
        isBattle = true;
    }

    public override void OnBaseUpdate()
    {
        base.OnBaseUpdate();
        if (!isBattle)
        {
            return;
        }
        battleTime += Time.deltaTime;
        if (timeLabel != null)
        {
            timeLabel.text = CFTools.GetFormatTime((int)battleTime, ":");
        }
    }

    /// <summary>
    /// Adds a big-skill button for a hero: its icon, the frame of its quality and its stars. The
    /// caller binds the click.
    /// </summary>
    public GameObject createSkillUiBtn(string picName, VoStatusControll statusCtrl)
    {
        GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("orc/ui/heroSkillBtn"), Vector3.zero, Quaternion.identity);
        go.transform.parent = heroSkillGrid.transform;
        go.transform.localScale = Vector3.one;

        go.transform.Find("hero_icon").gameObject.GetComponent<UISprite>().spriteName = picName;
        UIButton ubtn = go.GetComponent<UIButton>();
        ubtn.normalSprite = picName;
        ubtn.hoverSprite = picName;
        ubtn.pressedSprite = picName;

        // Without owned hero data the frame defaults to quality 4 with 3 stars.
        int quality = 4;
        int star = 3;
        HeroCore heroCore = statusCtrl.heroCore;
        if (heroCore == null)
        {
            heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(statusCtrl.heroModel.id);
        }
        if (heroCore != null)
        {
            quality = heroCore.mQuality;
            star = heroCore.mStar;
        }
        go.transform.Find("SpriteBg").gameObject.GetComponent<UISprite>().spriteName = "quality" + quality;
        Transform starSp = go.transform.Find("Star_point");
        for (int i = 0; i < star && i < starSp.childCount; i++)
        {
            starSp.GetChild(i).gameObject.SetActive(true);
        }
        heroSkillGrid.repositionNow = true;
        return go;
    }
}
