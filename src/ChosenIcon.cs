/*
 * Runs the guild emblem picker with two tabs, one for free emblems and one for paid ones. Choosing
 * a tab fills the grid with GoIcon cells, which are also stored in SocietyCore.PayIconList.
 * Clicking a cell writes its icon_id and icon_order into SocietyCore. The Chosen button reads that
 * icon_id. If the emblem is already owned, the button updates the preview sprites and sends
 * C2SGuildChooseIcon. If it is not owned, the button sends the request directly for a free emblem
 * or opens a purchase or shortfall dialog. The server's SocietyIconChosen message then stores the
 * emblem in guildInfo and refreshes the preview.
 */
using UnityEngine;
using game.module.guild;

public class ChosenIcon : MonoBehaviour
{
    public UIButton btn_Chosen;
	public UIButton btn_Close;

    public UIGrid grid;
    public UIPanel scrollView;
    public TabMenu tabMenuManager;
    /// <summary>
    /// When nonzero, OnEnable switches to this tab after InitUI has built the tab menu.
    /// </summary>
    private int defaultIndex = 0;

    public GoIcon goIconFree;
    public GoIcon goIconBuy;
    public BugIconTip buyIconTip;
    public BeSureBuyIcon beSureBuyIcon;

    /// <summary>
    /// These three sprites are the preview used while creating a guild; spr_No is the placeholder
    /// shown before an emblem is chosen.
    /// </summary>
    public UISprite spr_IconFree;
    public UISprite spr_IconPay;
    public UISprite spr_No;

    /// <summary>
    /// These sprites are the preview used when showOrCreate is true; that branch has no placeholder
    /// sprite.
    /// </summary>
    public UISprite spr_IconFreeShow;
    public UISprite spr_IconPayShow;
    /// <summary>
    /// Set by BtnChosen_OnClickHandler when the selected icon_id appears in the server's
    /// owned-emblem list.
    /// </summary>
    private bool isBought = false;

	// Use this for initialization
	void Start () 
    {
        UIEventListener.Get(btn_Chosen.gameObject).onClick = BtnChosen_OnClickHandler;
        UIEventListener.Get(btn_Close.gameObject).onClick = BtnClose_OnClickHandler;
	}

    void OnEnable()
    {
        tabMenuManager.InitUI(PartType.Society, 0, new string[] { Locallanguage.Get("sy_chest08"), Locallanguage.Get("bu_008") }, SetSelectedTabMenu);
        if (defaultIndex != 0)
        {
            tabMenuManager.SelectByIndex(defaultIndex);
        }

        // The listener is added on every enable and removed in OnDisable, so the panel reacts to
        // the server reply only while it is open.
        Messenger<SocietyIconChosenMsg>.AddListener(SocietyChannel.Get(SocietyMsg.SocietyIconChosen), SocietyIconChosenOnHandler);
    }

    void OnDisable()
    {
        Messenger<SocietyIconChosenMsg>.RemoveListener(SocietyChannel.Get(SocietyMsg.SocietyIconChosen), SocietyIconChosenOnHandler);
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    private void BtnChosen_OnClickHandler(GameObject Go)
    {
        //选择该军团徽记，先检查是否拥有
        isBought = false;

       // Looked up before the loop because the purchase branch below uses this row's obtain and
       // money fields.
       GuildIconModel data = CTable<int, GuildIconModel, GuildIconList>.Find(Singleton<SocietyCore>.Instance.icon_id);

        for (int j = 0; j < Singleton<SocietyCore>.Instance.s2CGuildIconList.guild_icon.Count; j++)
        {
            // Compares the selected emblem against each id in the last emblem list received from
            // the server.
            if (Singleton<SocietyCore>.Instance.icon_id == Singleton<SocietyCore>.Instance.s2CGuildIconList.guild_icon[j])
            {
                #region 改变军团徽记
                isBought = true;
               
                NGUITools.SetActive(this.gameObject, false);
                
               


                GuildIconModel data1 = CTable<int, GuildIconModel, GuildIconList>.Find(Singleton<SocietyCore>.Instance.icon_id);

                // When showOrCreate is false, the break at the end of this block leaves the loop
                // before the request below is sent, so only the creation preview changes.
                if (!Singleton<SocietyCore>.Instance.showOrCreate)
                {


                    if (data1.photo_collections == 1)
                    {
                        spr_IconFree.gameObject.SetActive(true);
                        spr_IconPay.gameObject.SetActive(false);
                        spr_No.gameObject.SetActive(false);
                        spr_IconFree.spriteName = data1.icon;
                    }

                    if (data1.photo_collections == 2)
                    {
                        spr_IconFree.gameObject.SetActive(false);
                        spr_IconPay.gameObject.SetActive(true);
                        spr_No.gameObject.SetActive(false);
                        spr_IconPay.spriteName = data1.icon;
                    }
                    break;
                }

                if (Singleton<SocietyCore>.Instance.showOrCreate)
                {
                    if (data1.photo_collections == 1)
                    {
                        spr_IconFreeShow.gameObject.SetActive(true);
                        spr_IconPayShow.gameObject.SetActive(false);
                       
                        spr_IconFreeShow.spriteName = data1.icon;
                    }

                    if (data1.photo_collections == 2)
                    {
                        spr_IconFreeShow.gameObject.SetActive(false);
                        spr_IconPayShow.gameObject.SetActive(true);
                       
                        spr_IconPayShow.spriteName = data1.icon;
                    }
                }
               

                //发送协议
                C2SGuildChooseIcon c2sGuildChooseIcon = new C2SGuildChooseIcon();
                c2sGuildChooseIcon.icon_id = Singleton<SocietyCore>.Instance.icon_id;
                Messenger<C2SGuildChooseIcon>.Invoke(ClientNetEvent.C2SGuildChooseIcon.ToString(), c2sGuildChooseIcon);
                
                #endregion
                break;
            }
        }

        // obtain selects the price type: 0 is free, 1000 means money is compared with gold, and
        // any other value means it is compared with diamonds. For example, money 500 against 300
        // gold shows buyIconTip with code 1.
        if (!isBought)
        {
          //打开消费提示框
            //判断所需货币是否为钱
            if (data.obtain == 0)
            {
                //免费徽记，直接发送协议
                C2SGuildChooseIcon c2sGuildChooseFreeIcon = new C2SGuildChooseIcon();
                c2sGuildChooseFreeIcon.icon_id = Singleton<SocietyCore>.Instance.icon_id;
                Messenger<C2SGuildChooseIcon>.Invoke(ClientNetEvent.C2SGuildChooseIcon.ToString(), c2sGuildChooseFreeIcon);
            }
            else if(data.obtain == 1000)
            {
                //判断金钱是否足够 
                if (data.money > NetData.mPlayerData.mGold)
                {
                    //金币不足
                   
                    buyIconTip.gameObject.SetActive(true);
                    // ChangeData takes 1 on the gold path and 2 on the diamond path, for both
                    // buyIconTip and beSureBuyIcon.
                    buyIconTip.ChangeData(1);
                }
                else
                {
                   //金钱足够
                   
                    beSureBuyIcon.gameObject.SetActive(true);
                    beSureBuyIcon.ChangeData(1);
                }

            }
            else
            {
               //判断钻石是否足够
                if (data.money > NetData.mPlayerData.mDiamond)
                {
                    //钻石不足
                   
                    buyIconTip.gameObject.SetActive(true);
                    buyIconTip.ChangeData(2);
                }
                else
                {
                   //钻石足够
                  
                    beSureBuyIcon.gameObject.SetActive(true);
                    beSureBuyIcon.ChangeData(2);
                }

            }
        
        }

    }

    private void BtnClose_OnClickHandler(GameObject Go)
    {
        NGUITools.SetActive(this.gameObject, false);
    }

    private void SetSelectedTabMenu(int index)
    {
        switch (index)
        {
            case 0:
                // Both tabs use the same steps with different cell sizes and grid offsets: reset
                // the scroll view to its top, rebuild the icons, then reposition.
                grid.cellWidth = 135.5f;
                grid.cellHeight = 135f;

                Vector3 vector = grid.transform.localPosition;
                vector.y = 235f;
                grid.transform.localPosition = vector;
                

                scrollView.transform.localPosition = Vector3.zero;
                scrollView.clipOffset = new Vector2(0f, 0f);

                CreateIcon(0);


                // Destroy in clearIconPay takes effect only at the end of the frame, so Reposition
                // is delayed 0.05 s to let the grid lay out just the new cells.
                SingletonUnity<TimerAction>.Instance.DoAction(0.05f, grid.Reposition);
                
                break;
            case 1:
                grid.cellWidth = 139.5f;
                grid.cellHeight = 174.6f;

               Vector3 vector1 = grid.transform.localPosition;
               vector1.y = 214.4f;
               grid.transform.localPosition = vector1;

               scrollView.transform.localPosition = Vector3.zero;
               scrollView.clipOffset = new Vector2(0f, 0f);

               CreateIcon(1);

               SingletonUnity<TimerAction>.Instance.DoAction(0.05f, grid.Reposition);
                
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Builds cells from a prefab. Tab 0 makes 10 free emblems with ids 1–10, and tab 1 makes 15
    /// paid emblems with ids 11–25. The first cell starts selected. For example, j = 0 gives id 11
    /// with order 1.
    /// </summary>
    private void CreateIcon(int index)
    {
        switch (index)
        {
            case 0:

                // PayIconList is cleared first so that each cell's list index equals its
                // icon_order minus one, which GoIcon.SetSelected relies on.
                clearIconPay();
                //选中徽记ID
                Singleton<SocietyCore>.Instance.icon_id = 0;
                // Resetting icon_order to 0 means the first cell's SetSelected finds no previous
                // cell to deselect; it then sets icon_id and icon_order itself.
                Singleton<SocietyCore>.Instance.icon_order = 0;

                for (int i = 0; i < 10; i++)
                {
                    GoIcon goIcon = Instantiate(goIconFree) as GoIcon;
                    goIcon.transform.parent = grid.transform;
                    goIcon.transform.localScale = Vector3.one;
                    goIcon.gameObject.SetActive(true);
                    // ChangeData stores i + 1 as the cell's order, so cell i sits at
                    // PayIconList[i].
                    goIcon.ChangeData(i + 1,i);

                    if (i == 0)
                    {
                        goIcon.SetSelected(true);
                    }


                    Singleton<SocietyCore>.Instance.PayIconList.Add(goIcon);
                }
               
                break;
            case 1:

                clearIconPay();
                Singleton<SocietyCore>.Instance.icon_id = 0;
                Singleton<SocietyCore>.Instance.icon_order = 0;

                for (int j = 0; j < 15; j++)
                {
                    GoIcon goIcon = Instantiate(goIconBuy) as GoIcon;
                    goIcon.transform.parent = grid.transform;
                    goIcon.transform.localScale = Vector3.one;
                    goIcon.gameObject.SetActive(true);
                    goIcon.ChangeData(j + 11,j);

                       if (j == 0)
                        {
                            goIcon.SetSelected(true);
                        }

                    Singleton<SocietyCore>.Instance.PayIconList.Add(goIcon);
                }
               
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Destroys every cell from the current tab and empties the shared list.
    /// </summary>
    private void clearIconPay()
    {
        for (int i = 0; i < Singleton<SocietyCore>.Instance.PayIconList.Count;i++ )
        {
            // Cells destroyed elsewhere compare equal to null in Unity, so they are skipped.
            if (null != Singleton<SocietyCore>.Instance.PayIconList[i])
            {
                Destroy(Singleton<SocietyCore>.Instance.PayIconList[i].gameObject);
            }
        }

        Singleton<SocietyCore>.Instance.PayIconList.Clear();
    }



    /// <summary>
    /// Handles the server's confirmation of an emblem choice. The chosen id is read from
    /// SocietyCore.s2CGuildChooseIcon rather than from the message argument.
    /// </summary>
    private void SocietyIconChosenOnHandler(SocietyIconChosenMsg societyIconChosenMsg)
    {
        NGUITools.SetActive(this.gameObject, false);
        
        GuildIconModel data = CTable<int, GuildIconModel, GuildIconList>.Find(Singleton<SocietyCore>.Instance.s2CGuildChooseIcon.icon_id);
        // When showOrCreate is false, guildInfo may not exist yet, so one is created to hold the
        // icon. The show path assumes guildInfo is already set.
        if (!Singleton<SocietyCore>.Instance.showOrCreate)
        {
            //修改军团徽记，发送成功
            if (Singleton<SocietyCore>.Instance.guildInfo != null)
            {
                Singleton<SocietyCore>.Instance.guildInfo.guild_icon = Singleton<SocietyCore>.Instance.s2CGuildChooseIcon.icon_id;
            }
            else
            {
                Singleton<SocietyCore>.Instance.guildInfo = new GuildInfo();
                Singleton<SocietyCore>.Instance.guildInfo.guild_icon = Singleton<SocietyCore>.Instance.s2CGuildChooseIcon.icon_id;
            }

            // photo_collections 1 uses the free-emblem sprite and 2 uses the paid one. Other
            // values leave the sprites unchanged.
            if (data.photo_collections == 1)
            {
                spr_IconFree.gameObject.SetActive(true);
                spr_IconPay.gameObject.SetActive(false);
                spr_No.gameObject.SetActive(false);
                spr_IconFree.spriteName = data.icon;
            }

            if (data.photo_collections == 2)
            {
                spr_IconFree.gameObject.SetActive(false);
                spr_IconPay.gameObject.SetActive(true);
                spr_No.gameObject.SetActive(false);
                spr_IconPay.spriteName = data.icon;
            }
        }
        else
        {
            Singleton<SocietyCore>.Instance.guildInfo.guild_icon = Singleton<SocietyCore>.Instance.s2CGuildChooseIcon.icon_id;
            if (data.photo_collections == 1)
            {
                spr_IconFreeShow.gameObject.SetActive(true);
                spr_IconPayShow.gameObject.SetActive(false);
                
                spr_IconFreeShow.spriteName = data.icon;
            }

            if (data.photo_collections == 2)
            {
                spr_IconFreeShow.gameObject.SetActive(false);
                spr_IconPayShow.gameObject.SetActive(true);
                
                spr_IconPayShow.spriteName = data.icon;
            }
        }
        
       
    }

}
