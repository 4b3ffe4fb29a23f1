// Stand-in for the ZySDK sign-in and billing SDK (ZySDKInterface, ZySDKDef, ZySDKCallback,
// UPayParams, ULoginResult). No account service or shop exists here: sign-in answers at once as a
// guest of this machine, and billing records each request and leaves it unpaid, so no purchase
// ever passes a check. Only the members the game calls are here.
using System;
using System.Collections.Generic;

/// <summary>Feature ids that canSupport is asked about.</summary>
public static class ZySDKDef
{
    /// <summary>The SDK shows its own exit window.</summary>
    public const int CONF_FT_CLOSE_WIN = 1;
}

/// <summary>What a successful sign-in hands back.</summary>
public class ULoginResult
{
    public string userID;
    public string token;
}

/// <summary>One purchase request as the game fills it in.</summary>
public class UPayParams
{
    public string productID;
    public string productName;
    public string productDesc;
    /// <summary>In hundredths of a yuan.</summary>
    public int price;
    public string orderID;
    public string extension;
    public string serverID;
}

/// <summary>Where the SDK's native replies arrive; here nothing native replies.</summary>
public static class ZySDKCallback
{
    public static bool initialized;

    public static void InitCallback()
    {
        initialized = true;
    }
}

public class ZySDKInterface
{
    static ZySDKInterface _instance;

    public static ZySDKInterface Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ZySDKInterface();
            }
            return _instance;
        }
    }

    /// <summary>Called with the account once a sign-in succeeds.</summary>
    public Action<ULoginResult> OnLoginSuc;

    /// <summary>Every Pay request, in order. None of them is ever paid.</summary>
    public readonly List<UPayParams> payRequests = new List<UPayParams>();

    /// <summary>Signs in as this machine's guest: the user id names the machine and its user.</summary>
    public void Login()
    {
        ULoginResult result = new ULoginResult();
        result.userID = "guest_" + Environment.MachineName + "_" + Environment.UserName;
        result.token = "guest";
        if (OnLoginSuc != null)
        {
            OnLoginSuc(result);
        }
    }

    /// <summary>This stand-in has no SDK features such as its own exit window.</summary>
    public bool canSupport(int feature)
    {
        return false;
    }

    /// <summary>Leaves the game, as the SDK's exit does.</summary>
    public void SDKExit()
    {
        UnityEngine.Application.Quit();
    }

    /// <summary>The SDK's extra pay parameters for the order request; this stand-in has none.</summary>
    public string getSpecPayParams()
    {
        return string.Empty;
    }

    /// <summary>Records the request; no payment is taken, so the order stays unpaid.</summary>
    public void Pay(UPayParams payParams)
    {
        payRequests.Add(payParams);
        UnityEngine.Debug.Log("ZySDK Pay (unpaid): " + payParams.productID + " order " + payParams.orderID);
    }
}
