// Plain stand-ins for the standard camera follow and the truck's driving scripts.
using UnityEngine;

/// <summary>In LateUpdate the camera keeps a fixed height and distance behind its target.</summary>
public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public float distance = 10, height = 5;

	void LateUpdate(){
		if (target != null) transform.position = target.position - target.TransformDirection(Vector3.forward) * distance + Vector3.up * height;
	}
}

public class CarController : MonoBehaviour {
	public float enginePower;
}

public class Rotation : MonoBehaviour { }
