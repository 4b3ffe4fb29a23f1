/*
 * Top-level reward window with four tabs: sign-in, online time, active and invite friends. Each
 * enable rebuilds the tab menu, hides all sub-panels and registers three messenger listeners,
 * which OnDisable removes. Tabs 0 and 2 switch panels directly. Tabs 1 and 3 send a list request
 * to the server and show their panel only when the matching openOnlinePanel or openInvitePanel
 * message arrives. Closing the window can also push the next novice-guide step.
 */
using UnityEngine;
using game.module.award;
public class RewardPanel : BasePanelScript {
    public GameObject signRewardPanel;

    public GameObject onlineRewardPanel;

    public GameObject activePanel;

    public GameObject inviteFriendsPanel;

    public GameObject close;

    public TabMenu tabButton;



    void OnEnable() {
        Init();
    }

    void Init() {

        // Labels are given in tab order, so indexes 0 to 3 here match the cases in
        // OnSelectedHandler.
        tabButton.InitUI(PartType.Award, 0, new string[] { " " + Locallanguage.Get("award_02"), Locallanguage.Get("award_08"), Locallanguage.Get("bu_123"), Locallanguage.Get("bu_109") }, OnSelectedHandler);
        // Tab 2's label is recentred on its button.
        HTabMenu tempshop = tabButton.GetTabMenu(2) as HTabMenu;
        tempshop.Lab_Name.transform.localPosition = Vector3.zero;

        UIEventListener.Get(close).onClick = Close;
        signRewardPanel.SetActive(false);
        onlineRewardPanel.SetActive(false);
        activePanel.SetActive(false);
        inviteFriendsPanel.SetActive(false);
        Messenger.AddListener(AwardChannel.Get(AwardMsg.SelectTabMenu), OnSelectTabMenuHandler);
        Messenger.AddListener(AwardChannel.Get(AwardMsg.openOnlinePanel), OpenOnlinePanel);
        Messenger<S2CInviteList>.AddListener(AwardChannel.Get(AwardMsg.openInvitePanel), OpenInviteFriendsPanel);
        // These names let the novice guide find the online tab and the close button.
        Singleton<NameManager>.Instance.SetName(tabButton.GetTabMenu(1).gameObject, "OnlineAwardBtn");
        Singleton<NameManager>.Instance.SetName(close, "Btn_Close");

    }



    void Start()
    {

    }
    void Update () {
	
	}

    void OnDisable() {
        Messenger.RemoveListener(AwardChannel.Get(AwardMsg.SelectTabMenu), OnSelectTabMenuHandler);
        Messenger.RemoveListener(AwardChannel.Get(AwardMsg.openOnlinePanel), OpenOnlinePanel);
        Messenger<S2CInviteList>.RemoveListener(AwardChannel.Get(AwardMsg.openInvitePanel), OpenInviteFriendsPanel);
    }

    private void Close(GameObject target) {
        UIManager.mInstance.Close();
        // The guide flag is consumed here. When it is set, the guide id is switched and the next
        // novice step pushed, then the flag is cleared so later closes skip this.
        if (Singleton<ModuleGuideManager>.Instance.isEndActivity) {
            NetData.mPlayerData.mGuildID = 108;
            Singleton<ModuleGuideManager>.Instance.OnPushNoviceOpen();
            Debug.Log(Singleton<ModuleGuideManager>.Instance.CurrentStep.ToString());
            Singleton<ModuleGuideManager>.Instance.isEndActivity = false;
        }
    }


    private void OnSelectTabMenuHandler() {
        // Unsubscribes itself first, so only the first SelectTabMenu message after each enable is
        // handled; that message opens whichever tab AwardCore reports.
        Messenger.RemoveListener(AwardChannel.Get(AwardMsg.SelectTabMenu), OnSelectTabMenuHandler);
        OnSelectedHandler(Singleton<AwardCore>.Instance.CurOpenPanelType);
    }

    void OnSelectedHandler(int index) {
        switch (index) {
            case 0:
                signRewardPanel.SetActive(true);
                // The sign-in panel is filled from sign data already held in AwardCore, with no
                // request sent.
                signRewardPanel.GetComponent<SignRewardPanel>().ChangeData(Singleton<AwardCore>.Instance.s2CListSign);
                onlineRewardPanel.SetActive(false);
                activePanel.SetActive(false);
                inviteFriendsPanel.SetActive(false);
                break;
            case 1:
                signRewardPanel.SetActive(false);
                activePanel.SetActive(false);
                inviteFriendsPanel.SetActive(false);
                // The online panel is not shown yet. OpenOnlinePanel shows it when openOnlinePanel
                // arrives and fills it from AwardCore's ListOnlineAward.
                Messenger<C2SListOnlineAward>.Invoke(ClientNetEvent.C2SListOnlineAward.ToString(), new C2SListOnlineAward());
                break;
            case 2:
                signRewardPanel.SetActive(false);
                onlineRewardPanel.SetActive(false);
                activePanel.SetActive(true);
                inviteFriendsPanel.SetActive(false);
                break;
            case 3:
                signRewardPanel.SetActive(false);
                onlineRewardPanel.SetActive(false);
                activePanel.SetActive(false);
                
                // As with tab 1, the invite panel is left as it is until the openInvitePanel reply
                // brings the S2CInviteList.
                Messenger<C2SInviteList>.Invoke(ClientNetEvent.C2SInviteList.ToString(), new C2SInviteList());
                 
                break;
            default:
                break;
        }
    }

    private void OpenOnlinePanel() {
        onlineRewardPanel.SetActive(true);
        onlineRewardPanel.GetComponent<OnLineRewardPanel>().ChangeData(Singleton<AwardCore>.Instance.ListOnlineAward);
    }


    /// <summary>
    /// Receives the invite list directly from the message and passes it on to the panel's progress
    /// setter.
    /// </summary>
    private void OpenInviteFriendsPanel(S2CInviteList msg) {
        inviteFriendsPanel.SetActive(true);
        inviteFriendsPanel.GetComponent<InviteFriendsPanle>().setProgressInfo(msg);
    }

    

}
