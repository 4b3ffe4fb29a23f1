/*
 * Handles login callbacks that arrive as newline-separated strings. While the game is connected,
 * the first line is a status code, and a success sends a C2SGuestBind with the second line as
 * open_id. Otherwise the raw text is passed to LoginPanel for the login flow. Both not-installed
 * handlers show a tip and send the player back to the login type choice.
 */
using UnityEngine;
using game.module.user;

public class LoginTypeManager : MonoBehaviour
{
    public void QQLoginType(string _content)
    {
        if (NetWorkManager.GameConnected)
        {
            string[] _info = _content.Split('\n');

            // For this handler "1" means success and "0" means failure; on "1" the text needs a
            // second line, or reading _info[1] throws.
            switch (_info[0])
            {
                case "0":
                    Singleton<SystemTipsManager>.Instance.Alert("绑定失败!!!", () => { });
                    break;
                case "1":
                    C2SGuestBind _userInfo = new C2SGuestBind();
                    _userInfo.open_id = _info[1];
                    Messenger<C2SGuestBind>.Invoke(ClientNetEvent.C2SGuestBind.ToString(), _userInfo);
                    break;
                default:
                    break;
            }
        }
        else
        {
            LoginPanel.Instance.QQLoginType(_content);
        }
    }

    public void NoInstalledQQ(string strcontent)
    {
        Singleton<SystemTipsManager>.Instance.FloatTip("您的手机没有安装QQ,请使用其他登录方式!");
        LoginPanel.Instance.ShowQQLoginType();
    }

    public void NoInstalledWX(string strcontent)
    {
        Singleton<SystemTipsManager>.Instance.FloatTip("您的手机没有安装微信,请使用其他登录方式!");
        LoginPanel.Instance.ShowQQLoginType();
    }

    public void CheckBundleVersion(string _version)
    {

    }

    public void WXLoginType(string _content)
    {

        string[] _info = _content.Split('\n');

        if (NetWorkManager.GameConnected)
        {
            // The codes differ from QQLoginType: here "0" is success, "-2" and "-4" show the
            // failure alert, and any other code is ignored.
            switch (_info[0])
            {
                case "0":
                    C2SGuestBind _userInfo = new C2SGuestBind();
                    _userInfo.open_id = _info[1];
                    Messenger<C2SGuestBind>.Invoke(ClientNetEvent.C2SGuestBind.ToString(), _userInfo);
                    break;
                case "-2":
                    Singleton<SystemTipsManager>.Instance.Alert("绑定失败!!!", () => { });
                    break;
                case "-4":
                    Singleton<SystemTipsManager>.Instance.Alert("绑定失败!!!", () => { });
                    break;
                default:
                    break;
            }
        }
        else
        {
            LoginPanel.Instance.WXLoginType(_content);
        }

    }


}
