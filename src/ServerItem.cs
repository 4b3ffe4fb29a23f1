using UnityEngine;
using System;

/// <summary>
/// One row in the server list; a click stores this server in PlayerPrefs and reports it to the
/// list.
/// </summary>
public class ServerItem : MonoBehaviour
{
    public UILabel serverItemIndexLabel;
    public UILabel serverItemNameLabel;
    public UISprite serverStateSprite;
    public UIButton serverItemButton;
    [HideInInspector]
    /// <summary>
    /// The server info bean.
    /// </summary>
    public game.module.user.S2CServerList.ServerInfoBean serverInfoBean;
    public Action<game.module.user.S2CServerList.ServerInfoBean> selectServerItemEvent;

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        UIEventListener.Get(gameObject).onClick = new UIEventListener.VoidDelegate(ServerItemButtonOnClickHandler);
    }

    /// <summary>
    /// Init the specified index, serverInfoBean and selectServerItemEvent.
    /// </summary>
    /// <param name="index">Index.</param>
    /// <param name="serverInfoBean">Server info bean.</param>
    /// <param name="selectServerItemEvent">Select server item event.</param>
    public void Init(int index, game.module.user.S2CServerList.ServerInfoBean serverInfoBean, Action<game.module.user.S2CServerList.ServerInfoBean> selectServerItemEvent)
    {
        this.serverInfoBean = serverInfoBean;
        this.selectServerItemEvent = selectServerItemEvent;
        gameObject.name = "ServerItem_" + index;
        Index2Save = index;

        // Displays a one-based number padded to three digits, e.g. index 4 shows "005".
        serverItemIndexLabel.text = Locallanguage.GetFormat("login_03", (index + 1).ToString("000"));
        serverItemNameLabel.text = serverInfoBean.name;

        // Only statuses 1 and 2 change color and sprite; any other status keeps the prefab's
        // defaults.
        switch (serverInfoBean.status)
        {
            case 1: serverItemNameLabel.color = new Color(170f / 255f, 229f / 255f, 37f / 255f, 1); serverStateSprite.spriteName = "new_green"; break;//绿色
            case 2: serverItemNameLabel.color = new Color(248f / 255f, 141f / 255f, 1.4230769f, 1); serverStateSprite.spriteName = "full_fire"; break;//红色
        }
    }

    /// <summary>
    /// s the erver item button on click handler.
    /// </summary>
    /// <param name="go">Go.</param>
    void ServerItemButtonOnClickHandler(GameObject go)
    {
        if (selectServerItemEvent != null)
        {
            // Saved before the callback runs, so the stored values already hold this server when
            // the handler reads them.
            SaveCurrentServerItem();
            selectServerItemEvent(serverInfoBean);
        }
    }
    int Index2Save;
    /// <summary>
    /// Saves the index of the current server.
    /// </summary>
    void SaveCurrentServerItem()
    {
        // Label text and sprite name are stored as shown, so the selected entry can be shown
        // without the server list.
        PlayerPrefs.SetInt("Ser_index", Index2Save);
        PlayerPrefs.SetString("Ser_name", serverItemNameLabel.text);
        PlayerPrefs.SetString("Ser_picture", serverStateSprite.spriteName);
    }
}
