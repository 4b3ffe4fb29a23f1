using UnityEngine;

public class Main : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Closes through the shared UIManager instance as soon as this scene starts.
        UIManager.mInstance.Close();
    }
}
