/*
 * Lists battle records in a scroll view. ChangeData replaces the record list, and Init shows the
 * no-record label only when that list is empty. CreateRecordItem then destroys the old rows and
 * builds one GodsWarRecordItem per record. Opening and closing add an iTween scale on top of the
 * base tweens. When the base end-of-tween handler runs, the panel deactivates and OnDisable
 * destroys all rows.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.battle;

public class GodsWarRecordPanel : SystemTipsBase
{
    public GodsWarRecordItem recorditem;
    public UIButton m_pClose;
    public UIScrollView m_pScrollview;
    public UIGrid m_pGrid;
    public UILabel m_pNoRecord;
    private List<BeanCraftRecordItem> m_pRecordList = new List<BeanCraftRecordItem>();
    private List<GodsWarRecordItem> m_pRecordItemList = new List<GodsWarRecordItem>();
    public void ChangeData(List<BeanCraftRecordItem> _recordlist)
    {
        m_pRecordList = _recordlist;
        Init();
    }
    void OnEnable()
    {
        UIEventListener.Get(m_pClose.gameObject).onClick = Close_OnClickHandler;
    }
    void OnDisable()
    {
        ClearRecordItem();
    }
    private void Init()
    {
        if(m_pRecordList.Count <= 0)
        {
            if(!m_pNoRecord.gameObject.activeSelf)
            {
                m_pNoRecord.gameObject.SetActive(true);
            }
        }
        else
        {
            if(m_pNoRecord.gameObject.activeSelf)
            {
                m_pNoRecord.gameObject.SetActive(false);
            }
        }
        CreateRecordItem();
    }
    private void CreateRecordItem()
    {
        ClearRecordItem();
        // Runs from the last record to the first, so the final entry in the list becomes the first
        // row.
        for(int i =m_pRecordList.Count -1; i >= 0 ; i--)
        {
            GodsWarRecordItem item = Instantiate(recorditem) as GodsWarRecordItem;
            item.transform.parent = m_pGrid.transform;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(0,0,-1000f);
            item.gameObject.SetActive(true);
            // Each row forwards drags to the scroll view, so dragging over a row scrolls the list.
            item.GetComponent<UIDragScrollView>().scrollView = m_pScrollview;
            item.ChangeData(m_pRecordList[i]);
            m_pRecordItemList.Add(item);
        }
        // Scroll offset and clip are reset before Reposition, so the new rows start from the
        // scroll view's origin.
        ResetScrollView();
        m_pGrid.Reposition();
    }
    private void ResetScrollView()
    {
        m_pScrollview.ResetPosition();
        m_pScrollview.transform.localPosition = Vector3.zero;
        m_pScrollview.GetComponent<UIPanel>().clipOffset = Vector2.zero;
    }
    private void ClearRecordItem()
    {
        if(m_pRecordItemList.Count <=0)
        {
            return;
        }
        for(int i =0;i<m_pRecordItemList.Count;i++)
        {
            UnityEngine.Object.Destroy(m_pRecordItemList[i].gameObject);
        }
        m_pRecordItemList.Clear();
    }
    private void Close_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        // The from and to values passed to the base tween are both 1, and the 0.25-second duration
        // also times the shrink to zero scale.
        CloseTween(1f,1f,0.25f,0f);
    }
    public override void CloseTween (float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
    {
        base.CloseTween(from,to,duration,delay);
        // Scale is set to one first, so the shrink always starts from full size even if an opening
        // tween was still running.
        gameObject.transform.localScale = Vector3.one;
        iTween.ScaleTo(gameObject,iTween.Hash("scale",Vector3.zero,"islocal",true,"time",duration,"easetype",iTween.EaseType.easeInBack,"oncompletetarget",gameObject));
    }
    public override void OpenTween (float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
    {
        base.OpenTween(from,to,duration,delay);
        gameObject.transform.localScale = Vector3.zero;
        iTween.ScaleTo(gameObject,iTween.Hash("scale",Vector3.one,"islocal",true,"time",duration,"easetype",iTween.EaseType.easeOutBack,"oncompletetarget",gameObject));
    }
    protected override void OnEndTweenAlphaCompleteHandler()
    {
        base.OnEndTweenAlphaCompleteHandler();
        // Deactivating triggers OnDisable, which destroys the rows.
        gameObject.SetActive(false);
    }
}
