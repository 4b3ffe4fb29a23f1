/*
 * A floating text tip drawn as a single label with a font size, a color and a vertical gradient.
 * Its size comes from the label rather than a background sprite, and SystemTipsManager uses that
 * size when stacking. Several can coexist.
 */
using UnityEngine;

public class TextTipsPanel : SystemTipsBase, ISystemTips
{

    private int _fontSize = 28;
    private Color _color = default(Color);
    private Color _gradienTop = default(Color);
    private Color _gradienBottom = default(Color);


    public override UnityEngine.GameObject Content
    {
        get
        {
            return gameObject;
        }
    }


    public override SystemTipsType SystemTipsType
    {
        get
        {
            return SystemTipsType.TextTipsPanel;
        }
    }
    public override ExistType ExistType
    {
        get
        {
            return ExistType.Coexist;
        }
    }
    public override AlignmentType AlignmentType
    {
        get
        {
            return AlignmentType.Center;
        }
    }

    /// <summary>
    /// The label's local size, valid once InitUI has sized the text.
    /// </summary>
    public override int Width
    {
        get
        {
            return (int)Lab_Msg.localSize.x;
        }
    }

    public override int Height
    {
        get
        {
            return (int)Lab_Msg.localSize.y;
        }
    }
    public override void InitEnable()
    {
        base.InitEnable();
    }

    public override void InitStart()
    {
        base.InitStart();
    }
    public override void InitDisable()
    {
        base.InitDisable();
    }

    /// <summary>
    /// Expects five entries: a string, an int, then three Colors. Unboxing throws on a wrong type
    /// or null, and unlike the typed overload, no white defaults are applied.
    /// </summary>
    public override void ChangeData(params object[] args)
    {
        base.ChangeData(args);

        _Msg = (string)args[0];
        _fontSize = (int)args[1];
        _color = (Color)args[2];
        _gradienTop = (Color)args[3];
        _gradienBottom = (Color)args[4];
    }

    public void ChangeData(string msg, int fontSize = 28, Color color = default(Color), Color gradienTop = default(Color), Color gradienBottom = default(Color))
    {
        this._Msg = msg;
        this._fontSize = fontSize;
        // default(Color) is all zeros, so passing it, or nothing, yields white. Fully transparent
        // black therefore cannot be requested.
        this._color = color == default(Color) ? Color.white : color;
        this._gradienTop = gradienTop == default(Color) ? Color.white : gradienTop;
        this._gradienBottom = gradienBottom == default(Color) ? Color.white : gradienBottom;
    }

    public override void InitUI()
    {
        base.InitUI();

        Lab_Msg.overflowMethod = UILabel.Overflow.ResizeFreely;
        Lab_Msg.alignment = NGUIText.Alignment.Center;
        Lab_Msg.text = _Msg;
        Lab_Msg.fontSize = _fontSize;
        Lab_Msg.color = _color;
        Lab_Msg.gradientTop = _gradienTop;
        Lab_Msg.gradientBottom = _gradienBottom;
        // Text wider than 600 wraps at that width and grows in height instead.
        if (Lab_Msg.width > 600)
        {
            Lab_Msg.width = 600;
            Lab_Msg.overflowMethod = UILabel.Overflow.ResizeHeight;
        }
        Lab_Msg.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Hands the tip to CloseTween with a 1.5 s duration. This class does not override CloseTween,
    /// so only the base tween runs.
    /// </summary>
    protected override void OnOpenCloseTweenHandler()
    {
        CloseTween(1, 1, 1.5f, 0);
    }
}
