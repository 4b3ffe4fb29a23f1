/*
 * A panel with no members of its own; all behaviour comes from BasePanelScript.
 */
using UnityEngine;

public class GuideMaskPanel : BasePanelScript
{
    

}
