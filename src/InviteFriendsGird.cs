/*
 * One cell of the invite-friends reward list. InitInfo takes the server's invite list and one
 * InviteModel, shows progress toward the invite target, builds the reward's item box and sets
 * canGet and hasGet. A click sends a claim request only when the target is met and the reward is
 * unclaimed; otherwise it floats a tip. The reply arrives through the messenger while the cell is
 * enabled and marks the cell finished when its template id matches.
 */
using UnityEngine;
using game.module.award;
using System.Collections.Generic;

public class InviteFriendsGird : MonoBehaviour {

    public UISprite isFinishPic;
    public UILabel numLable;
    public UILabel numProgressLable;

    

    private ItemBox item;

    public UISlider slider;

    private int invite_temp_id;

    private bool canGet;

    private bool hasGet;

    void Start() {
        
        
    }
    void Awake() {
        UIEventListener.Get(gameObject).onClick = getAwardHandler;
    }

    void OnEnable() {
        // Registered on enable and removed in OnDisable, so the cell hears claim replies while shown.
        Messenger<S2CInviteGetAward>.AddListener(AwardChannel.Get(AwardMsg.GetInviteAward), GetInviteAward);
    }

    
    void OnDisable() {
        Messenger<S2CInviteGetAward>.RemoveListener(AwardChannel.Get(AwardMsg.GetInviteAward), GetInviteAward);
        
    }

    /// <summary>
    /// Replies are broadcast to every cell, so only the cell whose invite_temp_id matches reacts.
    /// hasGet becomes true only if canGet was already true.
    /// </summary>
    private void GetInviteAward(S2CInviteGetAward msg) {
        if (msg.invite_temp_id == invite_temp_id) {
            if (canGet) {
                isFinishPic.gameObject.SetActive(true);
                hasGet = true;
            }else{
                isFinishPic.gameObject.SetActive(false);
                hasGet = false;
            }
            
        }
    }

    /// <summary>
    /// The branches are tested in order: first the claimable case, then the not-yet-reached tip
    /// (award_07), then the already-claimed tip (award_25).
    /// </summary>
    private void getAwardHandler(GameObject obj) {
        if (canGet && !hasGet) {
            C2SInviteGetAward msg = new C2SInviteGetAward();
            msg.invite_temp_id = invite_temp_id;
            Messenger<C2SInviteGetAward>.Invoke(ClientNetEvent.C2SInviteGetAward.ToString(), msg);
        }else if(!canGet){
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("award_07"), new Vector2(), new Vector3(), true, 1, true, 0, 100, string.Empty, DirType.Up);
        }else if (hasGet) {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("award_25"), new Vector2(), new Vector3(), true, 1, true, 0, 100, string.Empty, DirType.Up);
        }

    }

    public void InitInfo(S2CInviteList msg, InviteModel data) {
        invite_temp_id = data.id;
        numLable.text = data.param1.ToString();
        // The label is capped at the target. With a target of 5, 7 invites read "5/5" and 3
        // invites read "3/5".
        int tempNum = msg.invite_cnt <= data.param1 ? msg.invite_cnt : data.param1;
        numProgressLable.text = tempNum + "/" + data.param1;
        // The ratio itself is not capped: 7/5 gives 1.4 and 3/5 gives 0.6. With a target of 0 the
        // float division yields infinity or NaN rather than throwing, and NaN fails the 0.99 test
        // below.
        float value = ((float)msg.invite_cnt / (float)data.param1);
        slider.value = value;
        string award = data.reward;
        List<int> temp = CFTools.AddIntList(award, '|');
        item = Singleton<HudManager>.Instance.CreateItemBox(this.transform, new Vector3(0, 49, 0), false);
        item.ChangeData(temp[0], temp[1], GridItemNumType.Custom);
        item.SetDepth(20);
        item.SetBoxCollider(false);
        // The reward becomes claimable once the ratio passes 0.99, so a count equal to the target
        // (ratio 1.0) qualifies.
        if (value > 0.99f) {
            canGet = true;
        } else {
            canGet = false;
        }

        // The server's list of claimed template ids sets the finished mark and hasGet at init.
        if (msg.invited_temp_id.Contains(data.id)) {
            hasGet = true;
            isFinishPic.gameObject.SetActive(true);
        } else {
            hasGet = false;
            isFinishPic.gameObject.SetActive(false);
        }
       
    }
}
