// The host's part: builds each scene that the game loads, by name, with only the objects that its
// scripts find or reference, and plays the physics engine's part for the ambulance.
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class Scenes
{
	public static Collider carCollider;
	/// <summary>
	/// Zones that Physics checks each frame for OnTriggerStay. Only objects passed through Trigger
	/// are listed here.
	/// </summary>
	static readonly List<GameObject> triggers = new List<GameObject>();
	/// <summary>
	/// Each assignable static field in the game's assembly, mapped to its value just after its
	/// static constructor ran.
	/// </summary>
	static readonly Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();

	// A fresh world: no objects, the game's statics as at start, and every scene registered.
	public static void Reset()
	{
		Host.Reset();
		triggers.Clear();
		// The snapshot is taken on the first Reset only, so later resets restore the start values
		// rather than what the last run left.
		if (initial.Count == 0)
			foreach (var type in typeof(GameData).Assembly.GetTypes())
			{
				// Running the class constructor first makes the snapshot hold the initializer
				// values instead of zero defaults.
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!field.IsLiteral && !field.IsInitOnly)
						initial[field] = field.GetValue(null);
			}
		foreach (var field in initial)
			field.Key.SetValue(null, field.Value);
		Host.scenes["Scene_Title"] = Host.scenes["StartSurface"] = Title;
		Host.scenes["ChooseLevel"] = ChooseLevel;
		Host.scenes["Loading"] = Loading;
		Host.scenes["Scene_City"] = City;
		// Levels 1 to 15 all share one builder.
		for (int n = 1; n <= 15; n++)
			Host.scenes["Scene_Level" + n] = Level;
		Host.scenes["Scene_Win"] = Win;
		Host.scenes["Scene_Fail"] = Fail;
	}

	static GameObject Obj(string name, Transform parent = null, float x = 0, float z = 0, bool active = true)
	{
		var o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, 0, z);
		// GameObject.Find does not return inactive objects, so anything built with active false
		// stays hidden from lookups by name until something activates it.
		o.SetActive(active);
		return o;
	}

	static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new() => Obj(name, parent, 0, 0, active).AddComponent<T>();

	static AudioSource Sound(string name, Component owner) => Add<AudioSource>(name, owner.transform);

	/// <summary>
	/// Only zones registered here get OnTriggerStay from Physics, and only while the car is within
	/// 5 units of them.
	/// </summary>
	static GameObject Trigger(GameObject zone)
	{
		zone.AddComponent<Collider>().isTrigger = true;
		triggers.Add(zone);
		return zone;
	}

	/// <summary>
	/// Node positions are set in world space, not relative to the spline, and every node has the
	/// same name.
	/// </summary>
	static Spline Path(string name, params Vector3[] points)
	{
		var spline = Add<Spline>(name);
		spline.nodes = new Transform[points.Length];
		for (int i = 0; i < points.Length; i++)
		{
			spline.nodes[i] = Obj(name + "Node", spline.transform).transform;
			spline.nodes[i].position = points[i];
		}
		return spline;
	}

	static void Title()
	{
		var title = Add<MenuTitle>("MenuTitle");
		title.loading = Obj("MenuLoading", null, 0, 0, false);
		title.menuLevels = Add<MenuLevels>("MenuLevels", null, false);
		title.menuLevels.menuTitle = title;
	}

	static void ChooseLevel()
	{
		var choose = Add<Camera>("ChooseLevelCamera").gameObject.AddComponent<ChooseLevelControl>();
		choose.bgMusic = Sound("BgMusic", choose);
		choose.b_Goback = Add<tk2dUIItem>("b_Goback");
		choose.loadingPlayerPrefs = Obj("LoadingPlayerPrefs");
		choose.pagesParent = Obj("Pages");
		choose.limitVector = new Vector2(0, 20);
		choose.silder = Add<tk2dUIScrollbar>("Slider");
	}

	static void Loading()
	{
		Add<changeScene>("ChangeScene").text = Add<tk2dTextMesh>("ProgressText");
	}

	static void City()
	{
		// Clearing here drops zones left by scenes loaded earlier, before the city registers its
		// own.
		triggers.Clear();
		var loading = Obj("MenuLoading");
		Add<City>("City").menuLoading = loading;
		var hud = Add<HUD>("HUD");
		hud.txt_timer = Add<UILabel>("Timer", hud.transform);
		hud.txt_rescue = Add<UILabel>("Rescue", hud.transform);
		hud.loading = loading;
		hud.sfx_beep = Sound("Beep", hud);
		hud.sfx_dropoff = Sound("DropOffSound", hud);
		var mobile = Obj("MobileGUI");
		Add<HudArrow>("Arrow");

		// Built before the ambulance's stretcher, whose Awake then wins StretcherControl.GetInstance.
		var dropOff = Trigger(Obj("DropOff", null, 30, 60));
		dropOff.AddComponent<DropOff>();
		var hospital = Add<StretcherControl>("HospitalStretcher");
		hospital.pathSpline = Path("HospitalPath", new Vector3(34, 0, 60), new Vector3(40, 0, 60));

		var ambulance = Vehicle("Ambulance", 0, mobile.transform);
		ambulance.demoGUI = true;
		// DropOff accepts only colliders on layer 12 and reads the velocity of the collider's
		// parent. This collider must stay a child of the body that holds the Rigidbody.
		carCollider = Add<Collider>("CarCollider", ambulance.transform);
		carCollider.gameObject.layer = 12;
		var car = ambulance.gameObject.AddComponent<Car>();
		car.fistCamera = Add<Camera>("FirstCamera", car.transform);
		car.movingCamera = Add<Camera>("MovingCamera", car.transform);
		car.movingCamera.enabled = false;
		car.leftDoor = Obj("LeftDoor", car.transform);
		car.rightDoor = Obj("RightDoor", car.transform);
		car.whistle = Sound("Whistle", car);
		car.door = Sound("DoorSound", car);
		car.m_time = 0.5f;
		var myCar = car.gameObject.AddComponent<MyCar>();
		myCar.dropOff = dropOff;
		myCar.hospital = hospital;
		myCar.stretcher = Add<StretcherControl>("Stretcher", car.transform);
		myCar.stretcher.pathSpline = Path("StretcherPath", new Vector3(-2, 0, -3), new Vector3(-6, 0, -3));
		myCar.stretcher.pathSpline.transform.parent = car.transform;

		var change = Add<CarChange>("CarChange");
		change.car = ambulance.gameObject;
		change.bus = Vehicle("Bus", -20, null).gameObject;
		change.polCar = Vehicle("PoliceCar", 20, null).gameObject;
		var mainCamera = Add<Camera>("MainCamera");
		mainCamera.gameObject.tag = "MainCamera";
		mainCamera.gameObject.AddComponent<SmoothFollow>().target = car.transform;

		var stopButton = Add<tk2dUIToggleButton>("StopButton");
		stopButton.IsOn = true;
		var stop = Add<StopMenu>("StopMenu");
		stop.continueButton = Add<tk2dUIItem>("Continue", stop.transform);
		stop.retryButton = Add<tk2dUIItem>("Retry", stop.transform);
		stop.chooseButton = Add<tk2dUIItem>("ChooseLevel", stop.transform);
		stop.backButton = Add<tk2dUIItem>("Back", stop.transform);
		stop.textSprite = Add<tk2dSprite>("StopText", stop.transform);
		stop.tweenVector = new[] { new Vector2(0, 12), new Vector2(0, 12), new Vector2(0, 12), new Vector2(0, 12) };
		stop.menuChange = Sound("MenuChange", stop);
		stop.menubg = Obj("MenuBg", stop.transform);
		stop.collider = Obj("MenuCollider", stop.transform);
		stop.stopButton = stopButton;
		var main = Add<GameMain>("GameMain");
		main.stopButton = stopButton;
		main.stopMenu = stop;
		main.tip = Obj("Tip");

		var over = Add<GameOverMenu>("GameOverMenu");
		over.menu = Obj("GameOverPanel", over.transform);
		over.tipText = Add<tk2dTextMesh>("GameOverTip", over.menu.transform);

		var stranger = Add<StrangerControl>("Stranger");
		stranger.humanAnimator = stranger.gameObject.AddComponent<Animator>();
		stranger.pathSpline = Path("StrangerPath", new Vector3(-10, 0, 10), new Vector3(-10, 0, 30));
		stranger.groanSound = Sound("Groan", stranger);
		stranger.hitSound = Sound("Hit", stranger);
		stranger.gameObject.AddComponent<Collider>().isTrigger = true;

		var light = Add<TrafficLightControl>("TrafficLight");
		light.lights = new[] { Add<Light>("Red", light.transform), Add<Light>("Yellow", light.transform), Add<Light>("Green", light.transform) };
		light.lightTimes = new[] { 10, 2, 8 };
		var lightTrigger = Add<TrafficLightTriggerControl>("TrafficLightTrigger");
		lightTrigger.trafficLight = light;
		lightTrigger.gameObject.AddComponent<Collider>().isTrigger = true;
		var obstacle = Add<ObstacleCarControl>("ObstacleCar");
		// This tag is what CarControllerV1_3.OnCollisionEnter checks before playing a crash sound.
		obstacle.gameObject.tag = "Obstacle";
		obstacle.pathSpline = Path("ObstaclePath", new Vector3(50, 0, -50), new Vector3(50, 0, 50));
		obstacle.gameObject.AddComponent<Rigidbody>();
		obstacle.gameObject.AddComponent<physicStop>();
		Add<Collider>("Trigger", obstacle.transform).isTrigger = true;
	}

	/// <summary>
	/// Wheels sit 0.8 to each side and 1.4 forward or back, a 2.8 wheelbase that Physics also
	/// divides by. On-screen pedals are built only when a parent is given.
	/// </summary>
	static CarControllerV1_3 Vehicle(string name, float x, Transform pedals)
	{
		var body = Obj(name, null, x);
		body.AddComponent<Rigidbody>();
		body.AddComponent<AudioSource>();
		var c = body.AddComponent<CarControllerV1_3>();
		c.Wheel_FL = Wheel(c, "Wheel_FL", -0.8f, 1.4f, out c.FrontLeftWheelT);
		c.Wheel_FR = Wheel(c, "Wheel_FR", 0.8f, 1.4f, out c.FrontRightWheelT);
		c.Wheel_RL = Wheel(c, "Wheel_RL", -0.8f, -1.4f, out c.RearLeftWheelT);
		c.Wheel_RR = Wheel(c, "Wheel_RR", 0.8f, -1.4f, out c.RearRightWheelT);
		c.COM = Obj("COM", body.transform).transform;
		c.GearRatio = new[] { 4f, 3f, 2f, 1.5f };
		c.skidAudio = Sound("Skid", c);
		c.crashClips = new[] { new AudioClip { name = "Crash" } };
		// Resources.Load returns null when nothing is found. That leaves SlipPrefab null and turns
		// off slip smoke.
		c.SlipPrefab = (GameObject)Resources.Load("SlipSmoke");
		if (pedals != null)
		{
			// Each control is 100 pixels wide, so arrows at 0 and 100 and pedals at 600 and 700 do
			// not overlap.
			c.gasPedal = Pedal("GasPedal", pedals, 700);
			c.brakePedal = Pedal("BrakePedal", pedals, 600);
			c.leftArrow = Pedal("LeftArrow", pedals, 0);
			c.rightArrow = Pedal("RightArrow", pedals, 100);
		}
		return c;
	}

	static WheelCollider Wheel(Component car, string name, float x, float z, out Transform mesh)
	{
		var wheel = Obj(name, car.transform, x, z).AddComponent<WheelCollider>();
		// The collider is raised to 0.5 while its wheel mesh stays at height 0.
		wheel.transform.localPosition = new Vector3(x, 0.5f, z);
		mesh = Obj(name + "Mesh", car.transform, x, z).transform;
		return wheel;
	}

	static GUITexture Pedal(string name, Transform parent, float x)
	{
		var pedal = Add<GUITexture>(name, parent);
		pedal.pixelInset = new Rect(x, 0, 100, 100);
		return pedal;
	}

	static void Level()
	{
		var level = Add<Level>("Level");
		level.pickups = new[] { Pickup(level, 0, 40), Pickup(level, -30, 60) };
	}

	static Pickup Pickup(Level level, float x, float z) => Trigger(Obj("Pickup", level.transform, x, z)).AddComponent<Pickup>();

	static void Win()
	{
		var win = Add<MenuWin>("MenuWin");
		// The stars start inactive, and Program counts them with GameObject.Find, so a star counts
		// only once something activates it.
		win.success = Obj("Success", win.transform, 0, 0, false);
		win.buttons = Obj("Buttons", win.transform);
		win.butNext = Obj("Next", win.buttons.transform);
		win.music = Sound("Music", win);
		win.sfx_success = Sound("SuccessSound", win);
		win.star1 = Obj("Star1", win.transform, 0, 0, false);
		win.star2 = Obj("Star2", win.transform, 0, 0, false);
		win.star3 = Obj("Star3", win.transform, 0, 0, false);
	}

	static void Fail()
	{
		var fail = Add<MenuFail>("MenuFail");
		fail.success = Obj("Failed", fail.transform, 0, 0, false);
		fail.buttons = Obj("Buttons", fail.transform);
		fail.music = Sound("Music", fail);
		fail.sfx_success = Sound("FailSound", fail);
	}

	// The physics engine's part for the ambulance: speed from the front wheels' torque, turning by their
	// steer angle, wheel rpm, and a trigger stay for each trigger the car is in.
	public static void Physics(float deltaTime)
	{
		var car = GameObject.Find("Car");
		if (!car)
			return;
		var t = car.transform;
		var c = car.GetComponent<CarControllerV1_3>();
		// A kinematic body starts the step at zero speed, which is how a drop-off holds the car.
		float speed = car.rigidbody.isKinematic ? 0f : t.InverseTransformDirection(car.rigidbody.velocity).z;
		// Speed relaxes toward torque times 0.05, e.g. 150 torque settles near 7.5 m/s. With no
		// torque it shrinks by 4% per 0.02 s frame.
		speed += (c.Wheel_FL.motorTorque * 0.1f - speed * 2f) * deltaTime;
		// Yaw rate in degrees per second is steer angle times speed over the 2.8 wheelbase, e.g.
		// 15 degrees at 7 m/s turns 37.5 degrees a second.
		t.rotation = Quaternion.Euler(0, t.rotation.eulerAngles.y + c.Wheel_FL.steerAngle * speed / 2.8f * deltaTime, 0);
		car.rigidbody.velocity = t.forward * speed;
		t.position += car.rigidbody.velocity * deltaTime;
		foreach (var w in new[] { c.Wheel_FL, c.Wheel_FR, c.Wheel_RL, c.Wheel_RR })
			w.rpm = speed / (2 * 3.14159f * w.radius) * 60f;
		foreach (var zone in triggers)
			if (zone && zone.activeInHierarchy && Vector3.Distance(zone.transform.position, t.position) < 5f)
				zone.SendMessage("OnTriggerStay", carCollider);
	}

	// The player: keyboard axes that steer the ambulance to what the arrow points at and stop in it.
	public static void Drive()
	{
		var car = GameObject.Find("Car");
		var target = GameData.target;
		bool go = car && target != null && target.gameObject.activeInHierarchy;
		var local = go ? car.transform.InverseTransformPoint(target.position) : Vector3.zero;
		// The bearing to the target in degrees, divided by 15, so a target 15 or more degrees off
		// gives full steering.
		Host.SetAxis("Horizontal", Mathf.Clamp(Mathf.Atan2(local.x, local.z) * Mathf.Rad2Deg / 15f, -1f, 1f));
		// Throttle is cut within 6 units, so the car coasts and slows down inside the 5-unit
		// trigger range.
		Host.SetAxis("Vertical", local.magnitude > 6f ? 1f : 0f);
	}

	public static void Frame(float deltaTime = 0.02f)
	{
		// Axes are set before Host.Step so this frame's update reads them. Physics runs first,
		// with the wheel torque and steer angle left by the previous update.
		Drive();
		Physics(deltaTime);
		Host.Step(deltaTime);
	}
}
