/*
 * showTips spawns a floating tip under UI Root at zero scale, 200 units above centre, with the
 * given text and colour.
 */
using UnityEngine;


public class UiHelper
{
	public static void showTips(string content, Color color)
	{
		GameObject oneTips = ( GameObject )GameObject.Instantiate(Resources.Load("orc/ui/orcFloatTips"));
		oneTips.transform.parent = GameObject.Find("UI Root").transform;
		oneTips.transform.localScale = Vector3.zero;
		oneTips.transform.localPosition = new Vector3(0,200,0);
		oneTips.GetComponent<PanelFloatTipsScript>().setTipsContent(content, color);
	}
}
