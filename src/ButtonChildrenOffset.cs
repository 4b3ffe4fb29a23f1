/*
 * Gives a button a pressed look by moving a target object while the button is held, and localizes
 * a label on that target. OnEnable records the target's resting local position and hooks press and
 * drag-out events on this object through UIEventListener. It then sets the label text. The press
 * handler shifts the target by offsetX/offsetY on press and restores the recorded position on
 * release; drag-out also restores it.
 */
using UnityEngine;

public enum ButtonOffsetTarType
{
    Self,
    Children
}

/***
 * 小广告按钮的偏移（target应该设置为UI下子物体）
 * 
 ***/
public class ButtonChildrenOffset : MonoBehaviour {
    
    public string labKey = string.Empty;
    public GameObject offsetTarget;
    public ButtonOffsetTarType offsetTarType;
    public int offsetX = 2;
    public int offsetY = -2;
    private UILabel _label;
    private Vector3 _startPosition;

    void Awake()
    {
    }

    void OnEnable()
    {
        if (offsetTarget == null)
        {
            Debug.LogError("offsetTarget == null <=================");
            return;
        }

        // Both handlers return the target to this recorded position. With the defaults, a target
        // at (10, 5, 0) moves to (12, 3, 0) while pressed.
        _startPosition = offsetTarget.transform.localPosition;
        UIEventListener.Get(gameObject).onPress += OnButtonChildrenOffsetBtnPressHandler;
        UIEventListener.Get(gameObject).onDragOut += OnButtonChildrenOffsetBtnDragOutHandler;

        ChangeLabel();
    }

    void OnButtonChildrenOffsetBtnDragOutHandler(GameObject go)
    {
        if (offsetTarget == null)
        {
            return;
        }

        offsetTarget.transform.localPosition = _startPosition;
    }

    void OnButtonChildrenOffsetBtnPressHandler(GameObject go, bool isPressed)
    {
        if (offsetTarget == null)
        {
            return;
        }

        if (isPressed)
        {
            offsetTarget.transform.localPosition = new Vector3(_startPosition.x + offsetX, _startPosition.y + offsetY, _startPosition.z);
        }
        else
        {
            offsetTarget.transform.localPosition = _startPosition;
        }
    }

    /// <summary>
    /// 将ButtonOffset下的子物体的显示文字转换成多语言
    /// </summary>
    private void ChangeLabel()
    {
        if (offsetTarget == null)
        {
            return;
        }
        else
        {
            // Self reads the UILabel on the target itself, while Children takes the first UILabel
            // found under it. An empty labKey, or no label found, leaves the text as it was.
            if(offsetTarType == ButtonOffsetTarType.Self)
            {
                _label = offsetTarget.GetComponent<UILabel>();
            }
            else
            {
                 _label = offsetTarget.GetComponentInChildren<UILabel>();
            }
            if(_label != null && labKey != string.Empty)
            {
                _label.text = Locallanguage.Get(labKey);
            }
        }
    }
}
