/*
 * Lets the player write a guild mail and shows how many of the 3 sends remain, using the shared
 * SocietyCore.send_mail_cnt. Ok checks that the title and content are filled in, then raises a
 * C2SGuildSendMail client event; the panel stays open until a SocietySendMail message arrives, and
 * it listens for that message only while enabled. That reply clears both inputs, raises the shared
 * count up to 3 and hides the panel, as close and cancel also do, each re-activating
 * inputShowTheSociety.
 */
using UnityEngine;
using game.module.guild;

public class SocietyMailPanel : MonoBehaviour
{
    public GameObject Btn_Close;

    public GameObject Btn_Ok;

    public GameObject Btn_Cancel;

    public UILabel Lbl_Times;

    public UILabel Lbl_Title;

    public UIInput InputTitle;

    public UIInput InputContent;

    public UILabel Lbl_InputTitle;

    public GameObject ShowTheSociety;

    public UIInput inputShowTheSociety;

    void Start()
    {
        UIEventListener.Get(Btn_Close.gameObject).onClick = BtnClose_OnClickHandler;
        UIEventListener.Get(Btn_Ok.gameObject).onClick = BtnOk_OnClickHandler;
        UIEventListener.Get(Btn_Cancel.gameObject).onClick = BtnCancel_OnClickHandler;
    }

    void OnEnable()
    {
        Messenger<SocietySendMailMsg>.AddListener(SocietyChannel.Get(SocietyMsg.SocietySendMail), SocietySendMailOnHandler);

        // SetShow runs at once, while the label layout in InitChatInput waits 0.05 seconds through
        // TimerAction.
        SingletonUnity<TimerAction>.Instance.DoAction(0.05f, InitChatInput);
        SetShow();
    }

    void OnDisable()
    {
        Messenger<SocietySendMailMsg>.RemoveListener(SocietyChannel.Get(SocietyMsg.SocietySendMail), SocietySendMailOnHandler);
    }


    void Update()
    {

    }

    void InitChatInput()
    {
        // Puts the input label 5 units right of the title so that both fill 485 together: a title
        // 120 wide puts the input at x+125 with width 365.
        Lbl_InputTitle.transform.localPosition = Lbl_Title.transform.localPosition + new Vector3(Lbl_Title.width + 5, 0f, 0f);
        Lbl_InputTitle.width = 485 - Lbl_Title.width;
    }

    void SetShow()
    {
        // 3 is the send cap: a count of 1 shows 2 in the first color tag; at 3 or more the second
        // tag is used with 3 minus the count.
        if (Singleton<SocietyCore>.Instance.send_mail_cnt < 3)
        {
            Lbl_Times.text = Locallanguage.GetFormat("Guild_092", "[00FF00]" + (3 - Singleton<SocietyCore>.Instance.send_mail_cnt) + "[-]"); ;
        }
        else
        {
            Lbl_Times.text = Locallanguage.GetFormat("Guild_092", "[d20000]" + (3 - Singleton<SocietyCore>.Instance.send_mail_cnt) + "[-]"); ;
        }
        // Turning ShowTheSociety off and on again makes Unity run its OnDisable and OnEnable
        // again.
        ShowTheSociety.SetActive(false);
        ShowTheSociety.SetActive(true);
    }

    #region 按钮事件
    void BtnClose_OnClickHandler(GameObject obj)
    {
        NGUITools.SetActive(this.gameObject, false);
        inputShowTheSociety.gameObject.SetActive(true);
    }

    void BtnOk_OnClickHandler(GameObject obj)
    {
        // The title is checked first, so when both inputs are empty only the title tip shows.
        if (InputTitle.value == string.Empty)
        {

            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("Guild_089"));
        }
        else if (InputContent.value == string.Empty)
        {

            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("Guild_090"));
        }
        else
        {
            game.module.guild.C2SGuildSendMail tmpC2SGuildSendMail = new game.module.guild.C2SGuildSendMail();

            tmpC2SGuildSendMail.title = InputTitle.value;
            tmpC2SGuildSendMail.content = InputContent.value;

            Messenger<game.module.guild.C2SGuildSendMail>.Invoke(ClientNetEvent.C2SGuildSendMail.ToString(), tmpC2SGuildSendMail);
        }
    }

    void BtnCancel_OnClickHandler(GameObject obj)
    {
        NGUITools.SetActive(this.gameObject, false);
        inputShowTheSociety.gameObject.SetActive(true);
    }
    #endregion

    #region 接收消息
    void SocietySendMailOnHandler(SocietySendMailMsg societySendMailMsg)
    {
        InputContent.value = string.Empty;
        InputTitle.value = string.Empty;
        // The count only goes up while it is below 3, so this handler never lifts it past the cap.
        if (Singleton<SocietyCore>.Instance.send_mail_cnt < 3)
        {
            Singleton<SocietyCore>.Instance.send_mail_cnt++;
        }
        NGUITools.SetActive(this.gameObject, false);
        inputShowTheSociety.gameObject.SetActive(true);
    }
    #endregion
}
