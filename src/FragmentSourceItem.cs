/*
 * Fills one row of an item's source list. ChangeData stores the row number and stage id, looks up
 * the stage's info through WorldCore and calls InitUI. InitUI writes the title and stage name, an
 * attack-count label only for stages whose id starts with 2, and a world-map chapter picture.
 * Clicking the row opens the battle summary for that stage.
 */
using UnityEngine;

public class FragmentSourceItem : MonoBehaviour
{
    #region 变量声明
    public UITexture Texture_Icon;
    public UILabel Lab_Title;
    public UILabel Lab_StageName;
    public UILabel Lab_StageProgress;
    public UISprite Spr_Source;
    public UISprite Spr_Line;
    private int _stageId;
    private int _index;
    private StageInfo _StageInfo;
    #endregion
    #region Mono 及 事件处理
    void Awake()
    {
    }
    void OnEnable()
    {
        // Assigned rather than added, so enabling the row again replaces the click handler instead
        // of stacking a second one.
        UIEventListener.Get(gameObject).onClick = OnSourceBtnClick;
    }
    void Start()
    {
    }
    void Update()
    {
    }
    void OnDisable()
    {
    }
    #endregion
    #region 外部调用
    public void ChangeData(int index, int stageId, bool showLine)
    {
        _index = index;
        _stageId = stageId;
        Spr_Line.gameObject.SetActive(showLine);
        _StageInfo = Singleton<WorldCore>.Instance.GetStageInfoById(_stageId);
        InitUI();
    }
    #endregion
    #region 内部处理
    void InitUI()
    {
        Lab_Title.text = Locallanguage.GetFormat("sy_bag_18", _index + 1) + ":";
        // The stage kind is the first decimal digit of the id: 20103 becomes "20103", whose first
        // character "2" gives a Value of 2.
        int Value = int.Parse((_stageId + string.Empty).Substring(0, 1));
        int max = int.MaxValue;//精英副本每日次数上限
        if (Value == 2)//精英副本只用显示关卡的剩余次数
        {
            max = Singleton<OtherCore>.Instance.GetInt(OtherRatioType.elite_instance_dungeon_day_times);
            // Shows remaining over maximum: with a limit of 3 and 1 attack used it reads 2/3, and
            // once attack_count reaches the limit the other color tag is used.
            Lab_StageProgress.text = (this._StageInfo.attack_count < max ? "[CAE0FF]" : "[ff1818]") + (max - this._StageInfo.attack_count) + "[-][CAE0FF]/" + max + "[-]";
        }
        else//非精英副本直接隐藏关卡信息
        {
            this.Lab_StageProgress.text = string.Empty;
        }
        // The icon is bright when the stage exists and gray otherwise, and the name is red when it
        // does not.
        if (Singleton<WorldCore>.Instance.ExsitStage(_stageId))
        {
            Lab_StageName.text = "[CAE0FF]" + Locallanguage.Get(_StageInfo.stageModel.name) + "[-]";
            CFTools.SetGray(Spr_Source.gameObject, true);
        }
        else
        {
            Lab_StageName.text = "[FF0000]" + Locallanguage.Get(_StageInfo.stageModel.name) + "[-]";
            CFTools.SetGray(Spr_Source.gameObject, false);
        }
        Debug.Log("FragmentSource stageId:" + _stageId);
        int worldId = Singleton<WorldCore>.Instance.GetWorldId(_stageId);//关卡所属世界
        int chapterIndex = Singleton<WorldCore>.Instance.GetChapterIndex(_stageId);//关卡所属章节
        Texture_Icon.mainTexture = Singleton<TextureManager>.Instance.Create("worldMap" + worldId + "_" + (chapterIndex + 1));//贴图显示为某个世界地图某个章节界面，这里是从第0章开始，数值中没有0所以加1
    }
    void OnSourceBtnClick(GameObject button)
    {
        Debug.Log("FragmentSource goto stageId:" + _stageId);
        // Zero is the field's default before ChangeData runs, so clicking a row that was never
        // filled does nothing.
        if (_stageId == 0)
            return;
        Singleton<GameStatus>.Instance.Go(PartType.BattleSummary, _stageId, true);
    }
    #endregion
}
