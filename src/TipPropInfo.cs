/*
 * A single item tooltip. Start stores the transform and hides it. OnShow looks up the item by id,
 * fills the level, name, description, icon, background and quality, then shows the panel at the
 * given world position. OnClose hides it again.
 */
using UnityEngine;

public class TipPropInfo : SingletonUnity<TipPropInfo>
{
    public UISprite sp_Icon;
    public UISprite sp_Icon_bg;
    public UILabel lb_Level;
    public UILabel lb_Name;
    public UILabel lb_content;
    public GameObject obj_Prop;
    public UILabel lb_Quality;
    public UILabel lb_sell_money;
    public UISprite sp_sell_money_icon;
    public UILabel lb_State;

    private Transform tran;
    private int id;

    void Start()
    {
        tran = transform;
        // Hiding in Start keeps the tooltip invisible until OnShow is called.
        OnClose();
    }

    public void OnShow(int _propid, Vector3 pos)
    {
        this.id = _propid;
        // Every later line reads data.items, so the lookup must return data for this id.
        ItemsTableData data = Singleton<ItemsCore>.Instance.GetData(this.id);
        this.lb_Level.text = "lv." + data.items.lv.ToString();
        this.lb_Name.text = Locallanguage.Get(data.items.name);
        this.lb_content.text = Locallanguage.Get(data.items.tips);
        this.sp_Icon.spriteName = data.items.icon;
        // The background sprite name is "itemquality" plus the quality number: quality 3 gives
        // "itemquality3".
        sp_Icon_bg.spriteName = "itemquality" + data.items.quality;
        Singleton<UIQualityTools>.Instance.SetQuality(this.lb_Quality, data.items.quality);
        this.obj_Prop.SetActive(true);
        // Sets the world position, so pos must be in the UI's world space.
        this.tran.position = pos;
    }

    public void OnClose()
    {
        this.obj_Prop.SetActive(false);
    }
}
