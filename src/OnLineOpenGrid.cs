/*
 * Fills the opened-chest face of one online-reward slot. SetData labels the slot with a minute
 * value picked by the award id. It then places up to three reward item boxes into the three
 * prepared containers; each box copies its container's rotation and gets its own depth.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.award;

public class OnLineOpenGrid : MonoBehaviour {
    public GameObject itemContent1;
    public GameObject itemContent2;
    public GameObject itemContent3;

    public UILabel upLabel;
    public UILabel downLabel;

    /// <summary>
    /// Indexed by id - 1, so ids 1 to 5 map to these labels and any other id is out of range.
    /// </summary>
    private string[] time = new string[5] { "5", "10", "15", "30", "60" };

    public void SetData(OnlineAwardModel data) {
        string reward = data.reward;
        downLabel.text = upLabel.text = time[data.id - 1];
        // The reward string is split into entries, and each entry is split again on '|' into an
        // item id and a count.
        List<string> rewardItemList = CFTools.GetList(reward);
        for (int i = 0; i < rewardItemList.Count; i++) {
            List<int> tempItem = CFTools.AddIntList(rewardItemList[i], '|');
            int id = tempItem[0];
            int itemNum = tempItem[1];
            ItemBox item = null;
            // The entry index picks the container and depth: 0 goes to itemContent1 at depth 18, 1
            // to itemContent2 at 80, and 2 to itemContent3 at 50. The switch has cases only for
            // the first three entries.
            switch (i) {
                case 0:
                    item = Singleton<HudManager>.Instance.CreateItemBox(itemContent1.transform, new Vector3());
                    item.SetDepth(18);
                    item.gameObject.transform.localRotation = itemContent1.transform.localRotation; ;
                    break;
                case 1:
                    item = Singleton<HudManager>.Instance.CreateItemBox(itemContent2.transform, new Vector3());
                    item.SetDepth(80);
                    item.gameObject.transform.localRotation = itemContent2.transform.localRotation; ;
                    break;
                case 2:
                    item = Singleton<HudManager>.Instance.CreateItemBox(itemContent3.transform, new Vector3());
                    item.SetDepth(50);
                    item.gameObject.transform.localRotation = itemContent3.transform.localRotation; ;
                    break;
                default:
                    break;
            }
            // The box is given a count of 0, and the real count is written straight into its
            // number label.
            item.ChangeData(id,0, GridItemNumType.Custom);
            item.Lab_Num.text = itemNum.ToString();

            
        }

        
    }
    
}
