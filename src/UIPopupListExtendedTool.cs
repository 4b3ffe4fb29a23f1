/*
 * Holds layout settings for an extended popup list and hooks the list button's click in Start. The
 * click and Highlight handlers have empty bodies. The hover and press handlers forward to
 * Highlight only when their state becomes true.
 */
using UnityEngine;

public class UIPopupListExtendedTool : MonoBehaviour {

	public UIPopupList popupList;

	public bool isOverlay;

	public Vector3 backgroundOffsetPosition;
	public int backgroundWidth;
	public int backgroundOffsetHeight;


	public Vector3 highlightOffsetPosition;
	public int highlightWidth;
	public int highlightHeight;

	public Vector3 itemOffsetPosition;
	public int itemWidth;
	public Color itemHighlightColor;

	public GameObject gameObject_partitionedElementPrefab;
	public Vector3 partitionedElementOffsetPosition;

	void Start()
	{
		// Start needs popupList to carry a UIButton, otherwise GetComponent returns null here.
		EventDelegate.Add(popupList.GetComponent<UIButton>().onClick, PopupListOnClickHandler);
	}


	void PopupListOnClickHandler()
	{
	}

	void ItemOnHoverHandler(GameObject gameObject_Temp,bool isHover)
	{
		if (isHover==true) {
			Highlight(gameObject_Temp);		
		}
	}

	void ItemOnPressHandler(GameObject gameObject_Temp,bool isPressed)
	{
		if (isPressed==true) {
			Highlight(gameObject_Temp);		
		}
	}

	void Highlight(GameObject gameObject_Temp)
	{
	}
}
