using UnityEngine;

/// <summary>
/// A stage's button on the stage map. It shows its stage (ChangeData), takes clicks to the stage's
/// battle summary when the stage is open, and plays the map's two actions: the pass action of the
/// stage just beaten (its stars and pass effect, then _OnActionOverHandler) and the open action of the
/// stage that follows.
/// </summary>
public class StageBtnBase : MonoBehaviour
{
    /// <summary>
    /// The pass effect, shown while the pass action plays.
    /// </summary>
    public GameObject Effect_UI_Map01;
    /// <summary>
    /// The stage's star marks, lit one for each star won.
    /// </summary>
    public UISprite[] Spr_Stars;

    public int index;
    public StageInfo stageInfo;

    /// <summary>
    /// Raised with the index when the shown stage is the current one, so the map plays its actions.
    /// </summary>
    public Callback<int> OnEffectHandler;
    public Callback<int> OnClickHandler;

    protected Callback<StageBtnBase> _OnActionOverHandler;

    void OnEnable()
    {
        InitEnable();
    }

    void Start()
    {
        InitStart();
    }

    public virtual void InitEnable()
    {
        if (Effect_UI_Map01 != null) Effect_UI_Map01.SetActive(false);
    }

    public virtual void InitStart()
    {
        UIEventListener.Get(gameObject).onClick = OnBtnClickHandler;
    }

    public virtual void ChangeData(int index, int stageId)
    {
        this.index = index;
        stageInfo = Singleton<WorldCore>.Instance.GetStageInfoById(stageId);
        if (stageInfo == null) stageInfo = new StageInfo(stageId);
        ShowStars(stageInfo.Stars);
    }

    /// <summary>
    /// Keeps the handler for the end of the pass action.
    /// </summary>
    public virtual void OnPassAction(Callback<StageBtnBase> OnActionOverHandler)
    {
        _OnActionOverHandler = OnActionOverHandler;
    }

    protected virtual void OnPassActionOver()
    {
        if (Effect_UI_Map01 != null) Effect_UI_Map01.SetActive(false);
    }

    /// <summary>
    /// The stage becomes the one to play; with hasEffect it was just opened.
    /// </summary>
    public virtual void OnOpenAction(bool hasEffect)
    {
        if (hasEffect && Effect_UI_Map01 != null) Effect_UI_Map01.SetActive(false);
    }

    public virtual void SetJanTouActive(bool show)
    {
    }

    /// <summary>
    /// Lights the stars won, one after another from the first.
    /// </summary>
    protected virtual void OnStarTween()
    {
        ShowStars(stageInfo != null ? stageInfo.Stars : 0);
    }

    private void ShowStars(int stars)
    {
        if (Spr_Stars == null) return;
        for (int i = 0; i < Spr_Stars.Length; i++)
        {
            if (Spr_Stars[i] != null) Spr_Stars[i].gameObject.SetActive(i < stars);
        }
    }

    protected virtual void OnBtnClickHandler(GameObject go)
    {
        if (OnClickHandler != null) OnClickHandler(index);
        if (stageInfo == null) return;
        if (stageInfo.state == ButtonStateType.Open || stageInfo.state == ButtonStateType.Current)
        {
            Singleton<GameStatus>.Instance.Go(PartType.BattleSummary, stageInfo.id);
        }
    }
}
