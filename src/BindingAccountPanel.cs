/*
 * Sets up a mask and two login buttons. A click on the mask closes the panel. A click on either
 * button starts a coroutine that waits one frame, calls native functions and then destroys the
 * panel. The handlers are assigned with = rather than +=, so enabling the panel again replaces
 * them instead of stacking them.
 */
using System.Collections;
using System.Runtime.InteropServices;
using UnityEngine;

public class BindingAccountPanel : BasePanelScript
{

    public UIButton m_pQQBtn = null;
    public UIButton m_pWeixinBtn = null;
    public GameObject m_pMask;

    /// <summary>
    /// "__Internal" binds these declarations to native code that is statically linked into the
    /// player binary rather than loaded from a separate library.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void ViewDidLoad();
    [DllImport("__Internal")]
    private static extern void StartLogin();
    [DllImport("__Internal")]
    private static extern void WeixinLogin();


    void OnEnable()
    {
        UIEventListener.Get(m_pQQBtn.gameObject).onClick = QQLogin_OnClickHandler;
        UIEventListener.Get(m_pWeixinBtn.gameObject).onClick = WeixinLogin_OnClickHandler;
        UIEventListener.Get(m_pMask).onClick = Mask_OnClickHandler;
    }

    
    void OnDisable()
    {

    }

    void Mask_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        Destroy(this.gameObject);
    }

    void QQLogin_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }

        StartCoroutine(waitqqlogin());
    }

    void WeixinLogin_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        StartCoroutine(waitwxlogin());
    }

    IEnumerator waitqqlogin()
    {
        // Yielding once moves the native calls to the next frame, after the click handler has
        // returned.
        yield return null;
        // On this path ViewDidLoad runs before StartLogin, while the other path calls only
        // WeixinLogin.
        ViewDidLoad();
        StartLogin();
        Destroy(this.gameObject);
    }

    IEnumerator waitwxlogin()
    {
        yield return null;
        WeixinLogin();
        Destroy(this.gameObject);
    }
}
