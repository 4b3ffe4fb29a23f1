/*
 * Lists every head frame from the HeadFrameModel table as a row under a grid, each showing the
 * player's current icon inside that frame. Show(S2CListHeadFrame) stores the ids of owned frames,
 * which the row builder reads for fragment-based frames. OnEnable subscribes to the combine-frame
 * reply and builds the rows. OnDisable destroys them and unsubscribes. Clicking an unlocked row
 * sends a change-frame request. The "ChangeHeadIconRefresh" message notifies listeners, broadcasts
 * PlayerDataChanged and closes the panel. A combine reply does the same but keeps the panel open.
 */
using System;
using UnityEngine;
using game.module.question;
using System.Collections.Generic;

public class ChangeHeadIconScript : BasePanelScript
{
    public GameObject go_Close;

    public delegate void CloseOnClickDel();
    public CloseOnClickDel CloseOnClickHandler;

    public Callback OnRefreshHandler;

    public UIScrollView scrollView;

    public UIScrollBar scrollbar;

    public UIGrid grid;

    /// <summary>
    /// Frame ids the player already owns, assigned in Show(S2CListHeadFrame). SetHeadIcon checks
    /// fragment frames against this list.
    /// </summary>
    private List<int> exist_head_frame_ids;

    private int exist_Head_Icon;

    void Start()
    {
        UIEventListener.Get(go_Close).onClick = Close_OnClickHandler;
        Messenger.AddListener("ChangeHeadIconRefresh", Refresh);
    }

    void OnEnable()
    {
        Messenger<S2CCombineFrame>.AddListener(ClientNetEvent.C2SCombineFrame.ToString(), Refresh);
        // Each time the panel opens, the scroll bar is reset to its starting position before the
        // rows are rebuilt.
        scrollbar.value = 0;
        SetHeadIcon();
    }

    void OnDisable()
    {
       // The rows are destroyed here so that the rebuild in the next OnEnable does not stack a
       // second set under the grid.
       ClearIcon();
       Messenger<S2CCombineFrame>.RemoveListener(ClientNetEvent.C2SCombineFrame.ToString(), Refresh);
    }

	private void Close_OnClickHandler(GameObject target)
    {
        // A null target only skips hiding the panel; CloseOnClickHandler still runs.
        if (target != null)
        {
            NGUITools.SetActive(gameObject, false);
        }
        if (CloseOnClickHandler != null)
        {
            CloseOnClickHandler();
        }
    }

    private void Refresh()
    {
        if (OnRefreshHandler != null)
        {
            OnRefreshHandler();
        }
        Messenger.Invoke(MainChannel.Get("PlayerDataChanged"));

        // Passing go_Close, which is non-null, makes the close path hide the panel as well as
        // notify.
        Close_OnClickHandler(go_Close);
    }

    /// <summary>
    /// 刷新立绘
    /// </summary>
    private void Refresh(S2CCombineFrame arg1)
    {
        if (OnRefreshHandler != null)
        {
            OnRefreshHandler();
        }
        // Unlike the parameterless Refresh, this one leaves the panel open after a frame is
        // combined.
        Messenger.Invoke(MainChannel.Get("PlayerDataChanged"));

    }


    public void Show(S2CListHeadFrame arg1)
    {
        exist_head_frame_ids = arg1.head_frame_id;
        SetShow(true);
    }

    public void Show()
    {
        SetShow(true);
    }

    public void SetHeadIcon()
    {
        ItemsCore core = new ItemsCore();
        List<HeadFrameModel> list = CTable<int, HeadFrameModel, HeadFrameList>.list;

        string headIconName = string.Empty;


        // Icon ids below 1000 are looked up in the base head circle table and others in the hero
        // table. Both names get a "C" prefix.
        if (int.Parse(NetData.mPlayerData.mIcon) < 1000)
        {
            //当前头部头像
            headIconName = "C" + CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(int.Parse(NetData.mPlayerData.mIcon)).iconName;
        }
        else
        {
            //当前头部头像
            headIconName = "C" + CTable<int, HeroModel, HeroList>.Find(int.Parse(NetData.mPlayerData.mIcon)).icon;
        }

        for (int i = 0; i < CTable<int, HeadFrameModel, HeadFrameList>.list.Count; i++)
        {
            HeadFrameModel model = CTable<int, HeadFrameModel, HeadFrameList>.list[i];
            // One row is loaded per table entry and parented under the grid. Local scale and
            // position are reset so the grid alone decides placement.
            SetGetHeadIconContentScript script = Singleton<HudLoader>.Instance.Load<SetGetHeadIconContentScript>("Character/HeadIcon");
            script.transform.SetParent(grid.transform);
            script.transform.localScale = Vector3.one;
            script.transform.localPosition = Vector3.zero;


            script.InitBaseHead(model);
            script.IconItemOnClickHandler = IconItemOnClickHandler;
            script.m_pHeadIcon.spriteName = model.icon_name;
            script.m_pIcon.spriteName = headIconName;

            // The background sprite is shown only on even-indexed rows, giving alternating
            // stripes.
            if (i % 2 == 0)
            {
                script.m_pSprDi.gameObject.SetActive(true);
            }
            else
            {
                script.m_pSprDi.gameObject.SetActive(false);
            }

            // A frame with no fragment string is a VIP frame. Its lock is hidden only when the
            // player's VIP level reaches model.vip; otherwise the lock keeps whatever state the
            // loaded row has.
            if (model.fragment == string.Empty)
            {
                script.m_pVIP.gameObject.SetActive(true);
                if (NetData.mPlayerData.mVipLevel >= model.vip)
                {
                    script.m_pLock.gameObject.SetActive(false);
                }
            }
            else
            {
                // Fragment frames unlock by ownership. An owned frame is unlocked; an unowned one
                // shows fragment progress, and its icon collider is switched off.
                if (exist_head_frame_ids.Contains(model.id))
                {
                    script.m_pLock.gameObject.SetActive(false);
                    script.m_pVIP.gameObject.SetActive(true);
                }
                else
                {
                    script.m_pShards.gameObject.SetActive(true);
                    script.m_pHeadIcon.GetComponent<BoxCollider>().enabled = false;
                    script.m_pShardLabel.text = Locallanguage.Get(model.description);

                    // The fragment string is split as "itemId-required". For example, "3001-50"
                    // with 20 items held gives a slider value of 0.4 and the text "20/50". The
                    // float cast keeps the division from truncating to 0.
                    string[] _strS = model.fragment.Split('-');
                    script.m_pSlider.value = (float)core.GetItemCount(int.Parse(_strS[0])) / int.Parse(_strS[1]);
                    script.m_pProgress.text = core.GetItemCount(int.Parse(_strS[0])) + "/" + int.Parse(_strS[1]);
                    script.SetButtonState();
                }

            }

            script.m_pVIPLabel.text = Locallanguage.Get(model.description);
            // The icon's collider is enabled only when the lock is hidden, so locked rows cannot
            // be clicked to change frame.
            if (script.m_pLock.gameObject.activeSelf)
            {
                script.m_pHeadIcon.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                script.m_pHeadIcon.GetComponent<BoxCollider>().enabled = true;
            }
        }
        grid.Reposition();
    }

    private void IconItemOnClickHandler(SetGetHeadIconContentScript itemScript)
    {
        C2SChangeHeadFrame msg = new C2SChangeHeadFrame();
        // A positive baseHeadId identifies the frame. Otherwise the id comes from the row's hero
        // model.
        if (itemScript.baseHeadId > 0)
        {
            msg.target_frame_id = itemScript.baseHeadId;
        }
        else
        {
            msg.target_frame_id = itemScript.core.heroModel.id;
        }
        Messenger<C2SChangeHeadFrame>.Invoke(ClientNetEvent.C2SChangeHeadFrame.ToString(), msg);
    }

    private void ClearIcon()
    {
        // Destroy takes effect at the end of the frame, so childCount stays constant while this
        // loop runs and every child is reached.
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            UnityEngine.Object.Destroy(grid.GetChild(i).gameObject);
        }
    }
}
