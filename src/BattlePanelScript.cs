/*
 * In-battle HUD driven mostly by stage messages. InitPanel binds the buttons and subscribes to the
 * StageChannel messages, and ClearUp removes the same set. Each enable reads BattleCore's settings
 * to decide which widgets show and which auto-battle buttons are live, and resets the coin, chest
 * and timer labels. FixedUpdate counts the timer down while isStartTime is set and sends time_out
 * once at zero. When one battle finishes, auto mode schedules next_event after 1.2 seconds;
 * otherwise the arrow button is shown and sends next_event when clicked.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattlePanelScript : BasePanelScript
{

    #region Field
    public UIGrid mHeroButtonGroup;
    public UILabel mLabelTime;
    private bool isStartTime;
    public UILabel mLabelCoin;
    public UILabel mLabelBox;
    public UILabel lb_battle_number;
    public UIButton mButtonArrow;
    public GameObject mButtonAuto1;
    public GameObject mButtonAuto2;
    public GameObject mButtonAuto3;
    public GameObject objPause;


    /// <summary>
    /// Seconds left on the battle clock. The 90 only holds until the first enable, where InitUI
    /// overwrites it from settings.time.
    /// </summary>
    private float mtime = 90;
    public List<SkillButton> skillBtnList = new List<SkillButton>();
    private int mCurrentGetGold = 0;
    private int mCurrentGetTeasure = 0;
    public GameObject skillbuttons;
    /// <summary>
    /// Counts the skill icons added since the last enable.
    /// </summary>
    private int skillButtonIndex = 0;
    public UIGrid grid;
    public GameObject grid_Root;

    public GameObject objFxAllFire;

    ParticleSystem[] fireParticel;

    BattleSettingModel settings;
    public AutoFightTips tips;

    public GameObject objBoss;
    public GameObject objCoin;
    public GameObject objTitle;
    public GameObject objTreasue;
    public GameObject objLockAuto;
    public GameObject objTime;

    public BigSkillTalk bigSkillTalk;

    public GameObject objArenaBuff;

    public AutoFightTips tipsArena;
    #endregion

    #region Method
    public override void InitPanel()
    {
        // These handlers are assigned with =, which replaces any earlier delegate on the same
        // object, so running InitPanel again does not stack clicks.
        UIEventListener.Get(mButtonArrow.gameObject).onClick = OnClickButtonArrow;
        UIEventListener.Get(mButtonAuto1).onClick = OnClickButtonAuto;
        UIEventListener.Get(mButtonAuto2).onClick = OnClickButtonAuto;

        UIEventListener.Get(objPause).onClick = OnClickPause;
        // onPress passes true on press and false on release. AutoFightTips.Show treats true as a
        // hover that holds the tip and false as a normal fading show.
        UIEventListener.Get(mButtonAuto3).onPress = OnClickButtonAutoLock;
        UIEventListener.Get(objLockAuto).onPress = OnClickButtonAutoLock;

        UIEventListener.Get(objArenaBuff).onPress = OnClickButtonArena;

        // Every listener added here has a matching RemoveListener in ClearUp, so a new message
        // needs to be added in both places.
        Messenger<AddSkillIconMsg>.AddListener(StageChannel.Get(StageMsg.add_skillIcon), AddIcon);
        Messenger<WayInfoMsg>.AddListener(StageChannel.Get(StageMsg.set_way_info), SetWayInfo);
        Messenger.AddListener(StageChannel.Get(StageMsg.one_battle_finish), BattleFinish);
        Messenger<SetTreasureMsg>.AddListener(StageChannel.Get(StageMsg.get_award), GetTreasure);
        Messenger.AddListener(StageChannel.Get(StageMsg.reset_time), ResetTime);
        Messenger.AddListener(StageChannel.Get(StageMsg.start_time), StartTime);
        Messenger.AddListener(StageChannel.Get(StageMsg.pause_time), PauseTime);
        Messenger.AddListener(StageChannel.Get(StageMsg.resume_time), ResumeTime);
        Messenger.AddListener(StageChannel.Get(StageMsg.close_pause), ClosePause);
        Messenger.AddListener(StageChannel.Get(StageMsg.auto_next), AutoNext);
        Messenger.AddListener(StageChannel.Get(StageMsg.show_fire),ShowFire);
        Messenger<AddCoinMsg>.AddListener(StageChannel.Get(StageMsg.add_coin), AddCoin);

        Messenger<bool>.AddListener(StageChannel.Get(StageMsg.open_arena_buff), OpenArenaBuff);
        
        SetShow(false);
    }

    public override void OnBaseDisable()
    {
        base.OnBaseDisable();
        // Destroys every child under grid_Root, so the next enable starts with nothing under it.
        foreach (Transform ts in grid_Root.transform)
        {
            GameObject.Destroy(ts.gameObject);
        }

        objFxAllFire.SetActive(false);

    }

    public override void ClearUp()
    {
        base.ClearUp();
        Messenger<AddSkillIconMsg>.RemoveListener(StageChannel.Get(StageMsg.add_skillIcon), AddIcon);
        Messenger<WayInfoMsg>.RemoveListener(StageChannel.Get(StageMsg.set_way_info), SetWayInfo);
        Messenger.RemoveListener(StageChannel.Get(StageMsg.one_battle_finish), BattleFinish);
        Messenger<SetTreasureMsg>.RemoveListener(StageChannel.Get(StageMsg.get_award), GetTreasure);
        Messenger.RemoveListener(StageChannel.Get(StageMsg.reset_time), ResetTime);
        Messenger.RemoveListener(StageChannel.Get(StageMsg.start_time), StartTime);
        Messenger.RemoveListener(StageChannel.Get(StageMsg.pause_time), PauseTime);
        Messenger.RemoveListener(StageChannel.Get(StageMsg.close_pause), ClosePause);
        Messenger.RemoveListener(StageChannel.Get(StageMsg.auto_next), AutoNext);
        Messenger.RemoveListener(StageChannel.Get(StageMsg.show_fire), ShowFire);
        Messenger<AddCoinMsg>.RemoveListener(StageChannel.Get(StageMsg.add_coin), AddCoin);
        Messenger.RemoveListener(StageChannel.Get(StageMsg.resume_time), ResumeTime);
        Messenger<bool>.RemoveListener(StageChannel.Get(StageMsg.open_arena_buff), OpenArenaBuff);
    }

    private void SetWayInfo(WayInfoMsg wayInfoMsg) {
        // Shows progress as current/max; for example, CurrentId 2 and MaxBattle 5 give "2/5".
        lb_battle_number.text = wayInfoMsg.CurrentId.ToString() + "/" + wayInfoMsg.MaxBattle.ToString();
    }


    public override void OnBaseEnable()
    {
        base.OnBaseEnable();
        Singleton<NameManager>.Instance.SetName(mButtonArrow.gameObject, "buttonArrow");
        InitUI();
        skillButtonIndex = 0;        
        mCurrentGetGold = 0;
        mLabelCoin.text = "0";
        mCurrentGetTeasure = 0;
        mLabelBox.text = "0";
        mLabelTime.text = CFTools.GetFormatTime((int)mtime, ":");        
        mButtonArrow.gameObject.SetActive(false);
    }

    private void InitUI() {
        // settings is kept in a field for ResetTime, StartTime and the auto-lock tip, so those
        // handlers rely on an enable having run InitUI first.
        settings = Singleton<BattleCore>.Instance.InitSetting();

        // During the battle guide, the pause flag on the returned settings is set to 0, which
        // hides the pause button.
        if (Singleton<ModuleGuideManager>.Instance.IsBattleGuide()) {
            settings.pause = 0;
        }
        /*
         * 显示暂停按钮
         */
        if (settings.pause == 1) {
            objPause.SetActive(true);
        } else {
            objPause.SetActive(false);
        }
        /*
         * 显示关卡名字
         */
        mtime = settings.time;
        if (settings.title == 1) {
            objTitle.SetActive(true);
        } else {
            objTitle.SetActive(false);
        }

        if (settings.blood == 1) {
            objBoss.SetActive(true);
        } else {
            objBoss.SetActive(false);
        }

        if (settings.gold == 1) {
            objCoin.SetActive(true);
        } else {
            objCoin.SetActive(false);
        }

        if (settings.chest == 1) {
            objTreasue.SetActive(true);
        } else {
            objTreasue.SetActive(false);
        }

        // close_time is inverted compared with the other flags: 1 hides the timer and any other
        // value shows it.
        if (settings.close_time == 1) {
            objTime.SetActive(false);
        } else {
            objTime.SetActive(true);
        }

        // auto_battle picks the auto widgets. 1 shows the toggle in its off state. 2 shows it on,
        // with the lock overlay, and starts in auto. 3 shows only the third button, which only
        // answers presses with a tip. Any other value hides all of them and leaves auto off.
        if (settings.auto_battle == 1) {
            objLockAuto.SetActive(false);
            mButtonAuto1.SetActive(true);
            mButtonAuto2.SetActive(false);
            mButtonAuto3.SetActive(false);
            Singleton<BattleCore>.Instance.isAuto = false;
        } else if (settings.auto_battle == 2) {
            objLockAuto.SetActive(true);
            mButtonAuto1.SetActive(false);
            mButtonAuto2.SetActive(true);
            mButtonAuto3.SetActive(false);
            Singleton<BattleCore>.Instance.isAuto = true;
        } else if (settings.auto_battle == 3) {
            objLockAuto.SetActive(false);
            mButtonAuto1.SetActive(false);
            mButtonAuto2.SetActive(false);
            mButtonAuto3.SetActive(true);
            Singleton<BattleCore>.Instance.isAuto = false;
        } else {
            objLockAuto.SetActive(false);
            mButtonAuto1.SetActive(false);
            mButtonAuto2.SetActive(false);
            mButtonAuto3.SetActive(false);
            Singleton<BattleCore>.Instance.isAuto = false;
        }
    }

    private void AddCoin(AddCoinMsg _msg) {
        // Running gold total since the last enable; each message adds its count, so messages of 5
        // and 3 show "8".
        mCurrentGetGold += _msg.count;
        mLabelCoin.text = mCurrentGetGold.ToString();
    }

    private void AddIcon(AddSkillIconMsg msg)
    {

        // Clones the skillbuttons template once per message, parents the clone to grid at the
        // template's position, and then lets grid.Reposition lay out all of its children.
        GameObject Skillgrid = (GameObject)GameObject.Instantiate(skillbuttons);
        Singleton<NameManager>.Instance.SetHeroNameBySkill(Skillgrid, msg.heroid);
        Skillgrid.SetActive(true);              
        SkillButton button = Skillgrid.GetComponent<SkillButton>();
        skillBtnList.Add(button);
        button.tran.parent = grid.transform;
        button.tran.position = skillbuttons.transform.position;
        button.tran.localScale = Vector3.one;
        Vector3 pos = skillbuttons.transform.position;
        pos.x = pos.x + skillButtonIndex * 100;
        button.Init(msg.playerid, skillbuttons.transform.position);
        skillButtonIndex++;
        grid.enabled = true;
        grid.Reposition();
    }

    public void BattleFinish()
    {
        // In auto mode the next battle starts on its own after 1.2 seconds; otherwise it waits for
        // the arrow button.
        if (Singleton<BattleCore>.Instance.isAuto)
        {
            SingletonUnity<TimerAction>.Instance.DoAction(1.2f, AutoNext);
        }
        else
        {
            mButtonArrow.gameObject.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    void FixedUpdate()
    {
        LabelManager();
    }

    void ResetTime() {
        // ResetTime and StartTime both reload the full time from settings and start the countdown;
        // ResumeTime continues from the time that is left.
        mtime = settings.time;
        isStartTime = true;
    }

    void StartTime() {
        mtime = settings.time;
        isStartTime = true;
    }

    void PauseTime() {
        isStartTime = false;

    }

    void ResumeTime() {
        isStartTime = true;

    }

    void ClosePause() {
        objPause.SetActive(false);
    }

    void OpenArenaBuff(bool isOpen) {
        objArenaBuff.SetActive(isOpen);
    }

    void ShowFire() {
        if (fireParticel == null) {
            fireParticel = objFxAllFire.GetComponentsInChildren<ParticleSystem>(true);            
        }
        objFxAllFire.SetActive(true);
        for (int i = 0; i < fireParticel.Length; i++) {
            fireParticel[i].Play();
        }
    }

    /// <summary>
    /// Runs from FixedUpdate, where Time.deltaTime is the fixed step, for example 0.02 seconds, so
    /// 90 seconds take 4500 steps. While the pause panel holds Time.timeScale at 0, Unity does not
    /// call FixedUpdate, so the clock stops.
    /// </summary>
    private void LabelManager()
    {
        if (isStartTime) {
            mtime -= Time.deltaTime;
            // The time is clamped at zero and isStartTime is cleared before time_out is sent, so
            // time_out goes out only once per start. The label shows whole seconds, truncated, so
            // 12.7 displays as 12.
            if (mtime < 0) {
                mtime = 0;
                isStartTime = false;
                Messenger.Invoke(StageChannel.Get(StageMsg.time_out));
            }
            mLabelTime.text = CFTools.GetFormatTime((int)mtime, ":");
        }
    }

    public void OnClickButtonArrow(GameObject _button)
    {
        // The arrow is hidden before next_event is sent, so a second click cannot send it again
        // until BattleFinish shows the arrow once more.
        _button.SetActive(false);
        Messenger.Invoke(StageChannel.Get(StageMsg.next_event));
    }

    void AutoNext()
    {
        Messenger.Invoke(StageChannel.Get(StageMsg.next_event));
    }

    void OnClickButtonAuto(GameObject _button)
    {
        // The two toggle buttons are shown according to isAuto as read after SetAutoSkill. If the
        // arrow is waiting, it is clicked right away so the stage does not stall.
        Singleton<BattleCore>.Instance.SetAutoSkill();

        mButtonAuto1.gameObject.SetActive(!Singleton<BattleCore>.Instance.isAuto);
        mButtonAuto2.gameObject.SetActive(Singleton<BattleCore>.Instance.isAuto);

        if (mButtonArrow.gameObject.activeSelf)
        {
            OnClickButtonArrow(mButtonArrow.gameObject);
        }
    }

    void OnClickButtonAutoLock(GameObject _button, bool isHover)
    {
        string v = string.Empty;
        // The tip text depends on whether auto is locked on (auto_battle 2) or not.
        if (settings.auto_battle == 2)
        {
            v = Locallanguage.Get("sy_jjc_56");
            tips.Show(isHover, v);
        }
        else {
            v = Locallanguage.Get("co_017");
            tips.Show(isHover, v);
        }
    }

    void OnClickButtonArena(GameObject _button, bool isHover)
    {
        tipsArena.Show(isHover, Locallanguage.Get("sy_jjc_60"));
    }

    void OnClickPause(GameObject obj)
    {
        // Opens the pause panel and freezes game time; BattlePausePanel sets timeScale back to 1
        // on either resume or quit.
        UIManager.mInstance.AddOpen(HudType.BattlePausePanel, PanelCloseType.None);
        Time.timeScale = 0;
    }

    public void GetTreasure(SetTreasureMsg msg) {
        // Unlike AddCoin, this writes the message's count directly rather than adding it to a
        // running sum.
        mLabelBox.text = msg.count.ToString();
    }
    #endregion

}
