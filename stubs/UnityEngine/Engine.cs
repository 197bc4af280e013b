// A plain stand-in for Unity's player loop, messages and coroutines, and for its Time, Input,
// Application, Debug and PlayerPrefs. Engine is the host's side: what Unity does when it plays a scene.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public const float step = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject>();

		class Routine { public MonoBehaviour owner; public IEnumerator body; public double wait; }
		static readonly List<Routine> routines = new List<Routine>();

		/// <summary>Plays the game forward in fixed frames. WaitForSeconds counts game time, so nothing waits out while timeScale is 0.</summary>
		public static void Play(float seconds){
			for (int i = (int)System.Math.Round(seconds / step); i > 0; i--) {
				Time.deltaTime = step * Time.timeScale;
				Each("Start", true);
				foreach (Routine r in routines.ToArray())
					if (routines.Contains(r) && (r.wait -= Time.deltaTime) < 0.0001f && !Next(r)) routines.Remove(r);
				if (Time.timeScale > 0) Each("FixedUpdate", false);
				Each("Update", false);
				Each("LateUpdate", false);
				Input.down = false;
				Input.keyUp = null;
			}
		}

		/// <summary>Clears objects, time and input for a fresh level.</summary>
		public static void Reset(){
			foreach (GameObject g in objects.ToArray()) Object.Destroy(g);
			Time.timeScale = 1;
			Time.deltaTime = 0;
			Input.down = Input.held = false;
			Input.keyUp = null;
		}

		public static void Press(float x, float y){
			Input.mousePosition = new Vector3(x, y, 0);
			Input.down = !Input.held;
			Input.held = true;
		}
		public static void Release() => Input.held = false;
		public static void ReleaseKey(KeyCode key) => Input.keyUp = key;

		/// <summary>Calls a message by name, private methods included; one that returns IEnumerator runs as a coroutine.</summary>
		internal static void Call(Component c, string name, object value){
			MethodInfo m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			IEnumerator body = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
			if (body == null) return;
			Routine r = new Routine { owner = (MonoBehaviour)c, body = body };
			routines.Add(r);
			if (!Next(r)) routines.Remove(r);
		}

		/// <summary>Coroutines stop with their object, not when only their behaviour is disabled.</summary>
		internal static void Stop(GameObject g) => routines.RemoveAll(r => r.owner.gameObject == g);

		static bool Next(Routine r){
			if (!r.body.MoveNext()) return false;
			WaitForSeconds w = r.body.Current as WaitForSeconds;
			r.wait = w == null ? 0 : w.seconds;
			return true;
		}

		/// <summary>Sends a frame's message to every enabled behaviour of an active object; Start goes once, before the first of the others.</summary>
		static void Each(string message, bool starting){
			foreach (GameObject g in objects.ToArray())
				foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>()) {
					if (!m.enabled || !g.activeInHierarchy || m.started == starting) continue;
					m.started = true;
					Call(m, message, null);
				}
		}
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds(float seconds){ this.seconds = seconds; }
	}

	public static class Time {
		public static float timeScale = 1, deltaTime;
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static Vector3 mousePosition;
		internal static bool down, held;
		internal static KeyCode? keyUp;
		public static bool GetMouseButtonDown(int button) => down;
		public static bool GetMouseButton(int button) => held;
		public static bool GetKeyUp(KeyCode key) => keyUp == key;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	/// <summary>No scene exists, so LoadLevel only sets loadedLevel and logs it.</summary>
	public static class Application {
		public static int loadedLevel;
		public static RuntimePlatform platform;
		public static void LoadLevel(int index){
			loadedLevel = index;
			Debug.Log("LoadLevel " + index);
		}
	}

	public static class Debug {
		public static void Log(object message) => System.Console.WriteLine(message);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color){ }
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) => ints[key] = value;
	}
}

namespace UnityEngine.UI { }
