/*
 * Shows floating text tips. Each ShowTip or ShowColorTip overload creates a label through
 * HudManager under the UIManager object, sizes and places it, and passes it to
 * OnStayTipMoreTimeHandler. That handler pulls the label inside the UI width, fades it in (and
 * optionally scales it up) over 0.25 s, and when the fade ends queues OnStartMoveHandler on
 * TimerInterval. OnStartMoveHandler tweens the label to a target local y, and on completion
 * DestoryTip drops its text from _MoveingTipList and destroys it. While a text is in that list,
 * calls with limitRepeat true for the same text return at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 飘字管理类
/// </summary>
class GenerateTip : SingletonUnity<GenerateTip>
{
    /// <summary>
    /// Holds one entry per shown tip text. DestoryTip removes every entry equal to the finished
    /// label's text, so copies added with limitRepeat false are all cleared when the first copy
    /// finishes.
    /// </summary>
    private List<string> _MoveingTipList = new List<string> ( );

    public void ShowTip (string msg , float time = 1.0f , bool limitRepeat = true , float stayTime = 1.0f , int fontSize = 28 , bool isEaseInCirc = true , bool tweenScale = true)
    {
        // Uses local position zero in the UI parent.
        ShowTip ( msg , Vector3.zero , time , limitRepeat , stayTime , fontSize , isEaseInCirc , tweenScale );
    }

    public void ShowTip (string msg , Vector3 localPos , float time = 1.0f , bool limitRepeat = true , float stayTime = 1.0f , int fontSize = 28 , bool isEaseInCirc = true , bool tweenScale = true)
    {
        // With limitRepeat false the text is still added, so the message is also blocked for later
        // calls that do use limitRepeat.
        if (_MoveingTipList.Contains ( msg ) && limitRepeat)
        {
            return;
        }
        _MoveingTipList.Add ( msg );

        UILabel label = Singleton<HudManager>.Instance.Create<UILabel> ( "Tip/TipShade" , UIManager.mInstance.gameObject.transform );
        label.fontSize = fontSize;
        label.overflowMethod = UILabel.Overflow.ResizeFreely;
        label.alignment = NGUIText.Alignment.Center;
        label.text = msg;
        // A label that grows wider than the screen is clamped to the screen width and switched to
        // wrap, so it grows in height instead.
        if (label.width > Screen.width)
        {
            label.width = Screen.width;
            label.overflowMethod = UILabel.Overflow.ResizeHeight;
        }
        localPos.z = -1000;

        label.transform.localPosition = localPos;
        // The 1000 passed here is the absolute target y. The other overloads instead add dis to
        // the label's starting y.
        OnStayTipMoreTimeHandler ( label , msg , 1000 , time , stayTime , isEaseInCirc , tweenScale );
    }

    public void ShowTip (string msg , Vector3 position , Vector2 offsetPosition , int dis = 1000 , float time = 1.0f , bool limitRepeat = true , float stayTime = 2.0f , int fontSize = 28 , bool isEaseInCirc = true , bool tweenScale = true)
    {
        if (_MoveingTipList.Contains ( msg ) && limitRepeat)
        {
            return;
        }
        _MoveingTipList.Add ( msg );

        UILabel label = Singleton<HudManager>.Instance.Create<UILabel> ( "Tip/TipShade" , UIManager.mInstance.gameObject.transform );
        label.fontSize = fontSize;
        label.overflowMethod = UILabel.Overflow.ResizeFreely;
        label.alignment = NGUIText.Alignment.Center;
        label.text = msg;
        if (label.width > Screen.width)
        {
            label.width = Screen.width;
            label.overflowMethod = UILabel.Overflow.ResizeHeight;
        }
        // The world position is converted back to local so that the offset is applied in UI units.
        // Example: an offset of (0, 50) raises the label by 50 local units.
        label.transform.position = position;
        Vector3 newPos = label.transform.localPosition;
        newPos.z = -1000;
        newPos.x += offsetPosition.x;
        newPos.y += offsetPosition.y;
        label.transform.localPosition = newPos;
        // The target y is the start y plus dis. For example, a start y of 100 with the default dis
        // of 1000 moves the label to 1100.
        OnStayTipMoreTimeHandler ( label , msg , newPos.y + dis , time , stayTime , isEaseInCirc , tweenScale );
    }

    public void ShowColorTip (string msg , Color color , Vector3 position , Vector2 offsetPosition , int dis = 1000 , float time = 1.0f , bool limitRepeat = true , float stayTime = 1.0f , int fontSize = 28 , bool isEaseInCirc = true , bool tweenScale = true)
    {
        if (_MoveingTipList.Contains ( msg ) && limitRepeat)
        {
            return;
        }
        _MoveingTipList.Add ( msg );

        // Uses the TipNormal prefab and applies the given color. Otherwise it matches the overload
        // above, except that stayTime defaults to 1.0 instead of 2.0.
        UILabel label = Singleton<HudManager>.Instance.Create<UILabel> ( "Tip/TipNormal" , UIManager.mInstance.gameObject.transform );
        label.color = color;
        label.fontSize = fontSize;
        label.overflowMethod = UILabel.Overflow.ResizeFreely;
        label.alignment = NGUIText.Alignment.Center;
        label.text = msg;
        if (label.width > Screen.width)
        {
            label.width = Screen.width;
            label.overflowMethod = UILabel.Overflow.ResizeHeight;
        }
        label.transform.position = position;
        Vector3 newPos = label.transform.localPosition;
        newPos.z = -1000;
        newPos.x += offsetPosition.x;
        newPos.y += offsetPosition.y;
        label.transform.localPosition = newPos;
        OnStayTipMoreTimeHandler ( label , msg , newPos.y + dis , time , stayTime , isEaseInCirc , tweenScale );
    }

    private void OnStayTipMoreTimeHandler (UILabel lab , string sign , float posY , float duration , float stayTime , bool isEaseInCirc = true , bool tweenScale = true)
    {
        Vector3 pos = lab.transform.localPosition;
        // Shifts the label so that it does not extend past half of UIManager.Width. Example: with
        // a Width of 1280, a label 400 wide at x = -500 reaches 200 + 500 = 700 > 640, so x moves
        // by 200 - 140 = 60 to -440, which leaves the left edge at -640.
        if (lab.transform.localPosition.x < 0)
        {
            if (lab.width / 2 - lab.transform.localPosition.x > UIManager.mInstance.Width / 2)
            {
                pos.x += lab.width / 2 - (UIManager.mInstance.Width / 2 - -lab.transform.localPosition.x);
            }
        }
        else if (lab.transform.localPosition.x > 0)
        {
            if (lab.width / 2 + lab.transform.localPosition.x > UIManager.mInstance.Width / 2)
            {
                pos.x += -lab.width / 2 + (UIManager.mInstance.Width / 2 - lab.transform.localPosition.x);
            }
        }

        lab.transform.localPosition = pos;

        // The label starts fully transparent, and when tweenScale is set it also starts at scale
        // zero, so it appears through the fade and the scale-up.
        lab.alpha = 0;
        if (tweenScale)
        {
            lab.transform.localScale = Vector3.zero;
            iTween.ScaleTo ( lab.gameObject , iTween.Hash ( "scale" , Vector3.one , "time" , 0.25f , "islocal" , true ,
                                                            "easetype" , iTween.EaseType.easeInOutBack ,
                                                            "oncompletetarget" , gameObject));
        }
        TweenAlpha tweenAlp = lab.gameObject.AddComponent <TweenAlpha>();
        tweenAlp.from = 0;
        tweenAlp.to = 1;
        tweenAlp.duration = 0.25f;
        tweenAlp.SetOnFinished ( () =>
                                 {
                                     // The timer key joins the text with Time.time, so repeats of
                                     // one message made in different frames get distinct keys. The
                                     // order of the packed array must match the casts in
                                     // OnStartMoveHandler.
                                     Singleton<TimerInterval>.Instance.Add ( sign + Time.time , OnStartMoveHandler , new ActionParamer ( new object[] {lab.gameObject , posY , duration , isEaseInCirc} ) , 0 , stayTime );
                                 } );
    }

    private void OnStartMoveHandler (ActionParamer paramer)
    {
        // Unboxing needs the exact types GameObject, float, float and bool. posY is a float
        // parameter, so even the int 1000 arrives boxed as a float.
        GameObject obj = (GameObject)paramer.paramers[0];
        float pos = (float)paramer.paramers[1];
        float duration = (float)paramer.paramers[2];
        bool isEaseInCirc = (bool)paramer.paramers[3];
        iTween.MoveTo ( obj , iTween.Hash ( "y" , pos , "islocal" , true , "time" , duration ,
                                            "easetype" , isEaseInCirc ? iTween.EaseType.easeInCirc : iTween.EaseType.easeOutCirc ,
                                            "oncompletetarget" , gameObject ,
                                            "oncomplete" , "DestoryTip" ,
                                            "oncompleteparams" , obj ) );
    }

    /// <summary>
    /// Reached by name through iTween's oncomplete on this object, with the label's GameObject as
    /// the parameter.
    /// </summary>
    private void DestoryTip (object obj)
    {
        GameObject go = obj as GameObject;
        UILabel label = go.GetComponent <UILabel>();
        // The loop walks backwards so that RemoveAt does not shift entries that have not been
        // checked yet.
        for (int i = _MoveingTipList.Count - 1; i >= 0; i--)
        {
            if (_MoveingTipList[i] == label.text)
            {
                _MoveingTipList.RemoveAt ( i );
            }
        }
        GameObject.Destroy ( go );
    }
}
