/*
 * A guild rename popup. OK checks the input, the player's diamonds and the current name before
 * sending a C2SGuildChangeName request. A SocietyChangeName message then copies the new name from
 * SocietyCore.s2CGuildChangeName into guildInfo and into the info label, and closes the popup. The
 * diamond label is recolored on every enable.
 */
using UnityEngine;

public class ChangeNameTip : MonoBehaviour
{
    public UIInput Input;
    public UIButton Btn_OK;
    public UILabel Lbl_Name;

    public BugIconTip BuyDiamondTip;

    public GameObject maskSprite;
    public SocietyInfoPart societyInfoPart;
    public UILabel Lbl_NameInfoPart;
    public GameObject ShowTheSociety;

    public UILabel Lbl_Diamond;

    void OnEnable()
    {
        Messenger<SocietyChangeNameMsg>.AddListener(SocietyChannel.Get(SocietyMsg.SocietyChangeName), SocietyChangeNameOnHandler);
        // The color is set only on enable, so a diamond change while the popup stays open is not
        // reflected.
        SetLblShow();
    }
    void Start()
    {
        UIEventListener.Get(Btn_OK.gameObject).onClick = BtnOK_OnClickHandler;
        UIEventListener.Get(maskSprite).onClick = BtnClose_OnClickHandler;
    }

    void Update()
    {

    }

    public void RecieveData(string name)
    {
        Lbl_Name.text = name;
        // Turning ShowTheSociety off and then on makes Unity run its OnDisable and OnEnable again,
        // which forces it to refresh.
        this.ShowTheSociety.SetActive(false);
        this.ShowTheSociety.SetActive(true);
    }

    void SetLblShow()
    {
        // 400 diamonds is the threshold used here and in the OK check. For example, 399 diamonds
        // shows red and 400 shows white.
        if (NetData.mPlayerData.mDiamond < 400)
        {
            Lbl_Diamond.color = new Color(1, 0, 0);
        }
        else
        {
            Lbl_Diamond.color = new Color(1, 1, 1);
        }
    }

    void OnDisable()
    {
        Messenger<SocietyChangeNameMsg>.RemoveListener(SocietyChannel.Get(SocietyMsg.SocietyChangeName), SocietyChangeNameOnHandler);
    }

    void BtnOK_OnClickHandler(GameObject obj)
    {
        // Names must be 1 to 14 characters; an empty or 15-character name only shows a tip.
        if (Input.value == null || Input.value.Length < 1 || Input.value.Length > 14)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("Guild_020"));
        }
        else if (NetData.mPlayerData.mDiamond < 400)
        {
            // A short balance opens the diamond tip with index 2 instead of sending the request.
            BuyDiamondTip.gameObject.SetActive(true);
            BuyDiamondTip.ChangeData(2);
        }
        else if (Input.value == Singleton<SocietyCore>.Instance.guildInfo.guild_name)
        {
            // Resubmitting the current guild name is rejected locally.
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("2136"));
        }
        else
        {
            game.module.guild.C2SGuildChangeName tempInCS = new game.module.guild.C2SGuildChangeName();
            tempInCS.guild_name = Input.value;
            Messenger<game.module.guild.C2SGuildChangeName>.Invoke(ClientNetEvent.C2SGuildChangeName.ToString(), tempInCS);
        }
    }

    void BtnClose_OnClickHandler(GameObject obj)
    {
        NGUITools.SetActive(this.gameObject, false);
    }

    void SocietyChangeNameOnHandler(SocietyChangeNameMsg societyChangeNameMsg)
    {
        // This reads guildInfo without a null check, so it relies on guildInfo having been set
        // before a rename.
        Singleton<SocietyCore>.Instance.guildInfo.guild_name = Singleton<SocietyCore>.Instance.s2CGuildChangeName.guild_name;
        //关闭
        NGUITools.SetActive(gameObject, false);

        Lbl_NameInfoPart.text = Singleton<SocietyCore>.Instance.s2CGuildChangeName.guild_name;
    }
}
