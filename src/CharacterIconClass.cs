/*
 * Builds one collapsible section of icon choices. SetData fills a grid with one item per base head
 * row (type 0) or per owned hero (type 1), sets the title and stretches the backgrounds to fit.
 * Clicking the header toggles the section between expanded and collapsed, flips the arrow and
 * broadcasts the section type. Clicking an item raises a change-icon request carrying the base
 * head id or the hero id. OnDisable destroys every created item, so SetData must run again after
 * re-enabling.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.question;

/// <summary>
/// 玩家界面更换头像类
/// </summary>
public class CharacterIconClass : MonoBehaviour
{
    #region 变量
    public UISprite sanjiaoPic;

    public UILabel typeName;

    public UISprite bgBlue;
    public UISprite bgWhite;

    public Transform taskInfoContent;

    public GameObject headPic;

    private int _type;

    private float ratation = 0f;

    /// <summary>
    /// Starts as down, which the first header click treats as expanded and collapses.
    /// </summary>
    private CharacterIconClass.TaskContentState CurrentState = TaskContentState.down;
    #endregion

    private string[] titleName = new string[] { "sy_player_25", "sy_player_26" };

    private List<CharaIconItemScript> iconList = new List<CharaIconItemScript>();

    public UIGrid itemParent;

    void Start()
    {
        UIEventListener.Get(headPic).onClick = OnClickHandler;
    }

    void OnClickHandler(GameObject aa)
    {
        Click();
    }


    ///<summary>
    ///设置数据
    /// </summary>
    public void SetData(int type)
    {
        _type = type;
        // type indexes titleName, so only 0 and 1 have a title.
        typeName.text = Locallanguage.Get(titleName[type]);
        if (type == 0)
        {
            var list = CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.list;

            for (int i = 0; i < list.Count; i++)
            {
                CharaIconItemScript itemscript = Singleton<HudLoader>.Instance.Load<CharaIconItemScript>("Character/CharacterIconItem");
                itemscript.transform.parent = itemParent.transform;
                itemscript.transform.localPosition = Vector3.one;
                itemscript.transform.localScale = Vector3.one;
                itemscript.IconItemOnClickHandler = IconItemOnClickHandler;
                itemscript.InitBaseHead(list[i]);

                iconList.Add(itemscript);
            }
        }
        else if (type == 1)
        {
            foreach (var heroModel in NetData.mHeroInfoList)
            {
                CharaIconItemScript itemscript = Singleton<HudLoader>.Instance.Load<CharaIconItemScript>("Character/CharacterIconItem");
                itemscript.transform.parent = itemParent.transform;
                itemscript.transform.localPosition = Vector3.one;
                itemscript.transform.localScale = Vector3.one;
                itemscript.IconItemOnClickHandler = IconItemOnClickHandler;
                itemscript.Init(heroModel);

                iconList.Add(itemscript);
            }
        }

        // The grid is laid out first, so the last item's position read below is final.
        itemParent.Reposition();

        CharaIconItemScript lastItem = iconList[iconList.Count - 1];
        int ss;
        // The extra height is the distance down to the last item plus 115: a last item at y = -230
        // adds 345 to both backgrounds.
        ss = (int)(-lastItem.transform.localPosition.y + 115);

        bgBlue.height = bgBlue.height + ss;
        bgWhite.height = bgWhite.height + ss;
        bgWhite.transform.localScale = bgBlue.transform.localScale = new Vector3(1, 1, 1);
    }

    void SetTaskContentState(TaskContentState state)
    {
        // Acts on the state passed in and stores the opposite one. up restores scale 1 and records
        // down; down squashes Y to 0, hiding the backgrounds and content, and records up.
        switch (state)
        {
            case TaskContentState.up:
                CurrentState = TaskContentState.down;

                bgWhite.transform.localScale = bgBlue.transform.localScale = new Vector3(1, 1, 1);
                taskInfoContent.transform.localScale = new Vector3(1, 1, 1);

                break;

            case TaskContentState.down:
                CurrentState = TaskContentState.up;

                bgWhite.transform.localScale = bgBlue.transform.localScale = new Vector3(1, 0, 1);

                taskInfoContent.transform.localScale = new Vector3(1, 0, 1);

                break;
        }
    }

    private void Click()
    {
        // Each click adds 180 degrees, flipping the arrow; the angle keeps growing and is never
        // wrapped.
        ratation = ratation + 180;
        sanjiaoPic.transform.localRotation = Quaternion.Euler(0, 0, ratation);
        SetTaskContentState(CurrentState);

        Messenger<int>.Invoke("CharaIconItemClick", _type);
    }

    private void IconItemOnClickHandler(CharaIconItemScript itemScript)
    {
        C2SChangeIcon iconMsg = new C2SChangeIcon();

        // A positive baseHeadId marks a base head item; otherwise the hero id from core is used.
        if (itemScript.baseHeadId > 0)
            iconMsg.icon_id = itemScript.baseHeadId;
        else
            iconMsg.icon_id = itemScript.core.heroModel.id;

        // Raised as a Messenger event keyed by the C2SChangeIcon name, not sent over the network
        // here.
        Messenger<C2SChangeIcon>.Invoke(ClientNetEvent.C2SChangeIcon.ToString(), iconMsg);

    }

    private void OnDisable()
    {
        for (int i = 0; i < iconList.Count; i++)
        {
            Destroy(iconList[i].gameObject);
        }

        iconList.Clear();
    }

    public enum TaskContentState
    {
        up,
        down
    }
}
