/*
 * Holds one star sprite so callers can set its colour and depth.
 */
using UnityEngine;


//! \brief 星级.
public class StarItem : MonoBehaviour
{
    public UISprite star;

    //! \brief 设置颜色.
    public void ChangeColor(Color color)
    {
        star.color = color;
    }

    public void SetDepth(int value)
    {
        star.depth = value;
    }
}
