/*
 * Builds one level of the driving game in code and returns the references a driver needs to press
 * its controls and read its state. Build makes a controls camera with every touch control and menu
 * as its child, then the player car, its follow camera, the single parking task and the task
 * organizer. It writes into each script's fields the objects and sibling scripts they share, so
 * many scripts hold the same camera, main-camera script, message box and AI car holder. Obj,
 * Button and Sound are the small factories Build uses throughout; Touch turns a control's position
 * back into the touch a finger on it would make.
 */
using UnityEngine;

//ONE LEVEL AS ITS SCENE WOULD HOLD IT: TASK 0 DRIVES THE CAR INTO ITS SPOT, THEN THE LEVEL IS COMPLETE
//CONTROLS LIE IN FRONT OF THE CONTROLS CAMERA (Z = 2), THE WORLD LIES BEYOND ITS RAYS (Z = 50)

public class Level
{
	public Camera ControlsCam;
	public MainCamera5 MainCam;
	public TaskOrganizer5 Organizer;
	public StartMenu5 StartMenu;
	public CarTask5 Task;
	public TaskCompVeichle5 TaskComp;
	/// <summary>
	/// One collider per wheel, tagged carposcheck and parented to its wheel so it moves with it;
	/// Program feeds all four to TaskComp's OnTriggerEnter to stand for the car resting in its
	/// spot.
	/// </summary>
	public Collider[] CarPosChecks;
	public PlayerCar5 Car;
	/// <summary>
	/// Indices 0 and 1 are the front pair (local z 1.5) and 2 and 3 the rear (z -1.5); even indices
	/// sit at x -1, odd ones at x 1.
	/// </summary>
	public WheelCollider[] Wheels;
	/// <summary>
	/// Always gas, reverse, brake in that order; the car's per-pedal arrays are indexed the same
	/// way.
	/// </summary>
	public Collider[] Pedals;
	public GameObject[] SteerControls;
	public SteerWheel5 SteerWheel;
	public SteerButtons5 SteerButtons;
	public Joystick5 Joystick;
	public MiniMap5 MiniMap;
	public PauseMenuButton5 PauseButton;
	public PauseMenu5 PauseMenu;
	public SettingsMenu5 Settings;
	public SaveLoadJava5 SaveLoad;
	public LevelComplete5 LevelComplete;
	public GameObject AICars;

	/// <summary>
	/// Sets the parent before the position, so x, y and z are local to the parent, or world
	/// coordinates when parent is null. Activity is applied last, and an inactive object can still
	/// be wired like any other.
	/// </summary>
	public static GameObject Obj (string name, Transform parent, float x, float y, float z, bool active = true)
	{
		var g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		g.SetActive(active);
		return g;
	}

	//A TOUCHABLE CONTROL: A UNIT BOX IN FRONT OF THE CONTROLS CAMERA
	public static Collider Button (string name, Transform parent, float x, float y, bool active = true)
	{
		// Only x and y are chosen: z is fixed at 2 relative to the parent, so buttons under
		// parents at the controls camera's origin share one plane.
		GameObject g = Obj(name, parent, x, y, 2, active);
		// Renderer and Animation come first, so every button carries an Animation that Build later
		// fetches through the returned collider, as for the menu and close buttons.
		g.AddComponent<Renderer>();
		g.AddComponent<Animation>();
		return g.AddComponent<Collider>();
	}

	/// <summary>
	/// An active child at the parent's origin carrying only an AudioSource.
	/// </summary>
	public static AudioSource Sound (string name, Transform parent) { return Obj(name, parent, 0, 0, 0).AddComponent<AudioSource>(); }

	//A TOUCH ON THE CONTROL AS THE CAMERA SEES IT
	public static Touch Touch (Camera cam, Component on, TouchPhase phase = TouchPhase.Began, int finger = 0, float dx = 0, float dy = 0)
	{
		// For example, with the controls camera at the origin, orthographicSize 5 and a 1280 by
		// 720 screen there are 720 / 10 = 72 pixels per unit, so the gas pedal at (7.5, -4) maps
		// to (640 + 540, 360 - 288) = (1180, 72).
		Vector3 p = cam.WorldToScreenPoint(on.transform.position);
		// dx and dy shift the touch off the control's centre and are also reported as
		// deltaPosition, so a Moved touch with dx 50 says it travelled 50 pixels right.
		return new Touch { fingerId = finger, phase = phase, position = new Vector2(p.x + dx, p.y + dy), deltaPosition = new Vector2(dx, dy) };
	}

	/// <summary>
	/// Creates every object from nothing, so it belongs in a scene's build action, as Program
	/// registers it for Level 1; each call makes a fresh set of objects.
	/// </summary>
	public static Level Build ()
	{
		var l = new Level();
		// The root of all controls and menus; it has no parent and sits at the origin, so a
		// control's local x and y under it are also its world x and y.
		Transform ui = Obj("Controls Camera", null, 0, 0, 0).transform;
		l.ControlsCam = ui.gameObject.AddComponent<Camera>();
		// An empty holder shared by the pause button, the pause menu and the level complete menu.
		l.AICars = Obj("AI Cars", null, 0, 0, 50);

		//THE CAR
		GameObject car = Obj("Player Car", null, 0, 0, 50);
		car.AddComponent<Rigidbody>();
		l.Car = car.AddComponent<PlayerCar5>();
		// The Rigidbody was added two lines up, so this lookup finds it.
		l.Car.ThisRigidBody = car.GetComponent<Rigidbody>();
		l.Car.ControlsCam = l.ControlsCam;
		l.Car.smoke = Obj("Smoke", car.transform, 0, 0, -2).AddComponent<ParticleSystem>();
		l.Wheels = new WheelCollider[4];
		l.Car.VisualWheels = new Transform[4];
		l.CarPosChecks = new Collider[4];
		for (int i = 0; i < 4; i++)
		{
			// Worked positions relative to the car: wheel 0 at (-1, -0.5, 1.5), 1 at (1, -0.5,
			// 1.5), 2 at (-1, -0.5, -1.5), 3 at (1, -0.5, -1.5).
			GameObject w = Obj("Wheel " + i, car.transform, i % 2 == 0 ? -1 : 1, -0.5f, i < 2 ? 1.5f : -1.5f);
			w.tag = i == 0 ? "30" : "1";
			l.Wheels[i] = w.AddComponent<WheelCollider>();
			l.Car.VisualWheels[i] = Obj("Wheel Mesh " + i, car.transform, 0, 0, 0).transform;
			l.CarPosChecks[i] = Obj("Pos Check " + i, w.transform, 0, 0, 0).AddComponent<Collider>();
			l.CarPosChecks[i].tag = "carposcheck";
		}
		l.Car.ColliderWheels = l.Wheels;
		// Five ratios falling from 4 to 1.
		l.Car.GearRatio = new float[] { 4, 3, 2, 1.5f, 1 };
		l.Car.VeichleSound = Sound("Veichle Sound", car.transform);
		l.Car.EngineStartSound = Sound("Engine Start Sound", car.transform);
		l.Car.ReverseSound = Sound("Reverse Sound", car.transform);
		l.Car.CollisionSound = Sound("Collision Sound", car.transform);
		// Only the collision source gets its clip here; the engine clip is stored in its own field
		// rather than on VeichleSound.
		l.Car.CollisionSound.clip = new AudioClip { name = "crash" };
		l.Car.VeichleSoundClip = new AudioClip { name = "engine" };
		GameObject pedals = Obj("Pedals", ui, 0, 0, 0, false);
		// Under an inactive Pedals parent at the origin, the three pedals lie on y -4 at x 7.5, 6
		// and 4.5, 1.5 apart with gas furthest right.
		l.Pedals = new[] { Button("gas collider", pedals.transform, 7.5f, -4), Button("reverse collider", pedals.transform, 6, -4), Button("brake collider", pedals.transform, 4.5f, -4) };
		l.Car.Pedals = System.Array.ConvertAll(l.Pedals, p => p.transform);
		l.Car.PedalsColl = l.Pedals;
		// These seven arrays run parallel to Pedals: gas (0) pairs MoveTheCar 1, brake torque 0,
		// No Light and smoke; reverse (1) pairs -1, 0, Reverse Light and the reverse sound; brake
		// (2) pairs 0, 3000 and Brake Light. A new pedal needs an entry in every one.
		l.Car.FingerIds = new[] { -1, -1, -1 };
		l.Car.MoveTheCar = new[] { 1, -1, 0 };
		l.Car.BrakeTorque = new[] { 0, 0, 3000 };
		// All three lights start inactive; the reverse and brake lights sit 2 units behind the
		// car's origin.
		l.Car.Lights = new[] { Obj("No Light", car.transform, 0, 0, 0, false), Obj("Reverse Light", car.transform, 0, 0, -2, false), Obj("Brake Light", car.transform, 0, 0, -2, false) };
		l.Car.SwitchLights = new[] { false, true, true };
		l.Car.ThroghSmoke = new[] { true, false, false };
		l.Car.PlayRevSound = new[] { false, true, false };

		//THE FOLLOW CAMERA
		GameObject cam = Obj("Main Camera", null, 0, 3, 40);
		cam.AddComponent<Camera>();
		l.MainCam = cam.AddComponent<MainCamera5>();
		l.MainCam.maincamT = cam.transform;
		l.MainCam.ControlsCam = l.ControlsCam;
		l.Car.MainCamScript = l.MainCam;

		//THE THREE STEERING CONTROLS, ONE SHOWN BY SteerID
		Transform wheelT = Button("steering wheel", ui, -6.5f, -2.5f, false).transform;
		// Doubling x and y makes the steering wheel a 2 by 2 unit target at (-6.5, -2.5).
		wheelT.localScale = new Vector3(2, 2, 1);
		l.SteerWheel = wheelT.gameObject.AddComponent<SteerWheel5>();
		l.SteerWheel.SteerWheel = wheelT;
		l.SteerWheel.SteerWheelColl = wheelT.GetComponent<Collider>();
		l.SteerWheel.ControlsCam = l.ControlsCam;
		l.SteerWheel.maincamscript = l.MainCam;
		l.SteerWheel.WheelsToSteer = new WheelCollider[2];
		GameObject buttons = Obj("Steer Buttons", ui, 0, 0, 0, false);
		l.SteerButtons = buttons.AddComponent<SteerButtons5>();
		l.SteerButtons.leftbuttoncoll = Button("left button collider", buttons.transform, -7.5f, -4);
		l.SteerButtons.rightbuttoncoll = Button("right buton collider", buttons.transform, -5.5f, -4);
		l.SteerButtons.leftbutton = l.SteerButtons.leftbuttoncoll.transform;
		l.SteerButtons.rightbutton = l.SteerButtons.rightbuttoncoll.transform;
		l.SteerButtons.nextcam = l.ControlsCam;
		l.SteerButtons.camerascript = l.MainCam;
		// The bar is scaled to 4 by 0.5 and the thumb below is its child scaled 0.25 by 2, so in
		// world units the thumb is 4 × 0.25 = 1 wide and 0.5 × 2 = 1 tall.
		GameObject bar = Obj("joystick bar", ui, -6, -4, 2, false);
		bar.transform.localScale = new Vector3(4, 0.5f, 1);
		l.Joystick = bar.AddComponent<Joystick5>();
		l.Joystick.bar = bar.transform;
		l.Joystick.barRenderer = bar.AddComponent<Renderer>();
		l.Joystick.thumbcoll = Button("joystick thumb", bar.transform, 0, 0);
		l.Joystick.thumbcoll.transform.localScale = new Vector3(0.25f, 2, 1);
		l.Joystick.thumb = l.Joystick.thumbcoll.transform;
		l.Joystick.cam = l.ControlsCam;
		l.Joystick.camerascript = l.MainCam;
		// Order wheel, buttons, joystick; the task receives this same array.
		l.SteerControls = new[] { wheelT.gameObject, buttons, bar };

		//THE MINI MAP
		GameObject map = Obj("Mini Map", ui, 0, 0, 0, false);
		l.MiniMap = map.AddComponent<MiniMap5>();
		l.MiniMap.controlscam = l.ControlsCam;
		l.MiniMap.maincamscript = l.MainCam;
		// Under the map at the origin, the mini-map camera sits at (0, 100, 50), high above the
		// car's z, and orthographicSize 40 gives it 80 units of height.
		l.MiniMap.minicam = Obj("Mini Map Camera", map.transform, 0, 100, 50).AddComponent<Camera>();
		l.MiniMap.minicam.orthographicSize = 40;
		l.MiniMap.minicamT = l.MiniMap.minicam.transform;
		l.MiniMap.minicamcollobjcoll = Button("Mini Map Collider", map.transform, 0, 0);
		l.MiniMap.minicamcollobj = l.MiniMap.minicamcollobjcoll.gameObject;
		l.MiniMap.minicamcollobjT = l.MiniMap.minicamcollobj.transform;
		// Mask, outline and border line are children of the controls root, not of the map, so
		// deactivating the map does not touch them.
		l.MiniMap.minicammask = Obj("Mask", ui, 0, 0, 0);
		l.MiniMap.minicamoutline = Obj("Outline", ui, 0, 0, 0);
		l.MiniMap.minicamborderline = Obj("Border Line", ui, 0, 0, 0, false);
		l.MiniMap.closebuttoncoll = Button("Mini Map Close", ui, 0, 0, false);
		l.MiniMap.closebuttonGO = l.MiniMap.closebuttoncoll.gameObject;
		l.MiniMap.closebuttonT = l.MiniMap.closebuttonGO.transform;

		//MENUS
		GameObject messageBox = Obj("Message Box", ui, 0, 3, 2, false);
		GameObject pauseMenu = Obj("Pause Menu", ui, 0, 0, 0, false);
		l.PauseMenu = pauseMenu.AddComponent<PauseMenu5>();
		// At (8.3, 4.4) the pause button maps to about (1238, 677) on a 1280 by 720 screen at 72
		// pixels per unit, near the top-right corner.
		l.PauseButton = Button("Pause Button", ui, 8.3f, 4.4f, false).gameObject.AddComponent<PauseMenuButton5>();
		l.PauseButton.PauseMenu = pauseMenu;
		l.PauseButton.TaskInfoMsgBox = messageBox;
		l.PauseButton.TaskInfoMsgPos = Obj("Task Info Pos", pauseMenu.transform, 0, -3, 2).transform;
		l.PauseButton.AICars = l.AICars;
		l.PauseButton.ThisObject = l.PauseButton.gameObject;
		l.PauseButton.ThisCollider = l.PauseButton.GetComponent<Collider>();
		l.PauseButton.controlscam = l.ControlsCam;
		l.PauseButton.MainCamScript = l.MainCam;
		GameObject settings = Obj("Settings Menu", ui, 0, 0, 0, false);
		l.Settings = settings.AddComponent<SettingsMenu5>();
		l.Settings.MainCamScript = l.MainCam;
		l.Settings.ThisMenu = settings;
		l.Settings.PauseMenu = pauseMenu;
		// Five colliders sit on y -1.5 at x -3, -1.5, 0, 1.5 and 3, and four tick marks 1 unit
		// below the first four; the fifth, at x 3, has no tick and gives its Animation as the
		// close animation below.
		l.Settings.AllColliders = new Collider[5];
		l.Settings.AllTickMarks = new GameObject[4];
		for (int i = 0; i < 5; i++)
		{
			l.Settings.AllColliders[i] = Button("Setting " + i, settings.transform, -3 + i * 1.5f, -1.5f);
		}
		for (int i = 0; i < 4; i++)
		{
			l.Settings.AllTickMarks[i] = Obj("Tick " + i, settings.transform, -3 + i * 1.5f, -2.5f, 2, false);
		}
		l.Settings.CloseButtAnimation = l.Settings.AllColliders[4].GetComponent<Animation>();
		l.Settings.ButtonSound = Sound("Settings Sound", settings.transform);
		l.Settings.ControlsCam = l.ControlsCam;
		l.PauseMenu.MainCamScript = l.MainCam;
		l.PauseMenu.AICars = l.AICars;
		l.PauseMenu.controlscam = l.ControlsCam;
		l.PauseMenu.PauseMenuButt = l.PauseButton.gameObject;
		l.PauseMenu.ThisMenu = pauseMenu;
		l.PauseMenu.AudioSound = Sound("Pause Menu Sound", pauseMenu.transform);
		l.PauseMenu.SettingsMenu = settings;
		// Five pause buttons on y 2 from x -3 to 3 in steps of 1.5: close, settings, home,
		// restart, free mode.
		l.PauseMenu.CloseButtColl = Button("Close", pauseMenu.transform, -3, 2);
		l.PauseMenu.SettingsMenuButtColl = Button("Settings", pauseMenu.transform, -1.5f, 2);
		l.PauseMenu.HomeButtColl = Button("Home", pauseMenu.transform, 0, 2);
		l.PauseMenu.RestartButtColl = Button("Restart", pauseMenu.transform, 1.5f, 2);
		l.PauseMenu.freeModeButtColl = Button("Free Mode", pauseMenu.transform, 3, 2);
		l.PauseMenu.CloseButtAnimation = l.PauseMenu.CloseButtColl.GetComponent<Animation>();
		l.PauseMenu.SettingsMenuButtAnimation = l.PauseMenu.SettingsMenuButtColl.GetComponent<Animation>();
		l.PauseMenu.HomeButtAnimation = l.PauseMenu.HomeButtColl.GetComponent<Animation>();
		l.PauseMenu.RestartButtAnimation = l.PauseMenu.RestartButtColl.GetComponent<Animation>();
		l.PauseMenu.freeModeButt = l.PauseMenu.freeModeButtColl.gameObject;
		l.PauseMenu.freeModeButtAnimation = l.PauseMenu.freeModeButtColl.GetComponent<Animation>();
		GameObject complete = Obj("Level Complete Menu", ui, 0, 0, 0, false);
		l.LevelComplete = complete.AddComponent<LevelComplete5>();
		l.LevelComplete.AICars = l.AICars;
		l.LevelComplete.ControlsCam = l.ControlsCam;
		l.LevelComplete.MainCamScript = l.MainCam;
		l.LevelComplete.ButtonSound = Sound("Level Complete Sound", complete.transform);
		// Next level, home and free mode lie on y -2 at x -2, 0 and 2.
		l.LevelComplete.NextLevButtColl = Button("Next Level", complete.transform, -2, -2);
		l.LevelComplete.HomeButtColl = Button("Home", complete.transform, 0, -2);
		l.LevelComplete.freeModeButtColl = Button("Free Mode", complete.transform, 2, -2);
		l.LevelComplete.NextLevelButt = l.LevelComplete.NextLevButtColl.gameObject;
		l.LevelComplete.HomeButt = l.LevelComplete.HomeButtColl.gameObject;
		l.LevelComplete.freeModeButt = l.LevelComplete.freeModeButtColl.gameObject;
		l.LevelComplete.NextLevButtAnimation = l.LevelComplete.NextLevelButt.GetComponent<Animation>();
		l.LevelComplete.HomeButtAnimation = l.LevelComplete.HomeButt.GetComponent<Animation>();
		l.LevelComplete.freeModeButtAnimation = l.LevelComplete.freeModeButt.GetComponent<Animation>();
		// At z 1 the fade lies between the controls camera and the controls at z 2.
		GameObject fade = Obj("Cam Screen Fade", ui, 0, 0, 1, false);
		fade.AddComponent<Renderer>();
		fade.AddComponent<CamScreenFade>();
		l.SaveLoad = Obj("Save Load", null, 0, 0, 0).AddComponent<SaveLoadJava5>();
		// The save-load script is given only the car, and no parents.
		l.SaveLoad.AllObjects = new[] { car.transform };
		l.SaveLoad.AllParents = new Transform[0];

		//TASK 0: PARK THE CAR IN ITS SPOT
		GameObject task = Obj("Task 0", null, 0, 0, 80, false);
		l.Task = task.AddComponent<CarTask5>();
		// This plain Collider is what receives the carposcheck triggers; ConnectedTaskObj points
		// back at the task that owns it.
		l.TaskComp = Obj("TaskComVehicle", task.transform, 0, 0, 0).AddComponent<TaskCompVeichle5>();
		l.TaskComp.gameObject.AddComponent<Collider>();
		l.TaskComp.ConnectedTaskObj = task;
		l.TaskComp.MessageBox = messageBox;
		l.TaskComp.Message = Obj("Well Parked", messageBox.transform, 0, 0, 0, false);
		l.Task.ThisTaskPoint = task;
		l.Task.MiniMap = map;
		l.Task.LevelCompleteMenu = complete;
		l.Task.PedalsObject = pedals;
		l.Task.SteerControls = l.SteerControls;
		l.Task.MiniMapScript = l.MiniMap;
		l.Task.MainCamScript = l.MainCam;
		l.Task.ControlsCam = l.ControlsCam;
		l.Task.NextTaskButtColl = Button("Next Task", ui, 2, 3.5f, false);
		l.Task.NextTaskButt = l.Task.NextTaskButtColl.gameObject;
		l.Task.MessageBox = messageBox;
		l.Task.PauseButton = l.PauseButton.gameObject;
		l.Task.SettingMenuScript = l.Settings;
		l.Task.PauseButtScript = l.PauseButton;
		l.Task.ObjectsSaveLoad = l.SaveLoad;
		l.Task.TaskCompScript = l.TaskComp;
		l.Task.CamScreenFade = fade;
		l.Task.Message = Obj("Park The Car", messageBox.transform, 0, 0, 0, false);
		// Marked as the last task, matching the organizer's list below, which holds only this one.
		l.Task.LastTask = true;
		l.Task.WheelsForSteer = new[] { l.Wheels[0], l.Wheels[1] };
		l.Task.PlayerCarScript = l.Car;
		// The icons hover 5 units above the car or the task point; the player's icons start
		// inactive.
		l.Task.PlayerIcon = Obj("Player Icon", car.transform, 0, 5, 0, false);
		l.Task.MiniMapInCarIconParent = Obj("Icon Parent", car.transform, 0, 5, 0, false).transform;
		l.Task.MiniMapInCarIconChild = Obj("Icon Child", l.Task.MiniMapInCarIconParent, 0, 0, 0, false).transform;
		l.Task.MiniMapTargetIcon = Obj("Target Icon", task.transform, 0, 5, 0).transform;
		l.Task.CameraTarget = car.transform;
		l.Task.CameraDistance = 6;

		//THE LEVEL'S START
		GameObject organizer = Obj("Task Organizer", null, 0, 0, 0);
		l.Organizer = organizer.AddComponent<TaskOrganizer5>();
		// An inactive child of the controls root; its Play button sits at the menu's centre.
		l.StartMenu = Obj("Start Menu", ui, 0, 0, 0, false).AddComponent<StartMenu5>();
		l.StartMenu.MainCamScript = l.MainCam;
		l.StartMenu.ThisGameObject = l.StartMenu.gameObject;
		l.StartMenu.PlayButtonColl = Button("Play", l.StartMenu.transform, 0, 0);
		l.StartMenu.PlayButtonAnimation = l.StartMenu.PlayButtonColl.GetComponent<Animation>();
		l.StartMenu.PlayButtonSound = Sound("Play Sound", l.StartMenu.transform);
		l.StartMenu.ControlsCam = l.ControlsCam;
		l.Organizer.StartMenu = l.StartMenu.gameObject;
		l.Organizer.StartMenuScript = l.StartMenu;
		l.Organizer.ObjectsSaveLoad = l.SaveLoad;
		l.Organizer.AllTasks = new[] { task };
		l.Organizer.MainCamScript = l.MainCam;
		l.Organizer.MainCamTarget = car.transform;
		return l;
	}
}
