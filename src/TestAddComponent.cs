using UnityEngine;

public class TestAddComponent : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
       // Adds the component by its type name string.
       this.gameObject.AddComponent("BuffStun");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
