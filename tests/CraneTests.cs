//JOBS 15 TO 17: CRANES, FORKLIFT, RAMPS AND TWO-MACHINE TASKS
public class CraneTests
{
	//A BAR ON THE CONTROLS: ITS TAG SAYS WHERE AND HOW, ITS THUMB'S TAG WHAT IT DRIVES; Vert AND Rop BARS STAND UPRIGHT
	static Transform Bar (string tag, string thumbTag, Component parent)
	{
		GameObject bar = Obj(tag + " Bar", parent, 0, 0, 2);
		bar.tag = tag;
		bar.transform.localScale = new Vector3(3, 0.5f, 1);
		// Any tag that does not start with Hori turns the bar 90° about z, so its own x axis runs
		// up the screen and a drag along screen y moves its thumb along the bar.
		bar.transform.localRotation = Quaternion.Euler(0, 0, tag.StartsWith("Hori") ? 0 : 90);
		bar.AddComponent<Renderer>();
		GameObject thumb = Obj("Thumb", bar.transform);
		thumb.tag = thumbTag;
		// The thumb spans a sixth of the bar's 3-unit length (3 × 1/6 = 0.5 units), the same as
		// the bar's 0.5 height, so it is square.
		thumb.transform.localScale = new Vector3(1 / 6f, 1, 1);
		// The collider sits on the thumb, not on the bar, so Drag and Release touch the thumb, and
		// the tests also feed this collider to sensors.
		thumb.AddComponent<Collider>();
		return bar.transform;
	}

	//TAKE A BAR'S THUMB, MOVE IT steps TIMES BY (dx, dy) PIXELS, HOLD IT frames FRAMES
	static void Drag (Transform bar, float dx, float dy, int steps, int frames)
	{
		Collider thumb = bar.GetChild(0).GetComponent<Collider>();
		// The first frame touches the thumb with T's defaults. Then steps Moved frames carry (dx,
		// dy) each, and frames Stationary frames carry no delta. For example, Drag(bar, 15, 0, 4,
		// 10) sends 1 + 14 frames and moves the finger 60 pixels in all.
		Host.Frame(T(thumb));
		for (int i = 0; i < steps + frames; i++)
		{
			Host.Frame(T(thumb, i < steps ? TouchPhase.Moved : TouchPhase.Stationary, 0, i < steps ? dx : 0, i < steps ? dy : 0));
		}
	}

	static void Release (Transform bar)
	{
		// Ends the touch on the thumb. The tests then expect the thumb back at x 0 and the driven
		// part to stop changing.
		Host.Frame(T(bar.GetChild(0).GetComponent<Collider>(), TouchPhase.Ended));
	}

	//A CRANE TASK, SAVED AS THE LEVEL'S TASK id SO THAT IT OPENS AT ONCE
	static CraneTask5 CraneTask (Level x, int id = 1)
	{
		GameObject go = Obj("Crane Task " + id, null, 0, 0, 80, false);
		CraneTask5 t = go.AddComponent<CraneTask5>();
		Transform crane = Obj("Crane", x.Car, 0, 2, 0).transform;
		// The Rigidbody must exist before the tuple below reads it back as CameraTargetRB, or that
		// field would be null.
		crane.gameObject.AddComponent<Rigidbody>();
		(t.LevelCompleteMenu, t.ThisTaskPoint, t.MainCamScript, t.MessageBox, t.SettingMenuScript, t.PauseButtScript, t.ObjectsSaveLoad) = (x.LevelComplete.gameObject, go, x.MainCam, x.Task.MessageBox, x.Settings, x.PauseButton, x.SaveLoad);
		(t.Message, t.PauseButton, t.CamScreenFade, t.NextTaskPoint, t.TaskID) = (Obj("Lift It", x.Task.MessageBox.transform, 0, 0, 0, false), x.PauseButton.gameObject, x.Task.CamScreenFade, Obj("Next Task", null, 0, 0, 0, false), id);
		(t.CameraTarget, t.CameraTargetRB, t.CameraDistance, t.AllControlsObject) = (crane, crane.GetComponent<Rigidbody>(), 8, Obj("Crane Controls", x.ControlsCam, 0, 0, 0, false));
		// AllTasks gets id + 1 entries, each the level's car task object except this crane task at
		// index id. For example, id 3 gives car, car, car, crane.
		x.Organizer.AllTasks = Enumerable.Range(0, id + 1).Select(i => i == id ? go : x.Task.gameObject).ToArray();
		PlayerPrefs.SetInt("Level 1", id);
		return t;
	}

	static Crane5 Crane (CraneTask5 t, params (string Tag, string Thumb, float Min, float Max)[] bars)
	{
		Crane5 c = t.CameraTarget.gameObject.AddComponent<Crane5>();
		// Bars, CraneParts and the Min and Max arrays are built from the same tuples in the same
		// order, so index i in each belongs to one bar. Each part sits under the crane and is
		// named after its thumb tag.
		c.Bars = bars.Select(b => Bar(b.Tag, b.Thumb, t.AllControlsObject.transform)).ToArray();
		c.CraneParts = bars.Select(b => Obj(b.Thumb + " Part", t.CameraTarget).transform).ToArray();
		(c.ItsMinLimit, c.ItsMaxLimit, c.ChangeBarAxis, c.SoundClips) = (bars.Select(b => b.Min).ToArray(), bars.Select(b => b.Max).ToArray(), new bool[bars.Length], new AudioClip[bars.Length]);
		(c.NowPlay, c.ControlsCam, c.MainCamScript, c.CraneTopPosInArray) = (Add<AudioSource>("Crane Sound", c), Cam, t.MainCamScript, 1);
		// The RopeController lives on the crane object and drives a rope child whose local y scale
		// is its length. The tuple below limits that length to 1 to 3.
		c.RopeScript = c.gameObject.AddComponent<RopeController>();
		(c.RopeScript.Rope, c.RopeScript.ItsMinLimit, c.RopeScript.ItsMaxLimit) = (Obj("Rope", c).transform, 1, 3);
		// Later tests reach the crane through the task's MultipleCraneScript, for its sound source
		// and its StopOperating flag.
		t.MultipleCraneScript = c;
		return c;
	}

	[Fact]
	public void CraneBarsSitByTheirTagsAndDriveTheirPartsAndTheRopeWithinLimits ()
	{
		Crane5 c = null;
		ContainerLoaderSensorFwd5 fwd = null;
		ContainerLoaderSensorBack5 back = null;
		LoadLevel(x =>
		{
			// Three bars are built. A bottom-left horizontal bar moves a part within -2 to 2. A
			// middle-right upright bar turns a part within -190 to 190. The rope bar's tuple holds
			// 0 and 0, while the test expects the rope to stop at RopeController's limit of 3.
			c = Crane(CraneTask(x), ("HoriBL", "MovXX", -2, 2), ("VertMR", "RotYY", -190, 190), ("Rop", "Rope", 0, 0));
			(c.ContainerLoader, c.ChangeBarAxis[0]) = (true, true);
			fwd = Add<ContainerLoaderSensorFwd5>("Forward Sensor", c);
			(fwd.MainScript, fwd.PlayNow, fwd.HitSound) = (c, c.NowPlay, new AudioClip { name = "bump" });
			back = Add<ContainerLoaderSensorBack5>("Back Sensor", c);
			(back.MainScript, back.PlayNow) = (c, c.NowPlay);
		});
		Host.Frame();
		// Expected pixels on this 1280 by 720 screen. HoriBL sits near the bottom-left, 54 from
		// the bottom. VertMR sits at the middle of the right edge (1226 = 1280 - 54, 360 = 720 /
		// 2). Rop sits at the middle of the left edge, 54 from it.
		var places = new[] { (180, 54), (1226, 360), (54, 360) };
		for (int i = 0; i < 3; i++)
		{
			Near(new Vector3(places[i].Item1, places[i].Item2, 2), Cam.WorldToScreenPoint(c.Bars[i].position), 0.5f);
		}

		Transform trolley = c.CraneParts[0];
		Drag(c.Bars[0], 15, 0, 4, 10);
		// Four 15-pixel moves and ten held frames leave the trolley at 0.128, within 0.002.
		Near(0.128f, trolley.localPosition.x, 0.002f);
		Host.Frames(200);
		// Held for 200 more frames, the trolley stops at exactly 2, its Max, and goes no further.
		Assert.Equal(2, trolley.localPosition.x);
		Release(c.Bars[0]);
		// Letting go puts the thumb back at the bar's centre.
		Assert.Equal(0, c.Bars[0].GetChild(0).localPosition.x);
		Drag(c.Bars[0], -15, 0, 4, 50);
		Release(c.Bars[0]);
		float x = trolley.localPosition.x;
		Assert.True(x < 1.5f);
		// With the forward sensor entered, the bump clip plays through the crane's Crane Sound
		// source, and the forward drag after it must leave x unchanged.
		fwd.SendMessage("OnTriggerEnter", c.Bars[0].GetChild(0).GetComponent<Collider>());
		Assert.Contains("PlayOneShot Crane Sound bump", Host.Log);
		Drag(c.Bars[0], 15, 0, 4, 20);
		Release(c.Bars[0]);
		Assert.Equal(x, trolley.localPosition.x);
		fwd.SendMessage("OnTriggerExit", c.Bars[0].GetChild(0).GetComponent<Collider>());
		// After the forward sensor is left and the back one entered, forward drags move the
		// trolley again, while the backward drag that follows is blocked.
		back.SendMessage("OnTriggerEnter", c.Bars[0].GetChild(0).GetComponent<Collider>());
		Drag(c.Bars[0], 15, 0, 4, 20);
		Release(c.Bars[0]);
		Assert.True(trolley.localPosition.x > x);
		x = trolley.localPosition.x;
		Drag(c.Bars[0], -15, 0, 4, 20);
		Release(c.Bars[0]);
		Assert.Equal(x, trolley.localPosition.x);

		Drag(c.Bars[1], 0, -15, 4, 20);
		Release(c.Bars[1]);
		// Four 15-pixel downward moves on the upright bar turn its part to 3.75° about y, within
		// 0.05.
		Near(3.75f, c.CraneParts[1].localRotation.eulerAngles.y, 0.05f);

		Transform rope = c.RopeScript.Rope;
		Drag(c.Bars[2], 0, -15, 4, 10);
		// In each FixedUpdate, RopeController adds direction × RopeSpeed × deltaTime to the scale,
		// so this short drag reaches 1.128.
		Near(1.128f, rope.localScale.y, 0.002f);
		Host.Frames(200);
		// Mathf.Clamp in RopeController pins the scale at its ItsMaxLimit of 3, however long the
		// bar is held.
		Assert.Equal(3, rope.localScale.y);
		Release(c.Bars[2]);
		Drag(c.Bars[2], 0, 15, 4, 40);
		Release(c.Bars[2]);
		float length = rope.localScale.y;
		Assert.True(length < 2.6f);
		// No change over 20 more frames means RopeController's FixedUpdate returned early on a
		// direction of 0, or the rope rests at its floor of 1.
		Host.Frames(20);
		Assert.Equal(length, rope.localScale.y);
	}

	[Fact]
	public void CraneTaskAnswersTheSettingsMenuHooksALoadAndEndsWithTheNextTask ()
	{
		CraneTask5 t = null;
		CraneMagnetBottom5 magnet = null;
		CraneMagnetTopSide5 top = null;
		LoadLevel(x =>
		{
			t = CraneTask(x);
			Crane(t, ("HoriBL", "MovXX", -2, 2));
			magnet = Add<CraneMagnetBottom5>("Magnet", t.CameraTarget);
			(magnet.MainHookT, magnet.MessageBox, magnet.MessageBoxText, magnet.ContainerLoader) = (magnet.transform, x.Task.MessageBox, Obj("Hooked", x.Task.MessageBox.transform, 0, 0, 0, false), true);
			(magnet.FwdSensor, magnet.BackSensor) = (Obj("Forward Sensor", null, 0, 0, 0, false), Obj("Back Sensor", null, 0, 0, 0, false));
			top = Add<CraneMagnetTopSide5>("Magnet Top", t.CameraTarget);
			(top.PlayNow, top.HitSound) = (t.MultipleCraneScript.NowPlay, new AudioClip { name = "clank" });
			t.OnBoardTaskCompObj = Obj("On Board", t.CameraTarget, 0, 0, 0, false);
			t.OnBoardTaskCompObj.AddComponent<OnBoardTaskComp5>().ConnectedTaskObj = t.gameObject;
		});
		Host.Frame();
		// Opening the pause menu and then its settings menu hides the crane controls. The tap on
		// the settings collider at index 4 shows them again.
		Tap(L.PauseButton);
		Tap(L.PauseMenu.SettingsMenuButtColl, 1);
		Assert.False(t.AllControlsObject.activeSelf);
		Tap(L.Settings.AllColliders[4], 2);
		Assert.True(t.AllControlsObject.activeSelf);

		// The container carries a child collider tagged liftsensor and an inactive rope child. The
		// magnet's trigger and the top's collision with that sensor hook the load.
		GameObject load = Obj("Container", null, 5, 0, 60);
		Collider sensor = Obj("Lift Sensor", load.transform).AddComponent<Collider>();
		sensor.tag = "liftsensor";
		GameObject rope = Obj("Fake Rope", load.transform, 0, 0, 0, false);
		magnet.SendMessage("OnTriggerEnter", sensor);
		top.SendMessage("OnCollisionEnter", new Collision(sensor));
		// Hooking parents the container to the magnet, shows its rope, turns the sensor off, shows
		// the message and plays clank through the crane's sound source.
		Assert.Same(magnet.transform, load.transform.parent);
		Assert.True(rope.activeSelf);
		Assert.False(sensor.gameObject.activeSelf);
		Assert.True(magnet.MessageBoxText.activeSelf);
		Assert.Contains("PlayOneShot Crane Sound clank", Host.Log);
		// After 101 frames the message is gone and both sensors are on again.
		Host.Frames(101);
		Assert.False(magnet.MessageBoxText.activeSelf);
		Assert.True(magnet.FwdSensor.activeSelf && magnet.BackSensor.activeSelf);

		// A collider tagged taskcomp entering the on-board object ends the task. The crane stops,
		// its controls hide, the next task shows, this task hides and Level 1.dat is written under
		// persistentDataPath.
		Collider spot = Obj("Drop Spot", null).AddComponent<Collider>();
		spot.tag = "taskcomp";
		t.OnBoardTaskCompObj.SendMessage("OnTriggerEnter", spot);
		Assert.True(t.MultipleCraneScript.StopOperating);
		Assert.False(t.AllControlsObject.activeSelf);
		Assert.True(t.NextTaskPoint.activeSelf);
		Assert.False(t.gameObject.activeSelf);
		Assert.True(System.IO.File.Exists(Application.persistentDataPath + "/Level 1.dat"));
	}

	[Fact]
	public void CraneTruckArmBarsExtendAndWindBackBeforeTheNextTask ()
	{
		CraneTask5 t = null;
		Crane5 c = null;
		LoadLevel(x =>
		{
			t = CraneTask(x);
			c = Crane(t, ("HoriBR", "MovZZ", 0, 0), ("VertML", "RotYY", -190, 190));
			t.IsThisCraneTruck = c.CraneTruck = true;
			t.CraneBase = Obj("Crane Base", t.CameraTarget).transform;
			t.CraneBase.localRotation = Quaternion.Euler(0, 40, 0);
			t.CraneArmHolder = Obj("Arm Holder", t.CraneBase).transform;
			t.CraneArmHolder.localRotation = Quaternion.Euler(20, 0, 0);
			t.ArmBars = c.ArmBars = new[] { Obj("Arm 1", t.CraneArmHolder, 0, 0, -0.05f).transform, Obj("Arm 2", t.CraneArmHolder, 0, 0, -0.05f).transform };
		});
		Host.Frame();
		// While the crane task runs, the level's car is stopped.
		Assert.True(L.Car.StopOperating);
		// A drag held for 400 frames takes both arm bars together from -0.05 to -1.85 in z.
		Drag(c.Bars[0], 15, 0, 4, 400);
		Release(c.Bars[0]);
		Assert.Equal(new[] { -1.85f, -1.85f }, t.ArmBars.Select(a => a.localPosition.z));

		// LastBitDone winds the crane back before moving on. After 100 frames the next task is
		// still hidden. Within 250 frames the arms are back at -0.05 and the 40° and 20° turns set
		// at setup are undone.
		t.SendMessage("LastBitDone");
		Host.Frames(100);
		Assert.False(t.NextTaskPoint.activeSelf);
		Host.Frames(150);
		Assert.Equal(new[] { -0.05f, -0.05f }, t.ArmBars.Select(a => a.localPosition.z));
		// These are quaternion components, which read 0 once the single-axis turn given at setup
		// is gone.
		Assert.Equal(0, t.CraneBase.localRotation.y);
		Assert.Equal(0, t.CraneArmHolder.localRotation.x);
		Assert.True(t.NextTaskPoint.activeSelf);
		Assert.False(t.gameObject.activeSelf);
	}

	static CraneSingle5 Single (Transform crane, GameObject controls, string tag, string thumb, float min, float max)
	{
		// One bar under the given controls object drives one part placed under the crane, within
		// min to max.
		CraneSingle5 s = crane.gameObject.AddComponent<CraneSingle5>();
		(s.Bar, s.CranePart, s.ItsMinLimit, s.ItsMaxLimit) = (Bar(tag, thumb, controls.transform), Obj(thumb + " Part", crane).transform, min, max);
		(s.ControlsCam, s.MainCamScript, s.NowPlay) = (Cam, L.MainCam, Add<AudioSource>("Single Sound", crane));
		return s;
	}

	[Fact]
	public void ForkStopsGoingDownOnItsSensorAndRampAnglesCarryToTheCloseTask ()
	{
		CraneSingle5 fork = null;
		LoadLevel(x =>
		{
			CraneTask5 t = CraneTask(x);
			fork = Single(t.CameraTarget, t.AllControlsObject, "VertMR", "MovYY", 0, 2);
			(fork.ForkLift, t.UsingCraneSingle, t.SingleCraneScript) = (true, true, fork);
			Add<ForkLiftPow5>("Fork Sensor", fork).ForkLiftScript = fork;
		});
		Host.Frame();
		// Dragging this upright bar down raises the fork above 0.5. While the sensor is entered,
		// the upward drag cannot lower it; once the sensor is left, the same drag does.
		Drag(fork.Bar, 0, -15, 4, 60);
		Release(fork.Bar);
		float y = fork.CranePart.localPosition.y;
		Assert.True(y > 0.5f);
		ForkLiftPow5 pow = fork.transform.Find("Fork Sensor").GetComponent<ForkLiftPow5>();
		pow.SendMessage("OnTriggerEnter", fork.Bar.GetChild(0).GetComponent<Collider>());
		Drag(fork.Bar, 0, 15, 4, 20);
		Release(fork.Bar);
		Assert.Equal(y, fork.CranePart.localPosition.y);
		pow.SendMessage("OnTriggerExit", fork.Bar.GetChild(0).GetComponent<Collider>());
		Drag(fork.Bar, 0, 15, 4, 20);
		Release(fork.Bar);
		Assert.True(fork.CranePart.localPosition.y < y);

		//THE SECOND RUN STARTS AT THE SAVED CLOSE-RAMPS TASK
		CraneSingle5 ramp = null;
		CraneTask5 open = null;
		LoadLevel(x =>
		{
			open = CraneTask(x, 1);
			// CraneTask(x, 3) rebuilds AllTasks as car, car, car, close and saves 3. So
			// AllTasks[1] is set back to open below, and the saved task becomes 3 only once L1T3R1
			// exists: 1 on this run, 3 after the reload.
			CraneTask5 close = CraneTask(x, 3);
			ramp = Single(open.CameraTarget, open.AllControlsObject, "HoriMB", "RotXX", 0, 30);
			(open.UsingCraneSingle, open.SingleCraneScript, open.OpenRampsTask) = (true, ramp, true);
			(close.UsingCraneSingle, close.SingleCraneScript, close.CloseRampsTask, close.AllControlsObject) = (true, ramp, true, open.AllControlsObject);
			x.Organizer.AllTasks[1] = open.gameObject;
			PlayerPrefs.SetInt("Level 1", PlayerPrefs.HasKey("L1T3R1") ? 3 : 1);
		});
		Host.Frame();
		// A 60-pixel leftward drag tilts the ramp. LastBitDone on the open task then stores that
		// angle under L1T3R1, which must match the part's x rotation.
		Drag(ramp.Bar, -15, 0, 4, 30);
		open.SendMessage("LastBitDone");
		float angle = PlayerPrefs.GetFloat("L1T3R1", 0);
		Near(ramp.CranePart.localRotation.eulerAngles.x, angle, 0.01f);
		Assert.True(angle > 4);
		Host.Frame(T(ramp.Bar.GetChild(0).GetComponent<Collider>(), TouchPhase.Ended));
		// Save writes the prefs as tab-separated lines in persistentDataPath, and PlayerPrefs
		// reads them back on its first access after the reload.
		PlayerPrefs.Save();

		// The reloaded level starts at the close-ramps task, which shares the ramp bar, and a
		// short rightward drag must leave the ramp above 2°.
		Host.Load(1);
		Host.Frame();
		Drag(ramp.Bar, 15, 0, 4, 10);
		Assert.True(ramp.CranePart.localRotation.eulerAngles.x > 2);
	}

	//A TWO-MACHINE TASK, SAVED AS TASK 1: THE LEVEL'S CAR CARRIES A SINGLE-BAR CRANE
	static DualMachTask5 Dual (Level x, bool truck)
	{
		CarTask5 c = x.Task;
		GameObject go = Obj("Dual Task", null, 0, 0, 80, false);
		var d = go.AddComponent<DualMachTask5>();
		(d.LevelCompleteMenu, d.ThisTaskPoint, d.MainCamScript, d.MiniMap, d.MiniMapScript, d.PedalsObject, d.SteerControls, d.MessageBox, d.PauseButton, d.ControlsCam) = (c.LevelCompleteMenu, go, c.MainCamScript, c.MiniMap, c.MiniMapScript, c.PedalsObject, c.SteerControls, c.MessageBox, c.PauseButton, Cam);
		(d.SettingMenuScript, d.PauseButtScript, d.ObjectsSaveLoad, d.CamScreenFade, d.Message, d.TaskID, d.NextTaskPoint) = (c.SettingMenuScript, c.PauseButtScript, c.ObjectsSaveLoad, c.CamScreenFade, Obj("Lift And Drive", c.MessageBox.transform, 0, 0, 0, false), 1, Obj("Next Task", null, 0, 0, 0, false));
		(d.CameraTargetCar, d.CameraDistanceCar, d.PlayerIcon, d.MiniMapInCarIconParent, d.MiniMapInCarIconChild, d.MiniMapTargetIcon) = (c.CameraTarget, 6, c.PlayerIcon, c.MiniMapInCarIconParent, c.MiniMapInCarIconChild, c.MiniMapTargetIcon);
		(d.PlayerCarScript, d.PlayerCarRB, d.WheelsForSteer, d.NextTaskButt, d.NextTaskButtColl) = (x.Car, x.Car.ThisRigidBody, c.WheelsForSteer, c.NextTaskButt, c.NextTaskButtColl);
		d.SwitchMachButtColl = Button("Switch Machine", Cam, -2, 3.5f, false);
		d.SwitchMachButt = d.SwitchMachButtColl.gameObject;
		d.CraneControlsObject = Obj("Crane Controls", Cam, 0, 0, 0, false);
		// The crane rides two units up on the level's car, with a Rigidbody read back as
		// CameraTargetCraneRB. Its single bar turns it within -90 to 90.
		d.CameraTargetCrane = Obj("Crane", x.Car, 0, 2, 0).transform;
		d.CameraTargetCraneRB = d.CameraTargetCrane.gameObject.AddComponent<Rigidbody>();
		(d.UsingCraneSingle, d.SingleCraneScript, d.CameraDistanceCrane, d.IsThisCraneTruck) = (true, Single(d.CameraTargetCrane, d.CraneControlsObject, "HoriBL", "RotYY", -90, 90), 8, truck);
		// The base, turned 40° about y, and the arm holder, turned 20° about x, give the truck
		// case something to wind back, with the one arm starting at z -1.
		d.CraneBase = Obj("Crane Base", d.CameraTargetCrane).transform;
		d.CraneBase.localRotation = Quaternion.Euler(0, 40, 0);
		d.CraneArmHolder = Obj("Arm Holder", d.CraneBase).transform;
		d.CraneArmHolder.localRotation = Quaternion.Euler(20, 0, 0);
		d.ArmBars = new[] { Obj("Arm", d.CraneArmHolder, 0, 0, -1).transform };
		x.Car.gameObject.AddComponent<SwitchMachButtTrig5>().SwitchMachineButt = d.SwitchMachButt;
		// At the end, the spot's trigger receives the level's car position checks. Its
		// SwitchTaskButt is the task's next-task button, which is tapped afterwards.
		TaskCompVeichle5 spot = Add<TaskCompVeichle5>("Spot", d);
		(spot.UsingSwitchTaskButton, spot.SwitchTaskButt, spot.ConnectedTaskObj) = (true, d.NextTaskButt, go);
		// Task 0 is the level's car task and task 1 is this one, matching the saved Level 1 value
		// of 1.
		x.Organizer.AllTasks = new[] { c.gameObject, go };
		PlayerPrefs.SetInt("Level 1", 1);
		return d;
	}

	[Fact]
	public void TwoMachineTaskSwitchesVehicleAndCraneAndACraneTruckWindsBackFirst ()
	{
		DualMachTask5 d = null;
		// Each pass loads a fresh level, once with a plain crane and once with a crane truck.
		foreach (bool truck in new[] { false, true })
		{
			LoadLevel(x => d = Dual(x, truck));
			Host.Frames(110);
			// After 110 frames the car runs and the switch button shows. Leaving a switchmachine
			// zone hides the button, and entering one brings it back.
			Assert.True(d.SwitchMachButt.activeSelf);
			Assert.False(L.Car.StopOperating);
			Collider zone = Obj("Switch Zone", null).AddComponent<Collider>();
			zone.tag = "switchmachine";
			L.Car.SendMessage("OnTriggerExit", zone);
			Assert.False(d.SwitchMachButt.activeSelf);
			L.Car.SendMessage("OnTriggerEnter", zone);
			// Tapping switch hands over to the crane. Car pedals, steering and minimap hide, crane
			// controls show, the camera follows the crane, the car stops and the crane runs.
			Tap(d.SwitchMachButtColl, 1);
			Assert.False(d.PedalsObject.activeSelf || d.SteerControls[0].activeSelf || d.MiniMap.activeSelf);
			Assert.True(d.CraneControlsObject.activeSelf);
			Assert.Same(d.CameraTargetCrane, L.MainCam.target);
			Assert.True(L.Car.StopOperating);
			Assert.False(d.SingleCraneScript.StopOperating);

			// Switching back, a plain crane gives the pedals back at once. A crane truck keeps
			// them hidden until, within 800 frames, its arm is back at -0.05 and its base and
			// holder turns are undone.
			Tap(d.SwitchMachButtColl, 1);
			Assert.Equal(!truck, d.PedalsObject.activeSelf);
			if (truck)
			{
				Host.Frames(800);
				Assert.Equal(-0.05f, d.ArmBars[0].localPosition.z);
				Assert.Equal(0, d.CraneBase.localRotation.y);
				Assert.Equal(0, d.CraneArmHolder.localRotation.x);
			}
			Assert.True(d.PedalsObject.activeSelf && d.SteerControls[0].activeSelf && d.MiniMap.activeSelf);
			Assert.False(d.CraneControlsObject.activeSelf);
			Assert.Same(L.Car.transform, L.MainCam.target);
			// The crane stops at once, while the car runs again only after up to 60 more frames.
			Assert.True(d.SingleCraneScript.StopOperating);
			Host.Frames(60);
			Assert.False(L.Car.StopOperating);
		}

		// Passing every car position check through the spot and tapping the next-task button ends
		// the task. The switch button, pedals and minimap hide, the car stops, the next task shows
		// and this one hides.
		foreach (Collider check in L.CarPosChecks)
		{
			d.transform.Find("Spot").SendMessage("OnTriggerEnter", check);
		}
		Tap(d.NextTaskButtColl, 1);
		Assert.False(d.SwitchMachButt.activeSelf || d.PedalsObject.activeSelf || d.MiniMap.activeSelf);
		Assert.True(L.Car.StopOperating);
		Assert.True(d.NextTaskPoint.activeSelf);
		Assert.False(d.gameObject.activeSelf);
	}
}
