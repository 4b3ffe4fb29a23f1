/*
 * Moves the tower transform to a fixed lower position only when Init receives 15.
 */
using UnityEngine;

public class TowerScene : SingletonUnity<TowerScene>
{
    public Transform tranTower;

    public void Init(int id)
    {
        
        if (id == 15)
        {
            tranTower.position = new Vector3(0f, -9.6f, 0f);
        }

    }
}
