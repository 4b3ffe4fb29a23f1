/*
 * Button that leaves the battle result screen. It closes the result panel, clears navigation
 * history and game status, and goes to the lobby. Once that load finishes, it goes on to the part
 * stored by ChangeData.
 */
using UnityEngine;

public class PromoteItem : MonoBehaviour
{

    public PartType PartType;
    private void Awake()
    {
    }
    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnBtnClickHandler;
    }

    private void OnEnable()
    {

    }

    private void OnDisable()
    {

    }

    public void ChangeData(PartType partType)
    {
        PartType = partType;
    }

    private void OnBtnClickHandler(GameObject go)
    {
        UIManager.mInstance.Close(HudType.BattleResultPanel, PanelCloseType.None);
        Singleton<BacktrackManager>.Instance.ClearStack(PartType.NULL);
        Singleton<GameStatus>.Instance.Clear();
        Singleton<GameStatus>.Instance.Go(PartType.Lobby);
        // The second hop runs only after the lobby load completes.
        Singleton<LoadHelper>.Instance.Add(OnLoadingCompleteHandler);
    }

    private void OnLoadingCompleteHandler()
    {
        Singleton<GameStatus>.Instance.Go(PartType);
    }

}
