/*
 * MonoBehaviour whose only callback, Awake, has an empty body.
 */
using UnityEngine;

public class TInit : MonoBehaviour 
{
    void Awake()
    {
        
    }

}
