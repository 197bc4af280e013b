// A plain stand-in for Unity's objects: GameObject, its components, behaviours and transforms.
// Only what the game's scripts and the example call; no scene, no rendering.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// Destroy acts at once in this stub and sends no OnDisable, unlike Unity, which destroys
		/// the object at the end of the frame and calls OnDisable before OnDestroy.
		/// </summary>
		public static void Destroy(Object obj){
			GameObject g = obj as GameObject;
			if (g == null || !Engine.objects.Remove(g)) return;
			g.activeSelf = false;
			Engine.Stop(g);
			foreach (Component c in g.GetComponents<Component>()) Engine.Call(c, "OnDestroy", null);
		}
	}

	public class GameObject : Object {
		readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; internal set; }

		public GameObject(string name){
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Animation animation => GetComponent<Animation>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Camera camera => GetComponent<Camera>();

		public T AddComponent<T>() where T : Component, new(){
			T c = new T { gameObject = this };
			components.Add(c);
			if (activeSelf) Engine.Call(c, "OnEnable", null);
			return c;
		}
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

		/// <summary>Switching an object off stops its coroutines; its enabled behaviours get OnEnable or OnDisable.</summary>
		public void SetActive(bool value){
			if (activeSelf == value) return;
			activeSelf = value;
			if (!value) Engine.Stop(this);
			foreach (Behaviour b in GetComponents<Behaviour>())
				if (b.enabled) Engine.Call(b, value ? "OnEnable" : "OnDisable", null);
		}
		public void SendMessage(string methodName, object value){
			foreach (Component c in GetComponents<Component>()) Engine.Call(c, methodName, value);
		}
		public void SendMessageUpwards(string methodName){
			for (Transform t = transform; t != null; t = t.parent) t.gameObject.SendMessage(methodName, null);
		}
		public static GameObject FindWithTag(string tag) => Engine.objects.Find(g => g.tag == tag && g.activeInHierarchy);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Camera camera => GetComponent<Camera>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get => on;
			set {
				if (on == value) return;
				on = value;
				if (gameObject.activeSelf) Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void StartCoroutine(string methodName) => Engine.Call(this, methodName, null);
	}

	/// <summary>A child keeps its offset from its parent and moves with it; unparenting keeps the world position.</summary>
	public class Transform : Component {
		Transform parentTransform;
		Vector3 offset;
		public Quaternion rotation = Quaternion.identity;

		/// <summary>
		/// A child here only adds its parent's position, unlike Unity, where a child also turns and
		/// scales with its parent.
		/// </summary>
		public Vector3 position {
			get => parentTransform == null ? offset : parentTransform.position + offset;
			set => offset = parentTransform == null ? value : value - parentTransform.position;
		}
		public Transform parent {
			get => parentTransform;
			set { Vector3 p = position; parentTransform = value; position = p; }
		}
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public void Translate(Vector3 translation) => position = position + rotation * translation;
	}
}
