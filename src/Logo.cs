/*
 * Unity component with one method, TempData, whose body is empty.
 */
using UnityEngine;

public class Logo : MonoBehaviour
{
    void TempData()
    {
    }
}
