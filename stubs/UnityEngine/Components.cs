// A plain stand-in for Unity's colliders, rigidbody, camera, raycasts, animation, audio and text.
// Nothing is simulated or drawn: raycasts test boxes, the rest keeps flags and the last clip.
namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
		public Vector3 center, size = new Vector3(1, 1, 1);
	}

	public class Rigidbody : Component {
		public bool isKinematic, useGravity;
	}

	public class Collision {
		public Collider collider;
	}

	public class ControllerColliderHit {
		public Collider collider;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	/// <summary>An orthographic view: a screen point moves the ray's start, which runs along the camera's forward axis.</summary>
	public class Camera : Behaviour {
		public Ray ScreenPointToRay(Vector3 position) =>
			new Ray(transform.position + transform.TransformDirection(new Vector3(position.x, position.y, 0)), transform.TransformDirection(Vector3.forward));
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);

		/// <summary>The nearest enabled BoxCollider of an active object, as an axis-aligned box; a box holding the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance){
			hitInfo = new RaycastHit();
			foreach (GameObject g in Engine.objects) {
				BoxCollider box = g.GetComponent<BoxCollider>();
				if (box == null || !box.enabled || !g.activeInHierarchy) continue;
				Vector3 c = g.transform.position + box.center;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++) {
					float a = (c[i] - box.size[i] / 2 - origin[i]) / direction[i], b = (c[i] + box.size[i] / 2 - origin[i]) / direction[i];
					near = System.Math.Max(near, System.Math.Min(a, b));
					far = System.Math.Min(far, System.Math.Max(a, b));
				}
				if (near >= 0 && near <= far && near <= maxDistance) {
					maxDistance = near;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}
	}

	/// <summary>Keeps the clip that plays.</summary>
	public class Animation : Behaviour {
		public string playing;
		public void Play() => Play("default");
		public void Play(string animation) => playing = animation;
		public void CrossFade(string animation) => playing = animation;
	}

	public class AudioClip : Object { }

	/// <summary>Keeps the last clip played.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip, played;
		public void PlayOneShot(AudioClip clip) => played = clip;
	}

	public class TextMesh : Component {
		public string text;
	}
}
