/*
 * A confirmation popup for picking a guild icon. On enable it shows the chosen icon's price and
 * currency, and the OK button sends a C2SGuildChooseIcon request for SocietyCore.icon_id. When a
 * SocietyBuyIcon message arrives, it hides itself and the chosen-icon panel. It then stores the
 * new icon id on SocietyCore.guildInfo and shows the icon in either the create-mode or the
 * show-mode sprites, depending on showOrCreate.
 */
using UnityEngine;

public class BeSureBuyIcon : MonoBehaviour
{

    public GameObject Mask;
    public UIButton Btn_OK;
	public UILabel lbl_Money;
    
    public UISprite spr_Money;
    public UISprite spr_IconFree;
    public UISprite spr_IconPay;
    public UISprite spr_No;

    public UISprite spr_IconFreeShow;
    public UISprite spr_IconPayShow;

    public GameObject ChosenIcon;

    void Start()
    {
        // Clicking the mask outside the dialog closes it without sending anything.
        UIEventListener.Get(Btn_OK.gameObject).onClick = OK_OnHandler;
        UIEventListener.Get(this.Mask).onClick = Mask_OnHandler;
    }

    void OnEnable()
    {
        // The listener exists only while the popup is active, so a SocietyBuyIcon message arriving
        // while it is hidden does not touch these sprites.
        Messenger<SocietyBuyIconMsg>.AddListener(SocietyChannel.Get(SocietyMsg.SocietyBuyIcon), SocietyBuyIconOnHandler);
    }

    void OnDisable()
    {
        Messenger<SocietyBuyIconMsg>.RemoveListener(SocietyChannel.Get(SocietyMsg.SocietyBuyIcon), SocietyBuyIconOnHandler);
    }

    void Update()
    {

    }

    /// <summary>
    /// Only indices 1 (gold coin) and 2 (diamond) change the currency sprite; any other index keeps
    /// the previous sprite but still updates the price.
    /// </summary>
    public void ChangeData(int index)//index表示货币种类
    {

        // The price comes from the icon table row for the icon currently held in SocietyCore, not
        // from a parameter.
        GuildIconModel Iconmodel = CTable<int, GuildIconModel, GuildIconList>.Find(Singleton<SocietyCore>.Instance.icon_id);
     lbl_Money.text = Iconmodel.money.ToString();
		if (index==1)
        {
            spr_Money.spriteName = "goldCoin";
        }
        if (index == 2)
        {
            spr_Money.spriteName = "diamond";
        }
    }

    void OK_OnHandler(GameObject Go)
    {
        game.module.guild.C2SGuildChooseIcon C2SGCI = new game.module.guild.C2SGuildChooseIcon();
        C2SGCI.icon_id = Singleton<SocietyCore>.Instance.icon_id;
        // The request only carries the id; this popup waits for the SocietyBuyIcon message before
        // changing any state.
        Messenger<game.module.guild.C2SGuildChooseIcon>.Invoke(ClientNetEvent.C2SGuildChooseIcon.ToString(), C2SGCI);
    }

    void Mask_OnHandler(GameObject Go)
    {
        NGUITools.SetActive(this.gameObject, false);
    }

    void SocietyBuyIconOnHandler(SocietyBuyIconMsg societyBuyIconMsg)
    {
        NGUITools.SetActive(gameObject, false);
        ChosenIcon.SetActive(false);
        // Here the icon id is read from s2CGuildChooseIcon, the reply data, rather than from the
        // local icon_id.
        GuildIconModel Iconmodel = CTable<int, GuildIconModel, GuildIconList>.Find(Singleton<SocietyCore>.Instance.s2CGuildChooseIcon.icon_id);
        // When showOrCreate is false, the create-mode sprites are used and guildInfo is created if
        // it does not exist yet. When true, guildInfo must already exist, and the show-mode
        // sprites are used.
        if (!Singleton<SocietyCore>.Instance.showOrCreate)
        {
            if(Singleton<SocietyCore>.Instance.guildInfo!=null)
            {
                Singleton<SocietyCore>.Instance.guildInfo.guild_icon= Singleton<SocietyCore>.Instance.s2CGuildChooseIcon.icon_id;
            }
            else
            {
                Singleton<SocietyCore>.Instance.guildInfo = new game.module.guild.GuildInfo();
                Singleton<SocietyCore>.Instance.guildInfo.guild_icon = Singleton<SocietyCore>.Instance.s2CGuildChooseIcon.icon_id;
            }
            
            // photo_collections 1 shows the free sprite and 2 shows the paid sprite; any other
            // value leaves all three sprites as they were.
            if (Iconmodel.photo_collections == 1)
            {
                this.spr_IconFree.gameObject.SetActive(true);
                this.spr_IconPay.gameObject.SetActive(false);
                this.spr_No.gameObject.SetActive(false);
                this.spr_IconFree.spriteName = Iconmodel.icon;
            }
            if (Iconmodel.photo_collections == 2)
            {
                this.spr_IconFree.gameObject.SetActive(false);
                this.spr_IconPay.gameObject.SetActive(true);
                this.spr_No.gameObject.SetActive(false);
                this.spr_IconPay.spriteName = Iconmodel.icon;
            }
        }
        else
        {
           
            Singleton<SocietyCore>.Instance.guildInfo.guild_icon = Singleton<SocietyCore>.Instance.s2CGuildChooseIcon.icon_id;
            if (Iconmodel.photo_collections == 1)
            {
                this.spr_IconFreeShow.gameObject.SetActive(true);
                this.spr_IconPayShow.gameObject.SetActive(false);
               this.spr_IconFreeShow.spriteName = Iconmodel.icon;
            }
            if (Iconmodel.photo_collections == 2)
            {
                this.spr_IconFreeShow.gameObject.SetActive(false);
                this.spr_IconPayShow.gameObject.SetActive(true);
                this.spr_IconPayShow.spriteName = Iconmodel.icon;
            } 

        }

    }
}
