/// <summary>
/// Arguments handed to a timed action; the same list of objects as AlertParamer, read back through
/// paramers by index.
/// </summary>
public class ActionParamer : AlertParamer
{
	public ActionParamer(params object[] args) : base(args)
	{
	}
}
