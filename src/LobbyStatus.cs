/*
 * Enters the main lobby. OnWait loads the "Main" level. OnEnter restores the guide step, closes
 * open panels, asks the server for notification cooldowns and builds one of two lobby scenes. It
 * then either starts the guide or returns to the previous part on the backtrack stack.
 * ModuleGuideCore.isEnterLobby is true between OnEnter and OnExit.
 */
using game.module.battle;
using game.module.question;
using UnityEngine;

public class LobbyStatus : PartBase<LobbyType>
{
	
    public LobbyStatus()
    {
    }

    public override void OnWait()
    {
        ApplicationHelper.LoadLevel("Main");

        base.OnWait();
    }

    public override void OnEnter()
    {       
        base.OnEnter();

        Singleton<ModuleGuideCore>.Instance.isEnterLobby = true;

        Singleton<ModuleGuideManager>.Instance.clearBeginGuideBtn();

        // The saved step is keyed by server id and player id. It replaces mGuildID only when it
        // equals one of the listed step values. This branch is skipped when mGuildID is 1 with a
        // guide index below 8; that case restarts the index at 0 instead.
        int guide=PlayerPrefs.GetInt(NetData.mLoginInfo.curGameServerInfo.id+"guide"+NetData.mPlayerData.mID);
        if (NetData.mPlayerData.mGuildID==1 && Singleton<ModuleGuideManager>.Instance._index < 8)
        {
            Singleton<ModuleGuideManager>.Instance._index = 0;
        }
        else if (guide == 102 || guide == 104 || guide == 107 || guide == 109|| guide == 110)
        {
            NetData.mPlayerData.mGuildID =guide;
        }
         
        Singleton<ModuleGuideManager>.Instance.CurrentStep = NetData.mPlayerData.mGuildID;


        UIManager.mInstance.Close();

        C2SNotificationCd msg = new C2SNotificationCd();
        Messenger<C2SNotificationCd>.Invoke(ClientNetEvent.C2SNotificationCd.ToString(), msg);

        // Alternates the lobby scene on each entry. A missing or 0 "TScene" builds 300001 and
        // stores 1; the next entry builds 300002 and stores 0.
        int tscene = PlayerPrefs.GetInt("TScene");
        if (tscene == 0)
        {
            Singleton<SceneManager>.Instance.Create(300001);
            PlayerPrefs.SetInt("TScene",1);
        }
        else
        {
            Singleton<SceneManager>.Instance.Create(300002);
            PlayerPrefs.SetInt("TScene", 0);
        }

        // CloseGuide turns the guide off by setting mGuildID to -1. Otherwise a known step opens
        // the guide mask and queues OnstartGuide on the LoadHelper.
        if (!SingletonUnity<GameManager>.Instance.CloseGuide)
        {
            if (NetData.mPlayerData.mGuildID != -1 && Singleton<ModuleGuideManager>.Instance.IsContainStep(NetData.mPlayerData.mGuildID))
            {
                UIManager.mInstance.AddOpen(HudType.GuideMask);
                Singleton<LoadHelper>.Instance.Add(OnstartGuide);
            }
        }
        else
        {
            NetData.mPlayerData.mGuildID = -1;
        }

        // The backtrack return happens only when no guide is running.
        if (!Singleton<ModuleGuideManager>.Instance.IsGuiding())
        {
            Singleton<BacktrackManager>.Instance.Back();
        }
    }

    /// <summary>
    /// Queued from OnEnter, it first rechecks the step. It closes the mask when there is no saved
    /// node and the last node is reached, starts the guide for steps up to qiangzhiMaxStep, and
    /// pushes the novice open for steps above lvlMaxStep. A step between those limits does nothing
    /// here.
    /// </summary>
    void OnstartGuide()
    {
        if (!Singleton<ModuleGuideManager>.Instance.IsContainStep(NetData.mPlayerData.mGuildID))
        {
            return;
        }

        if (!Singleton<ModuleGuideManager>.Instance.hasSaveNode &&
            Singleton<ModuleGuideManager>.Instance.isLastNode())
        {
            UIManager.mInstance.Close(HudType.GuideMask);
        }
        else if (NetData.mPlayerData.mGuildID <= Singleton<ModuleGuideCore>.Instance.qiangzhiMaxStep)
        {
            Singleton<ModuleGuideManager>.Instance.beginGuide();
        }
        else if (NetData.mPlayerData.mGuildID > Singleton<ModuleGuideCore>.Instance.lvlMaxStep)
        {
            Singleton<ModuleGuideManager>.Instance.OnPushNoviceOpen();
        }
    }

    public override void Update()
    {
        base.Update();
    }

    public override void OnExit()
    {
        base.OnExit();

        Singleton<ModuleGuideCore>.Instance.isEnterLobby = false;
    }
}
