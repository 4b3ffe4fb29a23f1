/*
 * Lists heroes as AssistBox cards in a scroll view, split over two tabs: heroes whose pair with
 * their assist hero is fully owned, and all the rest. Show rebuilds both lists and the tab menu,
 * whose selection handler fills a pooled set of cards. Passing an item turns tab 0 into an
 * item-use mode, where presses on a card feed that item. Card clicks open the hero details or the
 * fragment source panel. Disabling the panel clears the item and destroys every pooled card.
 */
using UnityEngine;
using game.module.question;
using System.Collections.Generic;
using game.module.equip;
using game.module;

public class HeroAssistPanel : BasePanelScript
{
    public UIButton Btn_Close;
    public UIScrollView ScrollView;
    public TabMenu tabMenu;
    public UILabel Lab_Desc;

    UIPanel _SV_Panel;

    AssistBox _assistBox;

    /** 援护物品 */
    ProtoItemInfo _protoItemInfo;

    /// <summary>
    /// Pool of cards reused across tab switches; it grows in GetHeroAssistBox and is emptied only
    /// in ClearList.
    /// </summary>
    List<AssistBox> _assistBoxList = new List<AssistBox>();

    /** 已获取援护角色 */
    List<HeroCore> _hasAssistHeroList = new List<HeroCore>();
     /** 未获取援护的角色 */
    List<HeroCore> _hasNoAssistHeroList = new List<HeroCore>();

    void OnEnable()
    {
        UIEventListener.Get(Btn_Close.gameObject).onClick = OnCloseHandler;
    }

    void OnDisable()
    {
        _protoItemInfo = null;

        ClearList();   
    }

    public void Show()
    {
        _protoItemInfo = null;

        ChnageData();

        InitUI();
    }

    public void Show(ProtoItemInfo protoItemInfo)
    {
        _protoItemInfo = protoItemInfo;
        ChnageData();

        InitUI();
    }

    /// <summary>
    /// Heroes from the config dictionary with an id of 4000 or more are left out.
    /// </summary>
    void ChnageData()
    {
        _hasAssistHeroList.Clear();
        _hasNoAssistHeroList.Clear();

        foreach (KeyValuePair<int, HeroCore> item in Singleton<PlayerCore>.Instance.heroConfigDic)
        {
            HeroCore core = item.Value;

            if (core.heroModel.id >= 4000)
                continue;

            HeroInfo heroInfo = NetData.mHeroInfoList.Find(delegate (HeroInfo A)
            {
                if (A.template_id == item.Key)
                    return true;
                return false;
            });

            // A hero goes to the first list only when both it and its assist hero are in the
            // player's hero info list; the second list is then reordered by the assist manager.
            if (heroInfo != null)
            {
                HeroInfo assistHeroInfo = NetData.mHeroInfoList.Find(delegate (HeroInfo A)
                {
                    if (A.template_id == core.heroModel.helpid)
                        return true;
                    return false;
                });

                if (assistHeroInfo != null)
                    _hasAssistHeroList.Add(core);
                else
                    _hasNoAssistHeroList.Add(core);
            }
            else
            {
                _hasNoAssistHeroList.Add(core);
            }
        }

        _hasNoAssistHeroList = GameAssistManager.HeroListSortToAssistNoActivated(_hasNoAssistHeroList);
    }

    void InitUI()
    {
        _SV_Panel = ScrollView.GetComponent<UIPanel>();

        string[] array = new string[]{
            Locallanguage.Get("st_help_01_2"),
            Locallanguage.Get("st_help_01_3")
        };

        // The tab menu starts at index 0 and reports selections to OnSelectedHandler.
        tabMenu.InitUI(PartType.HeroAssist, 0, array, OnSelectedHandler);
    }

    void OnSelectedHandler(int index)
    {
        switch (index)
        {
            case 0:
                CreateListHero(_hasAssistHeroList, true);
                break;
            case 1:
                CreateListHero(_hasNoAssistHeroList, false);
                break;
        }
    }

    void CreateListHero(List<HeroCore> heroCoreList, bool isActivated)
    {
        int count = 0;

        // Loops over the larger of the list and the pool, so leftover pooled cards get hidden.
        for (int i = 0, max = Mathf.Max(heroCoreList.Count, _assistBoxList.Count); i < max; i++)
        {
            if (i >= _assistBoxList.Count)
                _assistBox = GetHeroAssistBox();
            else
                _assistBox = _assistBoxList[i];

            if (i < heroCoreList.Count)
            {
                _assistBox.ChangeData(heroCoreList[i], isActivated);
                _assistBox.gameObject.SetActive(true);
                // The click mask shows only in item mode on the first tab.
                _assistBox.SetMaskShow(_protoItemInfo != null && isActivated);

                count++;
            }
            else
            {
                _assistBox.gameObject.SetActive(false);
            }

            // Cards sit in two columns 430 apart, with rows 190 apart; for example, index 3 sits
            // at (660, -300).
            _assistBox.transform.localPosition = new Vector3(i % 2 * 430 + 230, -(i / 2) * 190 - 110, 0f);
        }

        // The scroll view and its clip are reset to the top; scrolling is enabled only when more
        // than four cards are shown.
        ScrollView.ResetPosition();
        _SV_Panel.transform.localPosition = new Vector3(-505f, 270f, 0f);
        _SV_Panel.clipOffset = new Vector2(450f, -275f);

        ScrollView.enabled = count > 4;
    }

    AssistBox GetHeroAssistBox()
    {
        AssistBox assistBox = Singleton<HudManager>.Instance.Create<AssistBox>("HeroAssistPanel/AssistBox", ScrollView.transform);
        assistBox.transform.localScale = Vector3.one;
        assistBox.transform.localPosition = Vector3.zero;
        assistBox.OnIntervalExecuteHandler = OnIntervalExecuteHandler;
        assistBox.OnClickHandler = OnClickHandler;
        _assistBoxList.Add(assistBox);

        return assistBox;
    }

    void OnIntervalExecuteHandler(AssistBox assistBox, bool isPressed)
    {
        // Presses are ignored when no item is held or its count is zero or less.
        if (_protoItemInfo == null || _protoItemInfo.count <= 0)
            return;

        assistBox.PressedUseItem(_protoItemInfo, isPressed);
    }

    void OnClickHandler(AssistBox assistBox, HeroBox heroBox, bool isMainHero)
    {
        if (heroBox.IsActived)
        {
            // Because && binds tighter than ||, this navigates on tab 1, on tab 0 without an item,
            // or on tab 0 when the assist hero box was clicked; a main hero click in item mode
            // does nothing here.
            if (tabMenu.SelectedIndex == 1 || (tabMenu.SelectedIndex == 0 && _protoItemInfo == null || (tabMenu.SelectedIndex == 0 && !isMainHero)))
            {
                Singleton<HeroMsgCore>.Instance.curSelectedHeroId = heroBox.HeroId;
                Singleton<GameStatus>.Instance.Go(PartType.HeroMsg, heroBox.HeroId, 0);
            }
        }
        else
        {
            // Heroes the player does not own open the fragment source panel for that hero id.
            ItemFunctionPanel.Instance.Show(ItemFuncType.FragmentSourceContent, false, true, true).ChangeData(heroBox.HeroId);
        }
    }

    void OnCloseHandler(GameObject go)
    {
        UIManager.mInstance.Close(HudType.HeroAssistPanel);
        Singleton<BacktrackManager>.Instance.Back(1);
    }

    void ClearList()
    {
        for (int i = 0; i < _assistBoxList.Count; i++)
        {
            Destroy(_assistBoxList[i].gameObject);
        }
        // The list is emptied after destroying the objects, so the next CreateListHero builds a
        // fresh pool.
        _assistBoxList.Clear();
    }
}
