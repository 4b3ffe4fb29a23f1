/*
 * Shows the first-recharge reward items and lets the player go to the recharge screen or close the
 * panel. Start fills the grid with one ItemBox per configured entry, and OnDisable destroys those
 * boxes.
 */
using System;
using UnityEngine;
using game.module.question;

public class FirstRechargePanel : BasePanelScript
{
    public UIButton Btn_Ok;
    public UIButton Btn_Close;
    public UIGrid m_pGridParent;
    private ProtoItemInfo _itemInfo;
   

    public void Start()
    {
        InitUI();
        UIEventListener.Get(Btn_Ok.gameObject).onClick = Recharge_OnclickHandler;
        UIEventListener.Get(Btn_Close.gameObject).onClick = Close_OnClickHandler;
    }

    public void OnDisable()
    {
        ClearData();
    }
    private void InitUI()
    {
        // The row's value is a '|'-separated list of "itemId_count" pairs. For example,
        // "101_5|202_3" makes two boxes: item 101 labelled 5 and item 202 labelled 3.
        OthersModel m_pOModel = CTable<int, OthersModel, OthersList>.Find(1709);
        string[] ssStrings = m_pOModel.value.Split('|');
        for (int i = 0; i < ssStrings.Length; i++)
        {
            ItemBox item = Singleton<HudLoader>.Instance.Load<ItemBox>("Common/ItemBox");
            item.transform.SetParent(m_pGridParent.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            string[] str = ssStrings[i].Split('_');
            ItemsModel m_pItemModel = CTable<int, ItemsModel, ItemsList>.Find(int.Parse(str[0]));
            // The count passed here is 1, but Lab_Num is overwritten below with the configured
            // count text.
            item.ChangeData(int.Parse(str[0]), 1, GridItemNumType.Custom);
            item.Spr_Mask.gameObject.SetActive(false);
            item.Spr_Quality.color = CFTools.ItemQualityColor(m_pItemModel.quality);
            item.Spr_Icon.spriteName = m_pItemModel.icon;
            item.Lab_Num.text = str[1];
        }
        // Reposition runs once, after all boxes are parented, so the grid lays them out together.
        m_pGridParent.Reposition();
    }

    private void Close_OnClickHandler(GameObject go)
    {
        UIManager.mInstance.Close(HudType.FirstRechargePanel);
    }

    private void ClearData()
    {
        if (m_pGridParent.transform.childCount > 0)
        {
            // Destroy is deferred to the end of the frame, so childCount does not change during
            // the loop and every child is visited.
            for (int i = 0; i < m_pGridParent.transform.childCount; i++)
            {
                Destroy(m_pGridParent.GetChild(i).gameObject);
            }
        }
    }

    private void Recharge_OnclickHandler(GameObject go)
    {
        if (null != go)
        {
            Singleton<GameStatus>.Instance.Go(PartType.Recharge);
            UIManager.mInstance.Close(HudType.FirstRechargePanel);
        }
    }
}
