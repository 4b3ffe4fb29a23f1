/*
 * Answers a back-key call that carries a string flag by showing one of two quit prompts, and wraps
 * a Java class through AndroidJavaObject so that notifications can be cleared. Both prompts quit
 * the application only when Yes is chosen.
 */
using UnityEngine;

//0710 系统通知 android使用plugin
//       系统点击返回
public class AndroidAndIOSEvent : MonoBehaviour {

    private AndroidJavaObject m_pAndroidObj;

    //0710 系统点击返回
    void AndroidBackKey(string strbool)
    {
        Debug.Log(strbool);
        // Only the exact lowercase string "true" takes this branch; any other value, null
        // included, falls through to the second prompt.
        if (strbool == "true")
        {
            AlertPanel panel = Singleton<SystemTipsManager>.Instance.Alert(("您的操作将退出冒险哦～"),
            delegate(AlertBtnType alertbtntype) {
                // Only Yes quits; any other choice just dismisses the prompt.
                if (alertbtntype == AlertBtnType.Yes)
                {
                    Application.Quit();
                }
            }
            , string.Empty, string.Empty);
        }
        else
        {
            AlertPanel panel = Singleton<SystemTipsManager>.Instance.Alert(("点了没～"),
            delegate(AlertBtnType alertbtntype)
            {
                if (alertbtntype == AlertBtnType.Yes)
                {
                    Application.Quit();
                }
            }
            , string.Empty, string.Empty);
        }

    }
    bool InitNorificator()
    {
        // The Java object is built once and then reused; if construction throws, the field stays
        // null and false is returned, so the next call tries again.
        if (m_pAndroidObj == null)
        {
            try
            {
                m_pAndroidObj = new AndroidJavaObject("cn.lorririx.orc.AndroidNotificator");
            }
            catch
            {
                return false;
            }
        }

        if (m_pAndroidObj == null)
            return false;

        return true;
    }

    void Awake()
    {

    }

    void OnApplicationPause(bool paused) { }

    void CleanNotification()
    {
        if (InitNorificator())
        {
            m_pAndroidObj.CallStatic("ClearNotification");
        }
    }

}
