/*
 * Base for item function panels. Unity's OnEnable, Start and OnDisable call the virtual
 * InitEnable, InitStart and InitDisable, so subclasses override these and call base. On enable it
 * makes sure a UIWidget is present and sets its depth to 2. InitStart wires the close button and
 * raises OnAddToStageHandler, and InitDisable raises OnRemoveFormStageHandler. Pressing the close
 * button notifies the outer handler and then Close, which notifies the inner handler.
 */
using UnityEngine;

public class ItemFuncBase : MonoBehaviour, IItemFunc
{
    public Callback<ItemFuncBase> OnInsideCloseHandler;

    public Callback<ItemFuncBase> OnCloseOuterHandler;

    public Callback OnAddToStageHandler;

    public Callback OnRemoveFormStageHandler;

    public UIButton Btn_Close;

    protected UIWidget _UIWidget;

    public ItemFuncBase()
    {
    }

    #region 基础模板

    private void OnEnable()
    {
        Debug.Log("OnEnable==>ItemFuncType:" + this.ItemFuncType);

        // A UIWidget is added only when missing; later enables reuse the same one.
        _UIWidget = gameObject.GetComponent<UIWidget>();
        if (_UIWidget == null)
        {
            _UIWidget = gameObject.AddComponent<UIWidget>();
        }
        _UIWidget.depth = 2;

        // Runs after the widget is set up, so overrides can rely on _UIWidget.
        InitEnable();
    }

    private void Start()
    {
        InitStart();
    }

    private void OnDisable()
    {
        InitDisable();
    }

    public virtual void InitEnable()
    {
    }

    /// <summary>
    /// Overrides must call base, or the close button is never wired and OnAddToStageHandler never
    /// fires.
    /// </summary>
    public virtual void InitStart()
    {
        //界面内关闭按钮
        if (Btn_Close != null)
        {
            UIEventListener.Get(Btn_Close.gameObject).onClick = OnBtnCloseClickHandler;
        }

        // Start runs once per component, so this fires on the first activation only, while
        // OnRemoveFormStageHandler fires on every disable.
        if (OnAddToStageHandler != null)
        {
            OnAddToStageHandler();
        }
    }

    public virtual void InitDisable()
    {
        if (OnRemoveFormStageHandler != null)
        {
            OnRemoveFormStageHandler();
        }
    }

    #endregion

    #region IItemFunc 成员

    public virtual GameObject Content
    {
        get
        {
            return gameObject;
        }
    }

    public virtual ItemFuncType ItemFuncType
    {
        get
        {
            return ItemFuncType.None;
        }
    }

    public virtual int Width
    {
        get
        {
            return 0;
        }
    }

    public virtual int offsetX
    {
        get
        {
            return 0;
        }
    }

    public virtual int offsetY
    {
        get
        {
            return 0;
        }
    }

    public virtual void ChangeData(params object[] args)
    {
    }

    public virtual void Close()
    {
        if (OnInsideCloseHandler != null)
        {
            OnInsideCloseHandler(this);
        }
    }

    public virtual void ChangeCloseBtnState(bool show)
    {
        if (Btn_Close != null)
        {
            Btn_Close.gameObject.SetActive(show);
        }
    }

    #endregion

    private void OnBtnCloseClickHandler(GameObject go)
    {
        if (OnCloseOuterHandler != null)
        {
            // The outer handler runs before Close, which then raises OnInsideCloseHandler.
            OnCloseOuterHandler(this);
        }
        Close();
    }
}
