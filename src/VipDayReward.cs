/*
 * Shows a VIP day reward popup with an upper and a lower reward slot and a VIP line. OnEnable
 * broadcasts CloseTips and wires the OK button, which only hides the popup. SetData first destroys
 * the boxes from the previous call, then creates an item box and a hero box for each slot. It
 * shows the hero box when the item string is empty and the item box otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class VipDayReward : BasePanelScript
{
    public UILabel upItemlable;
    public UILabel vipLable;
    public UILabel downItemLable;
    public UISprite getBtn;

    private ItemBox _UpItem;
    private HeroBox _UpHero;
    private ItemBox _DownItem;
    private HeroBox _DownHero;

    private void OnEnable()
    {
        // Broadcast with no arguments each time the popup is shown.
        Messenger.Invoke(AwardChannel.Get(AwardMsg.CloseTips));
        UIEventListener.Get(getBtn.gameObject).onClick = OnOk;
    }

    private void OnOk(GameObject target)
    {
        gameObject.SetActive(false);
    }

    public void SetData(SignModel data,int day)
    { 
        // Without this, every call would leave the previous call's boxes behind.
        clear();
        _UpItem = Singleton<HudManager>.Instance.CreateItemBox(transform, Vector3.zero,false);
        _UpHero = Singleton<HudManager>.Instance.CreateHeroBox(transform, Vector3.zero,false);
        _UpItem.transform.localScale = new Vector3(0.98f, 0.98f, 0.98f);
        _UpHero.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        // Upper slot boxes sit at (-157, -48) and lower ones at (-157, 114), all at depth 20.
        _UpItem.transform.localPosition = new Vector3(-157f,-48f,0);
        _UpHero.transform.localPosition = new Vector3(-157f, -48f, 0);
        _UpItem.SetDepth(20);
        _UpHero.SetDepth(20);
        string itemIdAndNum = data.item;
   
        // An empty item string means a hero reward; int.Parse on data.hero throws if it is not a
        // number.
        if(itemIdAndNum == string.Empty)
        {
            itemIdAndNum = data.hero;          //第0天时是空，所以拿待英雄id的string来判断
            int id = int.Parse(data.hero);
            _UpHero.ChangeData(id, HeroGridType.Hero, 1);
            // The label gets the hero model's name_id directly, while the item branch runs its
            // name through Locallanguage.
            upItemlable.text = Singleton<PlayerCore>.Instance.FindHeroCore(id).heroModel.name_id;
            _UpHero.gameObject.SetActive(true);
            _UpItem.gameObject.SetActive(false);
        }
        else
        {
            List<int> temp = CFTools.AddIntList(data.item, '|');
            // Entry 0 of "id|count" selects the item table row; that row's id and entry 1 go to
            // the box.
            ItemsTableData table = Singleton<ItemsCore>.Instance.GetData(temp[0]);
            _UpItem.ChangeData(table.items.id, temp[1], GridItemNumType.Custom);
            upItemlable.text = Locallanguage.Get(table.items.name);  
            _UpHero.gameObject.SetActive(false);
            _UpItem.gameObject.SetActive(true);
        }
        
        // Inserts data.viplv into the localized award_06 text.
        vipLable.text = string.Format(Locallanguage.Get("award_06"),data.viplv);

        _DownItem = Singleton<HudManager>.Instance.CreateItemBox(transform, Vector3.zero,false);
        _DownHero = Singleton<HudManager>.Instance.CreateHeroBox(transform, Vector3.zero,false);
        _DownItem.transform.localScale = new Vector3(0.98f, 0.98f, 0.98f);
        _DownHero.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        _DownItem.transform.localPosition = new Vector3(-157f, 114f, 0f);
        _DownHero.transform.localPosition = new Vector3(-157f, 114f, 0);
        _DownItem.SetDepth(20);
        _DownHero.SetDepth(20);
        // The lower slot reads the same data.item and data.hero fields as the upper one.
        itemIdAndNum = data.item;

        if (itemIdAndNum == string.Empty)
        {
            itemIdAndNum = data.hero;
            int id = int.Parse(data.hero);
            _DownHero.ChangeData(id, HeroGridType.Hero, 1);
            downItemLable.text = Singleton<PlayerCore>.Instance.FindHeroCore(id).heroModel.name_id;
            _DownHero.gameObject.SetActive(true);
            _DownItem.gameObject.SetActive(false);
        }
        else
        {
            List<int> temp = CFTools.AddIntList(data.item, '|');
            ItemsTableData table = Singleton<ItemsCore>.Instance.GetData(temp[0]);
            _DownItem.ChangeData(table.items.id, temp[1], GridItemNumType.Custom);
            downItemLable.text = Locallanguage.Get(table.items.name);
            _DownHero.gameObject.SetActive(false);
            _DownItem.gameObject.SetActive(true);
        }
        
    }

    private void clear()
    {
        // Unity's bool check on a component is false for unassigned or destroyed objects; each
        // hero box is created alongside its item box, so checking the item box covers both.
        if(_UpItem)
        {
            NGUITools.Destroy(_UpItem.gameObject);
            NGUITools.Destroy(_UpHero.gameObject);
        }
        if(_DownItem)
        {
            NGUITools.Destroy(_DownItem.gameObject);
            NGUITools.Destroy(_DownHero.gameObject);
        }
    }

}
