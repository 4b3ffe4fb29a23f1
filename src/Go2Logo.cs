/*
 * Loads the scene named Logo as soon as this object starts; Update does nothing.
 */
using UnityEngine;

public class Go2Logo : MonoBehaviour
{
    void Start()
    {
        Application.LoadLevel("Logo");
    }
    void Update()
    {

    }
}
