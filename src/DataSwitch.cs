/*
 * Pager for a list split into fixed-size pages. It drives the prev/next buttons, optional
 * first/last buttons and a "current/total" label. Callers first call InitUI to set the callback
 * and display rules, then call ChangeData with the item count and page size; ChangeData runs Init
 * to count pages, lay out and show the buttons, and refresh. Every page change goes through
 * UpdateShow, which updates button states and the label and calls the callback either once with
 * the page number or once per item index. Return clears all of this back to defaults.
 */
using UnityEngine;
using System.Collections.Generic;

// 上下页按钮使用条件
public enum DSShowCondition
{
    Always,             // 一直显示
    OnlyIfNeeded,       // 两页或更多页时显示
}

// 显示的按钮大小类型
public enum DSBtnScaleType
{
    All,
    Boundary,
    OnlyPrevNext
}

// 回调方式
public enum DSCallbackType {
    PageNum,            // 传按钮显示页码
    PageAll,            // 传每一页的数据（即一次传limitNum个回调）
}

/// <summary>
/// 上下翻页类
/// </summary>
public class DataSwitch : MonoBehaviour
{
    public UIButton Btn_First;
    public UIButton Btn_Prev;
    public UILabel Lab_Num;
    public UIButton Btn_Next;
    public UIButton Btn_End;

    private string _sign;
    public string Sign
    {
        get { return _sign; }
        set { _sign = value; }
    }

    private int _gap;
    private bool _showLab;
    private Callback<int, int> _onChangeHandler;
    private DSShowCondition _btnShowCondition;
    private bool _showBoundaryBtn;

    /// <summary>
    /// _curNum is 1-based, and _maxNum is the page count that Init derives from _listNum and
    /// _limitNum.
    /// </summary>
    private int _listNum;
    private int _limitNum;
    private int _curNum;
    private int _maxNum;
    private bool _loop;
    private bool _autoExecute = true;
    private DSCallbackType _CallbackType;

    /// <summary>
    /// First shares OnPrevHandler with Prev and End shares OnNextHandler with Next; the handlers
    /// compare the clicked object to tell them apart. Assigning with = replaces the earlier
    /// handler, so re-enabling does not stack handlers.
    /// </summary>
    void OnEnable()
    {
        if (Btn_First != null)
            UIEventListener.Get(Btn_First.gameObject).onClick = OnPrevHandler;
        if (Btn_End != null)
            UIEventListener.Get(Btn_End.gameObject).onClick = OnNextHandler;
        UIEventListener.Get(Btn_Prev.gameObject).onClick = OnPrevHandler;
        UIEventListener.Get(Btn_Next.gameObject).onClick = OnNextHandler;
    }

    void OnDisable()
    {

    }

	/// <summary>
	/// 复原默认状态（解决重置问题）
	/// </summary>
	public void Return()
	{
		// Clears every setting, including the callback, so InitUI and ChangeData are needed again
		// before paging works. _loop and _autoExecute keep their last values.
		Lab_Num.text = "0/0";
		Lab_Num.gameObject.SetActive(true);
		
		List<UIButton> list = new List<UIButton>{Btn_First, Btn_Prev, Btn_Next, Btn_End};
		for  	(int i = 0; i < list.Count; i++)
		{
			if (list[i] == null)
				continue;
			
			list[i].gameObject.SetActive(true);
			CFTools.SetButtonEnabled(list[i], true);
		}
		
		_gap = 0;
		_showLab = false;
		_onChangeHandler = null;
		_btnShowCondition = DSShowCondition.Always;
		_showBoundaryBtn = false;

		_listNum = 0;
		_limitNum = 0;
		_curNum = 0;
		_maxNum = 0;
        _CallbackType = DSCallbackType.PageNum;
	}

    /***
     * 初始化UI（在初始化ChangeData之前调用，可多次调用）
     *     onChangeHandler 页码翻转回调（传递页码和总共页数，说不定用得着） 
     *     type 回调类型
     *     gap 按钮之间间距
     *     showLab 是否显示总页数、当前页码Lab
     *     btnShowCondition 按钮的显示条件
     ***/
    public void InitUI(Callback<int, int> onChangeHandler
        , DSCallbackType type = DSCallbackType.PageNum
        , int gap = 0
        , bool showLab = false
        , DSShowCondition btnShowCondition = DSShowCondition.OnlyIfNeeded
        , bool showBoundaryBtn = false
        )
    {
        // Only stores the settings; nothing is applied until ChangeData runs Init.
        _onChangeHandler = onChangeHandler;
        _CallbackType = type;
        _gap = gap;
        _showLab = showLab;
        _btnShowCondition = btnShowCondition;
        _showBoundaryBtn = showBoundaryBtn;
    }

    /***
     * 初始化数据，在调用这个前必先调用InitUI
     *     listNum 列表个数
     *     limitNum 每页最多可显示多少个
     *     curNum 当前页
     *     loop 是否循环
     *     AutoExecute 初始化时是否自动执行（传每页所有元素进回调时有用）
     ***/
    public void ChangeData(int listNum, int limitNum, int curNum = 1, bool autoExecute = true, bool loop = false)
    {
        // curNum is not checked against the page count here. Init then recomputes the pages and
        // refreshes as a non-click.
        _listNum = listNum;
        _limitNum = limitNum;
        _curNum = curNum;
        _autoExecute = autoExecute;
        _loop = loop;

        Init();
    }

    /***
     * 按钮之间的间距
     ***/
    public void SetGap(int gap, bool isBoundaryBtn = false)
    {
        // A gap of 100 puts Prev, or First when isBoundaryBtn is true, at x -50 and the other
        // button at 50.
        if(isBoundaryBtn == false)
        {
            Btn_Prev.transform.localPosition = new Vector3(-gap / 2f, 0, 0);
            Btn_Next.transform.localPosition = new Vector3(gap / 2f, 0, 0);
        }
        else
        {
            Btn_First.transform.localPosition = new Vector3(-gap / 2f, 0, 0);
            Btn_End.transform.localPosition = new Vector3(gap / 2f, 0, 0);
        }
    }

    /***
     * 设置按钮大小（后台可能会改动按钮大小）
     ***/
    public void SetBtnScale(float btnScale = 1f, DSBtnScaleType type = DSBtnScaleType.All)
    {
        Vector3 tmp;
        // All skips a missing First or End. Boundary uses First and End without checking them, and
        // OnlyPrevNext touches only Prev and Next.
        if (type == DSBtnScaleType.All)
        {
            tmp = new Vector3(btnScale, btnScale, btnScale);
            Btn_Prev.transform.localScale = tmp;
            Btn_Next.transform.localScale = tmp;
            if (Btn_First != null)
                Btn_First.transform.localScale = tmp;
            if (Btn_End != null)
                Btn_End.transform.localScale = tmp;
        }
        else if (type == DSBtnScaleType.Boundary)
        {
            tmp = new Vector3(btnScale, btnScale, btnScale);
            Btn_First.transform.localScale = tmp;
            Btn_End.transform.localScale = tmp;
        }
        else
        {
            tmp = new Vector3(btnScale, btnScale, btnScale);
            Btn_Prev.transform.localScale = tmp;
            Btn_Next.transform.localScale = tmp;
        }
    }

    /***
     * 设置显示文字（UILabel）
     ***/
    public void SetLabelShow(string str)
    {
        Lab_Num.text = str;
    }

    /***
     * 设置UILabel的位置、颜色和大小
     ***/
    public void SetLab(int fontSize = 26
        , Color color = default(Color)
        , Vector3 localPos = default(Vector3)
        , Vector3 localScale = default(Vector3)
        )
    {
        // Negative sizes become 0. An all-zero colour, position or scale falls back to white, the
        // origin or unit scale.
        Lab_Num.fontSize = Mathf.Max(fontSize, 0);
        Lab_Num.color = color == default(Color) ? Color.white : color;
        Lab_Num.transform.localPosition = localPos == default(Vector3) ? Vector3.zero : localPos;
        Lab_Num.transform.localScale = localScale == default(Vector3) ? Vector3.one : localScale;
    }

    /**
     * 设置按钮使能（一般情况请不要手动调用，除非确实需要手动按钮）
     */ 
    public void SetEnabled(bool firstEnabled = true, bool prevEnabled = true, bool nextEnabled = true, bool endEnabled = true)
    {
        // The next UpdateBtn call overwrites these states unless paging loops.
        CFTools.SetButtonEnabled(Btn_First, firstEnabled);
        CFTools.SetButtonEnabled(Btn_Prev, prevEnabled);
        CFTools.SetButtonEnabled(Btn_Next, nextEnabled);
        CFTools.SetButtonEnabled(Btn_End, endEnabled);
    }

    /***
     * 重置层级深度（解决同一个面板中使用多个DataSwitch时需手动初始化层级）
     ***/
    public void SetDepth(int depth)
    {
        UIPanel panel = gameObject.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.depth = depth;
        }
    }

    /***
     * 初始化
     ***/
    private void Init()
    {
        // Page count rounds up. 23 items at 10 per page gives Ceil(2.3) = 3 pages, 20 items gives
        // 2 and 0 items gives 0. _limitNum must not be zero.
        _maxNum = _listNum % _limitNum == 0 ? _listNum / _limitNum : (int)Mathf.Ceil((float)_listNum / _limitNum);

        Lab_Num.gameObject.SetActive(_showLab);

        // 初始化UI间隔
        if (_gap > 0)
        {
            Btn_Prev.transform.localPosition = new Vector3(-_gap / 2f, 0, 0);
            Btn_Next.transform.localPosition = new Vector3(_gap / 2f, 0, 0);
            if (Btn_First != null)
            {
                // First and End sit one Prev/Next collider width further out. With gap 100 and
                // 60-wide colliders they end up at -110 and 110.
                Btn_First.transform.localPosition = new Vector3(-Btn_Prev.GetComponent<BoxCollider>().size.x - _gap / 2f, 0, 0);
            }
            if (Btn_End != null)
            {
                Btn_End.transform.localPosition = new Vector3(Btn_Next.GetComponent<BoxCollider>().size.x + _gap / 2f, 0, 0);
            }
        }

        // 设置按钮显示条件
        if (_btnShowCondition == DSShowCondition.Always)
        {
            Btn_Prev.gameObject.SetActive(true);
            Btn_Next.gameObject.SetActive(true);
            if (Btn_First != null)
            {
                Btn_First.gameObject.SetActive(true);
            }
            if (Btn_End != null)
            {
                Btn_End.gameObject.SetActive(true);
            }
        }
        else if (_btnShowCondition == DSShowCondition.OnlyIfNeeded)
        {
            bool show = _maxNum > 1 ? true : false;
            Btn_Prev.gameObject.SetActive(show);
            Btn_Next.gameObject.SetActive(show);
            if (Btn_First != null)
            {
                Btn_First.gameObject.SetActive(show);
            }
            if (Btn_End != null)
            {
                Btn_End.gameObject.SetActive(show);
            }
        }

        // Runs after the show condition, so _showBoundaryBtn alone decides whether First and End
        // are visible.
        if (Btn_First != null)
        {
            Btn_First.gameObject.SetActive(_showBoundaryBtn);
        }
        if (Btn_End != null)
        {
            Btn_End.gameObject.SetActive(_showBoundaryBtn);
        }

        UpdateShow(false);
    }

    // 下翻按钮
    private void OnNextHandler(GameObject button)
    {
        // Next adds one page and End jumps to the last. Looping wraps past the last page to 1
        // (page 3 of 3 goes to 1); otherwise the page is clamped to _maxNum.
        if (button == Btn_Next.gameObject)
        {
            _curNum++;
        }
        else
        {
            _curNum = _maxNum;
        }

        if (_loop)
        {
            if (_curNum > _maxNum)
            {
                _curNum = 1;
            }
        }
        else
        {
            _curNum = Mathf.Min(_curNum, _maxNum);
        }
        UpdateShow();
    }
    
    // 上翻按钮
    private void OnPrevHandler(GameObject button)
    {
        // Prev steps back and First jumps to page 1. Looping wraps below 1 to _maxNum; otherwise
        // the page is clamped at 1.
        if (button == Btn_Prev.gameObject)
        {
            _curNum--;
        }
        else
        {
            _curNum = 1;
        }

        if (_loop)
        {
            if (_curNum < 1)
            {
                _curNum = _maxNum;
            }
        }
        else
        {
            _curNum = Mathf.Max(_curNum, 1);
        }
        UpdateShow();
    }

    /***
     * 更新显示  
     * 上翻，下翻或初始化时会自动回调
     ***/
    public int CurPageNum
    {
        get { return _curNum; }
    }

    public void ReCall()
    {
        // Refreshes as a non-click, so the callback fires only when _autoExecute is true.
        UpdateShow(false);
    }

    private void UpdateShow( bool isBtnClick = true)
    {
        // With looping, button states are left as they last were.
        if (!_loop)
        {
            UpdateBtn();
        }

        UpdateLab();

        // Clicks always reach the callback. Init and ReCall reach it only when _autoExecute is
        // true.
        if (!_autoExecute && !isBtnClick)
        {
            return;
        }

        if (_onChangeHandler != null)
        {
            // 回调
            if (_CallbackType == DSCallbackType.PageNum)
            {
                _onChangeHandler(_curNum, _maxNum);
            }
            else
            {
                // Calls the callback with 0-based item indexes, so page 2 at 10 per page passes 10
                // to 19. Each page passes _limitNum indexes, or _listNum when everything fits on
                // one page. With 23 items, page 3 passes 20 to 29.
                int tmpNum = _curNum - 1;
                int limitNum = _listNum <= _limitNum ? _listNum : _limitNum;
                for (int j = 0; j < limitNum; j++)
                {
                    _onChangeHandler(tmpNum * _limitNum + j, _maxNum);
                }
            }
        }
    }

    // 更新Lab
    private void UpdateLab()
    {
        // Reads e.g. 2/3; with no items the total is 0.
        Lab_Num.text = _curNum + "/" + _maxNum;
    }

    // 更新按钮显示
    private void UpdateBtn()
    {
        // Below two pages every button is off. Page 1 disables the backward buttons, the last page
        // disables the forward ones, and middle pages enable all four; a missing First or End is
        // skipped.
        if (_maxNum < 2)
        {
            CFTools.SetButtonEnabled(Btn_Prev, false);
            CFTools.SetButtonEnabled(Btn_Next, false);
            if (Btn_First != null)
            {
                CFTools.SetButtonEnabled(Btn_First, false);
            }
            if (Btn_End != null)
            {
                CFTools.SetButtonEnabled(Btn_End, false);
            }
        }
        else if (_curNum == 1)
        {
            CFTools.SetButtonEnabled(Btn_Prev, false);
            CFTools.SetButtonEnabled(Btn_Next, true);
            if (Btn_First != null)
            {
                CFTools.SetButtonEnabled(Btn_First, false);
            }
            if (Btn_End != null)
            {
                CFTools.SetButtonEnabled(Btn_End, true);
            }
        }
        else if (_curNum == _maxNum)
        {
            CFTools.SetButtonEnabled(Btn_Prev, true);
            CFTools.SetButtonEnabled(Btn_Next, false);
            if (Btn_First != null)
            {
                CFTools.SetButtonEnabled(Btn_First, true);
            }
            if (Btn_End != null)
            {
                CFTools.SetButtonEnabled(Btn_End, false);
            }
        }
        else
        {
            CFTools.SetButtonEnabled(Btn_Prev, true);
            CFTools.SetButtonEnabled(Btn_Next, true);
            if (Btn_First != null)
            {
                CFTools.SetButtonEnabled(Btn_First, true);
            }
            if (Btn_End != null)
            {
                CFTools.SetButtonEnabled(Btn_End, true);
            }
        }
    }
}
