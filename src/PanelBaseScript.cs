/*
 * Toggles the panel's GameObject and reports whether it is active in the hierarchy.
 */
using UnityEngine;

public class PanelBaseScript : MonoBehaviour 
{
    public void SetShow(bool _open)
    {
        this.gameObject.SetActive(_open);
    }
    public bool GetShow()
    {
        return this.gameObject.activeInHierarchy;
    }
}
