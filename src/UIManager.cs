/*
 * Keeps the game's UI panels, each keyed by a HudType, in a cache and tracks which of them are
 * open, in the order they were opened. Init hides the child objects, registers the panels already
 * placed under this object, and builds the panels marked for preloading. Any open or lookup that
 * misses the cache asks HudManager to create the panel and registers it through AddDicRes, which
 * applies the row from the HudResModel table whose module name matches the HudType name. Open
 * first closes everything before opening, while AddOpen stacks a panel on the ones already open.
 * Closing a panel honours its closeType; Ignore and Destroy also drop it from the cache.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour
{

    /// <summary>
    /// Set by Awake, so mInstance is null until this component has woken, and it points to the last
    /// instance that woke.
    /// </summary>
    static UIManager _Instance;
    public static UIManager mInstance
    {
        get { return _Instance; }
    }
    void Awake()
    {
        _Instance = this;
    }

    public UICamera uiCamera;

    public Camera ThreeDCamera;

    private UIRoot _root;

    /// <summary>
    /// Holds one panel for each HudType; Close with Ignore or Destroy and Remove take entries out,
    /// and the next access builds them again.
    /// </summary>
    private Dictionary<HudType, BasePanelScript> _dicRes = new Dictionary<HudType, BasePanelScript>();

    /// <summary>
    /// Each HudType appears at most once, and the last entry is the panel opened most recently.
    /// </summary>
    private List<HudType> _openList = new List<HudType>();

    private List<string> _loaderList = new List<string>();

    public int Height { get { return Root.activeHeight; } }

    public int Width { get { return Root.manualWidth; } }

    public UIRoot Root
    {
        get
        {
            // The parent search repeats on each access until a UIRoot is found; after that the
            // found root is reused.
            if (_root == null)
            {
                _root = NGUITools.FindInParents<UIRoot>(gameObject);
            }
            return _root;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Without this call the panels already placed under this object are not registered, so
        // opening one of them creates another copy through HudManager.
        InitDicRes();
    }

    /// <summary>
    /// 获取打开列表
    /// </summary>
    public List<HudType> OpenList
    {
        get
        {
            // A copy is returned, so a caller can close panels while walking it without the list
            // changing underneath.
            List<HudType> list = new List<HudType>();
            for (int i = 0; i < _openList.Count; i++)
            {
                list.Add(_openList[i]);
            }
            return list;
        }
    }

    /// <summary>
    /// 一次打开多个HudType,新打开的会覆不前打开的
    /// </summary>
    /// <param name="args"></param>
    public void Open(params HudType[] args)
    {
        // Panels are added in argument order, so the last argument ends up as the most recent
        // entry in the open list.
        CloseAll();
        for (int i = 0; i < args.Length; i++)
            AddOpen(args[i], PanelCloseType.None);
    }

    /// <summary>
    /// 打开HudType,新打开的会覆不前打开的
    /// </summary>
    /// <param name="hudType"></param>
    /// <param name="closeType"></param>
    /// <returns></returns>
    public GameObject Open(HudType hudType, PanelCloseType closeType = PanelCloseType.None)
    {
        CloseAll();
        GameObject go = AddOpen(hudType, closeType);
        return go;
    }

    /// <summary>
    /// 打开HudType,新打开的会覆不前打开的
    /// </summary>
    /// <param name="hudType"></param>
    /// <param name="closeType"></param>
    /// <returns></returns>
    public T Open<T>(HudType hudType, PanelCloseType closeType = PanelCloseType.None) where T : MonoBehaviour
    {
        GameObject go = Open(hudType, closeType);
        if (go == null)
        {
            Debug.LogError("[Open]==>T not find!!!");
            return null;
        }
        T panel = go.GetComponent<T>();
        if (panel == null)
        {
            Debug.LogError("[Open]==>T not find!!!");
            return null;
        }
        return panel;
    }

    /// <summary>
    /// 打开HudType，
    /// </summary>
    /// <param name="hudType"></param>
    /// <param name="closeType"></param>
    /// <returns></returns>
    public T AddOpen<T>(HudType hudType, PanelCloseType closeType = PanelCloseType.None) where T : MonoBehaviour
    {
        GameObject go = AddOpen(hudType, closeType);
        if (go == null)
        {
            Debug.LogError("[AddOpen<T>]==>T not find!!!");
            return null;
        }
        T panel = go.GetComponent<T>();
        if (panel == null)
        {
            Debug.LogError("[AddOpen<T>]==>T not find!!!");
            return null;
        }
        return panel;
    }

    /// <summary>
    /// 打开HudType，
    /// </summary>
    /// <param name="hudType"></param>
    /// <param name="closeType"></param>
    /// <returns></returns>
    public GameObject AddOpen(HudType hudType, PanelCloseType closeType = PanelCloseType.None)
    {
        // On a cache miss the panel is created and registered before use.
        BasePanelScript panel = null;
        if (!_dicRes.ContainsKey(hudType))
        {
            panel = GetBasePanelScript(hudType);
        }
        else
        {
            panel = _dicRes[hudType];
        }
        if (panel == null)
        {
            Debug.LogError("[AddOpen]==>BasePanelScript == null," + hudType);
            return null;
        }
        // Moving the type to the end keeps each entry unique; with an open list of [A, B],
        // AddOpen(A) gives [B, A].
        if (_openList.Contains(hudType))
            _openList.Remove(hudType);
        _openList.Add(hudType);
        // None leaves the closeType that AddDicRes took from the panel's config row.
        if (closeType != PanelCloseType.None)
        {
            panel.closeType = closeType;
        }
        if (!panel.gameObject.activeSelf)
        {
            panel.gameObject.SetActive(true);
        }
        // SetData runs on every open, even when the panel was already active.
        panel.SetData();
        return panel.gameObject;
    }

    /// <summary>
    /// 关闭所有面板
    /// </summary>
    public void CloseAll()
    {
        // The loop runs backwards because Close removes entries from _openList; a forward loop
        // would skip every other panel.
        for (int i = _openList.Count - 1; i >= 0; i--)
        {
            Close(_openList[i]);
        }
    }

    /// <summary>
    /// 关闭所有面板 并且打开主页面
    /// </summary>
    public void Close()
    {
        CloseAll();
        // Open calls CloseAll again, but by this point the list is already empty.
        Open(HudType.MainPanel, HudType.ChatPanel, HudType.MessageCenterPanel);
    }

    /// <summary>
    /// 关闭hudType
    /// </summary>
    public void Close(GameObject go)
    {
        if (go == null) return;
        BasePanelScript panel = go.GetComponent<BasePanelScript>();
        if (panel != null)
        {
            // Enum.Parse throws if the panel's module name is not a HudType name.
            HudType hudType = (HudType)Enum.Parse(typeof(HudType), panel.HudResModel.module);
            Close(hudType);
        }
    }
    /// <summary>
    /// 关闭hudType
    /// </summary>
    public void Close(HudType hudType, PanelCloseType panelCloseType = PanelCloseType.None)
    {
        // The item tips are cleared even when the type has no cached panel.
        ItemTipsManager.Instance.Clear();
        BasePanelScript panel = null;
        // A type with no cached panel is ignored.
        if (_dicRes.ContainsKey(hudType))
        {
            panel = _dicRes[hudType];
            if (panel == null)
            {
                Debug.Log("[Close]==>Panel clear error：" + hudType);
                return;
            }
            if (panelCloseType != PanelCloseType.None)
            {
                panel.closeType = panelCloseType;
            }
            // An Ignore panel is dropped from the cache here, so the next open or GetTarget goes
            // through GetBasePanelScript again; so is a panel that its close destroys.
            if (panel.closeType == PanelCloseType.Ignore || panel.closeType == PanelCloseType.Destroy)
                _dicRes.Remove(hudType);
            // The type leaves the open list before OnClose runs, so during OnClose, Exist already
            // reports it as closed.
            _openList.Remove(hudType);
            panel.OnClose();
        }
    }
    /// <summary>
    /// 获取某个界面的T脚本（如果界面未打开，或者不存在，返回null）
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="hudType"></param>
    /// <returns></returns>
    public T GetTarget<T>(HudType hudType) where T : MonoBehaviour
    {
        GameObject go = GetTarget(hudType);
        if (go == null)
        {
            Debug.LogError("[GetTarget<T>]==>T not find!!!");
            return null;
        }
        T panel = go.GetComponent<T>();
        if (panel == null)
        {
            Debug.LogError("[GetTarget<T>]==>T not find!!!");
            return null;
        }
        return panel;
    }

    /// <summary>
    /// 获取HudType对象（可返回Ui已经打开及隐藏的界面）
    /// </summary>
    /// <param name="hudType"></param>
    /// <returns></returns>
    public GameObject GetTarget(HudType hudType)
    {
        BasePanelScript panel;
        if (!_dicRes.ContainsKey(hudType))
        {
            panel = GetBasePanelScript(hudType);
        }
        else
        {
            panel = _dicRes[hudType];
        }
        if (panel == null)
        {
            Debug.LogError("[GetTarget]==>BasePanelScript == null," + hudType);
            return null;
        }
        return panel.gameObject;
    }

    /// <summary>
    /// 界面是否存在，是否打开
    /// </summary>
    /// <param name="hudType"></param>
    /// <returns></returns>
    public bool Exist(HudType hudType)
    {
        for (int i = 0; i < _openList.Count; i++)
        {
            if (_openList[i] == hudType)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 永久删除某个界面
    /// </summary>
    /// <param name="hudType"></param>
    public void Remove(HudType hudType)
    {
        // After Remove, the next Open or GetTarget creates the panel again through HudManager.
        if (_dicRes.ContainsKey(hudType))
        {
            BasePanelScript panel = _dicRes[hudType];
            Destroy(panel.gameObject);
            _dicRes.Remove(hudType);
            _openList.Remove(hudType);
        }
    }

    /// <summary>
    /// 清理战斗UI或者炼制UI
    /// </summary>
    public void ClearUI()
    {
        Remove(HudType.BattlePanel);
        Remove(HudType.AlchemyPanel);
    }

    private void InitDicRes()
    {
        //先隐藏子节点（相机除外）
        foreach (Transform trans in transform)
        {
            // Children whose names contain "Camera" stay active; all other children start hidden.
            if (!trans.name.Contains("Camera"))
                trans.gameObject.SetActive(false);
        }

        //将界面通过模块名字和ResModel绑定
        foreach (BasePanelScript res in this.GetComponentsInChildren<BasePanelScript>(true))
        {
            // A child whose config row has an id of 0 is skipped and not cached.
            HudResModel data = GetHudResModel(res.name);
            if (data.id == 0)
                continue;
            AddDicRes(res, data);
        }
        //加载预加载列表
        List<HudResModel> reslist = CTable<int, HudResModel, HudResList>.list;
        for (int i = 0; i < reslist.Count; i++)
        {
            HudResModel hudModel = reslist[i];
            if (hudModel.preload == 1)
            {
                HudType hudType = (HudType)Enum.Parse(typeof(HudType), hudModel.module);
                // If a scene child already registered this type, AddDicRes logs a duplicate error
                // and keeps the first panel in the cache.
                GetBasePanelScript(hudType);
            }
            else
            {
                //默认动态显示
            }
        }
    }

    /// <summary>
    /// 获取界面配置
    /// </summary>
    /// <param name="module"></param>
    /// <returns></returns>
    private HudResModel GetHudResModel(string module)
    {
        HudType hudt = HudType.None;
        // A name that is not a HudType name makes Enum.Parse throw, and the caller gets an empty
        // model.
        try { hudt = (HudType)Enum.Parse(typeof(HudType), module); }
        catch (Exception)
        {
            return new HudResModel();
        }
        return GetHudResModel(hudt);
    }

    /// <summary>
    /// 获取界面配置
    /// </summary>
    /// <param name="hudType"></param>
    /// <returns></returns>
    private HudResModel GetHudResModel(HudType hudType)
    {
        var reslist = CTable<int, HudResModel, HudResList>.list;
        for (int i = 0; i < reslist.Count; i++)
        {
            HudResModel temp = reslist[i];
            // Rows are matched by comparing the module string with the enum name, and the first
            // match wins.
            if (temp.module == hudType.ToString())
            {
                return temp;
            }
        }
        Debug.LogError("HudResModel not find:" + hudType);
        return new HudResModel();
    }


    /// <summary>
    /// 获取创建界面
    /// </summary>
    /// <param name="hudType"></param>
    /// <returns></returns>
    private BasePanelScript GetBasePanelScript(HudType hudType)
    {
        HudResModel data = GetHudResModel(hudType);
        // The new panel is created as a child of this object.
        GameObject go = HudManager.Instance.Create(hudType, transform);
        if (go == null)
        {
            Debug.LogError("go is null,HudType" + hudType);
            return null;
        }
        BasePanelScript basePanelScript = go.GetComponent<BasePanelScript>();
        // This makes sure the created object always has a BasePanelScript to register.
        if (basePanelScript == null) basePanelScript = go.AddComponent<BasePanelScript>();
        AddDicRes(basePanelScript, data);
        return basePanelScript;
    }

    /// <summary>
    /// 将界面与资源绑定到字典
    /// </summary>
    /// <param name="panel"></param>
    /// <param name="hudResModel"></param>
    private void AddDicRes(BasePanelScript panel, HudResModel hudResModel)
    {
        panel.SetPanel(hudResModel);
        panel.InitPanel();
        // The close field of the config row decides what a later Close does with the panel.
        panel.closeType = (PanelCloseType)hudResModel.close;
        HudType hudType = (HudType)Enum.Parse(typeof(HudType), hudResModel.module);
        if (!_dicRes.ContainsKey(hudType))
        {
            // A singleton panel is switched on and given its data once, at the moment it is
            // registered.
            if (hudResModel.singleton == 1)
            {
                panel.gameObject.SetActive(true);
                panel.SetData();
            }
            // This check runs after the singleton step, so a singleton with defaultShow 0 still
            // receives SetData but ends up hidden.
            if (hudResModel.defaultShow == 0)
                panel.gameObject.SetActive(false);
            if (panel != null)
                _dicRes.Add(hudType, panel);
        }
        else
        {
            // The duplicate panel has already been configured by SetPanel and InitPanel but is
            // never cached.
            Debug.LogError("[AddDicRes]This hud is exsit or same name:" + hudResModel.module);
        }
    }
}
