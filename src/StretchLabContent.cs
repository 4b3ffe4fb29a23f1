/*
 * Shows a description label that collapses to a one-line preview with "..." when the text runs
 * past a row limit. A triangle toggles between collapsed and expanded. Expanding stretches the
 * background to fit the label and raises its depth by 500. When the pointer leaves the background,
 * the content collapses after 3 seconds unless the pointer comes back.
 */
using UnityEngine;

public class StretchLabContent : MonoBehaviour
{
    public UISprite Spr_Bg;
    public UILabel Lab_Desc;
    public UISprite Spr_Triangle;

    private BoxCollider _bgBoxCollider;

    private string _LabInfo;
    private bool _isUnfold = false;
    private bool _isBgHover = false;
    private bool _needUnfold = false;

    private int _labMinHeight = 0;
    private int _bgMinHeight = 0;
    private int _splitNum = 0;
    private int _limitRow = 0;
    private int _bgDepth = 0;

    /// <summary>
    /// The handlers are assigned with "=", replacing any others on these objects; they are set
    /// again on each enable.
    /// </summary>
    void OnEnable()
    {
        if (Spr_Triangle != null)
        {
            UIEventListener.Get(Spr_Triangle.gameObject).onClick = OnUnfoldHandler;
        }
        UIEventListener.Get(Spr_Bg.gameObject).onHover = OnBgHoverHandler;
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// A splitNum of 0 or below picks the per-language default; limitRow caps visible rows before
    /// collapsing.
    /// </summary>
    public void ChangeData(string labInfo, int labMinHeight, int bgMinHeight,int limitRow =2, int splitNum =-1)
    {
        _LabInfo = labInfo;
        _labMinHeight = labMinHeight;
        _bgMinHeight = bgMinHeight;
        _splitNum = splitNum >0 ? splitNum: GetSplitNum();
        _limitRow = limitRow;
        InitUI();
    }

    /// <summary>
    /// Preview length in characters: 70 for the four listed languages, 35 for Chinese and any other
    /// language.
    /// </summary>
    private int GetSplitNum()
    {
        switch (Locallanguage.languageType)
        {
            case LanguageType.Chinese:
                return 35;
            case LanguageType.Thailand:
            case LanguageType.English:
            case LanguageType.Japan:
            case LanguageType.Korea:
                return 70;
            default:
                return 35;
        }
    }

    private void InitUI()
    {
        // Must run first, because it sets ResizeHeight overflow, so the label's height grows with
        // the text it measures below.
        SetComponents();
        Lab_Desc.text = _LabInfo;
        Spr_Triangle.gameObject.SetActive(false);

        _needUnfold = false;
        // Rows are estimated as height divided by font size: a height of 60 at size 20 gives 3
        // rows, which is more than 2, so the text collapses.
        if (Lab_Desc.height / (float)Lab_Desc.fontSize > _limitRow)
        {
            _needUnfold = true;
            Spr_Triangle.gameObject.SetActive(true);
            SetStretch(false);
        }
    }

    private void SetStretch(bool isUnfold)
    {
        // Text that fits never changes state or size.
        if (!_needUnfold) { return; }

        _isUnfold = isUnfold;
        Spr_Triangle.transform.localRotation = Quaternion.Euler(0, 0, _isUnfold ? 0 : 180);

        if (!_isUnfold)
        {
            //缩小内容;
            string tmpTxt = _LabInfo.Substring(0, Mathf.Min(_splitNum, _LabInfo.Length));
            // Keeps the first _splitNum characters, cut again at the first newline, so "Line
            // one\nLine two" becomes "Line one...".
            tmpTxt = tmpTxt.Split(new char[] { '\n' })[0] + "...";
            Lab_Desc.text = tmpTxt;

            Lab_Desc.height = _labMinHeight;
            Spr_Bg.height = _bgMinHeight;
            Spr_Bg.depth = _bgDepth;
            Lab_Desc.depth = Spr_Bg.depth + 1;
            Spr_Triangle.depth = Lab_Desc.depth + 1;
        }
        else
        {
            Lab_Desc.text = _LabInfo;
            // The background is extended from its top to the label's bottom plus 5; a label at y
            // -10 with height 80 gives 95.
            Spr_Bg.height = (int)(-Lab_Desc.transform.localPosition.y + Lab_Desc.localSize.y + 5);
            // Raised 500 above the stored base depth while expanded; collapsing restores the base
            // depth.
            Spr_Bg.depth = _bgDepth + 500;
            Lab_Desc.depth = Spr_Bg.depth + 1;
            Spr_Triangle.depth = Lab_Desc.depth + 1;
        }
        // Puts the triangle at the label's bottom edge, moved up by half the triangle's height.
        Spr_Triangle.transform.localPosition = new Vector3(Spr_Triangle.transform.localPosition.x,
                                                           Lab_Desc.transform.localPosition.y - Lab_Desc.localSize.y + Spr_Triangle.height / 2, 0);
        // The collider width is fixed at 415. Its centre sits half the height below the top pivot,
        // so it covers the background downward.
        _bgBoxCollider.size = new Vector3(415, Spr_Bg.height, 1);
        _bgBoxCollider.center = new Vector3(0, -Spr_Bg.height / 2f, 0);
    }

    void OnUnfoldHandler(GameObject go)
    {
        _isUnfold = !_isUnfold;
        SetStretch(_isUnfold);
    }

    private void OnBgHoverHandler(GameObject go, bool isHover)
    {
        _isBgHover = isHover;
        if (!_isBgHover)
        {
            CancelInvoke("ShrinkContent");
            // Leaving restarts a single 3-second timer; entering only sets the flag, which
            // ShrinkContent checks.
            Invoke("ShrinkContent", 3f);
        }
    }

    private void ShrinkContent()
    {
        CancelInvoke("ShrinkContent");
        if (!_isBgHover)
        {
            SetStretch(false);
        }
    }

    /// <summary>
    /// Components are added only when missing, so repeated ChangeData calls do not stack
    /// duplicates.
    /// </summary>
    private void SetComponents()
    {
        if (Spr_Triangle.GetComponent<BoxCollider>() == null)
        {
            BoxCollider uiCollider = Spr_Triangle.gameObject.AddComponent<BoxCollider>();
            uiCollider.size = new Vector3(Spr_Triangle.width, Spr_Triangle.height, 1);
        }

        _bgBoxCollider = Spr_Bg.GetComponent<BoxCollider>();
        if (_bgBoxCollider == null)
        {
            _bgBoxCollider = Spr_Bg.gameObject.AddComponent<BoxCollider>();
            // The top pivot is applied only when the collider is newly added here.
            Spr_Bg.pivot = UIWidget.Pivot.Top;
            _bgBoxCollider.size = new Vector3(Spr_Bg.width, -Spr_Bg.height / 2f, 1);
        }
        if (Spr_Bg.GetComponent<UIDragScrollView>() == null) //bg 拖动零界面 不可拖
        {
            Spr_Bg.gameObject.AddComponent<UIDragScrollView>();
        }

        //fix table1参数计算差异造成排版错位
        Lab_Desc.alignment = NGUIText.Alignment.Left;
        Lab_Desc.overflowMethod = UILabel.Overflow.ResizeHeight;
        Lab_Desc.pivot = UIWidget.Pivot.TopLeft;
        // Records the background's current depth as the base that SetStretch raises from and
        // restores to.
        _bgDepth = Spr_Bg.depth;
    }
}
