/*
 * Shows a hero the player does not yet own: how many of its soul item they hold against the count
 * needed to combine, with a progress bar, and buttons to combine or to open the fragment source.
 * ChangeData must run first. It caches the hero, reads the soul item id, takes the needed count
 * from the item's function list, then builds the hero box, the progress display and the name and
 * type icon. While enabled, a bag-items-changed message re-runs only the progress step, which
 * reuses the needed count cached by ChangeData.
 */
using System.Collections.Generic;
using game.module.equip;
using game.module.question;
using UnityEngine;

public class HeroNoContent : HeroContentBase
{
    /// <summary>
    /// Called by the plus button with the hero's proto id; if left null, the click does nothing.
    /// </summary>
    public Callback<int> OpenFragmentSourceHandler;

    public UISprite barSprite;
    public UILabel progressLabel;
    public UISprite plusBtnSprite;
    public UIButton combineBtn;
    public UISprite typeIconSprite;
    public UILabel nameLabel;

    private HeroBox _HeroBox;

    private ItemsTableData _itemsTableData;
    private HeroCore _heroCore;
    /// <summary>
    /// Kept as a float so the ratio in InitHeroStone divides without integer truncation.
    /// </summary>
    private float _needSoulNum;
    private int _heroSoulId;
    private float _ownSoulNum;
    private float _progress;
    private List<int> _funcList;

    private void OnEnable()
    {
        UIEventListener.Get(plusBtnSprite.gameObject).onClick = OnPlusClickHandler;
        UIEventListener.Get(combineBtn.gameObject).onClick = OnCombineClickHandler;
        // Added in OnEnable and removed in OnDisable, so a hidden panel does not refresh on bag
        // changes.
        Messenger.AddListener(MainChannel.Get("BagItemsChanged"), OnHeroRefreshAfterItemsChangedHandler);
    }

    private void OnDisable()
    {
        Messenger.RemoveListener(MainChannel.Get("BagItemsChanged"), OnHeroRefreshAfterItemsChangedHandler);
    }

    public void ChangeData(HeroCore heroCore)
    {
        _heroCore = heroCore;
        _heroSoulId = _heroCore.heroModel.soul;
        _itemsTableData = Singleton<ItemsCore>.Instance.GetData(_heroSoulId);
        _funcList = CFTools.AddIntList(_itemsTableData.items.function);
        // An empty function list falls back to 999999, so the bar stays near empty unless the
        // player owns that many.
        if (_funcList.Count == 0)
        {
            _needSoulNum = 999999;
        }
        else
        {
            // The last entry of the list is the needed count; for a list of 10, 30, 80 the result
            // is 80.
            _needSoulNum = _funcList[_funcList.Count - 1];
        }
        InitUI();
        Singleton<NameManager>.Instance.SetName(combineBtn.gameObject, "combine" + _heroCore.mProtoId);
    }

    private void InitUI()
    {
        // This must run before InitHeroStone, which sets the red circle on the box created here.
        InitHertoItem();
        InitHeroStone();
        InitBottom();
    }

    private void InitHertoItem()
    {
        // The box is created once and reused on later ChangeData calls; only its data is swapped.
        if (_HeroBox == null)
        {
            _HeroBox = Singleton<HudManager>.Instance.CreateHeroBox(base.gameObject.transform, new Vector3(-80f, 30f, 0f), false);
            _HeroBox.SetActived(false);
        }
        _HeroBox.SetShow(false, false, false, false);
        _HeroBox.ChangeData(_heroCore.mProtoId, HeroGridType.Hero, 1);
    }

    private void InitBottom()
    {
        nameLabel.text = Locallanguage.Get(_heroCore.heroModel.name_id);
        // Any type other than these three leaves the icon's previous sprite in place.
        switch ((HeroAttrType)_heroCore.heroModel.type)
        {
            case HeroAttrType.power:
                typeIconSprite.spriteName = "li";
                break;
            case HeroAttrType.intelligence:
                typeIconSprite.spriteName = "zhi";
                break;
            case HeroAttrType.agile:
                typeIconSprite.spriteName = "min";
                break;
        }
    }

    private void InitHeroStone()
    {
        ProtoItemInfo _item = null;
        if (NetData.mPlayerData.itemMap.ContainsKey(_heroSoulId))
        {
            _item = NetData.mPlayerData.itemMap[_heroSoulId];
        }
        // A soul item missing from the bag counts as zero owned.
        _ownSoulNum = _item != null ? _item.count : 0;
        // The owned count takes the first color tag once it meets the need and the second tag
        // otherwise; for example, owning 30 of 80 shows 30 in the second color followed by /80.
        progressLabel.text = (_ownSoulNum >= _needSoulNum ? "[69ff00]" : "[ff3333]") + _ownSoulNum + "[-][69ff00]/" + _needSoulNum + "[-]";
        // For example, 30 of 80 gives 0.375, so the bar is scaled to 37.5% width; 120 of 80 is
        // clamped to 1.
        _progress = Mathf.Min(_ownSoulNum / _needSoulNum, 1.0f);
        barSprite.transform.localScale = new Vector3(_progress, 1, 1);
        // The button and the red circle both receive true only when progress is full.
        CFTools.SetButtonGray(combineBtn, _progress >= 1.0f ? true : false, ClickStatus.Auto);
        _HeroBox.SetRedCircle(_progress >= 1.0f ? true : false);
    }

    private void OnCombineClickHandler(GameObject button)
    {
        // Clicks on a disabled combine button send nothing.
        if (!combineBtn.isEnabled)
        {
            return;
        }
        C2SHechengHero _c2sHechengHero = new C2SHechengHero();
        _c2sHechengHero.hero_template_id = _heroCore.mProtoId;
        Messenger<C2SHechengHero>.Invoke(ClientNetEvent.C2SHechengHero.ToString(), _c2sHechengHero);
    }

    private void OnPlusClickHandler(GameObject button)
    {
        if (OpenFragmentSourceHandler != null)
        {
            OpenFragmentSourceHandler.Invoke(_heroCore.mProtoId);
        }
    }

    private void OnHeroRefreshAfterItemsChangedHandler()
    {
        // Only the owned count and progress are refreshed; the needed count stays what ChangeData
        // last set.
        InitHeroStone();
    }
}

public class HeroContentBase : MonoBehaviour
{
}
