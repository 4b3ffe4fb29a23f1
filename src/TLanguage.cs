using UnityEngine;

public class TLanguage : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		float[] floats = new float[2]{1.2f, 2.3f};

		// float[] is not an object[], so the array arrives as one params element.
		GetString (floats);


	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void GetString (params object[] info)
	{
		int x = 2;
		int y = 3;
		Calculate.Evel ("5*5+1+lv-3", "lv", "200");

		string str = "elnora{0} test {1}";
		Debug.Log (string.Format (str, x, y));
		UILabel label = GetComponent<UILabel> ();
	}
}
