using System.Collections.Generic;

/// <summary>
/// The game's analytics reports: account, level, tutorial steps, purchases, rewards and charges.
/// No analytics service is linked into this build, so each report is only recorded, in order, in
/// records ("Name|arg|arg...").
/// </summary>
public class TalkingDatamanager : Singleton<TalkingDatamanager>
{
	/// <summary>The order last sent to billing, reported again when its payment result arrives.</summary>
	public string orderid;

	public List<string> records = new List<string>();

	private void Record(string name, params object[] args)
	{
		records.Add(name + "|" + string.Join("|", args));
	}

	public void SetAccount()
	{
		Record("SetAccount", NetData.mPlayerData == null ? string.Empty : NetData.mPlayerData.mID.ToString());
	}

	public void SetLevel(int level)
	{
		Record("SetLevel", level);
	}

	public void OnBeginTask(string taskId)
	{
		Record("OnBeginTask", taskId);
	}

	public void OnTaskSuccess(int taskId)
	{
		Record("OnTaskSuccess", taskId);
	}

	/// <summary>coinType is the currency paid with: 0 or 1000 gold, 1001 diamonds.</summary>
	public void BuyItem(string item, int number, double price, int coinType)
	{
		Record("BuyItem", item, number, price, coinType);
	}

	public void UseItem(string item, int number)
	{
		Record("UseItem", item, number);
	}

	/// <summary>type 0 is gold and 1 diamonds; moduleId is the module that gave it.</summary>
	public void OnReward(double amount, int type, int moduleId)
	{
		Record("OnReward", amount, type, moduleId);
	}

	/// <summary>No table names the modules, so a module is reported by its id.</summary>
	public string getModuleName(int moduleId)
	{
		return "module_" + moduleId;
	}

	public void OnChargeRequest(string orderId, string productName, double money, double virtualCurrency)
	{
		Record("OnChargeRequest", orderId, productName, money, virtualCurrency);
	}

	public void OnChargeSuccess(string orderId)
	{
		Record("OnChargeSuccess", orderId);
	}
}
