/*
 * A singleton mapping a quality number to a label suffix and a colour, using two parallel tables
 * of eleven entries each.
 */
using UnityEngine;

public class UIQualityTools : Singleton<UIQualityTools> {

	public Color[] colors = new Color[] {
		Color.white,
		Color.green, 
		Color.green, 
		Color.blue,
		Color.blue,
		Color.blue,
		new Color(147/255f,147/255f,221/255f),
		new Color(147/255f,147/255f,221/255f),
		new Color(147/255f,147/255f,221/255f),
		new Color(147/255f,147/255f,221/255f),
		new Color (1, 90/255.0f, 0),
	};
	
	public string[]  headerStr = new string[]{
		string.Empty, 
		string.Empty, 
		"+1",		
		string.Empty, 
		"+1",
		"+2",
		string.Empty, 
		"+1",
		"+2",
		"+3",
		string.Empty
	};

	/// <summary>
	/// Out-of-range numbers clear the text but leave the colour unchanged; for example, 5 gives
	/// "+2" in blue.
	/// </summary>
	public void SetQuality(UILabel lb, int number)
	{
		if(number >= 0 && number < headerStr.Length)
		{
			lb.text =headerStr[number];
			SetColor(lb, number);
		}
		else
		{
			lb.text= string.Empty;
		}
	}


	/// <summary>
	/// Out-of-range numbers fall back to the first colour, white.
	/// </summary>
	public void SetColor(UILabel lb, int number)
	{
		if(number >= 0 && number < colors.Length)
		{
			lb.color = colors[number];
		}
		else
		{
			lb.color = colors[0];
		}
	}
}
