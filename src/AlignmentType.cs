/// <summary>
/// 汉字排列的枚举
/// </summary>
public enum AlignmentType : int
{
	
	/// <summary>
	/// Nine positions in row order (top, centre, bottom), valued zero to eight.
	/// </summary>
	TopLeft,
	
		
	Top,
	
	TopRight,
	
	CenterLeft, 
	
	Center, 
	
	CenterRight, 
	
	BottomLeft, 
	
	Bottom, 
	
	BottomRight

}
