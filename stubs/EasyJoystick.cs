// A small replacement of the EasyJoystick touch joystick: a press that begins inside its screen circle
// moves it, and it walks its target the way the press points.
using UnityEngine;

public class MovingJoystick {
	public string joystickName;
	public Vector2 joystickAxis;
}

public class EasyJoystick : MonoBehaviour {
	public static event System.Action<MovingJoystick> On_JoystickMove, On_JoystickMoveEnd;
	public Vector2 center;
	public float radius = 1;
	public Transform target;
	public float speed;
	bool pressed;

	/// <summary>Each frame of a held press the axis runs from the centre to the press over the radius, at most 1 long; a release ends the move once.</summary>
	void Update(){
		float x = (Input.mousePosition.x - center.x) / radius, y = (Input.mousePosition.y - center.y) / radius;
		if (Input.GetMouseButtonDown(0)) pressed = x * x + y * y <= 1;
		if (!pressed) return;
		MovingJoystick move = new MovingJoystick { joystickName = name };
		if (Input.GetMouseButton(0)) {
			float length = System.Math.Max(1, (float)System.Math.Sqrt(x * x + y * y));
			move.joystickAxis = new Vector2(x / length, y / length);
			if (target != null) target.Translate(new Vector3(move.joystickAxis.x, 0, move.joystickAxis.y) * (speed * Time.deltaTime));
			On_JoystickMove?.Invoke(move);
		} else {
			pressed = false;
			On_JoystickMoveEnd?.Invoke(move);
		}
	}
}
