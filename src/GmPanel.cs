/*
 * Debug command panel. Send splits the input into lines: each line that matches a local command is
 * handled on the client, and any other line is sent to the server as a C2SGmCmd message. Local
 * commands switch the game state, toggle the guide or the sound, or expand an "All" command into
 * one server command per hero or per bag item, scheduled through TimerInterval. The panel also
 * steps Time.timeScale by whole units within 1 to 5, and a test button calls
 * FunctionNoticePanel.Show four times.
 */
using System;
using game.module.equip;
using game.module.question;
using UnityEngine;
using Random = UnityEngine.Random;

//客户端GM处理
public class GmPanel : BasePanelScript
{
    public UILabel lbl_ContentInput;
    public GameObject objSend;
    public GameObject objClose;
    public UIButton Btn_TimeUp;
    public UIButton Btn_TimeDown;
    public UILabel Lab_TimeScale;
    public UIButton Btn_Test;

    public override void OnBaseStart()
    {
        // Button handlers are bound once at base start, while OnBaseEnable refreshes the
        // time-scale label each time the panel is shown.
        base.OnBaseStart();
        UIEventListener.Get(objSend).onClick = OnClick_Send;
        UIEventListener.Get(objClose).onClick = OnClick_Close;
        UIEventListener.Get(Btn_TimeUp.gameObject).onClick = OnClickUpTimeScale;
        UIEventListener.Get(Btn_TimeDown.gameObject).onClick = OnClickDownTimeScale;
        UIEventListener.Get(Btn_Test.gameObject).onClick = OnBtnTestClickHandler;
    }

    /// <summary>
    /// 加速 x1.0
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickUpTimeScale(GameObject obj)
    {
        // The clamp in UpdateLabTimeScale caps the result, so 5 + 1 = 6 is set back to 5.
        Time.timeScale++;
        UpdateLabTimeScale();
    }

    /// <summary>
    /// 减速 x1.0
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickDownTimeScale(GameObject obj)
    {
        // Stepping down from 1 gives 0, which UpdateLabTimeScale resets to 1, so these buttons
        // never bring the scale below 1.
        Time.timeScale--;
        UpdateLabTimeScale();
    }

    public override void OnBaseEnable()
    {
        base.OnBaseEnable();
        UpdateLabTimeScale();
    }

    private void UpdateLabTimeScale()
    {
        // Values at or below 0 jump to 1 and values at or above 5 become 5. A fractional value
        // inside that range is left as it is.
        if (Time.timeScale <= 0)
        {
            Time.timeScale = 1;
        }
        else if (Time.timeScale >= 5)
        {
            Time.timeScale = 5;
        }
        Lab_TimeScale.text = string.Empty + Time.timeScale;
    }


    /// <summary>
    /// 左边按钮测试
    /// </summary>
    /// <param name="go"></param>
    private void OnBtnTestClickHandler(GameObject go)
    {
        // Four calls in a row with fixed argument pairs, all of the UnclockFunctionContent type.
        FunctionNoticePanel.Instance.Show(1, 2, FunctionNoticeType.UnclockFunctionContent);
        FunctionNoticePanel.Instance.Show(3, 4, FunctionNoticeType.UnclockFunctionContent);
        FunctionNoticePanel.Instance.Show(5, 6, FunctionNoticeType.UnclockFunctionContent);
        FunctionNoticePanel.Instance.Show(7, 8, FunctionNoticeType.UnclockFunctionContent);
    }

    /// <summary>
    /// 发送.
    /// </summary>
    /// <param name="obj"></param>
    public void OnClick_Send(GameObject obj)
    {
        // Empty input does nothing, and the text is kept.
        if (lbl_ContentInput.text.Length > 0)
        {
            string[] infoList = lbl_ContentInput.text.Split('\n');
            for (int i = 0; i < infoList.Length; i++)
            {
                //处理客户端本地Gm
                if(IsLocalGM(infoList[i])){
                    continue;
                }

                Debug.Log(infoList[i]);
                Messenger<string>.Invoke(ClientNetEvent.C2SGmCmd.ToString(), infoList[i]);
            }
            // The input is cleared only after every line has been handled or sent.
            lbl_ContentInput.text = string.Empty;
        }
    }

    /// <summary>
    /// 关闭..
    /// </summary>
    /// <param name="obj"></param>
    public void OnClick_Close(GameObject obj)
    {
        UIManager.mInstance.Close(HudType.GmPanel, PanelCloseType.None);
    }
    /// <summary>
    /// 处理客户端本地Gm
    /// </summary>
    /// <param name="info"></param>
    private bool IsLocalGM(string info)
    {
        // Matching uses Contains in this order, so the order matters. "removehero All" must be
        // tested before "hero All" because it contains it, and "sellItem All" before "sellItem ".
        if (info.Contains("module@"))
        {
            // The value is the text after the last '@', so "module@Lobby" gives "Lobby". A name
            // that is not a PartType makes Enum.Parse throw, and nothing in this method catches
            // it.
            string[] array = info.Split('@');
            string module = array[array.Length - 1];
            PartType partType = (PartType)Enum.Parse(typeof(PartType), module);
            Singleton<GameStatus>.Instance.Go(partType);
            return true;
        }
        else if (info.Contains("guide@"))
        {
            string[] array = info.Split('@');
            string module = array[array.Length - 1];
            // Only the exact text "true" sets CloseGuide to true; any other value sets it to
            // false.
            SingletonUnity<GameManager>.Instance.CloseGuide = module == "true" ? true : false;
            return true;
        }
        else if (info.Contains("music@"))
        {
            string[] array = info.Split('@');
            string module = array[array.Length - 1];
            // Only the exact text "true" turns music and sound on; any other value turns both off.
            if (module == "true")
            {
                SoundManager.Instance.OpenMusic();
                SoundManager.Instance.OpenSound();
            }
            else
            {
                SoundManager.Instance.CloseMusic();
                SoundManager.Instance.CloseSound();
            }
            return true;
        }
        else if (info.Contains("removehero All"))
        {
            // The remove command goes through the same per-hero expansion as the exp, star and
            // quality commands.
            BatchSetHero(info);

            return true;
        }
        else if (info.Contains("hero All"))
        {
            BatchAddHero();
            return true;
        }
        else if (info.Contains("heroExp All"))
        {
            BatchSetHero(info);
            return true;
        }
        else if (info.Contains("heroStar All"))
        {
            BatchSetHero(info);
            return true;
        }
        else if (info.Contains("heroQuality All"))
        {
            BatchSetHero(info);
            return true;
        }
        else if (info.Contains("sellItem All"))
        {
            BatchSetItem(info);
            return true;
        }
        else if (info.Contains("sellItem "))
        {
            // Without "All", the command itself lists the item ids to sell, and BatchSetItem
            // filters the bag against it.
            BatchSetItem(info, false);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 添加英雄
    /// </summary>
    private void BatchAddHero()
    {
    }

    private void BatchSetHero(string sign)
    {
        // Each hero gets its own timer keyed by its template id, and the loop index is passed as
        // the timer argument.
        for (int i = NetData.mHeroInfoList.Count - 1; i >= 0; i--)
        {
            int heroId = NetData.mHeroInfoList[i].template_id;
            // Every "All" in the command is replaced with the hero's template id. For example,
            // "heroStar All" becomes "heroStar 1005" for hero 1005.
            string heroGm = sign.Replace("All", string.Empty + heroId);
            Singleton<TimerInterval>.Instance.Add("BatchSetHero" + heroId, SendHeroGmHandler, new ActionParamer(heroGm), i, 0, 1);
        }
    }

    private void RefreshHeroListHandler()
    {
    }

    private void SendHeroGmHandler(ActionParamer paramer)
    {
        string heroGm = (string)paramer.paramers[0];
        Debug.Log("==>GM:" + heroGm);
        // Each per-hero command is followed by a hero-list request to the server.
        Messenger<string>.Invoke(ClientNetEvent.C2SGmCmd.ToString(), heroGm);

        Messenger<game.module.equip.C2SListHero>.Invoke(ClientNetEvent.C2SListHero.ToString(), new game.module.equip.C2SListHero());

        // Clearing the shared key before adding it again keeps one pending refresh timer, not one
        // per hero sent.
        Singleton<TimerInterval>.Instance.Clear("BatchSetHero_RefreshHeroList");
        Singleton<TimerInterval>.Instance.Add("BatchSetHero_RefreshHeroList", () =>
       {
           Messenger.Invoke(MainChannel.Get("HeroMemberChanged"));
       }, 0, 1, 1);
    }

    /// <summary>
    /// /// 卖掉所有的物品..
    /// </summary>
    /// <param name="sign">Sign.</param>
    /// <param name="isAll">If set to <c>true</c> is all.</param>
    /// 
    private void BatchSetItem(string sign, bool isAll = true)
    {
        for (int i = 0; i < NetData.mPlayerData.list_Bags.Count; i++)
        {
            int itemId = NetData.mPlayerData.list_Bags[i].template_id;
            int itemCount = NetData.mPlayerData.list_Bags[i].count;
            // Filtering is by substring, so "sellItem 101" matches items with ids 1, 10 and 101,
            // since the command text contains all three.
            if (!isAll && !sign.Contains(itemId + string.Empty))
            {
                continue;
            }
            // The spacing uses the bag index i, so skipped items still take up their 0.25 step.
            Singleton<TimerInterval>.Instance.Add("BatchSetItem" + itemId, ItemSellHandler, new ActionParamer(itemId, itemCount), 0.25f * i, 0, 1);
        }
    }

    private void ItemSellHandler(ActionParamer paramer)
    {
        // Parameters are read back in the order BatchSetItem packed them: id first, then the whole
        // stack count.
        int itemId = (int)paramer.paramers[0];
        int itemCount = (int)paramer.paramers[1];
        Singleton<ItemsCore>.Instance.ItemSellHandler(itemId, itemCount);
    }
}
