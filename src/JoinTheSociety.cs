/*
 * Switches the guild-joining window between its create, browse and search tabs, each with its own
 * highlight sprite. Every enable opens the create tab and subscribes to the browse-result message.
 * The browse button only sends a guild list request and hides the other tabs; the browse panel
 * itself appears only when the CheckTheSociety message arrives. Closing hides this window and the
 * guild panel, then closes the current UI.
 */
using UnityEngine;
using game.module.guild;

public class JoinTheSociety : MonoBehaviour
{

    public GameObject Btn_Create;       //创建公会按钮
    public GameObject Btn_Check;        //查看公会按钮
    public GameObject Btn_Search;       //搜索公会按钮
    public GameObject Btn_Close;        //关闭按钮

    public GameObject joinTheSociety;   //加入公会界面
    public GameObject createSociety;    //创建公会界面      

    public CheckTheSociety checkTheSociety;     //查看公会界面

    public GameObject searchTheSociety; //搜索公会界面
    public SocietyInfo societyInfo;     //请求回来的公会信息

    public GameObject societyPanel;         //公会界面

    public UISprite pCreate;
    public UISprite pCheck;
    public UISprite pSearch;



    // Use this for initialization
    void Start()
    {

        UIEventListener.Get(Btn_Create).onClick = BtnCreate_OnClickHandler;
        UIEventListener.Get(Btn_Check).onClick = BtnCheck_OnClickHandler;
        UIEventListener.Get(Btn_Search).onClick = BtnSearch_OnClickHandler;
        UIEventListener.Get(Btn_Close).onClick = BtnClose_OnClickHandler;
    }

    void OnEnable()
    {
        // The handler ignores its argument, so passing this object just forces the create tab
        // every time the window opens.
        BtnCreate_OnClickHandler(this.gameObject);
        
       Messenger<CheckTheSocietyMsg>.AddListener(SocietyChannel.Get(SocietyMsg.CheckTheSociety), CheckTheSocietyOnHandler);

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDisable()
    {
      
      Messenger<CheckTheSocietyMsg>.RemoveListener(SocietyChannel.Get(SocietyMsg.CheckTheSociety), CheckTheSocietyOnHandler);

    }

    void BtnClose_OnClickHandler(GameObject Go)
    {
        NGUITools.SetActive(this.gameObject, false);
        societyPanel.SetActive(false);
        UIManager.mInstance.Close();
    }

    void BtnCreate_OnClickHandler(GameObject Go)
    {
        createSociety.SetActive(true);
        // The create and search tabs hide the browse panel directly, because it is shown by the
        // reply handler rather than by its own button.
        checkTheSociety.gameObject.SetActive(false);
        searchTheSociety.SetActive(false);

        pCreate.gameObject.SetActive(true);
        pCheck.gameObject.SetActive(false);
        pSearch.gameObject.SetActive(false);
    }

    void BtnCheck_OnClickHandler(GameObject Go)
    {
        // The request carries no fields; the browse panel is not shown here but later in
        // CheckTheSocietyOnHandler, so it appears only after the reply message.
        C2SGuildsView c2sGuildsView = new C2SGuildsView();
        Messenger<C2SGuildsView>.Invoke(ClientNetEvent.C2SGuildsView.ToString(), c2sGuildsView);

        createSociety.SetActive(false);
        searchTheSociety.SetActive(false);

        pCreate.gameObject.SetActive(false);
        pCheck.gameObject.SetActive(true);
        pSearch.gameObject.SetActive(false);
    }

    void BtnSearch_OnClickHandler(GameObject Go)
    {
        searchTheSociety.SetActive(true);
        createSociety.SetActive(false);
        checkTheSociety.gameObject.SetActive(false);

        pCreate.gameObject.SetActive(false);
        pCheck.gameObject.SetActive(false);
        pSearch.gameObject.SetActive(true);
    }

    void CheckTheSocietyOnHandler(CheckTheSocietyMsg checkTheSocietyMsg)
    {
        // Only shows the panel; filling it with data is left to the panel itself.
        checkTheSociety.gameObject.SetActive(true);
    }
}
