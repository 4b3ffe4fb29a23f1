/*
 * Shows a plain text tip whose background is sized to fit the text, and reports that background's
 * size as its Width and Height.
 */
using UnityEngine;

public class TextTips : ItemTipsBase ,IItemTips
{
    public UISprite Spr_Bg;
	public UILabel Lab_Info;

    private string _info;

    public override void ChangeData(object info)
    {
        base.ChangeData(info);
        _info = info as string;
        InitUI();
    }

    private void InitUI()
    {
        Lab_Info.text = _info;
        Lab_Info.overflowMethod = UILabel.Overflow.ResizeFreely;
        // The label first grows to fit the text on one line. Past 360 wide, it wraps at 360 and
        // grows in height instead.
        if (Lab_Info.localSize.x > 360)
        {
			Lab_Info.overflowMethod = UILabel.Overflow.ResizeHeight;
			Lab_Info.width = 360;
        }

        Spr_Bg.width = (int)(Lab_Info.width + Lab_Info.transform.localPosition.x+10);
        int height = (int)(Mathf.Abs(Lab_Info.transform.localPosition.y) + Lab_Info.localSize.y+10);
		// The height is at least 40, e.g. a label at y -10 that is 16 tall gives 36, which is
		// raised to 40.
		Spr_Bg.height = Mathf.Max(height, 40);
	}

    public override float Height
    {
        get { return Spr_Bg.height; }
    }

    public override float Width
    {
        get { return Spr_Bg.width; }
    }
}
