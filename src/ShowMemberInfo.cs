/*
 * Renders one guild member row with the same rank coloring as LevelNameStatus. Selection is
 * tracked through SocietyCore.memberItemOrderShow and levelNameStatusListShow, which are separate
 * from that class's fields. ChangeData sets level, name, rank title and colors. A click calls
 * SetSelected, which deselects the previously chosen row, records this one and raises
 * MemberInfoOnClickHandler. It has no selection sprites and sets neither chairMan_id nor the
 * background stripe.
 */
using UnityEngine;
using game.module.guild;

public class ShowMemberInfo : MonoBehaviour {

    public UILabel lbl_lvtitle;

    public UILabel lbl_Lv;      //等级
    public UILabel lbl_Name;    //名字
    public UILabel lbl_Position;//职位

    public GameObject Spr_Di;               //DI

    GuildMember _guildMember;
    public GuildMember guildMember
    {
        get { return _guildMember; }
    }

    int _itemorder;
    bool _isSelected;
    public Callback<ShowMemberInfo> MemberInfoOnClickHandler;

	// Use this for initialization
	void Start () {
        UIEventListener.Get(this.gameObject).onClick = BtnMemberInfo_OnClickHandler;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ChangeData(GuildMember guildMember, int order)
    {
        _itemorder = order;
        _guildMember = guildMember;
        lbl_Lv.text = _guildMember.player_lev.ToString();
        lbl_Name.text = _guildMember.player_name;
        // Ranks 1 and 2 get a title and their own color; any other rank hides the title label and
        // uses the default color.
        if (_guildMember.rank == 1)
        {
            lbl_Position.text = Locallanguage.Get("Guild_036");               //会长身份
            lbl_Position.gameObject.SetActive(true);

            lbl_lvtitle.color = new Color(0.99607843f, 0.003921569f, 0.003921569f);
            lbl_Lv.color = new Color(0.99607843f, 0.003921569f, 0.003921569f);
            lbl_Name.color = new Color(0.99607843f, 0.003921569f, 0.003921569f);
            lbl_Position.color = new Color(0.99607843f, 0.003921569f, 0.003921569f);
        }
        else if (_guildMember.rank == 2)
        {
            lbl_Position.text = Locallanguage.Get("sy_base_03");                //副会长身份
            lbl_Position.gameObject.SetActive(true);

            lbl_lvtitle.color = new Color(0.75686276f, 0.3137255f, 0.90588236f);
            lbl_Lv.color = new Color(0.75686276f, 0.3137255f, 0.90588236f);
            lbl_Name.color = new Color(0.75686276f, 0.3137255f, 0.90588236f);
            lbl_Position.color = new Color(0.75686276f, 0.3137255f, 0.90588236f);
        }
        else
        {
            lbl_Position.gameObject.SetActive(false);

            lbl_lvtitle.color = new Color(0.67058825f, 0.90588236f, 1f);
            lbl_Lv.color = new Color(0.67058825f, 0.90588236f, 1f);
            lbl_Name.color = new Color(0.67058825f, 0.90588236f, 1f);
            lbl_Position.color = new Color(0.67058825f, 0.90588236f, 1f);
        }

        // Runs after the rank colors, so offline members get this tint regardless of rank; the
        // tint differs from the grey used by LevelNameStatus.
        if (!_guildMember.is_online)
        {
            lbl_lvtitle.color = new Color(0.54509807f, 0.63529414f, 0.75686276f);
            lbl_Lv.color = new Color(0.54509807f, 0.63529414f, 0.75686276f);
            lbl_Name.color = new Color(0.54509807f, 0.63529414f, 0.75686276f);
            lbl_Position.color = new Color(0.54509807f, 0.63529414f,0.75686276f);
        }
    }

    void BtnMemberInfo_OnClickHandler(GameObject Go)
    {
        SetSelected(true);
    }

    public void SetSelected(bool isSelected)
    {
        // Only the flag changes here; nothing visible marks the selected state in this class.
        _isSelected = isSelected;
        if (_isSelected)
        {
            // Same 1-based rule as memberItemOrder: 0 means none. Selecting order 0 while
            // memberItemOrderShow is 3 deselects levelNameStatusListShow[2] and stores 1.
            if (Singleton<SocietyCore>.Instance.memberItemOrderShow > 0 && Singleton<SocietyCore>.Instance.memberItemOrderShow != _itemorder + 1)
            {
                // levelNameStatusListShow must hold each row at the index of its order, or the
                // wrong row is cleared.
                Singleton<SocietyCore>.Instance.levelNameStatusListShow[Singleton<SocietyCore>.Instance.memberItemOrderShow - 1].SetSelected(false);
            }
            Singleton<SocietyCore>.Instance.memberItemOrderShow = _itemorder + 1;

            if (MemberInfoOnClickHandler != null)
            {
                // Fires only on selection, never when a row is deselected.
                MemberInfoOnClickHandler(this);
            }
        }
    }
}
