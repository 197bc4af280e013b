using UnityEngine;

/// <summary>
/// Walks a car or pedestrian forward; Detection2 disables it to freeze the one the truck strikes.
/// </summary>
public class CharterScript : MonoBehaviour {
	public float speed = 1;

	void Update(){
		transform.Translate(Vector3.forward*speed*Time.deltaTime);
	}
}
