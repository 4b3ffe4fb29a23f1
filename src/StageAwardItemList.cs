using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Preview of a star box that cannot be claimed yet: the box's items, the stars held against the
/// stars needed, and the stage the star marker points to. Clicking Btn_Close hides it.
/// </summary>
public class StageAwardItemList : MonoBehaviour
{
	public UIButton Btn_Close;
	public UILabel Lab_Star;
	public UILabel Lab_Stage;
	public UIGrid Grid_Items;
	private List<ItemBox> _itemBoxList = new List<ItemBox>();

	void Awake()
	{
		UIEventListener.Get(Btn_Close.gameObject).onClick = OnCloseHandler;
	}

	/// <summary>
	/// stageIndex is the 1-based place of stageId in the chapter.
	/// </summary>
	public void ChangeData(List<ItemStruct> itemList, int starCount, int needStar, int stageIndex, int stageId)
	{
		Lab_Star.text = starCount + "/" + needStar;
		StageModel stageModel = CTable<int, StageModel, StageList>.Find(stageId);
		Lab_Stage.text = stageIndex + " " + stageModel.name;

		// Boxes made for an earlier preview are reused; the ones left over are hidden.
		for (int i = 0; i < itemList.Count; i++)
		{
			if (i >= _itemBoxList.Count)
			{
				_itemBoxList.Add(Singleton<HudManager>.Instance.CreateItemBox(Grid_Items.transform));
			}
			_itemBoxList[i].gameObject.SetActive(true);
			_itemBoxList[i].ChangeData(itemList[i].Id, itemList[i].Count, GridItemNumType.Custom);
		}
		for (int i = itemList.Count; i < _itemBoxList.Count; i++)
		{
			_itemBoxList[i].gameObject.SetActive(false);
		}
		Grid_Items.Reposition();
	}

	private void OnCloseHandler(GameObject go)
	{
		gameObject.SetActive(false);
	}
}
