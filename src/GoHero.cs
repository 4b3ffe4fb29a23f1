/*
 * Presents one hero as a selectable slot. ChangeData stores the hero data and slot index, then
 * builds or reuses a HeroBox whose clicks route back here. Only one hero is selected at a time,
 * through shared FuMoCore state: heroId holds the selected slot's index in goHeroList, and
 * selectedHeroId holds its template id. ChangeData must run before any selection, because
 * selection reads _heroInfo and _heroBox.
 */
using UnityEngine;

public class GoHero : MonoBehaviour
{
    public Callback OnSelectedHandler;
    private HeroBox _heroBox;
    private game.module.equip.HeroInfo _heroInfo;
    /// <summary>
    /// Once selected, this is written to FuMoCore.heroId and later used to index goHeroList, so it
    /// must match this slot's position there.
    /// </summary>
    public int _heroOrder;
    private bool _isSelected;
    public UISprite Spr_Selected;

    public HeroBox HeroBox
    {
        get { return _heroBox; }
    }

    public game.module.equip.HeroInfo HeroInfo
    {
        get { return _heroInfo; }
    }

    public bool IsSelected
    {
        get { return _isSelected; }
    }

    public void ChangeData(game.module.equip.HeroInfo heroInfo, int heroOrder)
    {
        _heroOrder = heroOrder;
        _heroInfo = heroInfo;
        InitUI();
    }

    private void InitUI()
    {
        if (_heroBox == null)
        {
            // The box is created once and reused on later ChangeData calls.
            _heroBox = Singleton<HudManager>.Instance.CreateHeroBox(transform, Vector3.zero);
        }
        _heroBox.OnClickHandler = OnClickHandler;
        _heroBox.ChangeData(_heroInfo.template_id, HeroGridType.Hero, 1);
        // Only these two template ids get a name set through NameManager; every other hero skips
        // both calls.
        if (_heroInfo.template_id == 1004)
        {
            Singleton<NameManager>.Instance.SetName(_heroBox.gameObject, "alchemhero1004");
        }
        if (_heroInfo.template_id == 2009)
        {
            Singleton<NameManager>.Instance.SetName(_heroBox.gameObject, "alchemhero2009");
        }
    }

    private void Update()
    {
    }

    /// <summary>
    /// 物品点击
    /// </summary>
    /// <param name="heroBox"></param>
    private void OnClickHandler(HeroBox heroBox)
    {
        // Clicking an already selected hero does nothing, so the deselect pass and
        // OnSelectedHandler do not run twice.
        if(_isSelected==true)
        {
            return;
        }
        SetSelected(true);
    }

    /// <summary>
    /// 设置选择
    /// </summary>
    /// <param name="isSelected"></param>
    public void SetSelected(bool isSelected)
    {
        _isSelected = isSelected;
        Spr_Selected.gameObject.SetActive(_isSelected);
        if (_isSelected)
        {
            if (Singleton<FuMoCore>.Instance.goHeroList.Count != 0)
            {
                // heroId still holds the previous selection here, because it is read before being
                // overwritten below; if it equals this slot, nothing is cleared.
                if (Singleton<FuMoCore>.Instance.heroId != _heroOrder)
                {
                    Singleton<FuMoCore>.Instance.goHeroList[Singleton<FuMoCore>.Instance.heroId].SetSelected(false);
                }
            }

            Singleton<FuMoCore>.Instance.selectedHeroId = _heroInfo.template_id;
            Singleton<FuMoCore>.Instance.heroId = _heroOrder;
            PictureGrayOrBright.Gray(_heroBox.gameObject);
            OnSelectedHandler();
        }
        else
        {
            PictureGrayOrBright.Normal(_heroBox.gameObject);
        }
    }

    void OnEnable()
    {
        // Re-enabling a selected slot repeats the selection steps, so FuMoCore again points at
        // this hero and the handler fires again.
        if (_isSelected)
        {
            if (Singleton<FuMoCore>.Instance.goHeroList.Count != 0)
            {
                if (Singleton<FuMoCore>.Instance.heroId != _heroOrder)
                {
                    Singleton<FuMoCore>.Instance.goHeroList[Singleton<FuMoCore>.Instance.heroId].SetSelected(false);
                }
            }

            Singleton<FuMoCore>.Instance.selectedHeroId = _heroInfo.template_id;
            Singleton<FuMoCore>.Instance.heroId = _heroOrder;
            PictureGrayOrBright.Gray(_heroBox.gameObject);
            OnSelectedHandler();
        }
        else if (_heroBox != null)
        {
           PictureGrayOrBright.Normal(_heroBox.gameObject);
        }
    }
}
