/*
 * Relays guide-step messages between the client and the server. Init subscribes three Send methods
 * to Messenger channels named after ClientNetEvent values, each forwarding its message to
 * NetWorkManager, and registers four MessageDispatcher handlers for server replies. The handlers
 * write the step into NetData.mPlayerData.mGuildID, reset the sub-step to 0 in player data and
 * ModuleGuideManager._index, and report progress to TalkingDatamanager. The push handler sends its
 * save request through a Messenger channel, so it depends on Init having run first.
 */
using UnityEngine;
using game.module.question;
using Newtonsoft.Json;

public class GuideNet : Singleton<GuideNet>, INet
{

    public void Init()
    {
        Messenger<C2SNewGuideAdvance>.AddListener(ClientNetEvent.C2SNewGuideAdvance.ToString(), SendC2SNewGuideAdvance);
        Messenger<C2SSaveGuideNovice>.AddListener(ClientNetEvent.C2SSaveGuideNovice.ToString(), SendC2SSaveGuideNovice);
        Messenger<C2SSaveGuideSubStep>.AddListener(ClientNetEvent.C2SSaveGuideSubStep.ToString(), SendC2SSaveGuideSubStep);

        MessageDispatcher.AddEvent(ServerNetEvent.S2CNewGuideAdvance, this.ReceiveS2CNewGuideAdvance);
        MessageDispatcher.AddEvent(ServerNetEvent.S2COpenGuide, this.ReceiveS2COpenGuide);
        MessageDispatcher.AddEvent(ServerNetEvent.S2CSaveGuideNovice, this.ReceiveS2cGuideNovice);
        MessageDispatcher.AddEvent(ServerNetEvent.PushNoviceOpen, this.ReceiveS2CPushNoviceOpen);
    }

    void SendC2SNewGuideAdvance(C2SNewGuideAdvance msg)
    {
        NetWorkManager.SendMessage<C2SNewGuideAdvance>(msg, ClientNetEvent.C2SNewGuideAdvance);
    }

    void SendC2SSaveGuideNovice(C2SSaveGuideNovice msg)
    {
        NetWorkManager.SendMessage<C2SSaveGuideNovice>(msg, ClientNetEvent.C2SSaveGuideNovice);
    }

    void SendC2SSaveGuideSubStep(C2SSaveGuideSubStep msg)
    {
        NetWorkManager.SendMessage<C2SSaveGuideSubStep>(msg, ClientNetEvent.C2SSaveGuideSubStep);
    }

    private void ReceiveS2CNewGuideAdvance(object obj)
    {
        S2CNewGuideAdvance msg = obj as S2CNewGuideAdvance;
        NetData.mPlayerData.mGuildID = msg.new_guide_step;
        // The chained assignment zeroes the sub-step in player data and the manager index
        // together, so each new step starts at its first sub-step.
        Singleton<ModuleGuideManager>.Instance._index = NetData.mPlayerData.new_guide_sub_step =  0;



        // A step of 0 or below is stored but not reported as a begun task.
        if (msg.new_guide_step > 0)
        {
            Singleton<TalkingDatamanager>.instance.OnBeginTask(msg.new_guide_step.ToString());

        }

        // Only steps from 2 up to qiangzhiMaxStep move CurrentStep and fire CurrentGuideOver; with
        // a max of 10, step 1 or step 11 updates mGuildID but does neither.
        if (NetData.mPlayerData.mGuildID > 1 && NetData.mPlayerData.mGuildID <= Singleton<ModuleGuideCore>.Instance.qiangzhiMaxStep)
        {
            Singleton<ModuleGuideManager>.Instance.CurrentStep = NetData.mPlayerData.mGuildID;

            Messenger<int>.Invoke(GuideChannel.Get(GuideMsg.CurrentGuideOver), msg.new_guide_step);

        }
    }



    private void ReceiveS2COpenGuide(object obj)
    {
        S2COpenGuide msg = obj as S2COpenGuide; 

        // Unlike the advance reply, there is no range check here: the server step goes into both
        // CurrentStep and mGuildID unconditionally.
        Singleton<ModuleGuideManager>.instance.CurrentStep=NetData.mPlayerData.mGuildID = msg.guide_step;
        Singleton<ModuleGuideManager>.Instance._index = NetData.mPlayerData.new_guide_sub_step = 0;

        Singleton<TalkingDatamanager>.instance.OnBeginTask(msg.guide_step.ToString());
      

    }

    private void ReceiveS2cGuideNovice(object obj)
    {
        S2CSaveGuideNovice msg = obj as S2CSaveGuideNovice;

        // Replaces the list reference wholesale rather than merging entries.
        NetData.mPlayerData.SpecialGuildList = msg.guide_novice;
    }
    //新手引导ID统一
    private void ReceiveS2CPushNoviceOpen(object obj)
    {
        PushNoviceOpen msg = obj as PushNoviceOpen;

        NetData.mPlayerData.mGuildID=msg.novice_id;

        C2SSaveGuideNovice msgNovice = new C2SSaveGuideNovice();
        msgNovice.step = msg.novice_id;
        // Goes through the Messenger channel, which reaches SendC2SSaveGuideNovice only once Init
        // has added that listener.
        Messenger<C2SSaveGuideNovice>.Invoke(ClientNetEvent.C2SSaveGuideNovice.ToString(), msgNovice);

        Singleton<TalkingDatamanager>.Instance.OnTaskSuccess(msgNovice.step);

        // The key joins the server id, the text guide and the player id; server 3 and player 1001
        // give 3guide1001, so each player on each server keeps a separate value.
        PlayerPrefs.SetInt("" + NetData.mLoginInfo.curGameServerInfo.id + "guide" + NetData.mPlayerData.mID, msg.novice_id);
        // Runs OnPushNoviceOpen through TimerAction with a 0.5 delay, after the step is stored,
        // saved and reported.
        SingletonUnity<TimerAction>.Instance.DoAction(0.5f, Singleton<ModuleGuideManager>.Instance.OnPushNoviceOpen);
    }


}
