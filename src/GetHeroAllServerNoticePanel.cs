/*
 * Shows a scrolling banner for two queues held by GameCore: hero-draw pushes in m_pPushBoxHero and
 * text notices in ServerNotification. Each display restarts the position tween. When the tween
 * finishes, OnTweenPostionFinish removes the item just shown and starts the next one, giving
 * notices priority. This repeats until both queues are empty, and then the panel destroys itself.
 */
using System;
using System.Collections.Generic;
using game.module.question;


public class GetHeroAllServerNoticePanel : BasePanelScript
{

    public UILabel m_pContent;
    public TweenPosition m_pTweenpos;

    private game.module.question.PushKnockBoxHero m_pPushHeroInfo;
    private int m_nType = -1; //-1 默认情况下     0 为玩家抽英雄   1 为公告信息
    private string strcontent = string.Empty;



    #region 生命周期函数
    void OnEnable()
    {
       
    }

    void OnDisable()
    {
       
    }
    #endregion

    #region 自定义函数

    //透过玩家抽英雄信息消息修改此面板信息
    public  void ChangeData(game.module.question.PushKnockBoxHero _data)
    {
        m_pPushHeroInfo = _data;
        Init();
    }

    //初始化面板并且播放动画
    void Init()
    {
        m_nType = 0;
        // The text combines the player name with the localized name of the hero found by its
        // template id.
        m_pContent.text = Locallanguage.GetFormat("sy_message_011", new object[]{m_pPushHeroInfo.player_name, Locallanguage.Get(CTable<int, HeroModel, HeroList>.Find(m_pPushHeroInfo.hero_template_id).name_id)});
        m_pTweenpos.ResetToBeginning();
        m_pTweenpos.PlayForward();
        m_pTweenpos.SetOnFinished(new EventDelegate.Callback(OnTweenPostionFinish));
    }



    //公告信息播放需要的函数
    public  void ShowContent(string _content)
    {
        m_nType = 1;
        // The NGUI color tag shows the notice in yellow; m_nType 1 makes the finish handler pop
        // the head notice.
        m_pContent.text = "[FFFF00]"+_content;
        strcontent = _content;
        m_pTweenpos.ResetToBeginning();
        m_pTweenpos.PlayForward();
        m_pTweenpos.SetOnFinished(new EventDelegate.Callback(OnTweenPostionFinish));
    }


    //检查当前队列中是否包含公告信息
    public  bool CheckHasServerNotification()
    {
        // Sets isServerNotification before checking and resets it when the queue is empty, so the
        // flag stays true only while notices are waiting.
        Singleton<GameCore>.Instance.isServerNotification = true;
        if (Singleton<GameCore>.Instance.ServerNotification.Count > 0)
        {
            return true;
        }
        else
        {
            Singleton<GameCore>.Instance.isServerNotification = false;
            return false;
        }

    }

    protected void OnTweenPostionFinish()
    {
        if (m_nType == 0)
        {
            // Hero pushes are removed by reference and notices by head index, matching how each
            // one was picked for display.
            Singleton<GameCore>.Instance.m_pPushBoxHero.Remove(m_pPushHeroInfo);
        }
        else if (m_nType == 1)
        {
            Singleton<GameCore>.Instance.ServerNotification.RemoveAt(0);
        }
     
            // When both queues are empty the panel is destroyed and GameCore's display flags are
            // reset; otherwise the next item plays on this same panel.
            if ((Singleton<GameCore>.Instance.m_pPushBoxHero.Count <= 0 && Singleton<GameCore>.Instance.ServerNotification.Count <= 0))
        {
            Destroy(this.gameObject);
            Singleton<GameCore>.Instance.isServerNotification = false;
            Singleton<GameCore>.Instance.isShowNotification = false;
        }
        else
        {
            UnityEngine.Debug.Log("还有一个哦");
            if (CheckHasServerNotification())
            {
                ShowContent(Singleton<GameCore>.Instance.ServerNotification[0]);
            }
            else
            {
                ChangeData(Singleton<GameCore>.Instance.m_pPushBoxHero[0]);
            }
        }
    }









    #endregion



}
