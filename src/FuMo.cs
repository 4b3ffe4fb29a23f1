/*
 * Drives a screen with a hero tab and a material tab. Picking a hero shows its model, its star
 * rating and six equipment slot boxes. Picking a slot opens the Functions panel and switches to
 * materials, where taps and long presses move units of a bag item into a pending count
 * (ItemBox.CustomData) and a minus button moves them back, each step changing the expected
 * progress held in the FuMoCore singleton. ShouDongBtn sends the pending counts in a request, and
 * ZiDongBtn sends only the equipment position and hero id. When the reset-material message
 * arrives, the material cells are rebuilt or their counts settled, then heroes and slots are
 * refreshed. Hero and material cells live in FuMoCore lists, and material cells beyond the first
 * fifteen are created one per timer tick.
 */
using game.module.equip;
using game.module.question;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FuMo : MonoBehaviour
{
    public List<UISprite> starList = new List<UISprite>();
    public UISprite BgHeroSprite;
    public UISprite BgMaterialSprite;
    public UIPanel HeroScroll;
    public TabMenu tabMenuManager;
    public UIPanel MaterialScroll;

    public GameObject heroGroup;
    public UIGrid heroGrid;
    public GoHero goHero;
    public HeroBox _heroBox;
    public GameObject materialGroup;
    public UIGrid materialGrid;
    public GoMaterial goMaterial;
    public ItemBox _itemBox;
    /// <summary>
    /// Core data of the hero whose id is in FuMoCore.selectedHeroId; it is set in OnSelectedHandler
    /// and ResetMaterialNumberOnHandler and read for the model, the stars and the slot boxes.
    /// </summary>
    HeroCore _heroCore;
    public AvatarBase _avatar;
    public GameObject BodyContent;
    /// <summary>
    /// Slot boxes rebuilt by CreateEquips; box i shows _heroCore.mEquip[i], and InitSelect maps a
    /// 1-based equipment position to index position-1.
    /// </summary>
    public List<EquipBox> equipList = new List<EquipBox>();
    public EquipBox _equipbox;
    public UIGrid equipGrid;
    public GameObject Effect_UI_FM_Lvup;
    public GameObject functionNoEquip;

    public FuMoFunctions Functions;

    /// <summary>
    /// Slot box currently highlighted as the target; its Spr_Select is hidden when another slot is
    /// chosen, and FuMoStarEffect plays its effect on this box.
    /// </summary>
    EquipBox _equipBoxRecord = null;

    /// <summary>
    /// Material cell targeted by the latest click or press on a cell or on its minus button; the
    /// repeating press callbacks act on this cell.
    /// </summary>
    GoMaterial goMaterialCopy;

    bool _isPressed = false;
    public UIButton ZiDongBtn;
    public UIButton ShouDongBtn;

    /// <summary>
    /// After RefreshAllFuMoMaterials, infoList holds the displayable entries in display order;
    /// infoListSorted starts as the Enchant-type items and, when non-empty, becomes the same list
    /// object as infoList.
    /// </summary>
    public List<ProtoItemInfo> infoList = new List<ProtoItemInfo>();
    public List<ProtoItemInfo> infoListSorted = new List<ProtoItemInfo>();

    /// <summary>
    /// Both stay 0 until the 1.2 second hold timer fires and go back to 0 on release; CheckTime and
    /// CheckPlusTime compare them with the same literal, so the exact float equality holds.
    /// </summary>
    float PressTime = 0f;
    float PressPlusTime = 0f;

    /// <summary>
    /// Set after a ShouDongBtn request is sent, so the next ResetMaterialNumber settles the pending
    /// counts instead of reloading from the bag, and then clears this flag.
    /// </summary>
    bool _isOpen = false;
    public UIMoveHero uiMoveHero;

    /// <summary>
    /// Scratch list for PilingSeparately; MaterialPilingSeparately clears it after each item.
    /// </summary>
    private List<ProtoItemInfo> tempList = new List<ProtoItemInfo>();
    //材料区是否处于长按状态
    public bool MaterialPress = false;
    /// <summary>
    /// 0 after ShouDongBtn, 1 after ZiDongBtn and -1 before either; CancelFuMoMaterialStatus keeps
    /// spent counts only when it is 0 and restores them otherwise.
    /// </summary>
    public int m_fumoType = -1;

    //是否处于减号长按状态
    public bool MinusPress = false;

    /// <summary>
    /// Number of material cells not yet instantiated; CreateMaterial sets it to the count above
    /// fifteen, and each tick of TimeCreateResidueMaterial lowers it by one.
    /// </summary>
    int nIndex = 0;


    void Awake()
    {
    }

    void OnEnable()
    {
        // Listeners are added here and removed in OnDisable with the same channels and handlers,
        // so they only receive messages while the component is enabled.
        Messenger<FuMoResetMaterialNumberMsg>.AddListener(FuMoChannel.Get(FuMoMsg.ResetMaterialNumber), ResetMaterialNumberOnHandler);
        Messenger<HeroToFumoDataRecordMsg>.AddListener(FuMoChannel.Get(FuMoMsg.HeroToFumoDataRecord), HeroToFumoDataRecordOnHandler);
        Singleton<NameManager>.Instance.SetName(ShouDongBtn.gameObject, "fumoBtn");
    }

    /// <summary>
    /// Restores the slot highlight from HeroMsgCore. mPosition is 1-based, so position 3 selects
    /// equipList[2], and positions of 0 or less select nothing. mPosition must be at most
    /// equipList.Count.
    /// </summary>
    public void InitSelect()
    {
        if(equipList.Count > 0)
        {
            if (Singleton<HeroMsgCore>.Instance.OldSelectedEquipData.mPosition - 1 >= 0)
            {
                _equipBoxRecord = equipList[Singleton<HeroMsgCore>.Instance.OldSelectedEquipData.mPosition - 1];
                _equipBoxRecord.Spr_Select.gameObject.SetActive(true);
                Functions.ChangeData(_equipBoxRecord.EquipData);
            }
        }
    }

    void Start()
    {
        UIEventListener.Get(ZiDongBtn.gameObject).onClick = ZiDongBtn_OnClickHandler;
        UIEventListener.Get(ShouDongBtn.gameObject).onClick = ShouDongBtn_OnClickHandler;

        // The material cells are built in a coroutine, so the list steps and each cell get their
        // own frame.
        StartCoroutine(CreateMaterial());
    }

    void Update()
    {
    }


    void OnDisable()
    {
        Messenger<FuMoResetMaterialNumberMsg>.RemoveListener(FuMoChannel.Get(FuMoMsg.ResetMaterialNumber), ResetMaterialNumberOnHandler);
        Messenger<HeroToFumoDataRecordMsg>.RemoveListener(FuMoChannel.Get(FuMoMsg.HeroToFumoDataRecord), HeroToFumoDataRecordOnHandler);
        // Stops any deferred material creation still scheduled by CreateMaterial or
        // SetSelectedTabMenu.
        Singleton<TimerInterval>.Instance.Clear("OnTimerIntervalCreateHeroNoContentListHandler");
    }

    /// <summary>
    /// Rebuilds the two tab labels with SetSelectedTabMenu as the callback. It switches to
    /// tabMenuIndex only when that is non-zero and not already selected, resets the hero scroll,
    /// and shows the no-equipment placeholder in place of the Functions panel.
    /// </summary>
    public void ChangeData(int tabMenuIndex)
    {
        Debug.Log("changedata ==== "+tabMenuIndex.ToString());
        tabMenuManager.InitUI(PartType.Enhance, 1, new string[] { Locallanguage.Get("bu_100"), Locallanguage.Get("sy_fm_07") }, SetSelectedTabMenu);
        if (tabMenuIndex != 0 && tabMenuIndex != tabMenuManager.SelectedIndex)
        {
            tabMenuManager.SelectByIndex(tabMenuIndex);
        }
        HeroScroll.transform.localPosition = new Vector3(78, -124, 0);
        HeroScroll.clipOffset = new Vector2(0, 0);

        //正常情况下默认装备为空
        functionNoEquip.SetActive(true);
        Functions.gameObject.SetActive(false);
    }

    public void SetSeclectedEquip()
    {

    }

    /// <summary>
    /// Marks each hero cell whose template_id matches as selected, while other cells keep their
    /// state, stores the id in FuMoCore and rebuilds the hero view through OnSelectedHandler.
    /// </summary>
    public void SetSeclectedHero(int heroId)
    {
        for (int i = 0; i < Singleton<FuMoCore>.Instance.goHeroList.Count; i++)
        {
            GoHero goHero = Singleton<FuMoCore>.Instance.goHeroList[i];
            if (goHero.HeroInfo.template_id == heroId)
            {
                goHero.SetSelected(true);
            }
        }
        
        Singleton<FuMoCore>.Instance.selectedHeroId = heroId;
        OnSelectedHandler();
    }

    void SetSelectedTabMenu(int index)
    {
        // Pending material counts are settled before either tab is shown, so units added to a cell
        // do not carry across a tab switch.
        CancelFuMoMaterialStatus();

        switch (index)
        {
            case 0:
                NGUITools.SetActive(heroGroup, true);
                NGUITools.SetActive(materialGroup, false);
                // CreateAllHero only rebuilds when the cell count differs from the NetData hero
                // list; otherwise it rebinds the existing cells.
                CreateAllHero();
                BgHeroSprite.gameObject.SetActive(true);
                BgMaterialSprite.gameObject.SetActive(false);
                HeroScroll.GetComponent<UIScrollView>().ResetPosition();

                HeroScroll.transform.localPosition = new Vector3(78, -124, 0);
                HeroScroll.clipOffset = new Vector2(0, 0);
                break;
            case 1:
                // ResetMaterialNumber sets nIndex to 0 and clears the creation timer unless it
                // takes its _isOpen early return, so the timer below is only re-added in that
                // case.
                ResetMaterialNumber();
                NGUITools.SetActive(heroGroup, false);
                NGUITools.SetActive(materialGroup, true);
                Singleton<FuMoCore>.Instance.isInitial = false;
                BgHeroSprite.gameObject.SetActive(false);
                BgMaterialSprite.gameObject.SetActive(true);
                if(nIndex > 0)
                {
                    // Resumes creating the remaining cells at 0.1 second intervals, passing nIndex
                    // as the last argument.
                    Singleton<TimerInterval>.Instance.Add("OnTimerIntervalCreateHeroNoContentListHandler", OnTimerIntervalCreateHeroNoContentListHandler, 0f, 0.1f, nIndex);
                }
                
                SetMaterialGroup();
                break;
        }
    }

    /// <summary>
    /// Rebinds each existing hero cell to its own HeroInfo and position, marks cell 0 as selected
    /// and repositions the grid after 0.05 seconds; selectedHeroId is left unchanged.
    /// </summary>
    void RefreshAllHero()
    {
        Debug.Log("开始刷新英雄数据");
        if (Singleton<FuMoCore>.Instance.goHeroList.Count <= 0)
        {
            return;
        }

        for (int i = 0; i < Singleton<FuMoCore>.Instance.goHeroList.Count; i++)
        {
            Singleton<FuMoCore>.Instance.goHeroList[i].ChangeData(Singleton<FuMoCore>.Instance.goHeroList[i].HeroInfo,i);
            if (i == 0)
            {
                Singleton<FuMoCore>.Instance.goHeroList[i].SetSelected(true);
            }
            else
            {
                Singleton<FuMoCore>.Instance.goHeroList[i].SetSelected(false);
            }
        }
        SingletonUnity<TimerAction>.Instance.DoAction(0.05f, heroGrid.Reposition);
    }

    /// <summary>
    /// Returns the index of the last hero with the given template id, or -1 when none matches or
    /// the list is empty.
    /// </summary>
    private int CheckIsHasHero(List<game.module.equip.HeroInfo> _heroList, int templeid)
    {
        int temid = -1;
        for (int i = 0; i < _heroList.Count; i++)
        {
            if (_heroList[i].template_id == templeid)
            {
                temid = i;
            }
        }
        return temid;
    }

    void CreateAllHero()
    {
        // An equal count is taken as the same set of heroes, so only the data is refreshed; a
        // different count destroys and recreates every cell.
        if (Singleton<FuMoCore>.Instance.goHeroList.Count == NetData.mHeroInfoList.Count)
        {
            RefreshAllHero();
            return;
        }

        Debug.Log("Start CreateAllHero ====== "+DateTime.Now.Second.ToString());
        ClearAllHero();
        List<game.module.equip.HeroInfo> _heroList = NetData.mHeroInfoList;
        var mList = GameAssistManager.HeroListSortToAlreadyHave(_heroList);
        // While the guide runs, hero 2009 is swapped into index 1. With fewer than two heroes the
        // swap is skipped.
        if (Singleton<ModuleGuideManager>.Instance.IsGuiding())
        {
            for (int i = 0; i < mList.Count; i++)
            {
                if (mList[i].template_id == 2009 && mList.Count > 1)
                {
                    game.module.equip.HeroInfo temp = mList[1];
                    mList[1] = mList[i];
                    mList[i] = temp;
                }
            }
        }
        for (int i = 0; i < mList.Count; i++)
        {
            // Each cell is cloned from the goHero template, gets OnSelectedHandler as its
            // selection callback, and is registered in the FuMoCore list that ClearAllHero and
            // RefreshAllHero walk.
            GoHero goHeroGrid = Instantiate(goHero) as GoHero;
            goHeroGrid.OnSelectedHandler = OnSelectedHandler;
            goHeroGrid.ChangeData(mList[i],i);
            goHeroGrid.gameObject.transform.parent = heroGrid.transform;
            goHeroGrid.gameObject.transform.localScale = Vector3.one;
            goHeroGrid.gameObject.SetActive(true);
            if (i == 0)
            {
                goHeroGrid.SetSelected(true);
            }
            else
            {
                goHeroGrid.SetSelected(false);
            }
            Singleton<FuMoCore>.Instance.goHeroList.Add(goHeroGrid);
        }
        heroGrid.enabled = true;

        // The reposition is deferred so the grid lays out the new children after they are active.
        SingletonUnity<TimerAction>.Instance.DoAction(0.01f, heroGrid.Reposition);

        Debug.Log("End CreateAllHero ====== "+DateTime.Now.Second.ToString());
    }

    /// <summary>
    /// Resets the scroll and destroys old cells, waits a frame, rebuilds infoList, waits again,
    /// then instantiates at most fifteen cells, one per frame. Example: 20 entries give nIndex 5,
    /// this loop builds indices 0 to 14, and the timer builds indices 15 to 19.
    /// </summary>
    IEnumerator CreateMaterial()
    {
        SetMaterialGroup();

        ClearMaterial();

        yield return null;
        RefreshAllFuMoMaterials();
        yield return null;
        // MaterialCount first takes the full entry count; it is replaced by the real cell count
        // only when no cells were deferred.
        Singleton<FuMoCore>.Instance.MaterialCount = infoList.Count;
        if (infoList.Count > 15)
        {
            nIndex = infoList.Count - 15;
        }
        else
        {
            nIndex = 0;
        }
        for (int i = 0; i <= infoList.Count - 1 - nIndex; i++)
        {
            GoMaterial goMaterialGrid = Instantiate(goMaterial) as GoMaterial;
            goMaterialGrid.ChangeData(infoList[i], i);
            goMaterialGrid.MaterialOnClickHandler = MaterialOnClickHandler;
            goMaterialGrid.Spr_minusOnClickHandler = Spr_minusOnClickHandler;

            goMaterialGrid.MaterialOnPressHandler = MaterialOnPressHandler;
            goMaterialGrid.Spr_minusOnPressHandler = Spr_minusOnPressHandler;

            goMaterialGrid.transform.parent = materialGrid.transform;
            goMaterialGrid.transform.localScale = Vector3.one;
            goMaterialGrid.transform.localPosition = Vector3.zero;
            goMaterialGrid.gameObject.SetActive(true);
            Singleton<FuMoCore>.Instance.FuMoMaterialList.Add(goMaterialGrid);
            if (infoList[i].template_id == 11040001)
            {
                Singleton<NameManager>.Instance.SetName(goMaterialGrid.gameObject, "alchemItem");
            }
            materialGrid.Reposition();
            yield return null;
        	
        }
        if(nIndex > 0)
        {
            Singleton<TimerInterval>.Instance.Add("OnTimerIntervalCreateHeroNoContentListHandler", OnTimerIntervalCreateHeroNoContentListHandler, 0f, 0.1f, nIndex);
        }
        else
        {
            Singleton<FuMoCore>.Instance.MaterialCount = Singleton<FuMoCore>.Instance.FuMoMaterialList.Count;
        }
        
        yield return null;
    }

    /// <summary>
    /// Collects Scroll, ScrollFragment, Equip and EquipFragment items into infoList and Enchant
    /// items into infoListSorted, then sorts both. When Enchant items exist they are put first.
    /// Finally each entry is replaced with a fresh ProtoItemInfo copy. Every bag entry's template
    /// must resolve in ItemsCore, because its items.type is read without a check.
    /// </summary>
    void RefreshAllFuMoMaterials()
    {
        infoList = NetData.mPlayerData.list_Bags.FindAll(A =>
        {
            ItemsTableData eqm = Singleton<ItemsCore>.Instance.GetData(A.template_id);
            ItemType type = (ItemType)eqm.items.type;
            if (type == ItemType.Scroll || type == ItemType.ScrollFragment || type == ItemType.Equip || type == ItemType.EquipFragment)
            {
                return true;
            }
            else
            {
                return false;
            }
        });
        infoListSorted = NetData.mPlayerData.list_Bags.FindAll(A =>
        {
            ItemsTableData eqm = Singleton<ItemsCore>.Instance.GetData(A.template_id);
            ItemType type = (ItemType)eqm.items.type;
            if (type == ItemType.Enchant)
            {
                return true;
            }
            else
            {
                return false;
            }
        });
        SortFuMoMaterial();
        SortNormalMaterial();
        MaterialPilingSeparately(infoList);
    }

    /// <summary>
    /// Rebuilds and re-sorts the whole infoList on every call, as RefreshAllFuMoMaterials does,
    /// then instantiates num cells at the front of the deferred range.
    /// </summary>
    void TimeCreateResidueMaterial(int num = 1)
    {
        infoList = NetData.mPlayerData.list_Bags.FindAll(A =>
        {
            ItemsTableData eqm = Singleton<ItemsCore>.Instance.GetData(A.template_id);
            ItemType type = (ItemType)eqm.items.type;
            if (type == ItemType.Scroll || type == ItemType.ScrollFragment || type == ItemType.Equip || type == ItemType.EquipFragment)
            {
                return true;
            }
            else
            {
                return false;
            }
        });
        infoListSorted = NetData.mPlayerData.list_Bags.FindAll(A =>
        {
            ItemsTableData eqm = Singleton<ItemsCore>.Instance.GetData(A.template_id);
            ItemType type = (ItemType)eqm.items.type;
            if (type == ItemType.Enchant)
            {
                return true;
            }
            else
            {
                return false;
            }
        });
        SortFuMoMaterial();
        SortNormalMaterial();
        MaterialPilingSeparately(infoList);

        // Builds cells from index Count-nIndex upward, so with the default num of 1 each tick adds
        // exactly the cell at Count-nIndex, then nIndex shrinks by one. This walks the deferred range
        // from the front, so cells are appended to the grid in list order.
        for (int i = infoList.Count - nIndex; i < infoList.Count - nIndex + num; i++)
        {
            GoMaterial goMaterialGrid = Instantiate(goMaterial) as GoMaterial;
            goMaterialGrid.ChangeData(infoList[i], i);
            goMaterialGrid.MaterialOnClickHandler = MaterialOnClickHandler;
            goMaterialGrid.Spr_minusOnClickHandler = Spr_minusOnClickHandler;

            goMaterialGrid.MaterialOnPressHandler = MaterialOnPressHandler;
            goMaterialGrid.Spr_minusOnPressHandler = Spr_minusOnPressHandler;

            goMaterialGrid.transform.parent = materialGrid.transform;
            goMaterialGrid.transform.localScale = Vector3.one;
            goMaterialGrid.transform.localPosition = Vector3.zero;
            goMaterialGrid.gameObject.SetActive(true);
            Singleton<FuMoCore>.Instance.FuMoMaterialList.Add(goMaterialGrid);
            if (infoList[i].template_id == 11040001)
            {
                Singleton<NameManager>.Instance.SetName(goMaterialGrid.gameObject, "alchemItem");
            }
            materialGrid.Reposition();
        }

        // Example: with 20 entries and nIndex 5, the first tick builds index 15 and leaves nIndex
        // at 4; the fifth tick builds index 19 and leaves it at 0.
        nIndex = nIndex - num;
    }

    void OnTimerIntervalCreateHeroNoContentListHandler()
    {
        TimeCreateResidueMaterial();
    }

    /// <summary>
    /// Replaces the contents of protoItemList in place with the copies from PilingSeparately.
    /// Working in place matters because infoList may be the same object as infoListSorted, which
    /// then changes too.
    /// </summary>
    private void MaterialPilingSeparately(List<ProtoItemInfo> protoItemList)
    {
        List<ProtoItemInfo> tempArr = new List<ProtoItemInfo>(); ;
        for (int i = 0; i < protoItemList.Count; i++)
        {
            tempArr.AddRange(PilingSeparately(protoItemList[i]));
            // Clearing after AddRange means tempList holds only the next item's copy on each call.
            tempList.Clear();
        }
        protoItemList.Clear();
        protoItemList.AddRange(tempArr);
        tempArr = null;
    }

    /// <summary>
    /// Appends a copy of id, template_id and count to tempList and then reverses tempList. It is
    /// called with tempList empty, so the list holds one element and the swap loop runs zero times.
    /// </summary>
    List<ProtoItemInfo> PilingSeparately(ProtoItemInfo protoItemInfo)
    {
        ProtoItemInfo temp = new ProtoItemInfo();
        temp.count = protoItemInfo.count;
        temp.id = protoItemInfo.id;
        temp.template_id = protoItemInfo.template_id;
        tempList.Add(temp);
        for (int i = 0; i < tempList.Count / 2; i++)
        {
            ProtoItemInfo fTemp = new ProtoItemInfo();
            fTemp = tempList[i];
            tempList[i] = tempList[tempList.Count - i - 1];
            tempList[tempList.Count - i - 1] = fTemp;
            fTemp = null;
        }
        return tempList;
    }

    void SetMaterialGroup()
    {
        MaterialScroll.GetComponent<UIScrollView>().ResetPosition();

        MaterialScroll.transform.localPosition = new Vector3(78, -124, 0);
        MaterialScroll.clipOffset = new Vector2(0, 0);
    }

    /// <summary>
    /// Sorts Enchant items by ItemsModel.value, highest first; the second comparison is only
    /// reached for equal values, where it also yields 0.
    /// </summary>
    public void SortFuMoMaterial()
    {
        infoListSorted.Sort(delegate(ProtoItemInfo item1, ProtoItemInfo item2)
        {
            ItemsModel itemsModel1 = CTable <int, ItemsModel, ItemsList>.Find(item1.template_id);
            ItemsModel itemsModel2 = CTable<int, ItemsModel, ItemsList>.Find(item2.template_id);

            int value2 = itemsModel2.value.CompareTo(itemsModel1.value);
            if (value2 != 0)
            {
                return value2;
            }
            return itemsModel1.value.CompareTo(itemsModel2.value);
        });
    }

    /// <summary>
    /// Sorts by quality, highest first, then by value, lowest first. Example: qualities 3, 5, 5
    /// with values 40, 20, 10 give the order (5,10), (5,20), (3,40). When Enchant items exist,
    /// these items are appended after them and infoList then refers to infoListSorted.
    /// </summary>
    public void SortNormalMaterial()
    {
        infoList.Sort(delegate(ProtoItemInfo item1, ProtoItemInfo item2)
        {
            ItemsModel itemsModel1 = CTable <int, ItemsModel, ItemsList>.Find(item1.template_id);
            ItemsModel itemsModel2 = CTable<int, ItemsModel, ItemsList>.Find(item2.template_id);

            int value2 = itemsModel2.quality.CompareTo(itemsModel1.quality);
            if (value2 != 0)
            {
                return value2;
            }
            return itemsModel1.value.CompareTo(itemsModel2.value);
        });
        if (infoListSorted.Count != 0)
        {
            infoListSorted.AddRange(infoList);
            infoList = infoListSorted;
        }
    }

    public void ClearAllHero()
    {
        for (int i = 0; i < Singleton<FuMoCore>.Instance.goHeroList.Count; i++)
        {
            UnityEngine.Object.Destroy(Singleton<FuMoCore>.Instance.goHeroList[i].gameObject);
        }
        Singleton<FuMoCore>.Instance.goHeroList.Clear();
    }

    /// <summary>
    /// Destroys every material cell, empties the FuMoCore list and resets FuMoMaterialOrder to 0.
    /// </summary>
    public void ClearMaterial()
    {
        for (int i = 0; i < Singleton<FuMoCore>.Instance.FuMoMaterialList.Count; i++)
        {
            UnityEngine.Object.Destroy(Singleton<FuMoCore>.Instance.FuMoMaterialList[i].gameObject);
        }
        Singleton<FuMoCore>.Instance.FuMoMaterialList.Clear();
        Singleton<FuMoCore>.Instance.FuMoMaterialOrder = 0;
    }

    /// <summary>
    /// Sets m_fumoType to 1 and compares the diamond balance with the number shown in
    /// Functions.DiamondCount. When the balance is short it alerts with the shortfall: 50 shown
    /// against 30 owned reports 20. Otherwise it sends C2SFumoAuto with the equipment position and
    /// hero id; no material counts are sent.
    /// </summary>
    void ZiDongBtn_OnClickHandler(GameObject Go)
    {
        m_fumoType = 1;
        if (NetData.mPlayerData.mDiamond < Int32.Parse(Functions.DiamondCount.text))
        {
            Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat ("sy_base24", Int32.Parse(Functions.DiamondCount.text) - NetData.mPlayerData.mDiamond),GameAssistManager.DoAlertRechargeHandler);
            return;
        }
             
        C2SFumoAuto c2SFumoAuto = new C2SFumoAuto();
        c2SFumoAuto.equip_position = Singleton<FuMoCore>.Instance.equipPosition;
        c2SFumoAuto.hero_tpl_id = Singleton<FuMoCore>.Instance.selectedHeroId;
        Messenger<C2SFumoAuto>.Invoke(ClientNetEvent.C2SFumoAuto.ToString(), c2SFumoAuto);
    }

    /// <summary>
    /// Sets m_fumoType to 0 and refuses with a tip while FuMoCore.recordValue is 0. Otherwise it
    /// sends one cost entry per cell with pending units, using the cell's item id and template id
    /// and CustomData as the count, and then sets _isOpen.
    /// </summary>
    void ShouDongBtn_OnClickHandler(GameObject Go)
    {
        m_fumoType = 0;
        if (Singleton<FuMoCore>.Instance.recordValue == 0)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_fm_20"));
            return;
        }

        C2SFuMo c2SFuMo = new C2SFuMo();
        c2SFuMo.equip_position = Singleton<FuMoCore>.Instance.equipPosition;
        c2SFuMo.hero_tpl_id = Singleton<FuMoCore>.Instance.selectedHeroId;
        foreach (GoMaterial fuMoMaterial in Singleton<FuMoCore>.Instance.FuMoMaterialList)
        {
            if (fuMoMaterial.ItemBox.CustomData > 0)
            {
                ProtoItemInfo protoItemInfo = new ProtoItemInfo();
                protoItemInfo.id = fuMoMaterial.ItemInfo.id;
                protoItemInfo.template_id = fuMoMaterial.ItemInfo.template_id;
                protoItemInfo.count = fuMoMaterial.ItemBox.CustomData;
                c2SFuMo.cost_items.Add(protoItemInfo);
            }
        }
        Messenger<C2SFuMo>.Invoke(ClientNetEvent.C2SFuMo.ToString(), c2SFuMo);
        _isOpen = true;
    }

    /// <summary>
    /// Loads the selected hero's core and hides Functions until a slot is picked. It then rebuilds
    /// the model, the slot boxes, their data and the stars; CreateEquips must run before
    /// UpdateEquips, which binds into the boxes it made.
    /// </summary>
    private void OnSelectedHandler()
    {
        Debug.Log("=========================");
        _heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(Singleton<FuMoCore>.Instance.selectedHeroId);
        functionNoEquip.SetActive(true);
        Functions.gameObject.SetActive(false);
        

        CreateHeroModel();
        CreateEquips();
        UpdateEquips();
        ShowStar();
    }

    /// <summary>
    /// A tap adds one unit through MaterialOnPress.
    /// </summary>
    private void MaterialOnClickHandler(GoMaterial goMaterial)
    {
        goMaterialCopy = goMaterial;
        MaterialOnPress();
    }

    /// <summary>
    /// A press starts two timers: after 1.2 seconds SetTime sets PressTime, and CheckTime polls
    /// every 0.1 seconds. A release clears both, clears the repeating MaterialOnPress timer and
    /// resets the flags.
    /// </summary>
    private void MaterialOnPressHandler (GoMaterial goMaterial, bool isPressed)
    {
        goMaterialCopy = goMaterial;
        _isPressed = isPressed;
        if (_isPressed)
        {
            Singleton<TimerInterval>.Instance.Add("FuMoMaterialOnPressHandler", SetTime, 1.2f, 0, 0);
            Singleton<TimerInterval>.Instance.Add("FuMoMaterialOnPressHandler", CheckTime, 0.1f);
        }
        else
        {
            Singleton<TimerInterval>.Instance.Clear(CheckTime);
            Singleton<TimerInterval>.Instance.Clear(SetTime);
            PressTime = 0f;
            Singleton<TimerInterval>.Instance.Clear(MaterialOnPress);
            MaterialPress = false;
        }
        Debug.Log(PressTime+"+++++++++++++++++++++");
    }

    private void SetTime()
    {
        PressTime = 1.2f;
    }

    /// <summary>
    /// Once the hold time is reached, this starts MaterialOnPress repeating every 0.08 seconds, and
    /// MaterialPress stops it from being scheduled twice. A 2 second hold starts repeating about
    /// 1.2 to 1.3 seconds in.
    /// </summary>
    private void CheckTime()
    {
        if(PressTime == 1.2f && !MaterialPress)
        {
            Singleton<TimerInterval>.Instance.Add("FuMo_MaterialOnPressHandler", MaterialOnPress, 0.08f, 0, 0);
            MaterialPress = true;
        }
    }

    /// <summary>
    /// Acts only while the Functions panel is shown, that is after a slot was picked, and only on a
    /// cell with units left. Each accepted step moves one unit from ItemCount to CustomData,
    /// increments MaterialUsedCount and adds the item's ItemsModel.value to the expected progress.
    /// </summary>
    private void MaterialOnPress()
    {
        if (Functions.gameObject.activeSelf)
        {
            if (goMaterialCopy.ItemBox.ItemCount > 0)
            {
                if (!Singleton<FuMoCore>.Instance.IsFull)
                {
                    goMaterialCopy.Spr_minus.SetActive(true);
                }
                // First case: progress is below mEnchantingMax and the current level is not
                // maxLevel.
                if (Singleton<FuMoCore>.Instance.mEnchantingProgress < Singleton<FuMoCore>.Instance.mEnchantingMax && Singleton<FuMoCore>.Instance.mEnchantingCurLevel != Singleton<FuMoCore>.Instance.maxLevel)
                {
                    goMaterialCopy.ItemBox.ItemCount -= 1;
                    ItemsModel itemsModel2 = CTable<int, ItemsModel, ItemsList>.Find(goMaterialCopy.ItemInfo.template_id);
                    int value2 = itemsModel2.value;
                    goMaterialCopy.ItemBox.CustomData++;
                    Singleton<FuMoCore>.Instance.MaterialUsedCount++;
                    Singleton<FuMoCore>.Instance.SetPlusExpectedProgress(value2);
                    Debug.Log("点击材料");
                }

                // Second case: progress is exactly mEnchantingMax, mEnchantingMax differs from
                // mEnchantingMaxTop, and the cell still has units.
                if (goMaterialCopy.ItemBox.ItemCount > 0 && Singleton<FuMoCore>.Instance.mEnchantingProgress == Singleton<FuMoCore>.Instance.mEnchantingMax && Singleton<FuMoCore>.Instance.mEnchantingMax != Singleton<FuMoCore>.Instance.mEnchantingMaxTop)
                {
                    goMaterialCopy.ItemBox.ItemCount -= 1;
                    ItemsModel itemsModel2 = CTable<int, ItemsModel, ItemsList>.Find(goMaterialCopy.ItemInfo.template_id);
                    int value2 = itemsModel2.value;
                    goMaterialCopy.ItemBox.CustomData++;
                    Singleton<FuMoCore>.Instance.MaterialUsedCount++;
                    Singleton<FuMoCore>.Instance.SetPlusExpectedProgress(value2);
                    Debug.Log("点击材料");
                }

                //判断是否满足条件，提示点灰色的操作+号按钮时的文本提示
                if (Singleton<FuMoCore>.Instance.IsFull && Singleton<FuMoCore>.Instance.mEnchantingProgress == Singleton<FuMoCore>.Instance.mEnchantingCurProgress)
                {
                    Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_fm_14"));
                }
                // Here the tip is skipped on the first press and shown on later ones, because
                // isShowTips is only set to true after the check.
                if (Singleton<FuMoCore>.Instance.IsFull && Singleton<FuMoCore>.Instance.mEnchantingProgress != Singleton<FuMoCore>.Instance.mEnchantingCurProgress)
                {
                    if (Singleton<FuMoCore>.Instance.isShowTips)
                    {
                        Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_fm_14"));
                    }
                    Singleton<FuMoCore>.Instance.isShowTips = true;
                }
            }
        }
        
    }

	/// <summary>
	/// A tap on the minus button returns one unit through Spr_minusOnPress.
	/// </summary>
	void Spr_minusOnClickHandler(GoMaterial goMaterial)
    {
        goMaterialCopy = goMaterial;
        Spr_minusOnPress();
    }

    /// <summary>
    /// Mirrors MaterialOnPressHandler with its own timers and flags, so holding the minus button
    /// repeats Spr_minusOnPress every 0.08 seconds once 1.2 seconds have passed.
    /// </summary>
    private void Spr_minusOnPressHandler(GoMaterial goMaterial, bool isPressed)
    {
        _isPressed = isPressed;
        goMaterialCopy = goMaterial;
        
        if (_isPressed)
        {
            Singleton<TimerInterval>.Instance.Add("FuMoMinusOnPressHandler", SetPlusTime, 1.2f, 0, 0);
            Singleton<TimerInterval>.Instance.Add("FuMoMinusOnPressHandler", CheckPlusTime, 0.1f);
        }
        else
        {
            Singleton<TimerInterval>.Instance.Clear(CheckPlusTime);
            Singleton<TimerInterval>.Instance.Clear(SetPlusTime);
            PressPlusTime = 0f;
            Singleton<TimerInterval>.Instance.Clear(Spr_minusOnPress);
            MinusPress = false;
        }
    }

    private void SetPlusTime()
    {
        PressPlusTime = 1.2f;
    }

    private void CheckPlusTime()
    {
        if (PressPlusTime == 1.2f && !MinusPress)
        {
            Singleton<TimerInterval>.Instance.Add("Spr_minusOnPressHandler", Spr_minusOnPress, 0.08f, 0, 0);
            MinusPress = true;
        }
    }

    /// <summary>
    /// Returns one unit while ItemCount is below ItemInfo.count. ItemCount goes up, CustomData and
    /// MaterialUsedCount go down, and the expected progress is lowered by the item's value.
    /// Example: a count of 10 with 3 pending shows 7; three steps reach 10, which hides the minus
    /// and the highlight and stops the repeat.
    /// </summary>
    void Spr_minusOnPress()
    {
        if (goMaterialCopy.ItemBox.ItemCount < goMaterialCopy.ItemInfo.count)
        {
            goMaterialCopy.ItemBox.ItemCount += 1;
            ItemsModel itemsModel2 = CTable<int, ItemsModel, ItemsList>.Find(goMaterialCopy.ItemInfo.template_id);
            int value2 = itemsModel2.value;
            goMaterialCopy.ItemBox.CustomData--;
            Singleton<FuMoCore>.Instance.MaterialUsedCount--;
            Singleton<FuMoCore>.Instance.SetMinusExpectedProgress(value2);
            Debug.Log("点击减号按钮");
            if (goMaterialCopy.ItemBox.ItemCount == goMaterialCopy.ItemInfo.count)
            {
                goMaterialCopy.Spr_minus.SetActive(false);
                if (goMaterialCopy.Spr_GaoLiang.gameObject.activeSelf)
                {
                    goMaterialCopy.Spr_GaoLiang.gameObject.SetActive(false);
                    goMaterialCopy._isSelected = false;
                }
                Singleton<TimerInterval>.Instance.Clear(Spr_minusOnPress);
            }
            // Any returned unit clears IsFull and isShowTips and resets recordTimes to 1, except
            // that IsFull is set again when mEnchantingLevel equals maxLevel.
            Singleton<FuMoCore>.Instance.IsFull = false;
            Singleton<FuMoCore>.Instance.isShowTips = false;
            Singleton<FuMoCore>.Instance.recordTimes = 1;
            if (Singleton<FuMoCore>.Instance.mEnchantingLevel == Singleton<FuMoCore>.Instance.maxLevel)
            {
                Singleton<FuMoCore>.Instance.IsFull = true;
            }
        }
    }

	/// <summary>
	/// 创建英雄模型
	/// </summary>
    private void CreateHeroModel()
    {
        // Only one model exists at a time, because the previous one is destroyed first.
        ClearHeroModel();

        _avatar = Singleton<ModelManager>.Instance.Create<AvatarBase>(_heroCore.heroModel.prefab, Vector3.zero);
        _avatar.DoAction(ACTION_NAME.ON_IDLE);
        _avatar.fxFollow.gameObject.SetActive(false);
        _avatar.tran.parent = BodyContent.transform;
        _avatar.tran.localRotation = Quaternion.Euler(0f, 160, 0f);
        _avatar.tran.gameObject.name = _heroCore.heroModel.id.ToString();
        ChangeLayer.Set(_avatar.gameObject, LayerString.UI);
        _avatar.tran.transform.localPosition = new Vector3(-12, -23, -100);
        _avatar.transform.localScale = new Vector3(140, 140, 140);
        uiMoveHero.Init(_avatar.tran);
        ChangeChildrenRenderQ script = _avatar.gameObject.AddComponent<ChangeChildrenRenderQ>();

        FXTools.Scale(_avatar.gameObject);
    }

    void ClearHeroModel()
    {
        if (_avatar == null)
        {
            return;
        }
        DestroyObject(_avatar.gameObject);
        _avatar = null;
    }

    /// <summary>
    /// Lights the first mStar sprites, dims the rest and disables each star's collider. Example: an
    /// mStar of 3 with five sprites lights indices 0 to 2. Every star must carry a BoxCollider.
    /// </summary>
    private void ShowStar()
    {
        for (int i = 0, max = starList.Count; i < max; i++)
        {
             if (i <= _heroCore.mStar - 1)
            {
                starList[i].spriteName = "star mini";
            }
            else
            {
                starList[i].spriteName = "star di";
            }

             BoxCollider box = starList[i].GetComponent<BoxCollider>();
             box.enabled = false;
        }
        
    }

    /// <summary>
    /// Destroys the old boxes and creates exactly six under equipGrid, naming each with its index.
    /// </summary>
    void CreateEquips()
    {
        ClearEquipList();
        for(int i = 0; i < 6; i++)
        {
            _equipbox = Singleton<HudManager>.Instance.CreateEquipBox(equipGrid.transform, Vector3.zero);
            equipList.Add(_equipbox);

            Singleton<NameManager>.Instance.SetName(_equipbox.gameObject, "alchemWpon" + i);
        }
        equipGrid.Reposition();
    }

    /// <summary>
    /// Binds box i to _heroCore.mEquip[i], so mEquip needs at least as many entries as equipList;
    /// each box calls OnEquipHandler when it is used.
    /// </summary>
    void UpdateEquips()
    {
        for (int i = 0; i < equipList.Count; i++)
        {
            
            equipList[i].SetShow(true, false, true);
            equipList[i].ChangeData(_heroCore.mEquip[i]);
            equipList[i].OnEquipHandler = OnEquipHandler;
        }
    }

    void ClearEquipList()
    {
        for (int i = 0; i < equipList.Count; i++)
        {
            NGUITools.Destroy(equipList[i].gameObject);
            
        }
        equipList.Clear();
    }

    /// <summary>
    /// The quality's exp string is split on '|', and the piece count is the top level: 'a|b|c'
    /// gives 3, so an item already at level 3 is refused. Items not in Equiped status are refused
    /// first. An accepted slot takes the highlight, opens Functions with its data, shows the
    /// material tab and clears the full and tip flags.
    /// </summary>
    void OnEquipHandler(EquipBox equipBox)
    {
        ItemsModel itemsModel = CTable<int, ItemsModel, ItemsList>.Find(equipBox.EquipData.mID);
        int quality = itemsModel.quality;
        EnchantqualityModel enchantqualityModel = CTable<int, EnchantqualityModel, EnchantqualityList>.Find(quality);
        string exp = enchantqualityModel.exp;
        string[] levelSplit = exp.Split('|');
        if (equipBox.EquipData.equipStatus != EquipStatus.Equiped)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_fm_13"));
            return;
        }
        if(equipBox.EquipData.mEnchantingLevel == levelSplit.Length)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_fm_15"));
            return;
        }
        
        if (null != _equipBoxRecord)
        {
            _equipBoxRecord.Spr_Select.gameObject.SetActive(false);
        }

        if (null != equipBox)
        {
            equipBox.Spr_Select.gameObject.SetActive(true);
        }

        functionNoEquip.gameObject.SetActive(false);
        Functions.gameObject.SetActive(true);
        Functions.ChangeData(equipBox.EquipData);

        // SelectByIndex is only called when tab 1 is not active; otherwise the pending counts from
        // the previous slot are cancelled directly.
        if (tabMenuManager.SelectedIndex != 1)
        {
            tabMenuManager.SelectByIndex(1);
        }
        else
        {
            CancelFuMoMaterialStatus();
        }
        Singleton<FuMoCore>.Instance.IsFull = false;
        Singleton<FuMoCore>.Instance.recordTimes = 1;
        Singleton<FuMoCore>.Instance.isShowTips = false;
        _equipBoxRecord = equipBox;
    }

    /// <summary>
    /// Runs the same checks and panel setup as OnEquipHandler for equipment data without a box, but
    /// does not move the highlight; tab 1 is selected unconditionally.
    /// </summary>
    public void ShowEquipFumoInfo(EquipData equipData)
    {
        ItemsModel itemsModel = CTable<int, ItemsModel, ItemsList>.Find(equipData.mID);
        int quality = itemsModel.quality;
        EnchantqualityModel enchantqualityModel = CTable<int, EnchantqualityModel, EnchantqualityList>.Find(quality);
        string exp = enchantqualityModel.exp;
        string[] levelSplit = exp.Split('|');
        if (equipData.equipStatus != EquipStatus.Equiped)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_fm_13"));
            return;
        }
        if (equipData.mEnchantingLevel == levelSplit.Length)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_fm_15"));
            return;
        }

        functionNoEquip.gameObject.SetActive(false);
        Functions.gameObject.SetActive(true);
        Functions.ChangeData(equipData);

        tabMenuManager.SelectByIndex(1);
        Singleton<FuMoCore>.Instance.IsFull = false;
        Singleton<FuMoCore>.Instance.recordTimes = 1;
        Singleton<FuMoCore>.Instance.isShowTips = false;
    }

    /// <summary>
    /// Records the first slot box whose equipment template id matches, and leaves the record
    /// unchanged when none does.
    /// </summary>
    public void GetRecordEquipBox(int template_id)
    {
        for (int i = 0; i < equipList.Count; i++)
        {
            if (equipList[i].EquipData.mID == template_id)
            {
                _equipBoxRecord = equipList[i];
                break;
            }
        }
    }

    /// <summary>
    /// 从英雄跳转到附魔间，记录跳转的数据
    /// </summary>
    /// <param name="heroToFumoDataRecordMsg"></param>
    void HeroToFumoDataRecordOnHandler(HeroToFumoDataRecordMsg heroToFumoDataRecordMsg)
    {
        // Shows the recorded equipment, then records its slot box so that FuMoStarEffect targets
        // it.
        ShowEquipFumoInfo(Singleton<FuMoCore>.Instance.recordEquipData);
        GetRecordEquipBox(Singleton<FuMoCore>.Instance.recordTemplate_id);
    }

    /// <summary>
    /// Resets the scroll, the used count and recordValue. With _isOpen set, it settles the pending
    /// counts and stops. Otherwise it reloads infoList from the bag and matches the cell list to it
    /// before rebinding. Example: 18 entries against 20 cells hide cells 19 and 18; 22 entries add
    /// two blank cells that the rebind loop fills.
    /// </summary>
    void ResetMaterialNumber()
    {
        Debug.Log("Start ResetMaterialNumber ====== " + Time.time.ToString());
        if(null != materialGroup)
        {
            materialGroup.GetComponent<UIScrollView>().ResetPosition();
            materialGroup.transform.localPosition = new Vector3(78, -124, 0);
            materialGroup.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
        }

        SingletonUnity<TimerAction>.Instance.DoAction(0.02f, materialGrid.Reposition);

        Singleton<FuMoCore>.Instance.MaterialUsedCount = 0;
        Singleton<FuMoCore>.Instance.recordValue = 0;
        if (_isOpen)
        {
            CancelFuMoMaterialStatus();
            _isOpen = false;
            Debug.Log("End ResetMaterialNumber ====== " + Time.time.ToString());
            return;
        }
        RefreshAllFuMoMaterials();//infoList 是在这里重新初始化
        int infoListCount = infoList.Count;
        int fuMoMaterialListCount = Singleton<FuMoCore>.Instance.FuMoMaterialList.Count;
        int differenceValue = Mathf.Abs(infoListCount - fuMoMaterialListCount);
        if (infoListCount < fuMoMaterialListCount)
        {
            for (int i = 0; i < differenceValue; i++)
            {
                int index = fuMoMaterialListCount - 1 - i;
                // Extra cells are hidden rather than destroyed, so the list can keep inactive
                // cells past infoListCount, and a later, longer infoList reactivates them in the
                // loop below.
                Singleton<FuMoCore>.Instance.FuMoMaterialList[index].gameObject.SetActive(false);
            }
        }
        else if(infoListCount > fuMoMaterialListCount)
        {
            for (int i = 0; i < differenceValue; i++)
            {
                GoMaterial goMaterialGrid = Instantiate(goMaterial) as GoMaterial;
                goMaterialGrid.transform.parent = materialGrid.transform;
                goMaterialGrid.transform.localScale = Vector3.one;
                goMaterialGrid.transform.localPosition = Vector3.zero;
                goMaterialGrid.gameObject.SetActive(true);
                Singleton<FuMoCore>.Instance.FuMoMaterialList.Add(goMaterialGrid);
            }   
        }

        // Every cell now exists, so deferred creation is cancelled.
        nIndex = 0;
        Singleton<TimerInterval>.Instance.Clear("OnTimerIntervalCreateHeroNoContentListHandler");

        for (int i = 0; i < infoListCount; i++)
        {
            GoMaterial goMaterialGrid = Singleton<FuMoCore>.Instance.FuMoMaterialList[i];
            if (!goMaterialGrid.gameObject.activeSelf)
            {
                goMaterialGrid.gameObject.SetActive(true);
            }
            goMaterialGrid.ChangeData(infoList[i], i);
            goMaterialGrid.MaterialOnClickHandler = MaterialOnClickHandler;
            goMaterialGrid.Spr_minusOnClickHandler = Spr_minusOnClickHandler;
            goMaterialGrid.MaterialOnPressHandler = MaterialOnPressHandler;
            goMaterialGrid.Spr_minusOnPressHandler = Spr_minusOnPressHandler;

            // Drops any displayed pending deduction by showing the item's full count.
            goMaterialGrid.ItemBox.ItemCount = goMaterialGrid.ItemInfo.count;

            if (infoList[i].template_id == 11040001)
            {
                Singleton<NameManager>.Instance.SetName(goMaterialGrid.gameObject, "alchemItem");
            }
            materialGrid.Reposition();
        }
        Debug.Log("End ResetMaterialNumber ====== "+Time.time.ToString());
    }

    /// <summary>
    /// With an m_fumoType of 0, the materials are rebuilt or settled through ResetMaterialNumber;
    /// with 1 or -1, the pending counts are settled through CancelFuMoMaterialStatus. Then each
    /// hero core is re-initialised from its cell's HeroInfo, _heroCore is refreshed, the star
    /// effect plays and the slots are rebound after 0.5 seconds.
    /// </summary>
    void ResetMaterialNumberOnHandler(FuMoResetMaterialNumberMsg fuMoResetMaterialNumberMsg)
    {
        if (m_fumoType == 0)
        {
            ResetMaterialNumber();
        }
        else {
            CancelFuMoMaterialStatus();
        }
        
        foreach (GoHero hero in Singleton<FuMoCore>.Instance.goHeroList)
        {
            HeroCore core = Singleton<PlayerCore>.Instance.FindHeroCore(hero.HeroInfo.template_id);
            core.InitNetData(hero.HeroInfo);
        }
        _heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(Singleton<FuMoCore>.Instance.selectedHeroId);
        FuMoStarEffect();
        SingletonUnity<TimerAction>.Instance.DoAction(0.5f, UpdateEquips);
    }

    /// <summary>
    /// Plays the effect once, on the first enchant star of the recorded box whose sprite is named
    /// fumoStone, scaled to 300 and given an FXBase with time 3; nothing happens when no box is
    /// recorded.
    /// </summary>
    private void FuMoStarEffect()
    {
        if (null != _equipBoxRecord)
        {
            for (int i = 0; i < _equipBoxRecord.List_EnchantStar.Count; i++)
            {
                if (_equipBoxRecord.List_EnchantStar[i].spriteName == "fumoStone")
                {
                    GameObject effectFu = Instantiate(Effect_UI_FM_Lvup) as GameObject;
                    effectFu.transform.parent = _equipBoxRecord.List_EnchantStar[i].transform.parent;
                    effectFu.transform.localScale = new Vector3(300, 300, 300);
                    effectFu.transform.localPosition = _equipBoxRecord.List_EnchantStar[i].transform.localPosition;
                    effectFu.AddComponent<ChangeChildrenRenderQ>();
                    FXBase script =  effectFu.AddComponent<FXBase>();
                    script.time = 3;
                    effectFu.SetActive(true);
                    break;
                }
            }
        }
        
    }

    /// <summary>
    /// For each cell with pending units, the committed count becomes count minus CustomData. With
    /// an m_fumoType of 0 that count stays and an emptied cell is hidden; otherwise CustomData is
    /// added back. Example: a count of 10 with 3 pending becomes 7, or returns to 10. CustomData
    /// ends at 0, and the minus and highlight are hidden on every cell.
    /// </summary>
    public void CancelFuMoMaterialStatus()
    {
        foreach (GoMaterial fuMoMaterial in Singleton<FuMoCore>.Instance.FuMoMaterialList)
        {
            if (fuMoMaterial.ItemBox.CustomData > 0)
            {
                fuMoMaterial.ItemBox.ItemCount = fuMoMaterial.ItemInfo.count = fuMoMaterial.ItemInfo.count - fuMoMaterial.ItemBox.CustomData;
                fuMoMaterial.Spr_minus.SetActive(false);
                fuMoMaterial.Spr_GaoLiang.SetActive(false);
                fuMoMaterial._isSelected = false;
                if (m_fumoType == 0)
                {
                    if (fuMoMaterial.ItemBox.ItemCount < 1)
                    {
                        fuMoMaterial.gameObject.SetActive(false);
                        materialGrid.Reposition();
                    }
                }
                else {
                    fuMoMaterial.ItemInfo.count += fuMoMaterial.ItemBox.CustomData;
                    fuMoMaterial.ItemBox.ItemCount = fuMoMaterial.ItemInfo.count;
                }
                fuMoMaterial.ItemBox.CustomData = 0;
            }
            else
            {
                fuMoMaterial.ItemBox.CustomData = 0;
                if (null != fuMoMaterial.Spr_minus)
                {
                    fuMoMaterial.Spr_minus.SetActive(false);
                }
                if (null != fuMoMaterial.Spr_GaoLiang)
                {
                    fuMoMaterial.Spr_GaoLiang.SetActive(false);
                    fuMoMaterial._isSelected = false;
                }
            }
        }
    }
}
