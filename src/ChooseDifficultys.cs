/*
 * Builds the list of challenge difficulty rows for a panel and handles its close and rules
 * buttons. A caller passes the server reply to ChangeData, which stores it and runs Init. Init
 * writes the remaining attempt count into a label, then creates one row per entry of the
 * EnemyInvade table, copies that count into each row, and locks rows whose required level is above
 * the player's. Disabling the panel destroys the rows, so each enable followed by ChangeData
 * starts from an empty grid. Opening and closing scale the panel with iTween alongside the base
 * class's tweens.
 */
using game.module.battle;
using UnityEngine;
public class ChooseDifficultys : SystemTipsBase
{
    
    public UIButton m_pClose;                      //关闭按钮
    public UIGrid m_pGridParent;                   //生成无限挑战难度列表
    public UILabel m_pChallengeNumber;             //挑战次数
    public UIButton m_pRule;                       //规则按钮

    /// <summary>
    /// Optional; the rules button does nothing while this is unassigned.
    /// </summary>
    public SecretRulesPanel rulespanel;

    /// <summary>
    /// Last reply passed to ChangeData; Init reads only left_attack_count from it.
    /// </summary>
    private S2CViewEnemyInvade s2cViewEnemyInvade;

    void OnEnable()
    {
        // Assigning onClick rather than adding to it keeps one handler per button, however many
        // times the panel is enabled.
        UIEventListener.Get(m_pClose.gameObject).onClick = ClosePanel;        //添加关闭监听
        UIEventListener.Get(m_pRule.gameObject).onClick = Rules_OnClickHandler;         //规则按钮
    }

    void OnDisable()
    {
        ClearItemData();       //关闭时移除项
    }

    public void ChangeData(S2CViewEnemyInvade msg)             //吧面板该改的改一遍
    {
        s2cViewEnemyInvade = msg;
        Init();              //新加项ui
    }

    private void Rules_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        if (null == rulespanel)
        {
            return;
        }
        rulespanel.gameObject.SetActive(true);
        rulespanel.ChangeText("secret_001");
        // Arguments follow the from, to, duration, delay order of OpenTween below, so the rules
        // panel opens over 0.25 seconds with no delay.
        rulespanel.OpenTween(0f, 1f, 0.25f, 0f);
    }

    private void ClosePanel(GameObject target)
    {
        if(null!=target )
        {
            UIManager.mInstance.Close();      //UIManager关闭
            Singleton<BacktrackManager>.Instance.Back(1);
        }

    }

    #region 面板动画
    public override void CloseTween(float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
    {
        base.CloseTween(from, to, duration, delay);
        // Resets to full size first, so the shrink always starts from scale 1 even if an opening
        // tween was cut short.
        this.gameObject.transform.localScale = Vector3.one;
        // delay goes only to the base call; this scale tween starts at once and runs for duration
        // with easeInBack.
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "islocal", true, "time", duration,
            "easetype", iTween.EaseType.easeInBack,
            "oncompletetarget", this.gameObject));
    }
    public override void OpenTween(float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
    {
        base.OpenTween(from, to, duration, delay);
        // Starts from zero so the panel grows to full size, overshooting slightly with
        // easeOutBack.
        this.gameObject.transform.localScale = Vector3.zero;
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "islocal", true, "time", duration,
            "easetype", iTween.EaseType.easeOutBack,
            "oncompletetarget", this.gameObject));
    }
    protected override void OnEndTweenAlphaCompleteHandler()
    {
        base.OnEndTweenAlphaCompleteHandler();
        // Deactivating here also fires OnDisable, which destroys the difficulty rows.
        gameObject.SetActive(false);
    }
    #endregion
    #region 初始化界面
    private void Init()
    {
        if (null != s2cViewEnemyInvade)
        {
            // With no stored reply the label keeps its previous text, and each row's ChallgesNum
            // below is parsed from that text.
            m_pChallengeNumber.text = s2cViewEnemyInvade.left_attack_count.ToString();
        }
        Singleton<NameManager>.Instance.SetName(m_pClose.gameObject, "btn_colse");

        // Each table row yields one item; a row with level 20 and id 3 gets the labels "20级开启" and
        // "难度3".
        for (int i = 0; i < CTable<int,EnemyInvadeModel,EnemyInvadeList>.list.Count; i++)
        {
            EnemyInvadeModel m_pEnemyInvadeModel = CTable<int, EnemyInvadeModel, EnemyInvadeList>.list[i];
            //生成项
            DifficultysItemScripts ScriptsItem = Singleton<HudLoader>.Instance.Load<DifficultysItemScripts>("SecretPanel/DifficultyItem");
            ScriptsItem.transform.SetParent(m_pGridParent.transform);
            ScriptsItem.transform.localScale = Vector3.one;

            ScriptsItem.m_pNeedLevel.text = m_pEnemyInvadeModel.level.ToString() + "级开启";
            ScriptsItem.m_pPromptLevel.text = "难度" + m_pEnemyInvadeModel.id.ToString();
            ScriptsItem.m_pLevel = m_pEnemyInvadeModel.id;
            ScriptsItem.m_pIcon.spriteName = m_pEnemyInvadeModel.icon;
            // int.Parse needs the label to hold a whole number; any other text throws
            // FormatException here.
            ScriptsItem.ChallgesNum = int.Parse(m_pChallengeNumber.text);
            // Example: a player of level 15 against a row needing level 20 takes the locked
            // branch.
            if (NetData.mPlayerData.mLevel < m_pEnemyInvadeModel.level)     //等级
            {
                ScriptsItem.m_pSprBG.color = new Color(0f, 255f / 225f, 255f / 225f);
                ScriptsItem.m_pNeedLevel.color = new Color(218f / 225f, 218f / 225f, 218f / 225f);
                ScriptsItem.m_pPromptLevel.color = new Color(218f / 225f, 218f / 225f, 218f / 225f);
                // With the collider off NGUI delivers no click, so the row's own handler never
                // runs for a locked difficulty.
                ScriptsItem.m_pSprBG.GetComponent<BoxCollider>().enabled = false;
                ScriptsItem.m_pIcon.color = new Color(0f, 1f, 0f);
            }
            else
            {
                ScriptsItem.m_pSprBG.color = new Color(255f / 225f, 255f / 225f, 255f / 225f);
                ScriptsItem.m_pSprBG.spriteName = "tubiaobeiban";
                // Enabling the collider is what lets DifficultysItemScripts receive the click that
                // starts the battle.
                ScriptsItem.m_pSprBG.GetComponent<BoxCollider>().enabled = true;
                ScriptsItem.m_pNeedLevel.gameObject.SetActive(false);
            }
        }
        // Lays out all newly parented rows in one pass, after the loop has added every one of
        // them.
        m_pGridParent.Reposition();
    }

    /// <summary>
    /// 清除列表
    /// </summary>
    private void ClearItemData()
    {
        if (null != m_pGridParent && m_pGridParent.transform.childCount > 0)
        {
            // Destroy is deferred to the end of the frame, so childCount stays the same through
            // the loop and every child index is visited.
            for (int i = 0; i < m_pGridParent.transform.childCount; i++)
            {
                Destroy(m_pGridParent.GetChild(i).gameObject);
            }
        }
    }

    #endregion
}
