using System;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Bridge to the platform's payment, in the U2N/N2U form of TALNORELLogin: U2N calls go out
/// through TALNORELMethods, and the platform's replies come back to the N2U methods, which pass
/// them on to the panels through initPaymentEvent and processPaymentEvent.
/// </summary>
public class TALNORELPayment : SingletonUnity<TALNORELPayment>
{
	/// <summary>
	/// A purchase counts only with no exception and a transaction id; appPoints is what it adds.
	/// </summary>
	public struct ProcessPaymentResult
	{
		public string exception;
		public string transactionID;
		public int appPoints;
	}

	/// <summary>Gets the error text of the payment setup, empty when it succeeded.</summary>
	public event Action<string> initPaymentEvent;
	public event Action<ProcessPaymentResult> processPaymentEvent;

	#region public instance function

	public void U2NInitPayment(int serverID)
	{
		Debug.Log("U2NInitPayment---serverID:" + serverID);
		TALNORELMethods.TALNORELInitPayment(serverID);
	}
	public void N2UInitPayment(string error)
	{
		Debug.Log("N2UInitPayment---error:" + error);
		if (initPaymentEvent != null)
		{
			initPaymentEvent(error);
		}
	}

	public void U2NProcessPayment()
	{
		TALNORELMethods.TALNORELProcessPayment();
	}
	public void U2NProcessPaymentWithItem(string productID)
	{
		Debug.Log("U2NProcessPaymentWithItem---productID:" + productID);
		TALNORELMethods.TALNORELProcessPaymentWithItem(productID);
	}
	/// <summary>
	/// The reply is a JSON object with exception, transactionID and appPoints; a reply that cannot
	/// be read is passed on as an exception, so it never counts as a purchase.
	/// </summary>
	public void N2UProcessPayment(string result)
	{
		Debug.Log("N2UProcessPayment---result length:" + (result == null ? 0 : result.Length));
		ProcessPaymentResult processPaymentResult = new ProcessPaymentResult();
		try
		{
			JSONNode node = JSON.Parse(result);
			processPaymentResult.exception = node["exception"];
			processPaymentResult.transactionID = node["transactionID"];
			string appPoints = node["appPoints"];
			processPaymentResult.appPoints = string.IsNullOrEmpty(appPoints) ? 0 : StringUtility.Str2Int(appPoints);
		}
		catch (Exception ex)
		{
			processPaymentResult.exception = ex.Message;
		}
		if (processPaymentEvent != null)
		{
			processPaymentEvent(processPaymentResult);
		}
	}

	public void U2NGetPaymentChannelList()
	{
		TALNORELMethods.TALNORELGetPaymentChannelList();
	}

	public void U2NGetDenominationList()
	{
		TALNORELMethods.TALNORELGetDenominationList();
	}
	#endregion
}
