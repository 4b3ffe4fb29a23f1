/*
 * Builds a tabbed handbook grid of item entries from HeChengCore's equipData. ChangeData sets up
 * the tab menu, and its callback SetSelectedTabMenu rebuilds the grid for the chosen tab.
 * CreateMaterial clears the old entries, filters equipData into infoList, splits large stacks,
 * then instantiates one TuJianMaterial per entry under the grid. The new entries go into
 * FuMoCore's shared TuJianList, whose order also backs the 1-based selection index
 * heChengBagOrder, which ClearMaterial resets to 0. Scroll position and grid layout are restored
 * on short timers after each rebuild.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.question;

public class TuJian : MonoBehaviour
{
    public TabMenu tabMenuManager;
    public UIGrid grid;
    public TuJianMaterial tuJianMaterial;
    private int _index;
    private ItemBox _itemBox;
    public UIPanel scrollView;
    public UIScrollView UISV;
    /// <summary>
    /// Scratch list that PilingSeparately returns as its result; MaterialPilingSeparately copies it
    /// and clears it after each item, so it is empty between calls.
    /// </summary>
    private List<ProtoItemInfo> tempList = new List<ProtoItemInfo>();
    /// <summary>
    /// Entries for the current tab; cleared at the start of every CreateMaterial and rewritten in
    /// place by MaterialPilingSeparately.
    /// </summary>
    private List<ProtoItemInfo> infoList = new List<ProtoItemInfo>();

    /// <summary>
    /// Passes tab index 0 to InitUI and wires SetSelectedTabMenu as the callback; any other
    /// tabMenuIndex is then selected explicitly through SelectByIndex.
    /// </summary>
    public void ChangeData(int tabMenuIndex)
    {
        // The order of these seven labels fixes the tab indices 0 to 6 that SetSelectedTabMenu and
        // CreateMaterial switch on.
        tabMenuManager.InitUI(PartType.Handbook, 0, new string[] { Locallanguage.Get("sy_tower_11"), Locallanguage.Get("at_Power"), Locallanguage.Get("at_Intelligence"), Locallanguage.Get("at_Agile"), Locallanguage.Get("sy_fm_09"), Locallanguage.Get("sy_fm_10"), Locallanguage.Get("sy_fm_11") }, SetSelectedTabMenu, null, 0);

        if (tabMenuIndex != 0)
        {
            tabMenuManager.SelectByIndex(tabMenuIndex);
        }
    }

    /// <summary>
    /// Each tab index 0 to 6 rebuilds the grid with CreateMaterial(index) and clears the selection
    /// icon of every new entry; any other index does nothing. Tabs 0 to 3 also schedule a second
    /// grid.Reposition 0.06 s later, while tabs 4 to 6 have only the one inside SetScrollView.
    /// </summary>
    private void SetSelectedTabMenu(int index)
    {
        switch (index)
        {
            case 0:
                CreateMaterial(0);
                // SetSelected(false) only hides the icon and leaves heChengBagOrder alone, which
                // ClearMaterial has already set to 0.
                for (int i = 0; i < Singleton<FuMoCore>.Instance.TuJianList.Count; i++)
                {
                    Singleton<FuMoCore>.Instance.TuJianList[i].SetSelected(false);
                }
                // Layout runs on a short delay rather than at once because Unity's Destroy in
                // ClearMaterial removes the old entries only at the end of the frame, so until
                // then the grid still has them as children.
                SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetScrollView);
                SingletonUnity<TimerAction>.Instance.DoAction(0.06f, grid.Reposition);
                break;
            case 1:
                CreateMaterial(1);
                for (int i = 0; i < Singleton<FuMoCore>.Instance.TuJianList.Count; i++)
                {
                    Singleton<FuMoCore>.Instance.TuJianList[i].SetSelected(false);
                }
                SingletonUnity<TimerAction>.Instance.DoAction(0.05f,SetScrollView);
                SingletonUnity<TimerAction>.Instance.DoAction(0.06f, grid.Reposition);
                break;
            case 2:
                CreateMaterial(2);
                for (int i = 0; i < Singleton<FuMoCore>.Instance.TuJianList.Count; i++)
                {
                    Singleton<FuMoCore>.Instance.TuJianList[i].SetSelected(false);
                }
                SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetScrollView);
                SingletonUnity<TimerAction>.Instance.DoAction(0.06f, grid.Reposition);
                break;
            case 3:
                CreateMaterial(3);
                for (int i = 0; i < Singleton<FuMoCore>.Instance.TuJianList.Count; i++)
                {
                    Singleton<FuMoCore>.Instance.TuJianList[i].SetSelected(false);
                }
                SingletonUnity<TimerAction>.Instance.DoAction(0.05f,SetScrollView);
                SingletonUnity<TimerAction>.Instance.DoAction(0.06f, grid.Reposition);
                break;
            case 4:
                CreateMaterial(4);
                for (int i = 0; i < Singleton<FuMoCore>.Instance.TuJianList.Count; i++)
                {
                    Singleton<FuMoCore>.Instance.TuJianList[i].SetSelected(false);
                }
                SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetScrollView);
                break;
            case 5:
                CreateMaterial(5);
                for (int i = 0; i < Singleton<FuMoCore>.Instance.TuJianList.Count; i++)
                {
                    Singleton<FuMoCore>.Instance.TuJianList[i].SetSelected(false);
                }
                SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetScrollView);
                break;
            case 6:
                CreateMaterial(6);
                for (int i = 0; i < Singleton<FuMoCore>.Instance.TuJianList.Count; i++)
                {
                    Singleton<FuMoCore>.Instance.TuJianList[i].SetSelected(false);
                }
                SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetScrollView);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns the list to its start: resets the scroll view, zeroes the panel clip offset, places
    /// the panel and grid at fixed local positions and lays the grid out again.
    /// </summary>
    private void SetScrollView()
    {
        UISV.ResetPosition();
        scrollView.clipOffset = Vector2.zero;
        scrollView.transform.localPosition = new Vector3(-439f, 155f, 0);
        grid.Reposition();
        grid.transform.localPosition = new Vector3(0, 8f, 0);
    }

    /// <summary>
    /// 生成材料
    /// </summary>
    private void CreateMaterial(int index)
    {
        // Index 0 takes every equipData entry. Indices 1 to 6 take the entries whose
        // dash-separated table string contains that number as one of its pieces; for example, a
        // table of "1-4" appears under tabs 1 and 4. Each entry becomes a ProtoItemInfo with count
        // 1, id 0 and the equipData id as template_id.
        _index = index;
        // Clearing first keeps TuJianList index i matched to the entry created at position i.
        // SetSelected relies on this when it finds the previous selection at heChengBagOrder - 1.
        ClearMaterial();
        infoList.Clear();
        switch (_index)
        {
            case 0:
                //生成所有材料
                for (int i = 0; i < Singleton<HeChengCore>.Instance.equipData.Count; i++)
                {
                    ProtoItemInfo itemInfo = new ProtoItemInfo();
                    itemInfo.count = 1;
                    itemInfo.id = 0;
                    itemInfo.template_id = Singleton<HeChengCore>.Instance.equipData[i].id;
                    infoList.Add(itemInfo);
                }
                break;

            case 1: //力量
                for (int i = 0; i < Singleton<HeChengCore>.Instance.equipData.Count; i++)
                {
                    string str = Singleton<HeChengCore>.Instance.equipData[i].table;
                    // int.Parse throws on an empty or non-numeric piece, such as one left by a
                    // trailing dash, which stops the rebuild partway.
                    string[] str2 = str.Split('-');
                    for (int j = 0; j < str2.Length; j++)
                    {
                        if (int.Parse(str2[j]) == 1)
                        {
                            ProtoItemInfo itemInfo = new ProtoItemInfo();
                            itemInfo.count = 1;
                            itemInfo.id = 0;
                            itemInfo.template_id = Singleton<HeChengCore>.Instance.equipData[i].id;
                            infoList.Add(itemInfo);
                            // The break adds an entry at most once, even when the number appears
                            // in more than one piece.
                            break;
                        }
                    }
                }
                break;
            case 2: //智力
                for (int i = 0; i < Singleton<HeChengCore>.Instance.equipData.Count; i++)
                {
                    string str = Singleton<HeChengCore>.Instance.equipData[i].table;
                    string[] str2 = str.Split('-');
                    for (int j = 0; j < str2.Length; j++)
                    {
                        if (int.Parse(str2[j]) == 2)
                        {
                            ProtoItemInfo itemInfo = new ProtoItemInfo();
                            itemInfo.count = 1;
                            itemInfo.id = 0;
                            itemInfo.template_id = Singleton<HeChengCore>.Instance.equipData[i].id;
                            infoList.Add(itemInfo);
                            break;
                        }
                    }
                }
                break;
            case 3://敏捷
                for (int i = 0; i < Singleton<HeChengCore>.Instance.equipData.Count; i++)
                {
                    string str = Singleton<HeChengCore>.Instance.equipData[i].table;
                    string[] str2 = str.Split('-');
                    for (int j = 0; j < str2.Length; j++)
                    {
                        if (int.Parse(str2[j]) == 3)
                        {
                            ProtoItemInfo itemInfo = new ProtoItemInfo();
                            itemInfo.count = 1;
                            itemInfo.id = 0;
                            itemInfo.template_id = Singleton<HeChengCore>.Instance.equipData[i].id;
                            infoList.Add(itemInfo);
                            break;
                        }
                    }
                }
                break;
            case 4:
                for (int i = 0; i < Singleton<HeChengCore>.Instance.equipData.Count; i++)
                {
                    string str = Singleton<HeChengCore>.Instance.equipData[i].table;
                    string[] str2 = str.Split('-');
                    for (int j = 0; j < str2.Length; j++)
                    {
                        if (int.Parse(str2[j]) == 4)
                        {
                            ProtoItemInfo itemInfo = new ProtoItemInfo();
                            itemInfo.count = 1;
                            itemInfo.id = 0;
                            itemInfo.template_id = Singleton<HeChengCore>.Instance.equipData[i].id;
                            infoList.Add(itemInfo);
                            break;
                        }
                    }
                }
                break;
            case 5:
                for (int i = 0; i < Singleton<HeChengCore>.Instance.equipData.Count; i++)
                {
                    string str = Singleton<HeChengCore>.Instance.equipData[i].table;
                    string[] str2 = str.Split('-');
                    for (int j = 0; j < str2.Length; j++)
                    {
                        if (int.Parse(str2[j]) == 5)
                        {
                            ProtoItemInfo itemInfo = new ProtoItemInfo();
                            itemInfo.count = 1;
                            itemInfo.id = 0;
                            itemInfo.template_id = Singleton<HeChengCore>.Instance.equipData[i].id;
                            infoList.Add(itemInfo);
                            break;
                        }
                    }
                }
                break;
            case 6:
                for (int i = 0; i < Singleton<HeChengCore>.Instance.equipData.Count; i++)
                {
                    string str = Singleton<HeChengCore>.Instance.equipData[i].table;
                    string[] str2 = str.Split('-');
                    for (int j = 0; j < str2.Length; j++)
                    {
                        if (int.Parse(str2[j]) == 6)
                        {
                            ProtoItemInfo itemInfo = new ProtoItemInfo();
                            itemInfo.count = 1;
                            itemInfo.id = 0;
                            itemInfo.template_id = Singleton<HeChengCore>.Instance.equipData[i].id;
                            infoList.Add(itemInfo);
                            break;
                        }
                    }
                }
                break;
            default:
                break;
        }
        // Runs before instantiation so every split stack gets its own grid cell; with the count of
        // 1 set above, each entry stays a single item.
        MaterialPilingSeparately(infoList);
        for (int i = 0; i < infoList.Count; i++)
        {
            // The copy of the prefab is activated only after it has been parented and scaled under
            // the grid.
            TuJianMaterial go = Instantiate(tuJianMaterial) as TuJianMaterial;
            // Passing i lets the entry store i + 1 as its 1-based order, which matches its
            // position in TuJianList once it is added below.
            go.ChangeData(infoList[i], i);
            go.MaterialOnHandler = MaterialOnHandler;
            go.transform.parent = grid.transform;
            go.transform.localScale = Vector3.one;
            go.gameObject.SetActive(true);
            Singleton<FuMoCore>.Instance.TuJianList.Add(go);
        }
    }

    /// <summary>
    /// Replaces each item in the list with its split stacks, keeping their order, by collecting
    /// PilingSeparately results into a new list and copying them back into the same list object.
    /// </summary>
    private void MaterialPilingSeparately(List<ProtoItemInfo> protoItemList)
    {
        List<ProtoItemInfo> itemInfo = new List<ProtoItemInfo>();

        for (int i = 0; i < protoItemList.Count; i++)
        {
            itemInfo.AddRange(PilingSeparately(protoItemList[i]));
            // PilingSeparately returns tempList itself, so it must be cleared after its contents
            // are copied, or the next item's result would still hold the earlier stacks.
            tempList.Clear();
        }

        protoItemList.Clear();
        protoItemList.AddRange(itemInfo);
        itemInfo = null;
    }

    private List<ProtoItemInfo> PilingSeparately(ProtoItemInfo protoItemInfo)
    {
        // Works on a copy so the caller's item is not changed by the subtraction below.
        ProtoItemInfo ProtoItemInfo = new ProtoItemInfo();
        ProtoItemInfo.count = protoItemInfo.count;
        ProtoItemInfo.id = protoItemInfo.id;
        ProtoItemInfo.template_id = protoItemInfo.template_id;
        // Splits into full stacks of 999 first, then the remainder. For a count of 2100 the loop
        // yields 999 and 999, leaving 102 as the last stack. A count of 999 or less, including
        // zero or negative, gives one copy unchanged.
        while (ProtoItemInfo.count > 999)
        {
            game.module.question.ProtoItemInfo temp = new game.module.question.ProtoItemInfo();
            ProtoItemInfo.count = ProtoItemInfo.count - 999;
            temp.count = 999;
            temp.id = ProtoItemInfo.id;
            temp.template_id = ProtoItemInfo.template_id;
            tempList.Add(temp);
        }
        tempList.Add(ProtoItemInfo);

        // Returns the shared tempList rather than a new list; the caller is responsible for
        // clearing it.
        return tempList;
    }

    /// <summary>
    /// 清除材料
    /// </summary>
    public void ClearMaterial()
    {
        // Destroys each entry's GameObject, empties the shared list and resets heChengBagOrder to
        // 0, which SetSelected treats as no current selection.
        for (int i = 0; i < Singleton<FuMoCore>.Instance.TuJianList.Count; i++)
        {
            Destroy(Singleton<FuMoCore>.Instance.TuJianList[i].gameObject);
        }
        Singleton<FuMoCore>.Instance.TuJianList.Clear();
        Singleton<FuMoCore>.Instance.heChengBagOrder = 0;
    }

    /// <summary>
    /// 材料选中处理
    /// </summary>
    private void MaterialOnHandler(TuJianMaterial tuJianMaterial)
    {
       
    }

}
