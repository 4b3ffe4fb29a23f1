/*
 * Closed chest for one online-time award. ChangeData works out how many seconds remain until the
 * award unlocks. It then either starts a countdown or shows the chest as openable.
 * OnLineRewardPanel drives the countdown by calling SetState each fixed step, and presses are
 * forwarded to the panel through the GridOnPress delegate.
 */
using UnityEngine;

public class OnlineGrid : MonoBehaviour {

    public UILabel chestLable;
    public int gridId;
    public UISprite awardBoxPic;

    public UISprite clockPic;
    
    private float lastTime;

    private bool isStart;

    private float[] chest = new float[5] { 5 * 60f, 600f, 900f, 1800f, 3600f };

    private bool canGetAward;
    public delegate void GridOnpressHandler(OnlineGrid grid, bool state);

    public GridOnpressHandler GridOnPress;

    void Awake() {
        UIEventListener.Get(this.gameObject).onPress = OnPressHandler;
    }

    public void ChangeData(OnlineAwardModel data) {
        gridId = data.id;
        awardBoxPic.spriteName = "chest_" + data.id;
        float time = CTable<int, OnlineAwardModel, OnlineAwardList>.Find(gridId).time;
        int onlineTime = Singleton<AwardCore>.Instance.ListOnlineAward.online_time;
        
        // Remaining seconds are the table time minus the time already spent online; for example,
        // 900 - 650 = 250, shown as formatted time text.
        lastTime = time - onlineTime;//记录剩余时间，然后开始倒数

        chestLable.text = CFTools.GetFormatTime((int)lastTime,":");

        // A claimed chest enters neither branch: no countdown starts and canGetAward stays false.
        if (!Singleton<AwardCore>.Instance.IsGetOnlineAward(gridId) ) {
            if (lastTime > 0) {
                isStart = true;
                PictureGrayOrBright.Gray(awardBoxPic);
            } else {
                canGetAward = true;
                chestLable.text = "Open";
                clockPic.gameObject.SetActive(false);
                PictureGrayOrBright.Normal(awardBoxPic);
            }
        }
        
    }

    public void SetState() {
        if (isStart) {
            // Subtracts the per-step delta. Once below zero, the chest turns openable, its picture
            // is un-grayed and the clock is hidden.
            lastTime -= Time.deltaTime;
            chestLable.text = CFTools.GetFormatTime((int)lastTime, ":");
            if (lastTime < 0) {
                isStart = false;
                canGetAward = true;
                chestLable.text = "Open";
                clockPic.gameObject.SetActive(false);
                PictureGrayOrBright.Normal(awardBoxPic);
            }
        }
    }

    public bool CanGetOnlineAward {
        get {
            return canGetAward;
        }
    }

    private void OnPressHandler(GameObject target,bool state) {
        // Does nothing until the panel assigns GridOnPress.
        if (GridOnPress != null) {
            GridOnPress(this, state);
        }
    }
}
