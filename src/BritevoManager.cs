/*
 * Handles the results of login, payment and exit. On a successful login the user id goes to
 * LoginPanel to be checked. On a failed login an alert is shown, with a callback that calls
 * LoginPanel.LogicLogin again. The exit result quits the application, and the payment and
 * cancel-exit results are only logged.
 */
using UnityEngine;

public class BritevoManager : MonoBehaviour
{
    // login:
    public void loginSuccess(string userId)
    {
		UnityEngine.Debug.Log("login success in unity,id=" + userId);
        LoginPanel.Instance.CheckBritevoLogin(userId);
    }

    public void loginFail()
    {
        UnityEngine.Debug.Log("login fail in unity");

        Singleton<SystemTipsManager>.Instance.Alert("SDK连接失败,请重试!", delegate
        {
            LoginPanel.Instance.LogicLogin();

        }, "", Vector2.zero, Vector3.zero);

    }

    // pay:
    public void paySuccess(string orderId)
    {
        UnityEngine.Debug.Log("pay success in unity,orderId=" + orderId);
    }

    public void payFail()
    {
        UnityEngine.Debug.Log("pay fail in unity");
    }

    //exit:
    public void sdkExitGame()
    {
        UnityEngine.Debug.Log("Exit game");

		Application.Quit();
    }

    public void continueGame()
    {
        UnityEngine.Debug.Log("Cancel Exit game");
    }
}
