/*
 * Base for one unlock entry. It stores a module name, parses it into a PartType, hides the
 * separator line on the last entry, and forwards clicks on its own GameObject to OnFuncBtnHandler,
 * passing itself. Subclasses that override ChangeData call this version first so that _PartType is
 * set before they read it.
 */
using System;
using UnityEngine;

public class FuncUnLock : MonoBehaviour
{
    public Callback<FuncUnLock> OnFuncBtnHandler;

    public GameObject Spr_LineCenter;

    protected string _Module;

    protected PartType _PartType;

    protected virtual void OnEnable()
    {
        // Assigning onClick rather than adding to it means re-enabling the entry replaces the
        // binding and does not stack it.
        UIEventListener.Get(this.gameObject).onClick = OnFuncBtnClickHandler;
    }

    private void Start()
    {
    }

    public virtual void ChangeData(string module, bool isLast)
    {
        _Module = module;
        try
        {
            // Enum.Parse is case-sensitive and throws for a name that is not a PartType member.
            // The catch turns that into PartType.NULL plus an error log.
            _PartType = (PartType)Enum.Parse(typeof(PartType), module);
        }
        catch (Exception)
        {
            _PartType = PartType.NULL;
            Debug.LogError("SystemModule配置错误,无法转换成对应的状态机类型,module:" + module);
        }
        Spr_LineCenter.SetActive(!isLast);
    }

    private void OnFuncBtnClickHandler(GameObject go)
    {
        if (OnFuncBtnHandler != null)
        {
            OnFuncBtnHandler(this);
        }
    }
}
