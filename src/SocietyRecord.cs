/*
 * Builds a guild log timeline in a scroll view. SetShow destroys the previous instances, then
 * walks the log list from its last entry to its first. It adds a GoTime date header whenever the
 * month or day changes, and a GoRecordInfo row for each log. A second pass then stretches each
 * header to cover its rows. OnEnable scrolls back to the top.
 */
using System.Collections.Generic;
using UnityEngine;
using game.module.guild;

public class SocietyRecord : MonoBehaviour {
    public UIButton Btn_Close;
    public GoRecordInfo goRecordInfo;
    public UILabel lbl_Time;
    public GoTime GoTime;
    public UIScrollView scrollView;
    public ShowTheSociety showTheSociety;
    private int dateTimes;
    private int month;
    private int day;
    private int year;
    private int length;
    private int indexCopy;
    private System.DateTime nowTime;
    private List<GuildLog> _guildLogList = new List<GuildLog>();


    public UIPanel scrollview;
    List<GoTime> goTimeList = new List<GoTime>();
    List<GoRecordInfo> goRecordInfoList = new List<GoRecordInfo>();
    List<int> numRecordList = new List<int>();

    void Start() {
        UIEventListener.Get(this.Btn_Close.gameObject).onClick = BtnClose_OnClickHandler;
    }

    void Update() {

    }

    private void OnEnable() {
        SetScrollView();
    }

    void OnDisable() {

    }

    private void SetScrollView() {
        // Resets both the clip offset and the panel position, so the view reopens at the top.
        scrollview.clipOffset = new Vector2(0f, 0f);
        scrollview.transform.localPosition = new Vector3(0f, 0f, 0f);
    }

    public void ChangeData(List<GuildLog> guildLogList) {
        _guildLogList = guildLogList;
        SetShow();
    }
    void SetShow() {
        numRecordList.Clear();
        ClearLabelList();
        ClearGoRecordInfoList();
        // Month and day start at 0, so the first entry always gets a header.
        dateTimes = 0;
        month = 0;
        day = 0;
        indexCopy = _guildLogList.Count;
        for (int i = _guildLogList.Count - 1; i >= 0; i--) {
            // num is the row's position in display order: the last log gets 0.
            int num = _guildLogList.Count - i - 1;
            System.DateTime dtStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            // occur_time is in seconds. Appending seven zeros multiplies it by 10^7, which gives
            // TimeSpan ticks of 100 ns. For example, 86400 becomes one day after the local
            // 1970-01-01.
            long lTime = long.Parse(_guildLogList[i].occur_time + "0000000");
            System.TimeSpan toNow = new System.TimeSpan(lTime);
            nowTime = dtStart.Add(toNow);
            // Only month and day are compared, so the same date in a different year shares a
            // header.
            if (nowTime.Month != month || nowTime.Day != day) {

                dateTimes++;
                GoTime goTime = Instantiate(this.GoTime) as GoTime;
                goTime.transform.parent = this.scrollView.transform;
                goTime.transform.localScale = Vector3.one;
                goTime.gameObject.SetActive(true);
                // Each earlier header shifts this one 77 down, and each earlier row shifts it 70
                // down: the first header sits at 0, and a second header starting at num 2 sits at
                // -217.
                goTime.transform.localPosition = new Vector3(0, 0 - ((dateTimes - 1) * 77) - 70 * num, 0);

                month = nowTime.Month;
                day = nowTime.Day;
                year = nowTime.Year;
                goTime.ChangeData(month, day, year);


                numRecordList.Add(num);
                goTimeList.Add(goTime);
            }

            GoRecordInfo goRecordInfo = Instantiate(this.goRecordInfo) as GoRecordInfo;
            goRecordInfo.transform.parent = this.scrollView.transform;
            goRecordInfo.transform.localScale = Vector3.one;
            goRecordInfo.gameObject.SetActive(true);
            goRecordInfo.ChangeData(_guildLogList[i]);
            // Each row sits 70 below the one before, with extra gaps for each header above it: the
            // first row is at 136 and a second row under the same header is at 66.
            goRecordInfo.transform.localPosition = new Vector3(0, 233 - 50 * (dateTimes - 1) - 27 * dateTimes - 70 * (num + 1), 0);
            goRecordInfoList.Add(goRecordInfo);
        }

        for (int i = goTimeList.Count - 1; i >= 0; i--) {
            // Headers are walked from last to first. indexCopy holds where the next header's rows
            // begin, so each length is 75 plus 70 per row: with 5 logs and headers at num 0 and 3,
            // the lengths are 215 and 285.
            length = 75 + 70 * (indexCopy - numRecordList[i]);
            goTimeList[i].ChangeLength(length);
            indexCopy = numRecordList[i];
        }
    }

    void ClearLabelList() {
        for (int i = 0; i < goTimeList.Count; i++) {
            Destroy(goTimeList[i].gameObject);
        }
        goTimeList.Clear();
    }
    void ClearGoRecordInfoList() {
        for (int i = 0; i < goRecordInfoList.Count; i++) {
            Destroy(goRecordInfoList[i].gameObject);
        }
        goRecordInfoList.Clear();
    }


    void BtnClose_OnClickHandler(GameObject Go) {
        NGUITools.SetActive(this.gameObject, false);
    }
}
