/*
 * Shows the result of a new guild. On enable it fills in the name and emblem from
 * SocietyCore.s2CGuildCreate and restarts the particle effect. OK hides the tip and the creation
 * form, then opens ShowTheSociety with the created guild's info.
 */
using UnityEngine;

public class CreateSuccessTip : MonoBehaviour
{
    public UILabel Lbl_SocietyName;
    public UIButton Btn_OK;
    public ShowTheSociety showTheSociety;
    public GameObject createSociety;

    public GameObject objPartical;

    public UISprite Spr_IconFree;
    public UISprite Spr_IconPay;

	// Use this for initialization
	void Start () 
    {
        UIEventListener.Get(Btn_OK.gameObject).onClick = BtnOK_OnClickHandler;
	}

    void OnEnable()
    {
        Lbl_SocietyName.text = Singleton<SocietyCore>.Instance.s2CGuildCreate.guildInfo.guild_name;
        GuildIconModel data = CTable<int, GuildIconModel, GuildIconList>.Find(Singleton<SocietyCore>.Instance.s2CGuildCreate.guildInfo.guild_icon);
        // Any photo_collections value other than 1 is treated as a paid emblem.
        if (data.photo_collections == 1)
        {
            Spr_IconFree.gameObject.SetActive(true);
            Spr_IconPay.gameObject.SetActive(false);
            Spr_IconFree.spriteName = data.icon;
        }
        else
        {
            Spr_IconFree.gameObject.SetActive(false);
            Spr_IconPay.gameObject.SetActive(true);
            Spr_IconPay.spriteName = data.icon;
        }

        // GetComponents reads only the systems on objPartical itself, not those on its children.
        ParticleSystem[] particle = objPartical.GetComponents<ParticleSystem>();
        for (var i = 0; i < particle.Length; i++)
        {
            // Simulate(0f) with its default restart flag rewinds each system, so the effect plays
            // from the start every time the tip opens.
            particle[i].Simulate(0f);
            particle[i].Play();
        }
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    private void BtnOK_OnClickHandler(GameObject Go)
    {
        NGUITools.SetActive(this.gameObject, false);
        createSociety.SetActive(false);
       
        showTheSociety.gameObject.SetActive(true);
        showTheSociety.ChangeData(Singleton<SocietyCore>.Instance.s2CGuildCreate.guildInfo);
    }
}
