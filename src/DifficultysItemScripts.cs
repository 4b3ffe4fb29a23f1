/*
 * Handles a click on one difficulty row. With no attempts left it shows a floating tip; otherwise
 * it switches the game state to the battle summary part, passing this row's difficulty id, and
 * closes the secret main panel.
 */
using game.module.battle;
using UnityEngine;

public class DifficultysItemScripts : MonoBehaviour {

    public UILabel m_pNeedLevel;               //需等级等级数
    public UILabel m_pPromptLevel;             //难度数
    public UISprite m_pSprBG;                  //背景按钮
    public UISprite m_pIcon;                   //难度图标
    public int m_pLevel;
    public int ChallgesNum;


    void OnEnable()
    {
        UIEventListener.Get(m_pSprBG.gameObject).onClick = StartPromptHandler;
    }
    /// <summary>
    /// 开始提示
    /// </summary>
    /// <param name="target"></param>
    private void StartPromptHandler(GameObject target)
    {
        if (null != target )
        {
            if(ChallgesNum <=0)
            {
                Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("2204"));
            }
            else
            {
            // m_pLevel holds the table row id that ChooseDifficultys assigned when it built this
            // row.
            Singleton<GameStatus>.Instance.Go(PartType.BattleSummary, 10508, false, m_pLevel);    //状态机
            UIManager.mInstance.Close(HudType.SecretMainPanel);
            }
        }
    }

}
