/*
 * Notice listing the functions opened by a level rise from _OldLv to _CurLv. InitUI calls Close
 * when the levels match. Otherwise it collects module names from SystemModuleCore for each level
 * in between, skipping Compose, and switches between a no-function layout and a has-function
 * layout. Each opened function gets a FuncUnLock item in the scroll view, using the button prefab
 * for names in _FunBtnList and the build prefab for all others. Close clicks, item taps and the
 * auto close all go through the overridden handler, which also resets the player's level exp data.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 解锁功能提示
/// </summary>
public class UnclockFunctionContent : FunctionNoticeBase, IFunctionNotice
{
    public UILabel Lab_Lv                                       = null;
    public UISprite Spr_BgBottom                                  = null;
    public UISprite Spr_BgFunction                                = null;
    public GameObject Obj_NoFunction                            = null;
    public GameObject Obj_HasFunction                           = null;
    public UIScrollView scrollView                              = null;

    private int _OldLv                                          = 0;
    private int _CurLv                                          = 0;
    private List<FuncUnLock> _FuncUnLockList                    = new List<FuncUnLock>();
    private List<string> _FunBtnList                            = new List<string>();
    private List<string> _OpenFunctionList                      = new List<string>();
    
    public override void InitEnable()
    {
        base.InitEnable();
        // The bottom background is one more close target. It is set on every enable.
        UIEventListener.Get(Spr_BgBottom.gameObject).onClick = OnBtnCloseClickHandler;
    }

    public override void InitStart()
    {
        base.InitStart();
    }

    public override void InitDisable()
    {
        base.InitDisable();
    }

    public override GameObject Content
    {
        get
        {
            return gameObject;
        }
    }

    public override FunctionNoticeType FunctionNoticeType
    {
        get
        {
            return FunctionNoticeType.UnclockFunctionContent;
        }
    }

    /// <summary>
    /// The value is non-negative, so the panel arms auto close with 2 once the notice has scaled
    /// in.
    /// </summary>
    public override int AutoCloseTime
    {
        get
        {
            return 2;
        }
    }

    public override int Width
    {
        get
        {
            return 1280;
        }
    }

    public void ChangeData(int oldLv, int curLv)
    {
        _OldLv = oldLv;
        _CurLv = curLv;
        InitUI();
    }

    /// <summary>
    /// Expects args[0] and args[1] to be the old and current levels as ints.
    /// </summary>
    public override void ChangeData(params object[] args)
    {
        base.ChangeData(args);
        _OldLv = (int)args[0];
        _CurLv = (int)args[1];
        InitUI();
    }

    private void InitUI()
    {
        // Equal levels mean nothing to list, so the UI is not built and Close is called.
        if (_OldLv == _CurLv)
        {
            Debug.Log("[UnclockFunctionContent]等级相同直接关闭");
            Close();
            return;
        }
        _FunBtnList.Clear();
        // HeroAssist is the only name that gets the button-style item.
        _FunBtnList.Add(PartType.HeroAssist.ToString());
        _OpenFunctionList.Clear();
        Lab_Lv.text = Locallanguage.GetFormat("Guild_102", _CurLv);
        // Includes _CurLv and excludes _OldLv. For example, 3 to 5 collects modules for levels 4
        // and 5.
        for (int i = _OldLv + 1; i <= _CurLv; i++)
        {
            List<SystemModuleModel> list = Singleton<SystemModuleCore>.Instance.GetModuleModel(i);
            for (int j = 0; j < list.Count; j++)
            {
                if (list[j].name == PartType.Compose.ToString())
                {
                    continue;
                }
                _OpenFunctionList.Add(list[j].name);
                Debug.Log("开放功能:" + list[j].name);
            }
        }
        if (_OpenFunctionList.Count == 0)
        {
            // A shorter background is used when nothing opened (370) than when functions are
            // listed (410).
            Spr_BgBottom.height = 370;
            Obj_NoFunction.SetActive(true);
            Obj_HasFunction.SetActive(false);
        }
        else
        {
            Spr_BgBottom.height = 410;
            Obj_NoFunction.SetActive(false);
            Obj_HasFunction.SetActive(true);
            CreateItemList();
        }
    }

    private void CreateItemList()
    {
        ClearItemList();
        // With several items, rows start at y -80 and step down by 160 (-80, -240, -400 and so on)
        // in a 318-high background. A single item sits at -155 in a 190-high one.
        if (_OpenFunctionList.Count > 1)
        {
            Spr_BgFunction.height = 318;
            for (int i = 0; i < _OpenFunctionList.Count; i++)
            {
                CreateFuncUnLock(i, -160 * i - 80);
            }
        }
        else
        {
            Spr_BgFunction.height = 190;
            CreateFuncUnLock(0, -155);
        }
    }

    private FuncUnLock CreateFuncUnLock(int index, int pos)
    {
        FuncUnLock funcUnLock;
        if (_FunBtnList.Contains(_OpenFunctionList[index]))
        {
            funcUnLock = Singleton<HudManager>.Instance.Create<FuncUnLock>("FunctionNoticePanel/Items/FuncBtnUnLock", scrollView.transform);
        }
        else
        {
            funcUnLock = Singleton<HudManager>.Instance.Create<FuncUnLock>("FunctionNoticePanel/Items/FuncBuildUnLock", scrollView.transform);
        }
        funcUnLock.gameObject.SetActive(true);
        funcUnLock.transform.localPosition = new Vector3(0, pos, 0);
        funcUnLock.OnFuncBtnHandler = OnFuncBtnHandler;
        // The second argument is true only for the last item.
        funcUnLock.ChangeData(_OpenFunctionList[index], index >= _OpenFunctionList.Count - 1);
        _FuncUnLockList.Add(funcUnLock);
        return funcUnLock;
    }

    /// <summary>
    /// Removes items from an earlier build so repeated ChangeData calls do not stack rows.
    /// </summary>
    private void ClearItemList()
    {
        for (int i = 0; i < _FuncUnLockList.Count; i++)
        {
            Destroy(_FuncUnLockList[i].gameObject);
        }
        _FuncUnLockList.Clear();
    }

    protected override void OnBtnCloseClickHandler(GameObject go = null)
    {
        // Base runs first, so the outer and inside close callbacks fire before the level exp
        // reset.
        base.OnBtnCloseClickHandler(go);
        NetData.mPlayerData.ResetLvExp();
    }

    private void OnFuncBtnHandler(FuncUnLock funcUnLock)
    {
        // Tapping any item closes the notice the same way as the close button.
        OnBtnCloseClickHandler();
    }
}
