// The engine's part for one level: it builds the level as the scene would hold it, then plays it from
// typed commands, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Every line is run in full, including the frames it plays, before the next line is read. The loop
/// ends when ReadLine gives null at the end of input.
/// </summary>
public static class Level {
	public static void Main(){
		Build();
		Console.WriteLine("Level 3: tap the Start button at 400 240; commands are in README.md.");
		for (string line; (line = Console.ReadLine()) != null; ) Run(line);
	}

	/// <summary>
	/// Finds the first object with that name, whether shown or hidden. Destroyed objects leave
	/// Engine.objects, so asking for one throws. Run catches that ArgumentException and prints it
	/// as one line.
	/// </summary>
	public static GameObject Get(string name) => Engine.objects.Find(g => g.name == name) ?? throw new ArgumentException("no object named " + name);

	/// <summary>
	/// Every object gets a unit BoxCollider, so the raycast stub and the contact commands can find
	/// it. SetActive comes last, so an object built hidden is already off while callers add its
	/// behaviours. AddComponent checks activeSelf, so those behaviours get no OnEnable then.
	/// </summary>
	static GameObject Obj(string name, string tag = "Untagged", float x = 0, float y = 0, float z = 0, bool on = true){
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, z);
		g.AddComponent<BoxCollider>();
		g.SetActive(on);
		return g;
	}

	/// <summary>A button or panel of the GUI camera, in front of it at a screen point.</summary>
	static GameObject Button(string name, string tag, float x, float y, float width, float height, float z = -990){
		// The GUI camera sits at the origin's x and y, so screen coordinates map straight to world
		// x and y here.
		GameObject g = Obj(name, tag, x, y, z);
		g.GetComponent<BoxCollider>().size = new Vector3(width, height, 1);
		return g;
	}

	/// <summary>
	/// Engine.Reset destroys everything from an earlier build, so Build can run again for a fresh
	/// level. Objects are kept in creation order, and the engine sends Start, Update and messages
	/// in that order.
	/// </summary>
	public static void Build(){
		Engine.Reset();
		// The back-key test expects Escape to load level 2 only on Android. It switches the
		// platform itself to check the other case.
		Application.loadedLevel = 3;
		Application.platform = RuntimePlatform.Android;
		// These start hidden; the game scripts show them later.
		foreach (string n in "Success Failed Paused TimesUp Loading Footsteps parking2 parking33 parking44 arrow3 ArrowTruck truckbackpart moveControl".Split(' '))
			Obj(n, on: false);
		foreach (string n in "arrow2 greenLight lionArrow controls gamecontrol Parking Parking2 Parking3 Parking4 Parking5".Split(' '))
			Obj(n);
		Obj("Ground", "ground");
		Obj("t1", "t1");
		Obj("destination", "destination");
		Obj("FinalSpot", "finaldestination");
		// The Lion is the only object that starts with a clip playing.
		Obj("Lion", "lion").AddComponent<Animation>().Play("idle");
		Obj("fixAnim").AddComponent<Animation>();
		// The Parking2 handoff test expects PizzaBoy at this point, (100, 0, 100), after one
		// frame.
		Obj("parkingRef2", x: 100, z: 100);
		// A quarter turn about y: traced through Quaternion's operator *, forward (0, 0, 1)
		// becomes (1, 0, 0). The snapping test compares the truck's rotation with this one.
		Obj("parkingRef4", x: 30, z: 10).transform.rotation = new Quaternion(0, 0.7071068f, 0, 0.7071068f);
		// The wall spans x 85 to 115 and z 102.5 to 103.5. PizzaBoy starts at z 100, 2.5 units
		// short of its near face.
		Obj("Wall", "fail", 100, 0, 103).GetComponent<BoxCollider>().size = new Vector3(30, 2, 1);
		TextMesh timeTM = Obj("Timer").AddComponent<TextMesh>(), cash = Obj("Cash").AddComponent<TextMesh>();

		// PizzaBoy starts hidden, with its Animation off; the Parking2 handoff turns the Animation
		// on.
		GameObject pizza = Obj("PizzaBoy", x: 95, z: 100, on: false);
		pizza.AddComponent<Animation>().enabled = false;
		pizza.AddComponent<playerscript>();
		JoystickEvent walk = pizza.AddComponent<JoystickEvent>();
		walk.selectPizzaBoy = pizza.transform;
		walk.sounds = Get("Footsteps");
		CollisionDetection onFoot = pizza.AddComponent<CollisionDetection>();
		onFoot.controls = Get("controls");
		onFoot.parking2 = Get("parking2");
		onFoot.ArrowTruck = Get("ArrowTruck");
		onFoot.greenLiteFirst = Get("greenLight");
		onFoot.lionArrow = Get("lionArrow");
		onFoot.lion = Get("Lion");
		onFoot.parkingRef2 = Get("parkingRef2");
		onFoot.tmCash = cash;
		// A press starting within 80 pixels of (100, 100) steers PizzaBoy. For example, a drag at
		// 100 180 gives the axis (0, 1), which walks it forward one unit a second at speed 1.
		EasyJoystick joystick = Obj("Move_Turn_Joystick").AddComponent<EasyJoystick>();
		joystick.center = new Vector2(100, 100);
		joystick.radius = 80;
		joystick.target = pizza.transform;
		joystick.speed = 1;

		// Car, Man1 and Man2 carry the tags the truck's contacts look for. The two walkers have
		// none.
		GameObject[] movers = { Obj("Car", "cars", -20, 0, 30), Obj("Man1", "male1", -10, 0, 30), Obj("Man2", "male2", -5, 0, 30), Obj("Walker1", z: 60), Obj("Walker2", x: 2, z: 60) };
		foreach (GameObject g in movers) {
			g.AddComponent<Animation>();
			// Walkers get PersonWalker; the others get CharterScript, which moves them forward
			// each frame.
			if (g.name.StartsWith("Walker")) g.AddComponent<PersonWalker>(); else g.AddComponent<CharterScript>();
		}

		GameObject truck = Obj("Truck", "Player");
		truck.AddComponent<Rigidbody>();
		truck.AddComponent<AudioSource>();
		truck.AddComponent<CarController>();
		truck.AddComponent<Rotation>();
		Detection2 driving = truck.AddComponent<Detection2>();
		driving.parkingRef4 = Get("parkingRef4");
		driving.parking33 = Get("parking33");
		driving.parking44 = Get("parking44");
		driving.arrow2 = Get("arrow2");
		driving.arrow3 = Get("arrow3");
		driving.gamecontrol = Get("gamecontrol");
		driving.truckbackpart = Get("truckbackpart");
		driving.moveControl = Get("moveControl");
		driving.playerAnimal = pizza;
		driving.moveJoyStick = joystick.gameObject;
		// The clips are named so that Show and the tests can tell which one an AudioSource played
		// last.
		driving.completeSound = new AudioClip { name = "complete" };
		driving.failSound = new AudioClip { name = "fail" };

		// The crane's driving behaviours start off; the diger message is what turns them on, as
		// the crane test checks.
		GameObject crane = Obj("mycrane", x: 50);
		crane.AddComponent<Rigidbody>();
		crane.AddComponent<CarController>().enabled = false;
		crane.AddComponent<Rotation>().enabled = false;
		crane.AddComponent<Detection2>().enabled = false;
		GameObject roof = Obj("roof", x: 50, y: 2);
		roof.AddComponent<Rigidbody>();
		// The roof keeps its offset of 2 above the crane and moves with it until it is unparented.
		roof.transform.parent = crane.transform;

		// The GUI camera faces +z from z -1000, so a tap at (x, y) casts from (x, y, -1000).
		// StartButton at z -990 is nearer than MainMenu at -980. At 400 240 the ray meets the
		// button's face after 9.5 units and the menu's after 19.5, so the button wins.
		GameObject gui = Obj("GUICamera", z: -1000), menu = Button("MainMenu", "Untagged", 400, 240, 800, 480, -980), start = Button("StartButton", "Untagged", 400, 240, 200, 80);
		// Under MainMenu, the button is hidden along with the menu, and raycasts skip it because
		// they check activeInHierarchy.
		start.transform.parent = menu.transform;
		LevelStart level = gui.AddComponent<LevelStart>();
		level.MainMenu = menu;
		level.StartButton = start;
		level.Loading = Get("Loading");
		level.pizzaWalkChar = pizza;
		level.cam = gui.AddComponent<Camera>();
		// It spans x 730 to 790 and y 410 to 470. Its collider starts off, so taps there miss
		// until the level has started.
		Button("PauseButton", "pause", 760, 440, 60, 60).GetComponent<BoxCollider>().enabled = false;

		GameObject main = Obj("MainCamera", "MainCamera");
		main.AddComponent<Camera>();
		main.AddComponent<AudioSource>();
		main.AddComponent<SmoothFollow>().target = truck.transform;
		GameDialogs dialogs = main.AddComponent<GameDialogs>();
		dialogs.success = Get("Success");
		dialogs.failed = Get("Failed");
		dialogs.paused = Get("Paused");
		dialogs.timesUp = Get("TimesUp");
		CameraTargets targets = main.AddComponent<CameraTargets>();
		targets.target = Get("Walker1").transform;
		targets.target2 = pizza.transform;
		targets.crash = new AudioClip { name = "crash" };
		TimeController timer = main.AddComponent<TimeController>();
		// TimeController stays off until the level starts; the start test checks that it is
		// enabled afterwards.
		timer.enabled = false;
		timer.cam = level.cam;
		timer.timeTM = timeTM;
		timer.buttonPaused = Get("PauseButton");
		// FixCrane spans x 30 to 130 and y 410 to 470, so "tap 80 440" hits it.
		timer.fixCrane = Button("FixCrane", "Untagged", 80, 440, 100, 60);
		timer.fixAnim = Get("fixAnim");
		timer.roof = roof;
		timer.mycrane = crane;
		timer.gamecontrol = Get("gamecontrol");
		// The two walls stand 3 units on either side of the crane at x 50.
		timer.wallCrane = Obj("wallCrane", x: 53);
		timer.wallCrane2 = Obj("wallCrane2", x: 47);
	}

	/// <summary>Carries out one command; an unknown command or object name prints one line and the level goes on.</summary>
	public static void Run(string line){
		// A blank line gives an empty array, so FirstOrDefault is null and nothing happens.
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (a.FirstOrDefault()) {
				case null: break;
				case "tap":
				case "drag":
					// A tap is a press frame followed by a release frame; a drag stays held until
					// "release". Press only sets the button-down flag when the button was not
					// already held, so a second drag while held is not a new press.
					Engine.Press(F(a[1]), F(a[2]));
					Engine.Play(Engine.step);
					if (a[0] == "drag") break;
					goto case "release";
				case "release": Engine.Release(); Engine.Play(Engine.step); break;
				case "key":
					if (a[1] != "escape") throw new ArgumentException("unknown key " + a[1]);
					Engine.ReleaseKey(KeyCode.Escape);
					Engine.Play(Engine.step);
					break;
				// Time is played in 0.02-second frames, so "wait 0.5" runs 25 frames.
				case "wait": Engine.Play(F(a[1])); break;
				// A trigger passes the other object's Collider as it is. The other contact
				// commands wrap it in the type their message expects.
				case "trigger": Contact(a, "OnTriggerEnter", c => c); break;
				case "collide": Contact(a, "OnCollisionEnter", c => new Collision { collider = c }); break;
				case "leave": Contact(a, "OnCollisionExit", c => new Collision { collider = c }); break;
				case "touch": Contact(a, "OnControllerColliderHit", c => new ControllerColliderHit { collider = c }); break;
				// The optional number is boxed as a float. Engine.Call passes it only to a method
				// that takes a parameter.
				case "send": Get(a[1]).SendMessage(a[2], a.Length > 3 ? F(a[3]) : null); break;
				case "show": Show(); break;
				default: throw new ArgumentException("unknown command " + a[0]);
			}
		} catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException) {
			Console.WriteLine(line + ": " + e.Message);
		}
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same on every machine locale.
	/// </summary>
	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>A contact as the physics engine would deliver it: only between objects that are shown.</summary>
	static void Contact(string[] a, string message, Func<Collider, object> contact){
		// The message goes to the first-named object and carries the second object's collider.
		GameObject target = Get(a[1]), other = Get(a[2]);
		if (!target.activeInHierarchy || !other.activeInHierarchy) throw new ArgumentException("not shown");
		target.SendMessage(message, contact(other.GetComponent<Collider>()));
	}

	static void Show(){
		// Reads the camera's follow target, which CameraTargets and the game scripts switch
		// between objects.
		Transform t = Get("MainCamera").GetComponent<SmoothFollow>().target;
		Console.WriteLine("timeScale " + Time.timeScale + ", paused " + TimeController.isGamePaused + ", levelCompl " + TimeController.levelCompl
			+ ", camera follows " + t.name + " at " + t.position);
		foreach (GameObject g in Engine.objects.Where(o => o.activeInHierarchy)) {
			// An unrotated object gives (0, 0, 1) here, so its facing is left out. The
			// quarter-turned parkingRef4 prints "facing (1, 0, 0)".
			Vector3 facing = g.transform.TransformDirection(Vector3.forward);
			Console.WriteLine("  " + g.name + " " + g.transform.position + (facing.z > 0.9999f ? "" : " facing " + facing)
				+ (g.transform.parent == null ? "" : " in " + g.transform.parent.name) + string.Concat(g.GetComponents<Component>().Select(Describe)));
		}
	}

	static string Describe(Component c){
		// Order matters: an enabled BoxCollider matches the first arm and prints nothing, so only
		// a disabled collider reaches the Collider arm.
		string s = c switch {
			Transform or BoxCollider { enabled: true } => "",
			Collider => ", BoxCollider off",
			Rigidbody r => ", Rigidbody" + (r.isKinematic ? " kinematic" : "") + (r.useGravity ? " gravity" : ""),
			Animation a => ", Animation " + (a.playing ?? "still"),
			AudioSource a => ", sound " + (a.played?.name ?? "none"),
			TextMesh m => ", text \"" + m.text + "\"",
			_ => ", " + c.GetType().Name
		};
		// Only Behaviours can add " off". Colliders are not Behaviours in this engine, so their
		// off state comes from the switch above. A disabled Animation with no clip prints ",
		// Animation still off".
		return c is Behaviour b && !b.enabled ? s + " off" : s;
	}
}
