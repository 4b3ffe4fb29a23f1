/*
 * Notice for an elite chapter unlock. It puts the chapter index from ChangeData into a localized
 * format string, filled one-based in both placeholders.
 */
using UnityEngine;

/// <summary>
/// 解锁精英提示
/// </summary>
public class UnclockEliteContent : FunctionNoticeBase, IFunctionNotice 
{
    public UILabel Lab_Info                                     = null;
    private int _chapterIndex                                   = 0;
    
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
    
    public override GameObject Content
    {
        get
        {
            return gameObject;
        }
    }
    public override FunctionNoticeType FunctionNoticeType
    {
        get
        {
            return FunctionNoticeType.UnclockEliteContent;
        }
    }
    public void ChangeData(int chapterIndex)
    {
        _chapterIndex = chapterIndex;
        InitUI();
    }
    
    public override void ChangeData(params object[] args)
    {
        base.ChangeData(args);
        // Expects args[0] to be an int chapter index.
        _chapterIndex = (int)args[0];
        InitUI();
    }

    public override int Width
    {
        get
        {
            return 1280;
        }
    }
    
    private void InitUI()
    {
        // The index is zero-based here, so index 0 is shown as 1 in both placeholders.
        Lab_Info.text = Locallanguage.GetFormat("co_019", _chapterIndex + 1, _chapterIndex + 1);
    }
}
