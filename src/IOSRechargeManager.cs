/*
 * Receives payment messages as single strings, coming from iOS according to the log text, and
 * routes them. Product lists and purchase results go to an open RechargePanel, while receipts are
 * stored and sent to the server for verification through Messenger.
 */
using UnityEngine;
using game.module.question;
public class IOSRechargeManager : MonoBehaviour
{
    void ShowProductList(string s)
    {
        // A null result from GetTarget means the recharge panel is not open, and then nothing
        // happens with the list.
        RechargePanel panel = UIManager.mInstance.GetTarget<RechargePanel>(HudType.RechargePanel);
        if (null != panel)
        {
            panel.ShowProductList(s);
        }

    }

    /// <summary>
    /// result: apple payment rec
    /// </summary>
    void ProvideContent(string s)
    {
        Debug.Log("[MsgFrom ios]proivideContent : " + s);

        // A receipt identical to the last one handled is ignored, so a repeated callback does not
        // send a second verify request.
        if (s == TALNORELLogin.Instance.payrec)
        {
            return;
        }
        // The receipt is saved and remembered before the request goes out, so the duplicate check
        // above already sees it on the next call.
        TALNORELLogin.Instance.SavePayReceiptInfo(s);
        TALNORELLogin.Instance.payrec = s;

        C2SIosVerify req = new C2SIosVerify();
        req.locale = "cn";
        req.receipt = TALNORELLogin.Instance.payrec;
        Messenger<C2SIosVerify>.Invoke(ClientNetEvent.C2SIosVerify.ToString(), req);
    }

    void ReturnRechargeData(string strFinish)
    {
        RechargePanel panel = UIManager.mInstance.GetTarget<RechargePanel>(HudType.RechargePanel);
        if (null != panel)
        {
            panel.ReturnRechargeData(strFinish);
        }
        else
        {
            Debug.Log("不是充值界面===================");
            FloatTipsPanel mFloatTips = null;
            UIPanel uiPanel = null;
            switch (strFinish)
            {

                // With no recharge panel open, only the exact strings true and false show a tip;
                // any other text shows nothing.
                case "true":
                    Debug.Log("交易完成===================");
                    mFloatTips = Singleton<SystemTipsManager>.Instance.FloatTip("订单提交完成~", Vector2.zero, Vector3.zero, true, 1f, true, order: 100);
                    break;
                case "false":
                    Debug.Log("交易失败===================");
                    mFloatTips = Singleton<SystemTipsManager>.Instance.FloatTip("订单提交失败~", Vector2.zero, Vector3.zero, true, 1f, true, order: 100);
                    break;
                default:
                    break;
            }
            if (null != mFloatTips)
            {
                uiPanel = mFloatTips.GetComponent<UIPanel>();
                // Starting the tip panel's render queue at 8000 makes it draw after panels with
                // lower queues.
                uiPanel.renderQueue = UIPanel.RenderQueue.StartAt;
                uiPanel.startingRenderQueue = 8000;
            }
        }
    }

}
