/// <summary>
/// 回调
/// </summary>
public delegate void LoaderDelegate(LoaderRequest request);
