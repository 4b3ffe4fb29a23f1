/*
 * Shows a status line on the GUIText of the same object, prefixed by a header, so "Ready" shows
 * "-----Status:Ready".
 */
using UnityEngine;

public class TextStatus : GameBase {
    private GUIText textStatus;
    private string Header = "-----Status:";

    public TextStatus()
    {
    }

    public static TextStatus Instance = null;
    public override void OnBaseAwake()
    {
        base.OnBaseAwake();

        // Set in OnBaseAwake, so ShowStatus works only after this object has woken.
        Instance = this;
        textStatus = guiText;
    }

    public void ShowStatus(string info)
    {
        textStatus.text = Header + info;
    }
}
