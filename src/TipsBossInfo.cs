/*
 * Singleton tooltip that shows an item's details by id. OnShow fills the level, name, description,
 * quality, icon and type from the items table and moves the panel to the given position; OnClose
 * hides it. Start caches the transform and starts hidden, so OnShow relies on Start having run.
 */
using UnityEngine;

public class TipsBossInfo : SingletonUnity<TipsBossInfo>
{
    public UISprite sp_Icon;
    public UISprite sp_Icon_bg;
    public UILabel lb_Level;
    public UILabel lb_Type;
    public UILabel lb_Name;
    public UILabel lb_content;
    public UILabel lb_Quality;
    public GameObject obj_Prop;
    private int id ;
    private Transform tran;

    void Start()
    {
        tran = this.transform;
        OnClose();
    }
    public void OnShow(int _bossid,Vector3 pos)
    {
        id = _bossid;
        ItemsTableData _itme = Singleton<ItemsCore>.Instance.GetData(id);
        lb_Level.text = "lv."+_itme.items.lv.ToString ();
        lb_Name.text = Locallanguage.Get(_itme.items.name);
        lb_content.text = Locallanguage.Get(_itme.items.tips);
        Singleton<UIQualityTools>.Instance.SetQuality(lb_Quality, _itme.items.quality);
        sp_Icon.spriteName = _itme.items.icon;
        // The background sprite name is the quality number appended to "itemquality".
        sp_Icon_bg.spriteName = "itemquality" + _itme.items.quality;
        Singleton<UIHeroTools>.Instance.SetType(lb_Type, _itme.items.type);
        obj_Prop.SetActive(true);
        tran.position = pos;
    }
    public void OnClose()
    {
        obj_Prop.SetActive(false);
    }

}
