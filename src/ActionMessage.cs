/*
 * Pairs a Unity Transform with an ActionDelegate callback; both start null.
 */
using UnityEngine;


public class ActionMessage
{
    public Transform mTran = null;
    public ActionDelegate OnComplate = null;
}
