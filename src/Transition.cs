/// <summary>
/// Step counts for BacktrackManager.Back: STACK goes back one entry of the module stack.
/// </summary>
public class Transition
{
	public const int STACK = 1;
}
