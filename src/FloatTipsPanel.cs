/*
 * A floating notice whose background sprite grows to fit its colored text. Several can coexist and
 * be stacked by SystemTipsManager, which sets the fields, calls ChangeData and InitUI, and then
 * positions the tip using the width computed here.
 */
using UnityEngine;

public class FloatTipsPanel : SystemTipsBase,ISystemTips
{


    private string _color = "FFFFFF";
    // A small-label tip uses the smaller font that long messages get.
    public bool IsSmallLab;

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
            return SystemTipsType.FloatTipsPanel;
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

    public override int Width
    {
        get
        {
            return Spr_Bg.width;
        }
    }

    public override int Height
    {
        get
        {
            return Spr_Bg.height;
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
    /// Expects two string entries: the message, then the color code.
    /// </summary>
    public override void ChangeData(params object[] args)
    {
        base.ChangeData(args);

        _Msg = (string)args[0];
        _color = (string)args[1];
    }

    public void ChangeData(string msg, string color = "ffff00")
    {
        this._Msg = msg;
        this._color = color;
    }

    public override void InitUI()
    {
        base.InitUI();

        Lab_Msg.overflowMethod = UILabel.Overflow.ResizeFreely;
        Lab_Msg.alignment = NGUIText.Alignment.Left;
        if (IsSmallLab) Lab_Msg.fontSize = 26;
        // The color string is wrapped in NGUI's [hex]...[-] markup so only this text is tinted.
        Lab_Msg.text = "["+_color+"]" + _Msg + "[-]";
        // Text wider than 600 is wrapped at 600 and drops to font size 26. Example: a label
        // measuring 420 gives a 520-wide background, while one measuring 900 is clamped to 600,
        // giving 700.
        if (Lab_Msg.width > 600)
        {
            Lab_Msg.width = 600;
            Lab_Msg.overflowMethod = UILabel.Overflow.ResizeHeight;
            Lab_Msg.fontSize = 26;
        }
        Spr_Bg.width = Lab_Msg.width + 100;

        // Shifts the label right of the background centre.
        Lab_Msg.transform.localPosition = new Vector3(27, 0, 0);
    }
}
