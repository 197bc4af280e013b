// One test for each job of the game, played through the example level's commands, then the rules they rest on.
// The engine stand-in and the game keep static state, so every test is in this one class and builds a fresh level.
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit makes a new instance for each test, so each test gets its own log and a freshly built
/// level. PlayerPrefs is not cleared by Build, so its values carry over between tests.
/// </summary>
public class JobTests {
	/// <summary>
	/// Console output from Debug.Log and from Run's error lines lands here, for Logged to count.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public JobTests(){
		Console.SetOut(log);
		Level.Build();
	}

	static void Play(params string[] lines){
		foreach (string line in lines) Level.Run(line);
	}
	/// <summary>
	/// Taps the Start button, then waits 2 seconds of play, the time the start test shows the
	/// Loading screen needs to go away.
	/// </summary>
	static void StartLevel() => Play("tap 400 240", "wait 2");
	static bool Shown(string name) => Level.Get(name).activeSelf;
	static T Of<T>(string name) where T : Component => Level.Get(name).GetComponent<T>();
	static Transform Followed => Of<SmoothFollow>("MainCamera").target;
	/// <summary>
	/// Splitting on the text gives one more part than there are occurrences. For example, "a x a"
	/// split on "a" gives 3 parts, so 2.
	/// </summary>
	int Logged(string text) => log.ToString().Split(text).Length - 1;

	[Fact]
	public void StartButtonStartsTheLevel(){
		// The point 200 240 lies on MainMenu but outside StartButton's x 300 to 500, so the menu
		// stays up.
		Play("tap 200 240", "wait 3");
		Assert.True(Shown("MainMenu"));
		Assert.False(Shown("Loading"));
		Play("tap 400 240");
		Assert.False(Shown("MainMenu"));
		Assert.True(Shown("Loading"));
		Play("wait 2");
		Assert.False(Shown("Loading"));
		Assert.True(Of<BoxCollider>("PauseButton").enabled);
		Assert.True(Of<TimeController>("MainCamera").enabled);
		Assert.True(Shown("PizzaBoy"));
	}

	[Fact]
	public void TimerCountsDownThenTimesUp(){
		StartLevel();
		Play("wait 0.5");
		// The timer shows seconds left over the 140 total. The interstitial is cached exactly once
		// by this point.
		Assert.Equal("139/140", Of<TextMesh>("Timer").text);
		Assert.Equal(1, Logged("cache interstitial"));
		// Another 140 seconds outlasts the count, so TimesUp shows and the time scale drops to 0.
		Play("wait 140");
		Assert.True(Shown("TimesUp"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("0/140", Of<TextMesh>("Timer").text);
	}

	[Fact]
	public void PauseButtonPausesOnce(){
		StartLevel();
		Play("tap 760 440");
		Assert.True(Shown("Paused"));
		Assert.True(TimeController.isGamePaused);
		Assert.Equal(0, Time.timeScale);
		string left = Of<TextMesh>("Timer").text;
		// While paused the time scale is 0, so 5 seconds of waiting leave the timer text
		// unchanged. A second tap on the button must not show another interstitial.
		Play("wait 5", "tap 760 440");
		Assert.Equal(left, Of<TextMesh>("Timer").text);
		Assert.Equal(1, Logged("show interstitial"));
	}

	[Fact]
	public void BackKeyLoadsLevelTwoOnAndroidOnly(){
		StartLevel();
		// Escape on another platform must leave loadedLevel at 3.
		Application.platform = RuntimePlatform.LinuxPlayer;
		Play("key escape");
		Assert.Equal(3, Application.loadedLevel);
		Application.platform = RuntimePlatform.Android;
		Play("key escape");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void FixCraneDropsTheRoof(){
		StartLevel();
		// After 1.9 seconds the fix animation is playing but the roof is still attached. The next
		// 0.1 seconds, 2 in all, release it.
		Play("tap 80 440", "wait 1.9");
		Assert.Equal("default", Of<Animation>("fixAnim").playing);
		Assert.False(Shown("FixCrane"));
		Assert.False(TimeController.levelCompl);
		Play("wait 0.1");
		Assert.Null(Level.Get("roof").transform.parent);
		Assert.True(Of<Rigidbody>("roof").useGravity);
		Assert.True(TimeController.levelCompl);
	}

	[Fact]
	public void CranePicksUpItsWall(){
		StartLevel();
		// Hiding gamecontrol first lets the test see diger show it again.
		Level.Get("gamecontrol").SetActive(false);
		Play("send MainCamera diger", "wait 3");
		Transform crane = Level.Get("mycrane").transform;
		Assert.Same(crane, Level.Get("wallCrane").transform.parent);
		Assert.True(Shown("gamecontrol"));
		// The crane has not moved up after 3 seconds; 0.4 seconds more lifts it to 0.5.
		Assert.Equal(0, crane.position.y);
		Play("wait 0.4");
		Assert.Equal(0.5f, crane.position.y);
		Assert.Same(Level.Get("PizzaBoy").transform, Followed);
		Assert.Equal(25, Of<CarController>("mycrane").enginePower);
		Assert.True(Of<CarController>("mycrane").enabled && Of<Detection2>("mycrane").enabled && Of<Rotation>("mycrane").enabled);
		Play("send MainCamera diger2", "wait 3");
		Assert.Same(crane, Level.Get("wallCrane2").transform.parent);
	}

	[Fact]
	public void DelayShowsTimesUp(){
		StartLevel();
		// The 5 is passed to Delay as a float; TimesUp must still be hidden at 4.9 seconds and
		// shown at 5.
		Play("send MainCamera Delay 5", "wait 4.9");
		Assert.False(Shown("TimesUp"));
		Play("wait 0.1");
		Assert.True(Shown("TimesUp"));
	}

	[Fact]
	public void StrikingSomeoneFailsTheLevelTenSecondsLater(){
		StartLevel();
		Vector3 car = Level.Get("Car").transform.position;
		Play("wait 0.5");
		Assert.NotEqual(car, Level.Get("Car").transform.position);
		// The truck strikes both men and the car in one frame, before any time is played.
		Play("trigger Truck Man1", "trigger Truck Man2", "trigger Truck Car");
		Assert.True(Of<Rigidbody>("Truck").isKinematic);
		Assert.Equal("deathboy", Of<Animation>("Man1").playing);
		Assert.Equal("deathboy2", Of<Animation>("Man2").playing);
		car = Level.Get("Car").transform.position;
		// The crash sound and the truck's disabled driving behaviours show up after a single
		// frame.
		Play("wait 0.02");
		Assert.Equal("crash", Of<AudioSource>("MainCamera").played.name);
		Assert.False(Of<CarController>("Truck").enabled || Of<Rotation>("Truck").enabled || Of<Detection2>("Truck").enabled);
		// The car's position, saved after the strike, must not change while it is frozen. Failed
		// shows only after the 10-second mark.
		Play("wait 9.9");
		Assert.Equal(car, Level.Get("Car").transform.position);
		Assert.False(Of<CharterScript>("Man1").enabled || Of<CharterScript>("Man2").enabled);
		Assert.False(Shown("Failed"));
		Play("wait 0.1");
		Assert.True(Shown("Failed"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("fail", Of<AudioSource>("Truck").played.name);
	}

	[Fact]
	public void CrashFailsOnceUntilTheTruckLeaves(){
		StartLevel();
		// Ground, Lion and destination contacts must leave the truck drivable.
		Play("collide Truck Ground", "collide Truck Lion", "collide Truck destination", "wait 1");
		Assert.True(Of<CarController>("Truck").enabled);
		// Repeated Wall contacts log karoWall once; leaving the Ground does not re-arm it. The
		// CarController is switched off one frame later.
		Play("collide Truck Wall", "collide Truck Wall", "leave Truck Ground", "collide Truck Wall");
		Assert.Equal(1, Logged("karoWall"));
		Play("wait 0.02");
		Assert.False(Of<CarController>("Truck").enabled);
		// Only leaving the Wall itself lets the next Wall contact count again.
		Play("leave Truck Wall", "collide Truck Wall");
		Assert.Equal(2, Logged("karoWall"));
	}

	[Fact]
	public void SnappingSpotsThenParking5FinishTheLevel(){
		StartLevel();
		// Parking and Parking2 come before Parking4. The truck then snaps to parkingRef4 at (30,
		// 0, 10), with y forced to 0, and takes its quarter-turn rotation.
		Play("trigger Truck Parking", "trigger Truck Parking2", "trigger Truck Parking4");
		Assert.True(Shown("parking44"));
		Assert.False(Shown("arrow3") || Shown("Parking4") || Shown("gamecontrol"));
		Transform truck = Level.Get("Truck").transform, spot = Level.Get("parkingRef4").transform;
		Assert.Equal(new Vector3(spot.position.x, 0, spot.position.z), truck.position);
		Assert.Equal(spot.rotation, truck.rotation);
		// Success is checked as still hidden after 0.08 seconds and shown after 0.1.
		Play("trigger Truck Parking5", "wait 0.08");
		Assert.False(Shown("Success"));
		Play("wait 0.02");
		Assert.Equal("complete", Of<AudioSource>("Truck").played.name);
		Assert.True(Shown("Success"));
		Assert.False(Shown("Move_Turn_Joystick"));
		Assert.Equal(0, Time.timeScale);
	}

	[Theory]
	[InlineData("destination")]
	[InlineData("Parking3")]
	public void FinishingSpotsShowSuccess(string spot){
		StartLevel();
		// Either spot alone finishes the level within 0.1 seconds.
		Play("trigger Truck " + spot, "wait 0.1");
		Assert.True(Shown("Success"));
		Assert.False(Shown("gamecontrol"));
	}

	[Fact]
	public void Parking2HandsOffToTheWalkStage(){
		StartLevel();
		Play("trigger Truck Parking2");
		Assert.True(Of<Animation>("PizzaBoy").enabled);
		Assert.False(Shown("gamecontrol") || Shown("arrow2") || Shown("Parking2"));
		Assert.True(Shown("parking33") && Shown("arrow3") && Shown("truckbackpart") && Shown("moveControl"));
		Assert.False(Of<CarController>("Truck").enabled || Of<Rotation>("Truck").enabled);
		Assert.Same(Level.Get("PizzaBoy").transform, Followed);
		Play("wait 0.02");
		// One frame after the handoff, PizzaBoy stands at parkingRef2, (100, 0, 100).
		Assert.Equal(Level.Get("parkingRef2").transform.position, Level.Get("PizzaBoy").transform.position);
	}

	[Fact]
	public void WalkSceneRunsOnceForFiveSeconds(){
		StartLevel();
		// During the walk scene the camera follows Walker1, and Walker2 plays its clip and moves
		// past z 60.
		Play("touch PizzaBoy destination", "wait 1");
		Assert.False(Shown("controls") || Shown("greenLight") || Shown("lionArrow") || Of<Animation>("Lion").enabled);
		Assert.Same(Level.Get("Walker1").transform, Followed);
		Assert.Equal("default", Of<Animation>("Walker2").playing);
		Assert.True(Level.Get("Walker2").transform.position.z > 60);
		// The second touch, within the 5 seconds, must not restart the scene. At the end Walker1
		// is destroyed, so Get throws, and Walker2 stops moving.
		Play("touch PizzaBoy destination", "wait 4");
		Assert.True(Shown("parking2") && Shown("ArrowTruck") && Shown("controls") && Of<Animation>("Lion").enabled);
		Assert.False(Shown("t1"));
		Assert.Throws<ArgumentException>(() => Level.Get("Walker1"));
		Assert.Same(Level.Get("PizzaBoy").transform, Followed);
		Vector3 walker = Level.Get("Walker2").transform.position;
		Play("wait 1");
		Assert.Equal(walker, Level.Get("Walker2").transform.position);
	}

	[Fact]
	public void FinalParkingOnFootPays(){
		StartLevel();
		// The expected cash is read first because PlayerPrefs keeps cash from earlier tests.
		int cash = PlayerPrefs.GetInt("myCash") + 100;
		Play("touch PizzaBoy FinalSpot");
		Assert.Equal(cash, PlayerPrefs.GetInt("myCash"));
		Assert.Equal(cash.ToString(), Of<TextMesh>("Cash").text);
		Assert.True(Shown("Success") && TimeController.isGamePaused);
		Assert.False(Shown("controls"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void FinalParkingWhilePausedPaysNothing(){
		StartLevel();
		int cash = PlayerPrefs.GetInt("myCash");
		// Pausing first means the touch at FinalSpot pays nothing and shows no Success.
		Play("tap 760 440", "touch PizzaBoy FinalSpot");
		Assert.Equal(cash, PlayerPrefs.GetInt("myCash"));
		Assert.False(Shown("Success"));
	}

	[Fact]
	public void FailTouchFailsOnFoot(){
		StartLevel();
		Play("touch PizzaBoy Wall");
		Assert.True(Shown("Failed"));
		Assert.False(Shown("controls"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void JoystickTrotsAndIdlesThePizzaBoy(){
		StartLevel();
		// Pressing at 100 150 gives the axis (0, 0.625), a forward move, which plays Trot and
		// shows Footsteps.
		Play("drag 100 150");
		Assert.True(Shown("Footsteps"));
		Assert.Equal("Trot", Of<Animation>("PizzaBoy").playing);
		Play("release");
		Assert.False(Shown("Footsteps"));
		Assert.Equal("Idle01", Of<Animation>("PizzaBoy").playing);
		// Pressing at 160 100 gives the axis (0.75, 0), a sideways move: Footsteps shows, but the
		// clip stays Idle01.
		Play("drag 160 100");
		Assert.True(Shown("Footsteps"));
		Assert.Equal("Idle01", Of<Animation>("PizzaBoy").playing);
		Play("release");
		// A second joystick centred at 600 100 takes the next press. For the level's joystick that
		// press lies 6.25 radii away, so it does not start.
		EasyJoystick other = new GameObject("Other_Joystick").AddComponent<EasyJoystick>();
		other.center = new Vector2(600, 100);
		other.radius = 80;
		Play("drag 600 150", "release");
		Assert.False(Shown("Footsteps"));
		Assert.Equal("Idle01", Of<Animation>("PizzaBoy").playing);
	}

	[Fact]
	public void WalkingUpToTheFailWallFreezesTheGame(){
		StartLevel();
		// The axis (0, 1) walks PizzaBoy forward one unit a second from z 100, toward the wall
		// face at 102.5. After one second the game still runs; after two it is frozen.
		Play("drag 100 180", "wait 1");
		Assert.Equal(1, Time.timeScale);
		Play("wait 1");
		Assert.Equal(0, Time.timeScale);
	}

	[Theory]
	[InlineData(100, 101.8f)]
	[InlineData(100, 104.2f)]
	[InlineData(115.8f, 103)]
	[InlineData(84.2f, 103)]
	public void FailRaysLookAheadBehindLeftAndRight(float x, float z){
		StartLevel();
		Level.Get("PizzaBoy").transform.position = new Vector3(x, 0, z);
		Play("wait 0.02");
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void CameraFollowsItsTargetsAndPlaysTheCrash(){
		// Without starting the level, SetTar points the camera at Walker1 at (0, 0, 60). One
		// frame's LateUpdate then puts the camera 10 back and 5 up, at (0, 5, 50).
		Play("send MainCamera SetTar", "wait 0.02");
		Assert.Equal(Level.Get("Walker1").transform.position + new Vector3(0, 5, -10), Level.Get("MainCamera").transform.position);
		Play("send MainCamera SetTar2", "send MainCamera hit");
		Assert.Same(Level.Get("PizzaBoy").transform, Followed);
		Assert.Equal("crash", Of<AudioSource>("MainCamera").played.name);
	}
}
