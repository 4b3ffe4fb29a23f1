/*
 * A browsable list of guilds. Each time it is enabled, it clones one SocietyInfo row from a
 * template for every entry in SocietyCore.s2CGuildsView.guildList. It lays the rows out on the
 * grid and shows how many applications remain out of 20. Disabling destroys those rows, and the
 * close button hides the list and reactivates joinTheSociety.
 */
using UnityEngine;
using System.Collections.Generic;

public class CheckTheSociety : MonoBehaviour
{

    public GameObject joinTheSociety;
    public UIButton Btn_Close;
    public UIGrid grid;
    public UIPanel scrollView;

    public UILabel Lbl_Times;
    public SocietyInfo societyInfo;

    public CommonTip commonTip;

    private List<SocietyInfo> societyInfoList = new List<SocietyInfo>();

    void Start()
    {
        UIEventListener.Get(Btn_Close.gameObject).onClick = BtnClose_OnClickHandler;
    }

    void OnEnable()
    {
        // Rows are built from whatever guild list SocietyCore holds at enable time.
        ChangeData();
        Messenger<SocietyResetTimesMsg>.AddListener(SocietyChannel.Get(SocietyMsg.SocietyResetTimes), SocietyResetTimesOnHandler);
        // The clip offset and position are reset on each enable, so the list reopens scrolled to
        // the same place.
        scrollView.clipOffset = new Vector2(0, 1);
        scrollView.transform.localPosition = new Vector3(-58, 177, 0);
    }

    void Update()
    {
      
    }

    void OnDisable()
    {
        // Destroying the rows here is what stops a later enable from stacking a second copy, since
        // ChangeData only appends.
        ClearInfo();

        Messenger<SocietyResetTimesMsg>.RemoveListener(SocietyChannel.Get(SocietyMsg.SocietyResetTimes), SocietyResetTimesOnHandler);
    }

    void BtnClose_OnClickHandler(GameObject Go)
    {
        NGUITools.SetActive(this.gameObject,false);
        joinTheSociety.SetActive(true);
    }

    public void ChangeData()
    {
        //初始化加载所有的军团信息
        setLbl();
        for(int i=0;i< Singleton<SocietyCore>.Instance.s2CGuildsView.guildList.Count;i++)
        {
            // The template itself stays in the scene; each clone is parented under the grid and
            // kept in societyInfoList so it can be destroyed later.
            SocietyInfo temp= (SocietyInfo)GameObject.Instantiate(societyInfo) as SocietyInfo;
            temp.transform.parent = grid.transform;
            temp.transform.localScale = Vector3.one;
            temp.gameObject.SetActive(true);
            temp.ChangeData(Singleton<SocietyCore>.Instance.s2CGuildsView.guildList[i]);
            societyInfoList.Add(temp);
        }
        grid.Reposition();
    }

    void setLbl()
    {

        // The remaining count is 20 minus apply_cnt. For example, apply_cnt 5 shows "15/20" in
        // green.
        Lbl_Times.text = (20- Singleton<SocietyCore>.Instance.apply_cnt).ToString()+"/20";
        // A count at or below zero, such as apply_cnt 20 giving "0/20", turns the label red.
        if(20- Singleton<SocietyCore>.Instance.apply_cnt >0)
        {
            Lbl_Times.color = new Color(176f/255f, 1f, 37f/255f);
        }
        else
        {
            Lbl_Times.color = new Color(1f, 41f / 255f, 41f / 255f);
        }
    }

    void ClearInfo()
    {
        for (int i = 0; i < societyInfoList.Count; i++)
        {
            Destroy(societyInfoList[i].gameObject);
        }
        societyInfoList.Clear();
    }

    /// <summary>
    /// A reset message only redraws the counter; the guild rows are not rebuilt.
    /// </summary>
    void SocietyResetTimesOnHandler(SocietyResetTimesMsg societyResetTimesMsg)
    {
        setLbl();
    }

}
