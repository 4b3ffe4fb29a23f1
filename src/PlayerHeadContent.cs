/*
 * Fills the player header (head icon, frame, name, level, VIP text and experience bar) from
 * NetData.mPlayerData on each enable and whenever the PlayerDataChanged broadcast arrives, and
 * opens the character panel when the head icon is clicked.
 */
using UnityEngine;


public class PlayerHeadContent : GameBase
{
    public UISprite Spr_HeadIcon;
    public UISprite Spr_HeadFrame;
    public UISprite Spr_ExpBar;
    public UILabel Lab_Name;
    public UILabel Lab_Lv;
    public UILabel Lab_Vip;

    void OnEnable()
    {
        UpdateUI();

        // Both listeners are removed again in OnDisable.
        Messenger.AddListener(MainChannel.Get("BagItemsChanged"), OnBagItemsChangedHandler);
        Messenger.AddListener(MainChannel.Get("PlayerDataChanged"), OnPlayerDataChangedHandler);
    }

    void Start()
    {
        // Start runs once, so the click handler is assigned a single time.
        UIEventListener.Get(Spr_HeadIcon.gameObject).onClick = OnHeadClickHandler;
    }

    void OnDisable()
    {
        Messenger.RemoveListener(MainChannel.Get("BagItemsChanged"), OnBagItemsChangedHandler);
        Messenger.RemoveListener(MainChannel.Get("PlayerDataChanged"), OnPlayerDataChangedHandler);
    }

    void OnBagItemsChangedHandler()
    {
    }

    void OnPlayerDataChangedHandler()
    {
        UpdateUI();
    }

    public void UpdateUI()
    {
        // mIcon is stored as a string and parsed. IDs below 1000 are looked up in the base head
        // table and others in the hero table; both sprite names get a "C" prefix.
        if (int.Parse(NetData.mPlayerData.mIcon) < 1000)
        {
            Spr_HeadIcon.spriteName = "C" + CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(int.Parse(NetData.mPlayerData.mIcon)).iconName;
        }
        else
        {
            Spr_HeadIcon.spriteName = "C" + CTable<int, HeroModel, HeroList>.Find(int.Parse(NetData.mPlayerData.mIcon)).icon;
        }
        Spr_HeadFrame.spriteName = CTable<int, HeadFrameModel, HeadFrameList>.Find(NetData.mPlayerData.mHeadFrame).icon_name;
        Lab_Name.text = NetData.mPlayerData.mName;
        Lab_Lv.text = NetData.mPlayerData.mLevel + string.Empty;
        Lab_Vip.text = "[b]" + Locallanguage.GetFormat("ui_110", NetData.mPlayerData.mVipLevel) + "[/b]";
        // Float division gives the fill fraction; 30 of 120 experience fills the bar to 0.25.
        Spr_ExpBar.fillAmount = (float)NetData.mPlayerData.mExp / (float)NetData.mPlayerData.mExp_Max;
    }

    void OnHeadClickHandler(GameObject go)
    {
        UIManager.mInstance.AddOpen(HudType.CharacterPanel);
    }
}
