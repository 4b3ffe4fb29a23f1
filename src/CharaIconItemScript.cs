/*
 * One clickable icon cell. It is filled from a hero info record, from a hero template id, or from
 * a base head circle model. A click passes the cell itself to IconItemOnClickHandler, if one is
 * set.
 */
using UnityEngine;
using game.module.equip;

public class CharaIconItemScript : MonoBehaviour
{
    public UISprite spr_Icon;
    public UISprite spr_BG;
    public UISprite spr_Select;
    [HideInInspector]
    public int baseHeadId;
    [HideInInspector]
    public HeroInfo data;

    [HideInInspector]
    public HeroCore core;
    public delegate void IconItemOnClickDelegate(CharaIconItemScript itemScript);
    public IconItemOnClickDelegate IconItemOnClickHandler;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnClickHandler;
    }

    public void Init(HeroInfo info)
    {
        data = info;
        core = Singleton<PlayerCore>.Instance.FindHeroCore(info.template_id);
        spr_Icon.spriteName = core.heroModel.icon;
        spr_BG.spriteName = "quality" + core.mQuality;
        NGUITools.SetActive(spr_Select.gameObject, false);
    }
    /// <summary>
    /// Same display as Init(HeroInfo), but data is left as it was.
    /// </summary>
    public void Init(int id)
    {
        core = Singleton<PlayerCore>.Instance.FindHeroCore(id);
        spr_Icon.spriteName = core.heroModel.icon;
        spr_BG.spriteName = "quality" + core.mQuality;
        NGUITools.SetActive(spr_Select.gameObject, false);
    }

    public void InitBaseHead(BaseHeadCircleModel BaseHeadInfo)
    {
        baseHeadId = BaseHeadInfo.id;
        spr_Icon.spriteName = BaseHeadInfo.iconName;
        // Base heads always use the quality-0 background.
        spr_BG.spriteName = "quality" + 0;
        NGUITools.SetActive(spr_Select.gameObject, false);
    }

    private void OnClickHandler(GameObject target)
    {
        if (IconItemOnClickHandler != null)
        {
            IconItemOnClickHandler(this);
        }
    }
}
