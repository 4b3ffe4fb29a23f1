/*
 * Unity component that stores a box's type, id and count in public fields.
 */
using UnityEngine;

public class BoxBase : MonoBehaviour
{
    public BoxType mBoxType;
    public int mId;
    public int mCount;

    public BoxBase()
    {
    }
}
