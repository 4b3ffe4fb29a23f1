/*
 * Renders one chat message row. A caller invokes Init with the channel and message. Init sizes the
 * content label, works out the width of the clickable name strip, formats the send time relative
 * to today and moves the divider and time label by the row's Height. It then schedules SetInfo,
 * which fills in the head, frame, level and own-message colours and sizes the name collider. Start
 * sends clicks on the name strip and head frame to HeadClickHandler, and sends a press on the
 * content to a copy of strContent.
 */
using UnityEngine;
using game.module.question;
using System;

public class ChatItemScript : MonoBehaviour
{
    public string strContent { get; set; }
   
    public UISprite spr_Icon;
    public UISprite spr_Head;
    public UILabel Lbl_Level;
    public UILabel lbl_Content;

    public UILabel lbl_Time;
    public UISprite spr_ChatLine;
    public GameObject ClickPrivate;
    private S2CChatPush s2CChatPush;
    public UISprite Spr_GaoLiang;
    public UILabel lbl_UnionPosition;

    public DateTime nowTime;
    public Callback<ChatItemScript> HeadClickHandler;
    private float length = 0;

    /// <summary>
    /// The content label height plus 40, so a 60-pixel label gives 100. It is only meaningful after
    /// the content text is set.
    /// </summary>
    public float Height
    {
        get {
            return lbl_Content.height + 40;
        }
    }

    public S2CChatPush S2CChatPush
    {
        get
        {
            return s2CChatPush;
        }
    }

    void OnEnable()
    {
    }

    void Start()
    {
        UIEventListener.Get(ClickPrivate).onClick = ClickPrivateOnClickHandler;
        UIEventListener.Get(spr_Icon.gameObject).onClick = ClickPrivateOnClickHandler;

        UIEventListener.Get(lbl_Content.gameObject).onPress = OnPress_Handler;
    }

    void Update()
    {
        
    }
    /// <summary>
    /// Copies on press-down, not on release. Init does not set strContent, so the caller must fill
    /// it for the copy to carry the message.
    /// </summary>
    public void OnPress_Handler(GameObject target, bool ispress)
    {
        if (null == target)
            return;
        if (ispress)
        {
            DranenorUtil.copyTextToClipboard(strContent);
            Singleton<SystemTipsManager>.Instance.FloatTip("内容已复制到剪切板", isSmallLab: true);
        }
    }

    EChannelState m_ChannelState;
    public void Init(EChannelState channelState, string text, S2CChatPush msg)
    {
        s2CChatPush = msg;
        m_ChannelState = channelState;

        // Each channel sets the content width and computes length, the name strip width that
        // SetInfo uses: 34, plus a per-character width times the name length, plus 4. A
        // 5-character public name gives 34 + 70 + 4 = 108. System leaves length unchanged.
        switch (channelState)
        {
            case EChannelState.Public:
                lbl_Content.width = 570;
                lbl_UnionPosition.gameObject.SetActive(false);
                length = (18 + 4 + 12) + msg.sender_name.Length * 14f + 4;
                break;
            case EChannelState.Private:
                lbl_Content.width = 570;
                lbl_UnionPosition.gameObject.SetActive(false);
                // If the local player sent the message, the receiver's name is measured at 18 per
                // character; otherwise the sender's name is measured at 16.
                if (msg.sender_uid == NetData.mPlayerData.mID)
                {
                    length = (18 + 4 + 12) + msg.receiver_name.Length * 18 + 4;
                }
                else
                {
                    length = (18 + 4 + 12) + msg.sender_name.Length * 16 + 4;
                }

                break;
            case EChannelState.Team:
                lbl_Content.width = 530;
                lbl_UnionPosition.gameObject.SetActive(true);
                length = (18 + 4 + 12) + msg.sender_name.Length * 14f + 4;
                
                // Ranks 1 and 2 show localized titles and rank 3 hides the label. Any other rank
                // leaves the label visible with its previous text.
                switch (s2CChatPush.guild_rank)
                {
                    case 1:
                        // 会员
                        lbl_UnionPosition.text = Locallanguage.Get("Guild_036");
                        break;
                    case 2:
                        //会长
                        lbl_UnionPosition.text = Locallanguage.Get("co_034");
                        break;
                    case 3:
                       // 无
                        lbl_UnionPosition.gameObject.SetActive(false);
                        break;
                }
                break;
            case EChannelState.System:
                lbl_Content.width = 570;
                lbl_UnionPosition.gameObject.SetActive(false);
                break;
        }

        lbl_Content.text = text;

        DateTime dtStart =
          TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

        // Appending seven zeros multiplies the seconds timestamp by 10,000,000, turning it into
        // 100-nanosecond TimeSpan ticks. For example, 60 becomes 600000000 ticks, one minute after
        // the epoch.
        long lTime = long.Parse(s2CChatPush.timestamp.ToString() + "0000000");

        var toNow = new System.TimeSpan(lTime);
        nowTime = dtStart.Add(toNow);

        var todayTime = System.DateTime.Now;

        string strHour = nowTime.Hour < 10 ? "0" + nowTime.Hour : nowTime.Hour.ToString();
        string strMinute = nowTime.Minute < 10 ? "0" + nowTime.Minute : nowTime.Minute.ToString();

        // Counts every month as 30 days. Today 10 June against a message from 25 May gives (0 * 12
        // + 1) * 30 + 10 - 25 = 15.
        int dayGap = ((todayTime.Year - nowTime.Year) * 12 + todayTime.Month - nowTime.Month) * 30 + todayTime.Day - nowTime.Day;

        // A gap of 0 shows HH:mm and 1 shows co_053. From 2 to 29 the day count is formatted, 30
        // to 59 shows co_070, and 60 or more shows whole 30-day spans, so 95 gives 3.
        if (dayGap == 0)
            lbl_Time.text = strHour + ":" + strMinute;
        else if (dayGap == 1)
            lbl_Time.text = Locallanguage.Get("co_053");
        else if (dayGap < 30)
            lbl_Time.text = Locallanguage.GetFormat("co_072", dayGap);
        else if (dayGap < 60)
            lbl_Time.text = Locallanguage.Get("co_070");
        else
            lbl_Time.text = Locallanguage.GetFormat("co_071", dayGap / 30);

        // These shifts subtract from the current positions, so each Init call moves the items
        // again. With Height 100 the divider drops by 103 and the time label by 25 less than
        // Height.
        spr_ChatLine.transform.localPosition -= new Vector3(0, Height + 3, 0);
        lbl_Time.transform.localPosition -= new Vector3(0, Height - 25, 0);


        NGUITools.UpdateWidgetCollider(gameObject);
        // SetInfo runs 0.05 seconds later through TimerAction, so the sprites, level, colours and
        // collider are filled after Init returns.
        SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetInfo);
    }

    void SetInfo()
    {
        // 头像
        HeroModel headmodel = CTable<int, HeroModel, HeroList>.Find(s2CChatPush.icon);
        // Uses the hero table's icon when it is not null; otherwise it uses the head-circle
        // table's iconName for the same id. Either name gets a C prefix.
        if (headmodel.icon != null)
        {
            spr_Head.spriteName = "C" + headmodel.icon;
        }
        else
        {
            spr_Head.spriteName = "C" + CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(s2CChatPush.icon).iconName; 
        }
        // 头像框
        spr_Icon.spriteName = CTable<int, HeadFrameModel, HeadFrameList>.Find(s2CChatPush.head_frame_id).icon_name;
        Lbl_Level.text = s2CChatPush.level.ToString();
        // Own messages get blue text and a visible highlight sprite that is Height + 5 wide; other
        // messages get white time text and no highlight.
        if(s2CChatPush.sender_uid == NetData.mPlayerData.mID ){
            lbl_Time.color = new Color(148f/255f,209f/255f,1);
			lbl_UnionPosition.color = new Color(148f/255f,209f/255f,1);
            Spr_GaoLiang.gameObject.SetActive(true);

            Spr_GaoLiang.width = (int)Height + 5;
        }
        else {
            lbl_Time.color = Color.white;
			lbl_UnionPosition.color = new Color(54f/255f,95f/255f,145f/255f);
          
            Spr_GaoLiang.gameObject.SetActive(false);
        }

        // The name collider is length by 40, centred at length / 2 - 17, so 108 gives a centre x
        // of 37.
        BoxCollider boxCollider = ClickPrivate.GetComponent<BoxCollider>();
        boxCollider.size = new Vector3(length, 40, 0);
        boxCollider.center = new Vector3(length / 2 - 34 / 2, 0, 0);
    }

    


    private void ClickPrivateOnClickHandler(GameObject obj)
    {
        if (HeadClickHandler != null)
            HeadClickHandler(this);
    }

}
