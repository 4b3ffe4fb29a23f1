// Stand-in for the NGUI interface kit: UIPopupList, a list of text items with one chosen (value);
// choosing one calls onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : UIWidgetContainer
{
	// The UIPopupList whose delegates are running: a delegate that sets the value again fires nothing.
	static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	string mSelectedItem;

	public string value
	{
		get { return mSelectedItem; }
		set
		{
			mSelectedItem = value;
			if (mSelectedItem == null) return;
			if (current == null)
			{
				current = this;
				try { EventDelegate.Execute(onChange); }
				finally { current = null; }
			}
		}
	}

	public void Clear() { items.Clear(); }

	public void AddItem(string text) { items.Add(text); }
}
