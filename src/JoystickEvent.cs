/*
 * Plays walking animations and a movement sound on selectPizzaBoy from EasyJoystick events, but
 * only for the joystick named "Move_Turn_Joystick". The handlers subscribe in OnEnable and
 * unsubscribe in OnDisable and OnDestroy, so an inactive object stops receiving the static events.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoystickEvent : MonoBehaviour {
	
	public Transform selectPizzaBoy ;
	public GameObject sounds;
	
	
	
	void OnEnable() {
		
		EasyJoystick.On_JoystickMove += On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;

	}
	void OnDisable() {
		
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
	}
	void OnDestroy() {
		
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
		
	}
	void On_JoystickMoveEnd(MovingJoystick move) {
		
		if (move.joystickName == "Move_Turn_Joystick")
		{
			selectPizzaBoy.animation.CrossFade("Idle01");
			sounds.SetActive(false);
		}
	}
	
	void On_JoystickMove(MovingJoystick move) {
		
		
		if (move.joystickName == "Move_Turn_Joystick" ) {
			
			sounds.SetActive(true);
			// A y axis of exactly 0, as from a purely sideways push, matches neither branch. The
			// current animation then keeps playing while the sound is on.
			if ( Mathf.Abs(move.joystickAxis.y) > 0 && Mathf.Abs(move.joystickAxis.y) < 0.5 )
			{
				selectPizzaBoy.animation.CrossFade("Trot");
				
			}
			else if( Mathf.Abs(move.joystickAxis.y) >= 0.5 )
			{
				selectPizzaBoy.animation.CrossFade("Trot");
				
			}
		}
		
	}
}
