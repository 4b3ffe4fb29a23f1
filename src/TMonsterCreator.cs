/*
 * Test spawner: each frame, key A creates avatar 1001 as ENEMY and Q creates 1002 as PLAYER at the
 * point under the mouse, found by a raycast up to 1000 units; a miss spawns nothing.
 */
using UnityEngine;

public class TMonsterCreator : MonoBehaviour 
{
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		InputT();
	}

    public  void InputT()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
			CreateModel(1001, AvatarType.ENEMY);

        }

        if (Input.GetKeyDown(KeyCode.Q))
        {
			CreateModel(1002, AvatarType.PLAYER);
        }
		
		if (Input.GetKeyDown(KeyCode.F))
        {
        }
    }

    private void CreateModel(int  id,AvatarType avatarType)
    {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        
        if (Physics.Raycast(ray, out hit, 1000f))
        {
            Singleton<PlayerCore>.Instance.Create(id, hit.point, avatarType, Vector3.zero);
        }
    }

}
