/*
 * Guild options window with an info tab and a dismiss tab. ChangeData stores the guild and opens
 * the info tab. A tab click switches the marker icons and the active part, and the info part is
 * handed the stored GuildInfo each time it opens. Closing refreshes ShowTheSociety from
 * SocietyCore's guildInfo rather than from the stored copy.
 */
using UnityEngine;
using game.module.guild;

public class SocietyOptionPanel : MonoBehaviour {
    public GuildInfo _guildInfo;

    public SocietyInfoPart InfoPart;
    public GameObject DismissPart;

    public GameObject Btn_Close;
    public ShowTheSociety ShowTheSociety;

    public UISprite Spr_Info;
    public UISprite Spr_Dismiss;

    public UISprite Spr_DangInfo;       //"当"的图标
    public UISprite Spr_DangDismiss;    //"当"的图标

    void Start()
    {
        UIEventListener.Get(Btn_Close.gameObject).onClick = Btn_Close_OnClickHandler;
        UIEventListener.Get(Spr_Info.gameObject).onClick = TabMenu_OnClickHandler;
        UIEventListener.Get(Spr_Dismiss.gameObject).onClick = TabMenu_OnClickHandler;
    }

    void OnEnable()
    {
    }

    void Update()
    {

    }

    public void ChangeData(GuildInfo guildInfo)
    {
        _guildInfo = guildInfo;
        // Each new guild starts on the info tab.
        TabMenu_OnClickHandler(Spr_Info.gameObject);
    }

    void TabMenu_OnClickHandler(GameObject obj)
    {
        // Two separate checks: a click on any other object changes nothing.
        if (obj == Spr_Info.gameObject)
        {
            Spr_DangInfo.gameObject.SetActive(true);
            Spr_DangDismiss.gameObject.SetActive(false);

            this.DismissPart.SetActive(false);
            InfoPart.gameObject.SetActive(true);
            InfoPart.RecieveData(_guildInfo);
            //敬请期待状态下，先隐藏一下，显示时会自动刷新
            InfoPart.gameObject.SetActive(false);
            InfoPart.gameObject.SetActive(true);

        }
        if (obj == Spr_Dismiss.gameObject)
        {
            Spr_DangInfo.gameObject.SetActive(false);
            Spr_DangDismiss.gameObject.SetActive(true);

            this.DismissPart.SetActive(true);
            InfoPart.gameObject.SetActive(false);
        }
    }

    void Btn_Close_OnClickHandler(GameObject obj)
    {
        NGUITools.SetActive(this.gameObject, false);
        this.ShowTheSociety.ChangeData(Singleton<SocietyCore>.Instance.guildInfo);
    }
}
