/*
 * Fills a chapter title badge. Open and Current states get blue text on the normal background; any
 * other state gets red text with a lock icon, a lock background and a tip. The title joins a
 * numbered chapter label to the localized map name. The tip shows the level of the map whose id is
 * the second number in the first entry of the model's map list, and both backgrounds are then
 * sized to the title's rendered width.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapTitle : MonoBehaviour {
	
	public UISprite Spr_BgNormal;
	public UISprite Spr_BgLock;
	public UISprite Spr_Lock;
	public UILabel Lab_Title;
	public UILabel Lab_LockTip;
	
	public void ChangeData(int index,ButtonStateType state,MapPlusModel MapPlusModel){
		if(state == ButtonStateType.Open || state == ButtonStateType.Current)
        {
			Lab_LockTip.gameObject.SetActive(false);
			Spr_Lock.gameObject.SetActive(false);
			Spr_BgLock.gameObject.SetActive(false);
			Spr_BgNormal.gameObject.SetActive(true);
			// index is zero-based, so index 0 is formatted as chapter 1. The bracketed hex and [-]
			// wrap the text in NGUI color markup.
			Lab_Title.text = "[7ed9ff]"+Locallanguage.GetFormat("co_043",index+1) + Locallanguage.Get(MapPlusModel.name)+"[-]";
        }
        else    // 未开启
        {
			Lab_LockTip.gameObject.SetActive(true);
			Spr_Lock.gameObject.SetActive(true);
			Spr_BgLock.gameObject.SetActive(true);
			Spr_BgNormal.gameObject.SetActive(false);
			Lab_Title.text = "[ff5252]"+Locallanguage.GetFormat("co_043",index+1) + Locallanguage.Get(MapPlusModel.name)+"[-]";
		}
		List<string> list = CFTools.GetList (MapPlusModel.map);
		// The first list entry is split on '|' and maps[1] is used as the map id, so that entry
		// must hold at least two numbers.
		List<int> maps = CFTools.AddIntList (list[0], '|');
		MapModel mapModel = CTable<int, MapModel, MapList>.Find (maps [1]);
        
		Lab_LockTip.text = Locallanguage.Get("sy_lab_04") + mapModel.level;
		// Widths follow the title label's size: the normal background is 10 units wider than the
		// title and the lock background 60 units wider.
		Spr_BgNormal.width = (int)Lab_Title.localSize.x + 10;
		Spr_BgLock.width = (int)Lab_Title.localSize.x + 60;
	}
}
