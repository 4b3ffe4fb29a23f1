using UnityEngine;

/// <summary>
/// A dropped coin: it falls from where the monster died to its end point and is collected when the
/// player picks it up (or when the stage collects all), which counts it in DropCore and removes it.
/// </summary>
public class FXAward : FXBase
{
	private bool isGet = false;

	/// <summary>
	/// 拾取奖励
	/// </summary>
	public void GetAward()
	{
		if (isGet)
		{
			return;
		}
		isGet = true;
		Singleton<DropCore>.Instance.Remove(this);
		RemoveFx();
	}
}
