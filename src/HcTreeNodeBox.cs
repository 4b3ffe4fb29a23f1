/*
 * Draws one material slot of a synthesis tree. ChangeData picks the material id at an index of the
 * recipe. InitUI creates the item box once and switches on the connector sprites that match the
 * slot's place in the row, and the count label shows owned over needed. While enabled, the label
 * is refreshed on each BagItemsChanged message, and clicks are forwarded with the material id.
 */
using game.module.question;
using UnityEngine;

public class HcTreeNodeBox : MonoBehaviour
{
    #region 变量声明
    public delegate void NodeBoxDelegate(int id);
    public NodeBoxDelegate OnClickHandler;
    public UISprite Spr_Direc;
    public UISprite Spr_Line_Bottom;
    public UISprite Spr_Point;
    public UISprite Spr_Line_Top;
    public UISprite Spr_Line_Right;
    public UISprite Spr_Line_Right_Top;
    public UISprite Spr_Line_Left;
    public UILabel Lab_Count;
    private ItemBox _itemBox;
    private int _id;
    private int _index;
    private int _total;
    private int _itemCount;
    private HeChengData _heChengData;
    #endregion
    #region Mono 及 事件处理
    void Awake()
    {
    }
    void OnEnable()
    {
        // Subscribed here and removed in OnDisable with the same channel and handler, so a
        // disabled box does not refresh.
        Messenger.AddListener(MainChannel.Get("BagItemsChanged"), OnBagItemsChangedHandler);
    }
    void Start()
    {
    }
    void Update()
    {
    }
    void OnDisable()
    {
        Messenger.RemoveListener(MainChannel.Get("BagItemsChanged"), OnBagItemsChangedHandler);
    }

    public ItemBox ItemBox
    {
        get { return _itemBox; }
    }
    #endregion
    #region 外部调用
    public void ChangeData(HeChengData heChengData, int index)
    {
        _heChengData = heChengData;
        _id = _heChengData.materialList[index];
        // _index is 1-based so it compares directly with _total in InitUI.
        _index = index + 1;
        _total = _heChengData.materialList.Count;
        InitUI();
    }
    #endregion
    #region 内部处理
    void InitUI()
    {
        if (_itemBox == null)
        {
            _itemBox = Singleton<HudManager>.Instance.CreateItemBox(transform, new Vector3(0, 0, 0), false);
            _itemBox.transform.localScale = new Vector3(0.75f, 0.75f, 1.0f);
            _itemBox.OnClickHandler = OnItemClickHandler;
        }
        _itemBox.ChangeData(_id, 0, GridItemNumType.None);
        _itemBox.SetDepth(33);
        // Every connector sprite is hidden first, so a reused box keeps none from its previous
        // position.
        NGUITools.SetActive(Spr_Direc.gameObject, false);
        NGUITools.SetActive(Spr_Point.gameObject, false);
        NGUITools.SetActive(Spr_Line_Bottom.gameObject, false);
        NGUITools.SetActive(Spr_Line_Top.gameObject, false);
        NGUITools.SetActive(Spr_Line_Right.gameObject, false);
        NGUITools.SetActive(Spr_Line_Right_Top.gameObject, false);
        NGUITools.SetActive(Spr_Line_Left.gameObject, false);
        // A single material only gets the direction sprite. Otherwise the end slots get one side
        // line and inner slots get both.
        if (_total <= 1)
        {
            NGUITools.SetActive(Spr_Direc.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(Spr_Direc.gameObject, false);
            NGUITools.SetActive(Spr_Point.gameObject, true);
            NGUITools.SetActive(Spr_Line_Bottom.gameObject, true);
            if (_index == 1)
            {
                NGUITools.SetActive(Spr_Line_Right.gameObject, true);
            }
            else if (_index == _total)
            {
                NGUITools.SetActive(Spr_Line_Left.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(Spr_Line_Left.gameObject, true);
                NGUITools.SetActive(Spr_Line_Right.gameObject, true);
            }
            // The top connector goes on the slot at the middle of the row. With 4 materials slot 2
            // gets Spr_Line_Right_Top; with 3, slot 2 gets Spr_Line_Top.
            if (_total == _index * 2)
            {
                NGUITools.SetActive(Spr_Line_Right_Top.gameObject, true);
            }
            else if (_total == _index * 2 - 1)
            {
                NGUITools.SetActive(Spr_Line_Top.gameObject, true);
            }
        }
        ChangedItemCount();
    }
    void ChangedItemCount()
    {
        ProtoItemInfo infoData = null;
        if (NetData.mPlayerData.itemMap.ContainsKey(_id))
        {
            infoData = NetData.mPlayerData.itemMap[_id];
        }
        // Items absent from the player's map count as 0, so owning none of 3 needed shows 0/3.
        this._itemCount = infoData != null ? infoData.count : 0;
        Lab_Count.text = this._itemCount + "/" + _heChengData.composeNumDic[_id];
    }
    void OnItemClickHandler(ItemBox itemBox)
    {
        if (OnClickHandler != null)
        {
            OnClickHandler(_id);
        }
    }
    void OnBagItemsChangedHandler()
    {
        ChangedItemCount();
    }
    #endregion

}
