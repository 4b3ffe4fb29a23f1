/*
 * Top-level guild panel that chooses between the join view, the guild view and the create-success
 * view, based on SocietyCore's server replies. While enabled it listens for three guild messages:
 * open/create, new member approved and application refused. Listeners are added in OnBaseEnable
 * and removed in Unity's OnDisable.
 */
using UnityEngine;
using game.module.guild;

public class SocietyPanel : BasePanelScript {
    public GameObject joinTheSociety;
    public GameObject CreateSociety;
    public GameObject CreateSocietySuccess;
    public CommonTip commonTip;
    public ShowTheSociety showTheSociety;
    public override void OnBaseStart() {
        base.OnBaseStart();
    }

    public override void OnBaseEnable() {
        base.OnBaseEnable();

        Messenger<SocietyOpenOrCreateMsg>.AddListener(SocietyChannel.Get(SocietyMsg.SocietyOpenOrCreate), SocietyOpenOrCreateOnHandler);
        Messenger<SocietyNewMemberJoinInMsg>.AddListener(SocietyChannel.Get(SocietyMsg.SocietyNewMemberJoinIn), SocietyNewMemberJoinInOnHandler);
        Messenger<SocietyApplyUnallowedMsg>.AddListener(SocietyChannel.Get(SocietyMsg.SocietyApplyUnallowed), SocietyApplyUnallowedOnHandler);
    }


    void OnDisable() {
        Messenger<SocietyOpenOrCreateMsg>.RemoveListener(SocietyChannel.Get(SocietyMsg.SocietyOpenOrCreate), SocietyOpenOrCreateOnHandler);
        Messenger<SocietyNewMemberJoinInMsg>.RemoveListener(SocietyChannel.Get(SocietyMsg.SocietyNewMemberJoinIn), SocietyNewMemberJoinInOnHandler);
        Messenger<SocietyApplyUnallowedMsg>.RemoveListener(SocietyChannel.Get(SocietyMsg.SocietyApplyUnallowed), SocietyApplyUnallowedOnHandler);
    }

    void Update() {
    }

    #region 收到信息
    void SocietyOpenOrCreateOnHandler(SocietyOpenOrCreateMsg societyOpenOrCreateMsg) {
        // A null guildInfo or a guild_id of 0 counts as having no guild and opens the join view.
        // The null check comes first, so guild_id is never read on null.
        if (Singleton<SocietyCore>.Instance.s2CGuildList.guildInfo == null || Singleton<SocietyCore>.Instance.s2CGuildList.guildInfo.guild_id == 0) {
            CreateSocietySuccess.SetActive(false);

            showTheSociety.gameObject.SetActive(false);
            joinTheSociety.SetActive(true);
        }
        else {
            CreateSocietySuccess.SetActive(false);
            joinTheSociety.SetActive(false);
            showTheSociety.gameObject.SetActive(true);
            // Activated before ChangeData, so the guild view is showing when it gets the data.
            showTheSociety.ChangeData(Singleton<SocietyCore>.Instance.s2CGuildList.guildInfo);
        }
    }


    void SocietyNewMemberJoinInOnHandler(SocietyNewMemberJoinInMsg societyNewMemberJoinInMsg) {

        showTheSociety.gameObject.SetActive(true);
        // Shows the guild from the approval reply, even when the panel was showing the join view.
        showTheSociety.ChangeData(Singleton<SocietyCore>.Instance.s2CGuildApplyApproval.guildInfo);
        // The tip, filled with the guild's name, appears only when the approved player is this
        // player.
        if (Singleton<SocietyCore>.Instance.s2CGuildApplyApproval.player_id == NetData.mPlayerData.mID) {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.GetFormat("sy_gonghui_001", Singleton<SocietyCore>.Instance.s2CGuildApplyApproval.guildInfo.guild_name));
        }
    }

    void SocietyApplyUnallowedOnHandler(SocietyApplyUnallowedMsg societyApplyUnallowedMsg) {
        commonTip.gameObject.SetActive(true);
        // Reuses the same commonTip popup as worship, with the ApplyUnallowed type.
        commonTip.ChangeData((int)WorShipType.ApplyUnallowed);
    }
    #endregion

}
