/*
 * Unity component that holds a notice's title and content as plain properties.
 */
using UnityEngine;

public class NoticeCore : MonoBehaviour {
	public string Title { get; set; }
	public string Content { get; set; }

}
