/*
 * Fills one stage row with a numbered title, the stage name, a world-map icon and, for stage ids
 * starting with 2, an attack count against a daily limit. Clicking the row goes to the
 * BattleSummary part for that stage. ChangeData must run before the row is shown, because InitUI
 * reads the stage info that ChangeData loads. If WorldCore has no info for the id, the row hides
 * itself and InitUI is skipped.
 */
using UnityEngine;

public class HcSourceItem : MonoBehaviour
{
    public UITexture Texture_Icon;
    public UILabel Lab_Title;
    public UILabel Lab_StageName;
    public UILabel Lab_StageProgress;
    public UISprite Spr_Source;
    public UISprite Spr_Line;

    private int _stageId;
    private int _index;
    private StageInfo _StageInfo;

    void Awake()
    {

    }
    void OnEnable()
    {
        UIEventListener.Get(this.gameObject).onClick = OnSourceBtnClick;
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

    public void ChangeData(int index, int stageId, bool showLine)
    {
        _index = index;
        _stageId = stageId;
        Spr_Line.gameObject.SetActive(showLine);
        _StageInfo = Singleton<WorldCore>.Instance.GetStageInfoById(_stageId);
        if (_StageInfo == null)
        {
            // The hidden row still stays in the parent's item list and is destroyed along with the
            // others.
            this.gameObject.SetActive(false);
            return;
        }
        InitUI();
    }
    private void InitUI()
    {
        // The index is shown 1-based, so row 0 gets the number 1.
        Lab_Title.text = Locallanguage.GetFormat("sy_bag_18", _index + 1) + ":";

        // Stage kind is the first decimal digit of the id; for example, 20105 becomes "20105",
        // then "2", then 2.
        int stageKind = int.Parse((_stageId + string.Empty).Substring(0, 1));
        // For kinds other than 2, int.MaxValue makes the attack-count check below always pass, so
        // only ExsitStage decides the name colour.
        int maxLimit = int.MaxValue;
        if (stageKind == 2)
        {
            maxLimit = Singleton<OtherCore>.Instance.GetInt(OtherRatioType.elite_instance_dungeon_day_times);
            // The count is coloured red while it is below the limit and BBC7D8 once it reaches the
            // limit; for example, count 1 with limit 3 shows a red "1" followed by "/3".
            Lab_StageProgress.text = "[BBC7D8]" + (_StageInfo.attack_count >= maxLimit ? "[BBC7D8]" + _StageInfo.attack_count : "[ff1818]" + _StageInfo.attack_count) + "[-]/" + maxLimit + "[-]";
        }
        else
        {
            Lab_StageProgress.text = string.Empty;
        }

        // The name is shown in BBC7D8 when attacks remain and WorldCore reports the stage;
        // otherwise it turns red and the gray flag is passed as false.
        if (_StageInfo.attack_count < maxLimit && Singleton<WorldCore>.Instance.ExsitStage(_stageId))
        {
            Lab_StageName.text = "[BBC7D8]" + Locallanguage.Get(_StageInfo.stageModel.name) + "[-]";
            CFTools.SetGray(Spr_Source.gameObject, true);
        }
        else
        {
            Lab_StageName.text = "[FF0000]" + Locallanguage.Get(_StageInfo.stageModel.name) + "[-]";
            CFTools.SetGray(Spr_Source.gameObject, false);
        }

        Debug.Log("FragmentSource stageId:" + _stageId);

        int worldId = Singleton<WorldCore>.Instance.GetWorldId(_stageId);
        int chapterId = Singleton<WorldCore>.Instance.GetChapterIndex(_stageId);

        // The texture key uses the chapter index plus 1; world 2 with chapter index 0 gives
        // "worldMap2_1".
        Texture_Icon.mainTexture = Singleton<TextureManager>.Instance.Create("worldMap" + worldId + "_" + (chapterId + 1));
    }

    private void OnSourceBtnClick(GameObject button)
    {
        Debug.Log("FragmentSource goto stageId:" + _stageId);
        // A stage id of 0 does not navigate.
        if (_stageId == 0)
        {
            return;
        }
        Singleton<GameStatus>.Instance.Go(PartType.BattleSummary, _stageId, true);
    }
}
