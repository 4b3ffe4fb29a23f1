/*
 * Modal message box reached through an instance fetched lazily from UIManager. ShowMessage shows
 * the panel, writes the text and button labels and clears both callbacks, so a caller must set
 * OnClickHandler or OnCancelHandler after calling it. Either button hides the panel before running
 * its callback, so a callback can open another message without it being hidden at once.
 */
using UnityEngine;

class MessageBoxPanel : BasePanelScript
{


    public UILabel lbl_Message;

    public GameObject go_OK;

    public GameObject go_Cancel;

    public UILabel okLabel;

    public UILabel cancelLabel;

    private static MessageBoxPanel m_Instance;

    public Callback OnClickHandler;

    public Callback OnCancelHandler;

    public static MessageBoxPanel Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = UIManager.mInstance.GetTarget<MessageBoxPanel>(HudType.MessageBoxPanel);
            }
            return m_Instance;
        }
    }

    void Start()
    {
        UIEventListener.Get(go_OK).onClick = Confirm_OnClickHandler;
        UIEventListener.Get(go_Cancel).onClick = Cancel_OnClickHandler;
    }

    private void Confirm_OnClickHandler(GameObject target)
    {
        SetShow(false);
        if (OnClickHandler != null)
        {
            OnClickHandler();
        }
    }

    private void Cancel_OnClickHandler(GameObject target)
    {
        SetShow(false);
        if (OnCancelHandler != null)
        {
            OnCancelHandler();
        }
    }

    public static void ShowMessage(string msg, bool hideCanel = false, string okLabel = "", string cancelLabel = "")
    {
        Instance.SetShow(true);
        Instance.lbl_Message.text = msg;

        // Only the empty string picks the localized default; a null label is written as given.
        Instance.okLabel.text = okLabel == string.Empty ? Locallanguage.Get("bu_001") : okLabel;
        Instance.cancelLabel.text = cancelLabel == string.Empty ? Locallanguage.Get("bu_002") : cancelLabel;

        Instance.OnClickHandler = null;
        Instance.OnCancelHandler = null;

        if (hideCanel)
        {
            Instance.go_Cancel.SetActive(false);
            // With Cancel hidden, OK is centred at x 0; otherwise OK moves to x -100.
            Instance.go_OK.transform.localPosition = new Vector3(0, -57, 0);
        }
        else
        {
            Instance.go_Cancel.SetActive(true);
            Instance.go_OK.transform.localPosition = new Vector3(-100, -57, 0);
        }
    }
}
