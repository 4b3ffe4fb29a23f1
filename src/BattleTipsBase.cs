/*
 * Shared base for the floating battle tips. After the GameBase startup it deactivates its own
 * object, so each tip stays hidden until a subclass's show method turns it on. The OnShow
 * overloads and OnClose are empty hooks, and each subclass overrides only the signatures it uses.
 */
using UnityEngine;

public class BattleTipsBase:GameBase
{

    public override void OnBaseStart()
    {
        base.OnBaseStart();

        // Deactivated after base.OnBaseStart, so the GameBase startup runs before the object is
        // hidden.
        gameObject.SetActive(false);
    }
    public virtual void OnShow(IconLeftModel iconLeftModel)
    {

    }
    public virtual void OnShow(Vector3 pos, string info){ }
	public virtual void OnShow(Vector3 pos, string iconName,string info){ }

    public virtual void OnShow(string iconName, Vector3 pos) { }
    public virtual void OnShow(Vector3 pos, Vector3 flyToPos, string IconName) { }

    public virtual void OnShow(Transform _followTran,float _currentValue, float _finalValue) { }

    public virtual void OnShow(Vector3 pos, string iconName, string info,Color _topColor,Color _bottomColor) { }

    public virtual void OnShow(Transform _followTran, float _currentValue, float _finalValue, float _shieldValue, float _currentShieldValue, AvatarType avatarType = AvatarType.PLAYER) {}

    public virtual void OnShow(Vector3 pos, string info, string iconName, Color _topColor, Color _bottomColor, float offset) {}

    public virtual void OnShow(Vector3 pos, string info, string iconName, Color _topColor, Color _bottomColor, float offset, bool isMove) { }
    public virtual void OnClose(){ }
	
}
