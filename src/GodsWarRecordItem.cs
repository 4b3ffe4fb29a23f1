/*
 * Renders one battle-record row. ChangeData stores the record, then Init turns the battle time
 * into an elapsed-time label and finds which side belongs to the local player. It mirrors the
 * layout and colours to put that player left or right, and creates hero icons for both sides.
 * While enabled, the row listens for craft-invite responses and handles the revenge button, which
 * asks for confirmation before inviting the enemy player. Disabling the row removes the listener
 * and destroys its hero icons.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using game.module.battle;

public class GodsWarRecordItem : MonoBehaviour
{
    public UILabel m_pLeftName;
    public UILabel m_pLeftLevel;
    public UILabel m_pRightName;
    public UILabel m_pRightLevel;
    public UILabel m_pTime;
    public UILabel m_pLMyLevel;
    public UILabel m_pRMyLevel;
    public UISprite m_pWinorLoser;
    public GodsWarBattleResultHeroItem heroitem;
    public UIGrid m_pLeftGrid;
    public UIGrid m_pRightGrid;
    public GameObject m_pLMyinfoobj;
    public GameObject m_pLInfoobj;
    public GameObject m_pRMyinfoobj;
    public GameObject m_pRInfoobj;
    public GameObject m_pContent;
    public UISprite m_pLeftbg;
    public UISprite m_pRightbg;
    public UIButton m_pRevengeObj;
    /// <summary>
    /// Content and win-icon positions for the two layouts; Init picks the pair according to which
    /// side is the local player's.
    /// </summary>
    private Vector3 m_vtLeftPos = new Vector3(-93f,0f,0f);
    private Vector3 m_vtRightPos = Vector3.zero;
    private Vector3 m_vtWinLeftPos = new Vector3(-476f,-27.4f,0f);
    private Vector3 m_vtWinRightPos = new Vector3(476f,-27.4f,0f);
    private bool m_isLeft;
    private DateTime recordTime;
    private BeanCraftRecordItem m_pCraftRecordItem;
    private List<GodsWarBattleResultHeroItem> m_pHeroItemList = new List<GodsWarBattleResultHeroItem>();
    private BeanCraftRecordSide myside;
    private BeanCraftRecordSide enemyside;
    /// <summary>
    /// Background tints: green marks the local player's side and red the enemy's.
    /// </summary>
    private Color m_pGreen = new Color(22f/255f,229f/255f,36f/255f,107f/255f);
    private Color m_pRed = new Color(255f/255f,37f/255f,0f,132f/255f);
    public void ChangeData(BeanCraftRecordItem _recorditem)
    {
        m_pCraftRecordItem = _recorditem;
        Init();
    }
    void OnEnable()
    {
        // Assigning onClick replaces any earlier handler, so enabling the row again does not stack
        // clicks.
        UIEventListener.Get(m_pRevengeObj.gameObject).onClick = Revenge_OnClickHandler;
        Messenger<S2CCraftInvite>.AddListener(ServerNetEvent.S2CCraftInvite.ToString(),ReceiveS2CCraftInvite);
    }
    void OnDisable()
    {
        ClearHeroItem();
        Messenger<S2CCraftInvite>.RemoveListener(ServerNetEvent.S2CCraftInvite.ToString(),ReceiveS2CCraftInvite);
    }
    /// <summary>
    /// Every enabled row subscribes, so one invite response greys the revenge button on all enabled
    /// rows, not only on the row that was clicked.
    /// </summary>
    private void ReceiveS2CCraftInvite(S2CCraftInvite msg)
    {
        Singleton<SystemTipsManager>.Instance.FloatTip("诸神争霸切磋邀请发送成功~");
        SetButtonGray(m_pRevengeObj,true);
    }
    private void SetButtonGray(UIButton btn,bool isGray)
    {
        if(null == btn)
        {
            return;
        }
        // Greying disables both the collider and the UIButton, so the button neither receives nor
        // reacts to clicks.
        if(isGray)
        {
            btn.collider.enabled = false;
            btn.defaultColor = new Color(0f,1f,1f);
            btn.enabled = false;
        }
        else
        {
            btn.collider.enabled = true;
            btn.defaultColor = new Color(1f,1f,1f);
            btn.enabled = true;
        }
    }
    private void Init()
    {
        m_pWinorLoser.spriteName = m_pCraftRecordItem.is_iwn?"win icon":"lose icon";
        // The epoch start is converted to local time, so recordTime is local like DateTime.Now
        // below.
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));  
        // battle_time is read as whole seconds. Appending seven zeros multiplies it by 10^7, the
        // number of TimeSpan ticks in a second, so 60 becomes 600000000 ticks, one minute.
        long _vtic = long.Parse(m_pCraftRecordItem.battle_time.ToString()+"0000000");  
        TimeSpan toNow = new TimeSpan(_vtic);  
        recordTime = startTime.Add(toNow);  
        if(!m_pCraftRecordItem.can_battle)
        {
            SetButtonGray(m_pRevengeObj,true);
        }
        DateTime nowtime = DateTime.Now;
        // h is the hour gap taken only from calendar days and hour fields, and m adds the minutes
        // plus 2. Example: recorded at 10:50, now 11:10 on the same day, gives h = 1 and m = 60 +
        // 10 - 50 + 2 = 22, so the minutes label shows 22.
        int h = Mathf.Abs((nowtime.Date-recordTime.Date).Days*24+nowtime.Hour - recordTime.Hour);
        int m = h*60+nowtime.Minute - recordTime.Minute + 2;
        // Ages of 72 hours or more are capped at the 3-day label. From 24 to 71 hours the label
        // shows whole days (h/24); below that it shows whole hours (m/60) or minutes.
        if(h >= 72 )
        {
            m_pTime.text = Locallanguage.GetFormat("sy_jjc_46",3);
        }
        else if(h >= 24)
        {
            m_pTime.text = Locallanguage.GetFormat("sy_jjc_46",h/24);
        }
        else if( m >= 60)
        {
            m_pTime.text = Locallanguage.GetFormat("sy_jjc_45",m/60);
        }
        else
        {
            m_pTime.text = Locallanguage.GetFormat("sy_jjc_33",m);
        }
        // The side whose player_id matches the local player becomes myside, and its index sets
        // m_isLeft (0 means left). Any other side becomes enemyside.
        for(int i =0;i<m_pCraftRecordItem.record_side.Count;i++)
        {
            if(m_pCraftRecordItem.record_side[i].player_id == NetData.mPlayerData.mID)
            {
                if(i == 0)
                {
                    m_isLeft = true;
                }
                else
                {
                    m_isLeft = false;
                }
                myside = m_pCraftRecordItem.record_side[i];
            }
            else
            {
                enemyside = m_pCraftRecordItem.record_side[i];
            }
        }
        // In the left layout the local info is on the left, enemy name and level on the right, the
        // green background on the left and the win icon at the left position; the else branch
        // mirrors all of this.
        if(m_isLeft)
        {
            m_pContent.transform.localPosition = m_vtRightPos;
            m_pWinorLoser.transform.localPosition = m_vtWinLeftPos;
            m_pLeftbg.color = m_pGreen;
            m_pRightbg.color = m_pRed;
            if(!m_pLMyinfoobj.activeSelf)
            {
                m_pLMyinfoobj.SetActive(true);
            }
            if(m_pLInfoobj.activeSelf)
            {
                m_pLInfoobj.SetActive(false);
            }
            if(m_pRMyinfoobj.activeSelf)
            {
                m_pRMyinfoobj.SetActive(false);
            }
            if(!m_pRInfoobj.activeSelf)
            {
                m_pRInfoobj.SetActive(true);
            }
            m_pLMyLevel.text = myside.level.ToString();
            m_pRightLevel.text = enemyside.level.ToString();
            m_pRightName.text = enemyside.name;
        }
        else
        {
            m_pContent.transform.localPosition = m_vtLeftPos;
            m_pWinorLoser.transform.localPosition = m_vtWinRightPos;
            m_pLeftbg.color = m_pRed;
            m_pRightbg.color = m_pGreen;
            if(m_pLMyinfoobj.activeSelf)
            {
                m_pLMyinfoobj.SetActive(false);
            }
            if(!m_pLInfoobj.activeSelf)
            {
                m_pLInfoobj.SetActive(true);
            }
            if(!m_pRMyinfoobj.activeSelf)
            {
                m_pRMyinfoobj.SetActive(true);
            }
            if(m_pRInfoobj.activeSelf)
            {
                m_pRInfoobj.SetActive(false);
            }
            m_pLeftLevel.text = enemyside.level.ToString();
            m_pLeftName.text = enemyside.name;
            m_pRMyLevel.text = myside.level.ToString();
        }
        CreateHeroItem();
    }
    private void CreateHeroItem()
    {
        // Side 0 heroes always go in the left grid and side 1 heroes in the right, which matches
        // the layout because index 0 marks the left player. Each icon is scaled to 0.7 and placed
        // at z -1000 until Reposition lays out the grids.
        ClearHeroItem();
        for(int i = 0; i<m_pCraftRecordItem.record_side[0].heros.Count;i++)
        {
            GodsWarBattleResultHeroItem item = Instantiate(heroitem) as GodsWarBattleResultHeroItem;
            item.transform.parent = m_pLeftGrid.transform;
            item.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
            item.transform.localPosition = new Vector3(0,0,-1000f);
            item.gameObject.SetActive(true);
            item.RecordChangeData(m_pCraftRecordItem.record_side[0].heros[i]);
            m_pHeroItemList.Add(item);
        }
        for(int i = 0; i<m_pCraftRecordItem.record_side[1].heros.Count;i++)
        {
            GodsWarBattleResultHeroItem item = Instantiate(heroitem) as GodsWarBattleResultHeroItem;
            item.transform.parent = m_pRightGrid.transform;
            item.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
            item.transform.localPosition = new Vector3(0,0,-1000f);
            item.gameObject.SetActive(true);
            item.RecordChangeData(m_pCraftRecordItem.record_side[1].heros[i]);
            m_pHeroItemList.Add(item);
        }
        m_pLeftGrid.Reposition();
        m_pRightGrid.Reposition();
    }
    private void Revenge_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        // When can_battle is false, the click shows a tip instead. In the confirmation, only Yes
        // sends the invite to enemyside's player_id.
        if(m_pCraftRecordItem.can_battle)
        {
            AlertPanel alert = Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat("sy_godswar_028",enemyside.name),delegate(AlertBtnType alertbtntype){
                if (AlertBtnType.Yes != alertbtntype) 
                {
                    return;
                }
                C2SCraftInvite craftmsg = new C2SCraftInvite();
                craftmsg.target_player_id = enemyside.player_id;
                Messenger<C2SCraftInvite>.Invoke(ClientNetEvent.C2SCraftInvite.ToString(), craftmsg);
            });
        }
        else
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_godswar_029"));
        }
    }
    private void ClearHeroItem()
    {
        if(m_pHeroItemList.Count <=0)
        {
            return;
        }
        // Unity destroys the GameObjects at the end of the frame, but the list is cleared at once
        // so the next build starts empty.
        for(int i =0;i<m_pHeroItemList.Count;i++)
        {
            UnityEngine.Object.Destroy(m_pHeroItemList[i].gameObject);
        }
        m_pHeroItemList.Clear();
    }
}
