/// <summary>
/// 进度条的类型，可以是满条，也可以是Scale，也可以是Filled
/// </summary>
public enum BarType
{
	/// <summary>
	/// Scale is 0 and the default.
	/// </summary>
	Scale,
	
	/// <summary>
	/// Filled 是由数字变化的
	/// </summary>
	Filled
	
}
