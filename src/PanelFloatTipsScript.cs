/*
 * Sets a floating tip's text and color, then makes the background 100 units wider than the label.
 */
using UnityEngine;

public class PanelFloatTipsScript : SingletonUnity<PanelFloatTipsScript>
{
    public UILabel Lab_Msg;
    public UISprite Spr_Bg;

    public void setTipsContent(string tipsContent,Color _color)
    {
        Lab_Msg.text = tipsContent;
        Lab_Msg.color = _color;
        Spr_Bg.width = Lab_Msg.width+100;
        Lab_Msg.transform.localPosition=new Vector3(27,0,0);
    }
}
