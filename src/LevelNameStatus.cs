/*
 * Renders one guild member row in a list in which one row at a time is selected. ChangeData colors
 * the labels by rank, with a title for ranks 1 and 2, turns them grey when the member is offline,
 * and sets the striped background. SetSelected uses SocietyCore.memberItemOrder, a 1-based index
 * into levelNameStatusList where 0 means none, to deselect the previous row. It then records this
 * row and the member's player id in chairMan_id and raises MemberInfoOnClickHandler.
 */
using UnityEngine;
using game.module.guild;

public class LevelNameStatus : MonoBehaviour {

    public UILabel lbl_lvtitle;

    public UILabel lbl_Lv;      //等级
    public UILabel lbl_Name;    //名字
    public UILabel lbl_Position;

    public GameObject Spr_Di;               //DI
    public GameObject Spr_Selected;         //选中时的资源
    public GameObject Spr_biaozuo;          //表左
    public GameObject Spr_biaoyou;          //表右

    GuildMember _guildMember;
    
    public GuildMember guildMember
    {
        get { return _guildMember; }
    }

    /// <summary>
    /// Zero-based position in the list; it is stored plus one in SocietyCore so that 0 can mean
    /// nothing selected.
    /// </summary>
    int _itemorder;
    bool   _isSelected;
    public Callback<LevelNameStatus> MemberInfoOnClickHandler;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(this.gameObject).onClick = BtnMemberInfo_OnClickHandler;
    }

    // Update is called once per frame
    void Update()
    {
      
    }

    public void ChangeData(GuildMember guildMember,int order)
    {
        _itemorder = order;
        _guildMember = guildMember;
        lbl_Lv.text = _guildMember.player_lev.ToString();
        lbl_Name.text = _guildMember.player_name;

        if (_guildMember.rank == 1)
        {
            lbl_Position.text =  Locallanguage.Get("Guild_036");               //会长身份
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

        // Runs after the rank colors, so an offline member is shown grey whatever their rank,
        // while the title text stays.
        if (!_guildMember.is_online)
        {
            lbl_lvtitle.color = new Color(0.5019608f, 0.5019608f, 0.5019608f);
            lbl_Lv.color = new Color(0.5019608f, 0.5019608f, 0.5019608f);
            lbl_Name.color = new Color(0.5019608f, 0.5019608f, 0.5019608f);
            lbl_Position.color = new Color(0.5019608f, 0.5019608f,0.5019608f);
        }
        // Odd positions turn the stripe on, and even positions are left as they were. The next
        // check hides it for any guild under 10 members, so order 3 in a 9-member guild ends
        // hidden.
        if (_itemorder % 2 == 1)
        {
            Spr_Di.SetActive(true);
        }
        if (Singleton<SocietyCore>.Instance.guildInfo.guildMember.Count  < 10)
        {
            Spr_Di.SetActive(false);
        }
    }

    void BtnMemberInfo_OnClickHandler(GameObject Go)
    {
        SetSelected(true);
    }

    public void SetSelected(bool isSelected)
    {
        _isSelected = isSelected;
        // The three selection sprites follow the flag both ways, so deselecting also hides them.
        Spr_Selected.gameObject.SetActive(_isSelected);
        Spr_biaozuo.gameObject.SetActive(_isSelected);
        Spr_biaoyou.gameObject.SetActive(_isSelected);
        if (_isSelected)
        {
            // Example: selecting order 2 while memberItemOrder is 5 deselects
            // levelNameStatusList[4] and stores 3; clicking the same row again skips the deselect
            // because 3 equals 2 + 1.
            if (Singleton<SocietyCore>.Instance.memberItemOrder > 0 && Singleton<SocietyCore>.Instance.memberItemOrder != _itemorder + 1)
            {
                // Calls with false, so the other row only hides its sprites and does not recurse
                // or fire the callback.
                Singleton<SocietyCore>.Instance.levelNameStatusList[Singleton<SocietyCore>.Instance.memberItemOrder - 1].SetSelected(false);
            }
            Singleton<SocietyCore>.Instance.memberItemOrder = _itemorder + 1;
            // The selected member's player id is kept in SocietyCore for later use by other code.
            Singleton<SocietyCore>.Instance.chairMan_id = _guildMember.player_id;

            if (MemberInfoOnClickHandler != null)
            {
                MemberInfoOnClickHandler(this);
            }
        }
    }
}
