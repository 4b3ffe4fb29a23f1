/// <summary>
/// Collects callbacks through Add and runs them once on Load, then clears them.
/// </summary>
public class LoadHelper : Singleton<LoadHelper>
{
    public Callback  callback;
    public LoadHelper()
    {
    }
    public void Add (Callback _callback)//增加加载文件回调
    {
        this.callback +=  _callback;
    }
    public void Load ()//这里加载文件
    {
        if (callback != null)
        {
            callback.Invoke();
            callback = null;
        }
    }

}
