/*
 * Drives one lobby building title. SetInfo stores the part type, localizes the label, colors it by
 * day or night and lock state, and may show a red-dot tip. While the title is enabled it listens
 * on MainChannel for new-message and player-data events. It re-checks lock status only on LEVEL
 * changes and toggles the tip only for messages about its own part.
 */
using UnityEngine;
using game.module.question;

public class LobbyTitle : MonoBehaviour
{
    public UILabel lb_title;
    public UISprite sp_title_bg;
	public UISprite Spr_CircleTips;			// 任务标记,显示不为"0"所以只存在一种情况.有红点代表左右类型未领取的情况

	Transform tran;

	private PartType _PartType;

	void OnEnable()
	{
		// Scale and yaw are forced to these values every time the object is enabled.
		transform.localScale = new Vector3(0.003f, 0.003f, 0.003f);
		transform.localRotation = Quaternion.Euler(0,-180,0);
        // Each listener added here is removed in OnDisable with the same key and handler, so a
        // disabled title receives no events.
        Messenger<int, PartType, bool>.AddListener(MainChannel.Get("NewMsgToMain"), OnNewMsgToMainHandler);
        Messenger<PropertyType>.AddListener(MainChannel.Get("PlayerDataChanged"), OnPlayerDataChangedHandler); 
	}

    void OnDisable()
    {
        Messenger<int, PartType, bool>.RemoveListener(MainChannel.Get("NewMsgToMain"), OnNewMsgToMainHandler);
        Messenger<PropertyType>.RemoveListener(MainChannel.Get("PlayerDataChanged"), OnPlayerDataChangedHandler);
    }


	public void Start()
	{
		tran = transform;
	}

	void OnDesdroy()
	{

	}

    void OnPlayerDataChangedHandler(game.module.question.PropertyType propertyType)
    {
        if (propertyType != game.module.question.PropertyType.LEVEL) return;
        UpdateUnLockStatus();
    }

    public void OnLocalize()
    {
        string key = CodeString.GetLobbyName(_PartType);
        // An empty key from CodeString is passed through unlocalized.
        if (key != string.Empty) key = Locallanguage.Get(key);
        LocalSetting.addBold(lb_title, key);
    }

    public void SetInfo(PartType type)
	{
        _PartType = type;  
        // The tip starts hidden, and CheckTips may turn it on again for the part types it checks.
        Spr_CircleTips.gameObject.SetActive(false);
        OnLocalize();
        UpdateUnLockStatus();
        CheckTips();
	}

    private void UpdateUnLockStatus()
    {
        // A TScene value of 0, which is also what GetInt returns when the key is missing, selects
        // the day gradient. Any other value selects the night gradient.
        int scene_chat = PlayerPrefs.GetInt("TScene");
        if (scene_chat == 0)
        {
            // 修改成白天为紫色幼圆体
            lb_title.gradientTop = ColorDefault.c_day_top;
            lb_title.gradientBottom = ColorDefault.c_day_bottom;
        }
        else
        {
            lb_title.gradientTop = ColorDefault.c_night_top;
            lb_title.gradientBottom = ColorDefault.c_night_bottom;
        }

        // 显示
        if (GameAssistManager.GetModuleCanOpenNoMsg(_PartType))
        {
            sp_title_bg.spriteName = "buildingOpen_di";
        }
        else
        {
            // A locked module overwrites the day or night gradient with gray, so this block has to
            // run after the one above.
            sp_title_bg.spriteName = "buildingClose_di";
            lb_title.gradientTop = ColorDefault.c_gray;
            lb_title.gradientBottom = ColorDefault.c_gray;
        }
    }

	public void TSetInfo(PartType _type)
	{
        // Writes the raw enum name with no localization, lock coloring or tip. TitleManager calls
        // this when isTest is set.
        lb_title.text = _type.ToString();
	}

    private void CheckTips()
    {
        int tipsCount = 0;
        // Only TimeTurntable and Mailbox get an initial tip check. Other parts keep the tip hidden
        // until an event arrives.
        switch (_PartType)
        {
            case PartType.TimeTurntable:
                tipsCount = GameAssistManager.GetMainTipsCount(MainModuleType.TimeTurntable);
                OnNewMsgToMainHandler((int)MainBtnTipType.TimeTurntable, PartType.TimeTurntable, tipsCount > 0);
                break;
            case PartType.Mailbox:
                tipsCount = GameAssistManager.GetMainTipsCount(MainModuleType.MailBox);
                OnNewMsgToMainHandler((int)MainBtnTipType.Mail, PartType.Mailbox, tipsCount > 0);
                break;
            default:
                break;
        }
    }

    private void OnNewMsgToMainHandler(int type, PartType partType, bool hasTask)
    {
        // Events for other parts are ignored, and the int type argument is not used, so a single
        // broadcast updates only the matching title.
        if (partType != _PartType || this.Spr_CircleTips == null) return;
        this.Spr_CircleTips.gameObject.SetActive(hasTask);
    }
}
