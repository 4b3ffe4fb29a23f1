/*
 * Fills a guide dialogue box with a speaker name and coloured text, and places its pointer arrow
 * on the left or the right.
 */
using UnityEngine;

public class GuideChatArea : MonoBehaviour
{
    public UILabel lbl_Name;
    public UILabel lbl_Content;
    public UISprite arrowPic;

    private string content;
    private char[] contentArray;
    private int index;
    private float time;

    void Start()
    {
    }

    void Update()
    {
    }

    public void Init(string name, string content,int direction)
    {
        lbl_Name.text = name;
        // The label gets the text wrapped in NGUI colour markup, while content and contentArray
        // keep the plain text.
        lbl_Content.text = "[0076aa]" + content + "[-]";
        this.content = content;
        this.index = 0;
        contentArray = content.ToCharArray();
        // Direction 2 mirrors the arrow about the Y axis at the right edge. Values other than 1
        // and 2 keep the arrow's current pose.
        switch(direction)
        {
            case 1:
                arrowPic.transform.localRotation = Quaternion.Euler(0,0,0);
                arrowPic.transform.localPosition = new Vector3(-396f, 62f, 0f);
            break;
            case 2:
                arrowPic.transform.localRotation = Quaternion.Euler(0,180,0);
                arrowPic.transform.localPosition = new Vector3(392.83f, 62f, 0f);
            break;
        }
    }
}
