/*
 * Shows one guide chat line with a speaker icon on the left or right side, and hides itself when
 * the chat area is clicked, then runs the callback stored by InitUi. InitUi must run before that
 * click, or the click finds no callback.
 */
using UnityEngine;

public class BattleChatGuidePanel : SingletonUnity<OrcGuideWidget>
{
    public GuideChatArea script_ChatArea;
    public UISprite model_left;
    public UISprite model_right;

    public ActionDelegate callback;

    void Start()
    {
        UIEventListener.Get(script_ChatArea.gameObject).onClick = MaskOnClickHandler;
    }

    public void InitUi(string name,string content,int direction,string iconName ,ActionDelegate _callBacks)
    {
        // Direction 1 shows only the left icon and 2 only the right; any other value leaves both
        // icons as they were.
        switch (direction)
        {
            case 1:
                model_left.gameObject.SetActive(true);
                model_right.gameObject.SetActive(false);
                model_left.spriteName = iconName;
                break;
            case 2:
                model_left.gameObject.SetActive(false);
                model_right.gameObject.SetActive(true);
                model_right.spriteName = iconName;
                break;
        }
        script_ChatArea.Init(name, content, direction);
        callback = _callBacks;
    }

    private void MaskOnClickHandler(GameObject target)
    {
        NGUITools.SetActive(this.gameObject, false);
        if (callback != null)
        {
            callback();
        }
        else
        {
            Time.timeScale = 1;
            Debug.LogError("GuidePanel Mask On Click Handler lose callback function!");
        }
    }
}
