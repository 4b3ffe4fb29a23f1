/*
 * Looks up a guild by the numeric id typed in the search box and shows the result in the details
 * panel. The search button validates the text and sends a find request. The handler for the
 * SearchTheSociety message reads the guild list stored in SocietyCore, and it only receives while
 * this panel is enabled. Enabling and disabling both hide the details panel, and disabling also
 * clears the input.
 */
using UnityEngine;
using game.module.guild;

public class SearchTheSociety : MonoBehaviour {

    public GameObject joinTheSociety;   //加入公会界面
    public SocietyInfo societyInfo;     //公会详细界面

    public UIButton Btn_Close;      //关闭界面按钮
    public UIButton Btn_Search;     //搜索按钮

    public UIInput Input;           //搜索框

	// Use this for initialization
	void Start () {

        UIEventListener.Get(Btn_Close.gameObject).onClick = BtnClose_OnClickHandler;       //点击关闭按钮
        UIEventListener.Get(Btn_Search.gameObject).onClick = BtnSearch_OnClickHandler;     //点击搜索按钮
        
            
	}

    void OnEnable()
    {
        Messenger<SearchTheSocietyMsg>.AddListener(SocietyChannel.Get(SocietyMsg.SearchTheSociety), SearchTheSocietyOnHandler);
        societyInfo.gameObject.SetActive(false);
    }
  	void OnDisable() {
        Messenger<SearchTheSocietyMsg>.RemoveListener(SocietyChannel.Get(SocietyMsg.SearchTheSociety), SearchTheSocietyOnHandler);

        societyInfo.gameObject.SetActive(false);
        // Clearing the input on disable means each reopening starts with an empty search box.
        Input.value = string.Empty;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void BtnSearch_OnClickHandler(GameObject Go)
    {
        
        C2SGuildFind c2sGuildFind = new C2SGuildFind();

        // Empty text gets its own tip key. Text that fails to parse or parses to 0 or below gets
        // the other key: "abc" and "-3" both give Guild_055, while "12" sends guild_id 12.
        if (Input.value == string.Empty)
        {
            //输入的公会ID不合法
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("Guild_084"));
        }
        else
        {
            //判断输入的内容是不是全是数字
            int intId = 0;
            // int.TryParse also rejects numbers outside the int range, so "99999999999" shows the
            // invalid-id tip instead of overflowing.
            if (!int.TryParse(Input.value, out intId))
            {
                //输入的公会ID不合法
                Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("Guild_055"));
            }
            else
            {
                intId = int.Parse(Input.value);

                if (intId > 0)
                {
                    c2sGuildFind.guild_id = intId;
                    Messenger<C2SGuildFind>.Invoke(ClientNetEvent.C2SGuildFind.ToString(), c2sGuildFind);
                }
                else 
                {
                    //输入的公会ID不合法
                    Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("Guild_055"));
                }
            }
        }        
    }

    void BtnClose_OnClickHandler(GameObject Go)
    {
        NGUITools.SetActive(this.gameObject, false);
        // Closing this panel brings the joining window back.
        joinTheSociety.SetActive(true);
    }

    void SearchTheSocietyOnHandler(SearchTheSocietyMsg searchTheSocietyMsg)
    {
        // A null guildList hides the panel; any non-null list, even an empty one, is shown and
        // passed to ChangeData.
        if (Singleton<SocietyCore>.Instance.s2CGuildFind.guildList == null)
        {
            //如果没有数据的话，隐藏详细界面
            societyInfo.gameObject.SetActive(false);

        }
        else 
        {
            //如果有数据的话，显示详细界面
            societyInfo.gameObject.SetActive(true);
            societyInfo.ChangeData(Singleton<SocietyCore>.Instance.s2CGuildFind.guildList);
        }
        
    }
}
