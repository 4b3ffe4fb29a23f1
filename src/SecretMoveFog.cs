using UnityEngine;

/// <summary>
/// The fog that follows the player's point on the secret map: Init puts it on a point at once,
/// SetMove sends it on to a point, which it reaches over the following frames.
/// </summary>
public class SecretMoveFog : MonoBehaviour {
	public float speed = 10f;
	public int index;
	private Vector3 _target;
	private bool _moving;

	public void Init(Vector3 position, int index) {
		this.index = index;
		transform.position = position;
		_moving = false;
	}

	public void SetMove(Vector3 position, int index) {
		this.index = index;
		_target = position;
		_moving = true;
	}

	void Update() {
		if (!_moving) {
			return;
		}
		transform.position = Vector3.MoveTowards(transform.position, _target, speed * Time.deltaTime);
		if (transform.position == _target) {
			_moving = false;
		}
	}
}
