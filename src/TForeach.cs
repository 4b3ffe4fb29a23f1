using UnityEngine;
using System.Collections.Generic;

public class TForeach : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		int count = 1000;
		string info = "this is a test";

		List<string> list = new List<string> ();
		for (int i = 0; i < count; i++) {
			list.Add (info);
		}

		string str=string.Empty;

		// 100 passes over 1000 entries give 100,000 foreach iterations over a List.
		for (int j = 0; j < 100; j++) {
			foreach (string item in list) {
				str=item;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
