/*
 * Fills one row of an item's source list for a given stage id. It shows the stage's localized name
 * and a world-map texture chosen by the stage's world and chapter, and it sets whether the row's
 * separator line is visible.
 */
using UnityEngine;
/// <summary>
/// 途径相应选项
/// </summary>
public class AccessItem : MonoBehaviour
{
    public UITexture Texture_Icon;
    public UILabel Lab_Info;
    public UISprite Spr_Line;

    private StageModel _stageModel;

    //创建列表数据
    public void ChangeData(int index, int stageId, bool hideLine)
    {
        #region 数据初始化
        _stageModel = CTable<int, StageModel, StageList>.Find(stageId);
        // The separator is shown when hideLine is true; DetailTabItem passes false only for the
        // last row.
        Spr_Line.gameObject.SetActive(hideLine);
        #endregion

        #region 界面数据处理
        Lab_Info.text                   = Locallanguage.Get(_stageModel.name);
        int worldId                     = Singleton<WorldCore>.Instance.GetWorldId(stageId);
        int chapterIndex                = Singleton<WorldCore>.Instance.GetChapterIndex(stageId);
        // The chapter index is shifted to one-based, so world 2, chapter index 0 loads
        // "worldMap2_1".
        Texture_Icon.mainTexture = Singleton<TextureManager>.Instance.Create("worldMap" + worldId + "_" + (chapterIndex + 1));
        Debug.Log("stageId:" + stageId);
        #endregion
    }
}
