// Stand-in for the NGUI interface kit: UIWidgetContainer, the base of NGUI's containers and controls.
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour { }
