/*
 * Test screen whose buttons drive the TALNORELLogin and TALNORELPayment singletons directly. Each
 * login button asks for a different platform code and shares one result handler. Key and
 * environment buttons toggle login settings. Payment buttons forward to the payment methods, one
 * of them passing the product id typed into productIDInput.
 */
using UnityEngine;
using System.Xml.Serialization;
using TORVITRO;

public class TestCalsariaLogin : MonoBehaviour 
{
	public UIInput productIDInput;
	// Use this for initialization
	void Start ()
    {
	}

    /// <summary>
    /// Logs the result and then stops at the first failing check. The checks are flag 2002, an
    /// empty openID, or a platform of zero or less.
    /// </summary>
    private void OnLoginPlayformHandler(LoginRet result)
    {
        UnityEngine.Debug.Log("OnLoginPlayformHandler---result.flag:"+result.flag+"---result.platform:"+result.platform+"---result.openID:"+result.openID);
        if (result.flag == 2002)
        {
            return;
        }
        if (string.IsNullOrEmpty(result.openID))
        {
            return;
        }
        if (result.platform <= 0)
        {
            return;
        }
    }

	/// <summary>
	/// Each login button passes its own platform code and shares OnLoginPlayformHandler.
	/// </summary>
	public void OnClickCalsariaLoginBtn()
    {
		TALNORELLogin.Instance.U2NLoginPlatform(1, OnLoginPlayformHandler);
	}
	public void OnClickBeetalkLoginBtn()
    {
		TALNORELLogin.Instance.U2NLoginPlatform(2, OnLoginPlayformHandler);
	}
	public void OnClickFacebookLoginBtn()
    {
		TALNORELLogin.Instance.U2NLoginPlatform(3, OnLoginPlayformHandler);
	}
	public void OnClickGuestLoginBtn()
    {
		TALNORELLogin.Instance.U2NLoginPlatform(4, OnLoginPlayformHandler);
	}

	public void OnClickLogoutBtn()
    {
		TALNORELLogin.Instance.Logout();
	}

	//=========================================================================
	public void Button_Key()
	{
		// Any key other than productionKey, including an unset one, switches to productionKey.
		if(TALNORELLogin.Instance.currentKey == TALNORELLogin.Instance.productionKey)
		{
			TALNORELLogin.Instance.currentKey = TALNORELLogin.Instance.sandboxKey;
		}
		else
		{
			TALNORELLogin.Instance.currentKey = TALNORELLogin.Instance.productionKey;
		}
	 	UnityEngine.Debug.Log("TALNORELLogin.Instance.currentKey:"+TALNORELLogin.Instance.currentKey);
	}

	public void Button_Environment()
	{
		// Flips between 0 and 1. Any value other than 0 resets to 0.
		if(TALNORELLogin.Instance.ggEnvironment == 0)
		{
			TALNORELLogin.Instance.ggEnvironment = 1;
		}
		else
		{
			TALNORELLogin.Instance.ggEnvironment = 0;
		}
	 	UnityEngine.Debug.Log("TALNORELLogin.Instance.ggEnvironment:"+TALNORELLogin.Instance.ggEnvironment);
	}

	//===============================================================================
	public void InitPayment()
    {
		TALNORELPayment.Instance.U2NInitPayment(1);
	}
	public void ProcessPaymentWithItem() 
    {
		// Sends the text currently typed in productIDInput as the product id.
		TALNORELPayment.Instance.U2NProcessPaymentWithItem(productIDInput.value);
	}
	public void ProcessPayment()
    {
		TALNORELPayment.Instance.U2NProcessPayment();
	}
	public void GetPaymentChannelList()
	{
        UnityEngine.Debug.LogError("GetPaymentChannelList----------------------------");
		TALNORELPayment.Instance.U2NGetPaymentChannelList();
	}

	public void GetDenominationList()
	{
        TALNORELPayment.Instance.U2NGetDenominationList();
	}

    public void Button_IOSIAPOnClick()
    {
    }
}
