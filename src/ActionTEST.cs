using UnityEngine;

public class ActionTEST:MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        InputSomthing();
	}
    public void InputSomthing()
    {
        // GetKey is true every frame while held, so holding B spawns one instance per frame.
        if (Input.GetKey(KeyCode.B))
        {
            CreateBezier();
        }
    }

    public void CreateBezier()
    {
        Debug.Log("Create Bezier");
        Instantiate(Resources.Load("ActionBezier")); ;
    }
}
