/*
 * Wraps Unity's scene loads (single or additive, synchronous or asynchronous) in the loading
 * panel. Each method opens the panel for manual closing, registers a handler with LoadHelper, and
 * then starts the load. The panel and the handler must both be in place before the load begins,
 * because that handler is what hides the panel afterwards.
 */
using UnityEngine;

/// <summary>
/// 应用程序助手
/// </summary>
public class ApplicationHelper
{
    /// <summary>
    /// 加载关卡
    /// </summary>
    /// <param name="name">名称</param>
    public static void LoadScene(string name)
    {
        UIManager.mInstance.AddOpen(HudType.LoadingPanel, PanelCloseType.Manual);
        Singleton<LoadHelper>.Instance.Add(OnClearLoadingPanelHandler);

        Application.LoadLevelAsync(name);
    }

    /// <summary>
    /// 采用异步方式加载附加关卡
    /// </summary>
    /// <param name="name">名称</param>
    public static void LoadLevelAdditiveAsync(string name)
    {        
        UIManager.mInstance.AddOpen(HudType.LoadingPanel, PanelCloseType.Manual);
        Singleton<LoadHelper>.Instance.Add(OnClearLoadingPanelHandler);

        Application.LoadLevelAdditiveAsync(name);
    }

    /// <summary>
    /// 加载关卡
    /// </summary>
    /// <param name="name">名称</param>
    public static void LoadLevel(string name)
    {
        UIManager.mInstance.AddOpen(HudType.LoadingPanel, PanelCloseType.Manual);
        Singleton<LoadHelper>.Instance.Add(OnClearLoadingPanelHandler);

        Application.LoadLevel(name);
    }

    /// <summary>
    /// 加载附加关卡
    /// </summary>
    /// <param name="name">名称</param>
    public static void LoadLevelAdditive(string name)
    {
        UIManager.mInstance.AddOpen(HudType.LoadingPanel, PanelCloseType.Manual);
        Singleton<LoadHelper>.Instance.Add(OnClearLoadingPanelHandler);

        Application.LoadLevelAdditive(name);
    }

    /// <summary>
    /// Registered before every load. When LoadHelper invokes it, it closes the loading panel with
    /// the Hidden close type.
    /// </summary>
    private static void OnClearLoadingPanelHandler()
    {
        UIManager.mInstance.Close(HudType.LoadingPanel, PanelCloseType.Hidden);
    }
}
