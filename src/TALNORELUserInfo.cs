/*
 * On first read, Instance creates a GameObject named TALNORELUserInfo that carries this component,
 * and returns that component afterwards. A destroyed instance compares equal to null and is
 * created again.
 */
using UnityEngine;

public class TALNORELUserInfo : MonoBehaviour {
    private static TORVITRO.UserInfo _userRet;
    private static TALNORELUserInfo _instance = null;
    public static TALNORELUserInfo Instance
    {
        get
        {
            if (_instance == null)
            { 
                _instance = new GameObject("TALNORELUserInfo").AddComponent<TALNORELUserInfo>();
            }
            return _instance;
        }
    }
    public void GetUserInfo()
    {

    }
    public void _SetUserInfo(string result)
    {

    }
}
