/// <summary>
/// Two-state selector: Original is zero and the default; Current is one.
/// </summary>
public enum AttributeValueType
{
	Original,
	Current
}
