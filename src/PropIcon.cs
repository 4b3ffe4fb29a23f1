/*
 * Shows an item icon with a background sprite named after the item's quality and an optional
 * count. It opens a TipPropInfo tip at its world position while pressed and closes the tip on
 * release.
 */
using UnityEngine;

public class PropIcon : MonoBehaviour {
    /// <summary>
    /// id
    /// </summary>
    public int id = 0;
    public UISprite sp_bg;
    public UISprite sp_icon;
    public UILabel lb_count;
    ItemsTableData itemTabledata = null;
	void Start () {
        UIEventListener.Get(gameObject).onPress = new UIEventListener.BoolDelegate(Prop_OnPressHandler);
	}
    /// <summary>
    /// Must run before a press, since the tip uses id. The table lookup result is used without a
    /// null check.
    /// </summary>
    public void Init(int _id)
    {
        id = _id;
        itemTabledata = Singleton<ItemsCore>.Instance.GetData(_id);
        sp_bg.spriteName = "itemquality"+itemTabledata.items.quality;
        sp_icon.spriteName =itemTabledata.items.icon;
    }

    /// <summary>
    ///带有数量 的物品 
    /// </summary>
    public void Init(int _id, int _count)
    {
        Init(_id);
        lb_count.text = _count.ToString();
    }

    public void Prop_OnPressHandler(GameObject target, bool state)
    {
        if (state)
        {
            SingletonUnity<TipPropInfo>.Instance.OnShow(id, this.transform.position);
        }
        else
        {
            SingletonUnity<TipPropInfo>.Instance.OnClose();
        }
    }

}
