/*
 * Keeps one click-marker effect on the current target: it is loaded from Resources on the first
 * frame a target is set, then moved to the target's position every frame. Switching targets reuses
 * the same marker, and with no target it stays where it was.
 */
using UnityEngine;

public class CurrentTragetManager : SingletonUnity<CurrentTragetManager>
{
    private GameObject _target;
    private GameObject _enemyTip;

    public void setTarget(GameObject pTarget)
    {
        _target = pTarget;
    }
    void Update()
    {
        if (_target == null)
        {
            return;
        }
        if (_enemyTip == null)
        {
            _enemyTip = Instantiate(Resources.Load("orc/Efx_Click_Red"), _target.transform.position, Quaternion.identity) as GameObject;
        }
        else
        {
            _enemyTip.transform.position = _target.transform.position;
        }
    }

    public void switchTarget(GameObject go)
    {
        if (go != _target)
        {
            _target = go;
        }
    }
}
