/*
 * Runs the guild creation form. On enable it shows the chosen emblem or a placeholder, clears the
 * name input, and colours the diamond cost red when the player cannot afford it. The emblem button
 * asks the server for the emblem list. A SocietyIconBought message opens the emblem picker in
 * creation mode. The create button checks the name length and sends C2SGuildCreate. The success
 * message swaps this form for the success tip.
 */
using UnityEngine;

public class CreateSociety : MonoBehaviour
{
    public UISprite Spr_IconFree;
    public UISprite Spr_IconPay;
    public UISprite Spr_No;

    public UIButton btn_ChooseIcon;
    public UIButton btn_ForeStep;
    public UIButton btn_CreateSociety;
    public GameObject createSociety;
    public GameObject joinTheSociety;
    public GameObject chosenIcon;
    public GameObject createSuccessTip;

    public UIInput input;

    public UILabel lb_Money;

	// Use this for initialization
	void Start () 
    {

        UIEventListener.Get(btn_ChooseIcon.gameObject).onClick = BtnChooseIcon_OnClickHandler;
        UIEventListener.Get(btn_ForeStep.gameObject).onClick = BtnForeStep_OnClickHandler;
        UIEventListener.Get(btn_CreateSociety.gameObject).onClick = BtnCreateSociety_OnClickHandler;
	}

    void OnEnable()
    {
        // The create-success listener is removed only inside its own handler, so it is not removed
        // on disable.
        Messenger<SocietyCreateSuccessMsg>.AddListener(SocietyChannel.Get(SocietyMsg.SocietyCreateSuccess), SocietyCreateSuccessOnHandler);
        Messenger<SocietyIconBoughtMsg>.AddListener(SocietyChannel.Get(SocietyMsg.SocietyIconBought), SocietyIconBoughtOnHandler);

        SetIcon();
        SetMoneyColor();
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnDisable()
    {
        Messenger<SocietyIconBoughtMsg>.RemoveListener(SocietyChannel.Get(SocietyMsg.SocietyIconBought), SocietyIconBoughtOnHandler);
    }

    /// <summary>
    /// Parses the cost label as an integer and compares it with diamonds; int.Parse throws if the
    /// label text is not a number. An affordable cost is shown in green.
    /// </summary>
    private void SetMoneyColor()
    {
        if (NetData.mPlayerData.mDiamond < int.Parse(lb_Money.text))
        {
            lb_Money.color = Color.red;
        }
        else
        {
            lb_Money.color = new Color(1 / 255f, 144 / 255f, 14 / 255f);
        }
    }

    private void SetIcon()
    {
        //未选择过徽记时
        if (Singleton<SocietyCore>.Instance.guildInfo == null || Singleton<SocietyCore>.Instance.guildInfo.guild_icon == 0)
        {
            Spr_IconFree.gameObject.SetActive(false);
            Spr_IconPay.gameObject.SetActive(false);
            Spr_No.gameObject.SetActive(true);
        }
        else
        {
            GuildIconModel data = CTable<int, GuildIconModel, GuildIconList>.Find(Singleton<SocietyCore>.Instance.guildInfo.guild_icon);
            if (data.photo_collections == 1)
            {
                Spr_No.gameObject.SetActive(false);
                Spr_IconFree.gameObject.SetActive(true);
                Spr_IconPay.gameObject.SetActive(false);
                Spr_IconFree.spriteName = data.icon;
            }
            else
            {
                Spr_No.gameObject.SetActive(false);
                Spr_IconFree.gameObject.SetActive(false);
                Spr_IconPay.gameObject.SetActive(true);
                Spr_IconPay.spriteName = data.icon;
            }
        }

        //清空之前的输入
        input.value = string.Empty;
    }

    /// <summary>
    /// Only requests the emblem list here; the picker itself is opened by
    /// SocietyIconBoughtOnHandler.
    /// </summary>
    private void BtnChooseIcon_OnClickHandler(GameObject Go)
    {
        //隐藏创建军团界面，弹出选择军徽界面
        game.module.guild.C2SGuildIconList c2sGuildIconList = new game.module.guild.C2SGuildIconList();
        Messenger<game.module.guild.C2SGuildIconList>.Invoke(ClientNetEvent.C2SGuildIconList.ToString(), c2sGuildIconList);
    }

    private void BtnForeStep_OnClickHandler(GameObject Go)
    {
        createSociety.SetActive(false);
        joinTheSociety.SetActive(true);
    }

    private void BtnCreateSociety_OnClickHandler(GameObject Go)
    {
        // Names must be 1 to 14 characters long. An empty name or a 15-character name shows the
        // Guild_020 tip and sends nothing.
        if (input.value == null || input.value.Length < 1 || input.value.Length > 14)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("Guild_020"));
        }
        else
        {
            game.module.guild.C2SGuildCreate c2sGuildCreate = new game.module.guild.C2SGuildCreate();

            c2sGuildCreate.guild_name = input.value;

            Messenger<game.module.guild.C2SGuildCreate>.Invoke(ClientNetEvent.C2SGuildCreate.ToString(), c2sGuildCreate);
        }
    }

    /// <summary>
    /// Null checks guard against the referenced objects having been destroyed. The listener removes
    /// itself, so only the first success is handled.
    /// </summary>
    private void SocietyCreateSuccessOnHandler(SocietyCreateSuccessMsg societyCreateSuccessMsg)
    {
        if (null != createSociety)
        {
            createSociety.SetActive(false);
        }

        if (null != createSuccessTip)
        {
            createSuccessTip.SetActive(true);
        }
        
        //从事件列表删除此事件
        Messenger<SocietyCreateSuccessMsg>.RemoveListener(SocietyChannel.Get(SocietyMsg.SocietyCreateSuccess), SocietyCreateSuccessOnHandler);
    }

    private void SocietyIconBoughtOnHandler(SocietyIconBoughtMsg societyIconBoughtMsg)
    {
        chosenIcon.SetActive(true);
        // Puts the ChosenIcon panel into creation mode, which updates the spr_IconFree,
        // spr_IconPay and spr_No preview set.
        Singleton<SocietyCore>.Instance.showOrCreate = false;
    }
}
