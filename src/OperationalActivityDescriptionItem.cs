/*
 * Holds inspector-assigned references to the sprites, labels and buttons of one activity
 * description entry; it has no logic of its own, so any code using it reads and sets these fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class OperationalActivityDescriptionItem : MonoBehaviour
{
    public UISprite sprite_Background;

    public UILabel label_OperationalActivityName;

    public UILabel label_Date;

    public UILabel label_Explain;

    public UILabel label_Cost;

    public UISprite sprite_CostIcon;

    public UILabel label_CostValue;

    public UILabel label_Number;

    public UIButton button_Do;

    public UIButton m_pBtnPt;

    public UIButton m_pBtnVip;

    /// <summary>
    /// The top and bottom label lists have no fixed length here; their count and order are whatever
    /// is assigned.
    /// </summary>
    public List<UILabel> m_pLabTopList;

    public List<UILabel> m_pLabBottomList;

    public UISprite m_pSelectspr;
}
