/*
 * Reward slot component whose one sprite is filled from an item id.
 */
using UnityEngine;

public class AwardGrid : MonoBehaviour {

	public UISprite itemPic;
	public void setdata(int itemId)
	{
		itemPic.name =Locallanguage.Get(Singleton<ItemsCore>.Instance.GetData(itemId).items.name);

	}
}
