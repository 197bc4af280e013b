using UnityEngine;

/// <summary>
/// Receives SetTar, SetTar2 and hit on the MainCamera: SetTar follows the walk-scene target, SetTar2
/// the one the player steers, and hit plays the crash clip.
/// </summary>
public class CameraTargets : MonoBehaviour {
	public Transform target, target2;
	public AudioClip crash;

	void SetTar(){
		GetComponent<SmoothFollow>().target = target;
	}

	void SetTar2(){
		GetComponent<SmoothFollow>().target = target2;
	}

	void hit(){
		audio.PlayOneShot(crash);
	}
}
