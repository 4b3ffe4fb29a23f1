/*
 * Shows one guild log entry as a localized line of text and, for join-application entries, offers
 * approve and ignore buttons to officers. ChangeData stores the log and defers ShowInfo by 0.05
 * seconds through the shared timer. ShowInfo then picks a text key and button visibility from the
 * entry's action code. Each time a row is enabled it takes a fresh number from the static counter
 * and listens on an approval channel keyed by that number. A click writes that number into
 * SocietyCore.RecordBtm_id before sending the request, and a message on that channel hides both
 * buttons.
 */
using UnityEngine;
using game.module.guild;

public class GoRecordInfo : MonoBehaviour {

    public UIButton btn_Tongyi;    //点击同意按钮
    public UIButton btn_HuLue;      //点击忽略按钮

    public UILabel lbl_Info;        //记录信息
    GuildLog _guildLog;

    int player_id;              //同意时玩家的ID
    string player_name;         //同意时玩家的名字

    /// <summary>
    /// Shared by every row and only ever incremented, so each OnEnable hands out a number that no
    /// earlier enable received.
    /// </summary>
    public static int id = 0;
    /// <summary>
    /// This row's number from its last OnEnable; it names both the listener channel and the value
    /// put into RecordBtm_id, so a row that is disabled and re-enabled gets a new number.
    /// </summary>
    int _id;
    public ShowTheSociety showTheSociety;

	// Use this for initialization
	void Start () {
        UIEventListener.Get(btn_Tongyi.gameObject).onClick = BtnTongYi_OnClickHandler;
        UIEventListener.Get(btn_HuLue.gameObject).onClick = BtnHuLue_OnClickHandler;

	}

    void OnEnable()
    {
        // Increment happens before the copy, so the first row enabled gets 1 and the next gets 2.
        id++;
        _id = id;
        Messenger<SocietyApplyApprovalMsg>.AddListener(SocietyChannel.Get(SocietyMsg.SocietyApplyApproval,_id), SocietyApplyApprovalOnHandler);
    }
  	void OnDisable() {
        // Removes with the same _id used for the add; this works because _id only changes on the
        // next OnEnable, after this has run.
        Messenger<SocietyApplyApprovalMsg>.RemoveListener(SocietyChannel.Get(SocietyMsg.SocietyApplyApproval, _id), SocietyApplyApprovalOnHandler);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ChangeData(GuildLog  guildLog)
    {
        _guildLog = guildLog;
        // ShowInfo runs 0.05 s later, not now; whichever delayed call runs reads _guildLog as it
        // is at that moment, so it shows the most recently passed log.
        SingletonUnity<TimerAction>.Instance.DoAction(0.05f, ShowInfo);
    }

    void ShowInfo()
    {
        switch (_guildLog.action)
        {
            // Action 1 is the only case that sets player_id and player_name, which the button
            // handlers send; the buttons appear only when SocietyCore.position is 1 or 2.
            case 1:
                if (Singleton<SocietyCore>.Instance.position == 1 || Singleton<SocietyCore>.Instance.position == 2)
                {
                    btn_HuLue.gameObject.SetActive(true);
                    btn_Tongyi.gameObject.SetActive(true);
                }
                else 
                {
                    btn_HuLue.gameObject.SetActive(false);
                    btn_Tongyi.gameObject.SetActive(false);
                }
                player_id = _guildLog.player1_id;
                player_name = _guildLog.player1_name;
                lbl_Info.text = Locallanguage.GetFormat("Guild_060",_guildLog.player1_name);
                break;
            case 2:
                btn_HuLue.gameObject.SetActive(false);
                btn_Tongyi.gameObject.SetActive(false);
                lbl_Info.text = Locallanguage.GetFormat("Guild_085", _guildLog.player1_name);
                break;
            case 3:
                btn_HuLue.gameObject.SetActive(false);
                btn_Tongyi.gameObject.SetActive(false);
                lbl_Info.text = Locallanguage.GetFormat("Guild_061", _guildLog.player1_name,_guildLog.player2_name);
                break;
            case 4:
                btn_HuLue.gameObject.SetActive(false);
                btn_Tongyi.gameObject.SetActive(false);
                lbl_Info.text = Locallanguage.GetFormat("Guild_086", _guildLog.player1_name);
                break;
            case 5:
                btn_HuLue.gameObject.SetActive(false);
                btn_Tongyi.gameObject.SetActive(false);
                lbl_Info.text = Locallanguage.GetFormat("Guild_046", _guildLog.player1_name,_guildLog.player2_name);
                break;
            case 6:
                btn_HuLue.gameObject.SetActive(false);
                btn_Tongyi.gameObject.SetActive(false);
                lbl_Info.text = Locallanguage.GetFormat("Guild_049", _guildLog.player1_name);
                break;
            case 7:
                btn_HuLue.gameObject.SetActive(false);
                btn_Tongyi.gameObject.SetActive(false);
                lbl_Info.text = Locallanguage.GetFormat("Guild_048", _guildLog.player1_name,_guildLog.player2_name);
                break;
            // An unknown action code changes nothing, so text and buttons left from an earlier
            // entry stay as they were.
            default:
                break;
        }
    }

    void BtnTongYi_OnClickHandler(GameObject Go)
    {
        // Stores this row's number in SocietyCore before sending, the same number that keys this
        // row's approval channel.
        Singleton<SocietyCore>.Instance.RecordBtm_id = _id;
        C2SGuildApplyApproval c2sGuildApplyApproval = new C2SGuildApplyApproval();
        c2sGuildApplyApproval.apply_id = player_id;
        c2sGuildApplyApproval.apply_name = player_name;
        // Approve sends approval 1; the ignore handler builds the same request with 0.
        c2sGuildApplyApproval.approval = 1;
        
        Messenger<C2SGuildApplyApproval>.Invoke(ClientNetEvent.C2SGuildApplyApproval.ToString(), c2sGuildApplyApproval);
    }

    void  BtnHuLue_OnClickHandler(GameObject Go)
    {
        Singleton<SocietyCore>.Instance.RecordBtm_id = _id;
        C2SGuildApplyApproval c2sGuildApplyApproval = new C2SGuildApplyApproval();
        c2sGuildApplyApproval.apply_id = player_id;
        c2sGuildApplyApproval.apply_name = player_name;
        c2sGuildApplyApproval.approval = 0;
        Messenger<C2SGuildApplyApproval>.Invoke(ClientNetEvent.C2SGuildApplyApproval.ToString(), c2sGuildApplyApproval);
    }

    void SocietyApplyApprovalOnHandler(SocietyApplyApprovalMsg societyApplyApprovalMsg)
    {
        // Only this row's channel reaches here, so the other rows keep their buttons.
        btn_HuLue.gameObject.SetActive(false);
        btn_Tongyi.gameObject.SetActive(false);
    }
}
