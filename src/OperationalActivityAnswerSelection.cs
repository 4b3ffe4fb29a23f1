/// <summary>
/// Holds one answer option row. Awake hooks its button so a click passes selectNumber to the
/// button_SelectOnClickEvent the panel assigns, and the two status methods show or hide the
/// selection sprite.
/// </summary>
public class OperationalActivityAnswerSelection : UnityEngine.MonoBehaviour
{
    public int selectNumber;
    public UIButton button_Select;
    public UnityEngine.GameObject gameObject_SelectSprite;
    public UILabel label_SelectNumber;
    public UILabel label_Description;
    public System.Action<int> button_SelectOnClickEvent;

    public OperationalActivityAnswerSelection()
    {
    }

    private void Awake()
    {
        EventDelegate.Add(this.button_Select.onClick, new EventDelegate.Callback(this.Button_SelectOnClickHandler));
        return;
    }

    public void SetSelectedStatus()
    {
        this.gameObject_SelectSprite.SetActive(true);
        return;
    }

    public void SetDeselectedStatus()
    {
        this.gameObject_SelectSprite.SetActive(false);
        return;
    }

    private void Button_SelectOnClickHandler()
    {
        this.button_SelectOnClickEvent(this.selectNumber);
        return;
    }
}
