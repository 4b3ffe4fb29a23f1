/// <summary>
/// Sends hero favor-upgrade requests and applies the reply to local hero data. The reply handler
/// copies the hero's current favor level and experience into its old-info record, writes the
/// server's new values, then raises HeroPropertyChanged with the hero id.
/// </summary>
public class AssistNet : Singleton<AssistNet>, INet
{
    public void Init()
    {
        //发送，监听
        Messenger<game.module.assist.C2SAssistUpFavor>.AddListener(ClientNetEvent.C2SAssistUpFavor.ToString(), SendC2SAssistUpFavor);
        //注册消息
        MessageDispatcher.AddEvent(ServerNetEvent.S2CAssistUpFavor, ReceiveS2CAssistUpFavor);
    }

    //英雄升级好感等级
    void SendC2SAssistUpFavor(game.module.assist.C2SAssistUpFavor msg)
    {
        NetWorkManager.SendMessage(msg, ClientNetEvent.C2SAssistUpFavor);
    }

    void ReceiveS2CAssistUpFavor(object obj)
    {
        game.module.assist.S2CAssistUpFavor param = obj as game.module.assist.S2CAssistUpFavor;

        HeroCore lbHero = Singleton<PlayerCore>.Instance.FindHeroCore(param.hero_id);
        // The current values are copied to mOldHeroInfo before they are overwritten, so the
        // previous level and experience stay available next to the new ones.
        lbHero.mOldHeroInfo.favor_level = lbHero.mHeroInfo.favor_level;
        lbHero.mOldHeroInfo.favor_level_exp = lbHero.mHeroInfo.favor_level_exp;
        lbHero.mHeroInfo.favor_level = param.favor_level;
        lbHero.mHeroInfo.favor_level_exp = param.favor_level_exp;
        // This fires only after both records have been updated.
        Messenger<int>.Invoke(MainChannel.Get("HeroPropertyChanged"), param.hero_id);
    }

}
