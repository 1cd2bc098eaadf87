/*
 * RUNS EACH KIND OF TASK COMPONENT IN A BUILT LEVEL AND CHECKS WHAT IT SHOWS, MOVES, SPAWNS AND
 * SAVES AS FRAMES PASS. PHYSICS TRIGGERS AND COLLISIONS ARE DELIVERED BY HAND: Enter SENDS THE
 * CALLBACK NAMES WITH SendMessage, USING COLLIDERS MADE BY Tagged. TASKS THAT RUN ON THEIR OWN ARE
 * BUILT BY SavedTask AS TASK 1 WITH THE LEVEL'S SAVED TASK SET TO 1, SO THEY OPEN WHEN THE LEVEL
 * WAKES WITHOUT A START MENU TAP. THE OTHER TASKS ARE REACHED THROUGH OpenTask. Saved TELLS
 * WHETHER THE LEVEL'S SAVE FILE HAS BEEN WRITTEN, AND SEVERAL TASK ENDINGS ARE EXPECTED TO WRITE
 * IT.
 */
using System.IO;

//JOBS 14 AND 18 TO 25: DRIVE, PLACE, DELIVER, LOAD, REFUEL AND RECOVER
public class TaskTests
{
	/// <summary>
	/// SENDS message TO receiver ONCE FOR EACH COLLIDER, IN THE ORDER GIVEN. A CALL WITH NO
	/// COLLIDERS SENDS NOTHING.
	/// </summary>
	static void Enter (Component receiver, string message, params Collider[] colliders)
	{
		foreach (Collider c in colliders)
		{
			receiver.SendMessage(message, c);
		}
	}

	/// <summary>
	/// A COLLIDER ON A NEW OBJECT NAMED AND TAGGED tag, PLACED AT (x, 0, 50) UNDER parent IF ONE IS
	/// GIVEN. THE TAG IS WHAT THE TASK SCRIPTS BELOW REACT TO.
	/// </summary>
	static Collider Tagged (string tag, Component parent = null, float x = 0)
	{
		Collider c = Obj(tag, parent, x, 0, 50).AddComponent<Collider>();
		c.tag = tag;
		return c;
	}

	/// <summary>
	/// TRUE ONCE LEVEL 1'S SAVE FILE EXISTS UNDER THE RUN'S PERSISTENT DATA PATH.
	/// </summary>
	static bool Saved () => File.Exists(Application.persistentDataPath + "/Level 1.dat");

	//A TASK OF THE LEVEL SAVED AS TASK 1, SO THAT IT OPENS AT ONCE
	static T SavedTask<T> (Level x) where T : MonoBehaviour
	{
		// THE TASK STARTS INACTIVE AND IS PLACED SECOND IN AllTasks. SAVING TASK 1 FOR LEVEL 1
		// BEFORE THE LEVEL WAKES MAKES THE ORGANIZER OPEN IT AT ONCE, JUST AS THE RESUME TEST IN
		// MenuTests DOES.
		T t = Add<T>("Task 1", null, false);
		x.Organizer.AllTasks = new[] { x.Task.gameObject, t.gameObject };
		PlayerPrefs.SetInt("Level 1", 1);
		return t;
	}

	[Fact]
	public void DriveToSpotTaskOpensItsControlsAndEndsOnFourChecksOrItsButton ()
	{
		// FIRST PASS: THE DRIVE-TO-SPOT TASK IS NOT THE LAST TASK, AND IT HAS A HIDDEN NEXT TASK
		// POINT TO OPEN WHEN IT ENDS.
		Level l = LoadLevel(x => (x.Task.LastTask, x.Task.NextTaskPoint) = (false, Obj("Task 1", null, 0, 0, 0, false)));
		OpenTask(l);
		// OPENING THE TASK SAVES TASK 0 AND SHOWS ITS MESSAGE, CONTROLS AND MINIMAP. THE MAIN
		// CAMERA FOLLOWS THE CAR, AND THE CAR CAN DRIVE.
		Assert.Equal(0, PlayerPrefs.GetInt("Level 1", -1));
		Assert.True(l.Task.Message.activeSelf && l.Task.MessageBox.activeSelf && l.PauseButton.gameObject.activeSelf);
		Assert.True(l.Task.PedalsObject.activeSelf && l.SteerControls[0].activeSelf && l.Task.MiniMap.activeSelf);
		Assert.Same(l.Car.transform, l.MainCam.target);
		Assert.False(l.Car.StopOperating);
		// THE TASK ENDS ONLY WHEN ALL FOUR POSITION CHECKS ARE INSIDE AT THE SAME TIME. THREE GO
		// IN, ONE LEAVES AND COMES BACK, WHICH STILL MAKES THREE, SO NO MESSAGE YET. THE FOURTH
		// SHOWS THE DONE MESSAGE.
		Enter(l.TaskComp, "OnTriggerEnter", l.CarPosChecks.Take(3).ToArray());
		Enter(l.TaskComp, "OnTriggerExit", l.CarPosChecks[2]);
		Enter(l.TaskComp, "OnTriggerEnter", l.CarPosChecks[2]);
		Assert.False(l.TaskComp.Message.activeSelf);
		Enter(l.TaskComp, "OnTriggerEnter", l.CarPosChecks[3]);
		Assert.True(l.TaskComp.Message.activeSelf);
		// THE TASK IS STILL ACTIVE 90 FRAMES AFTER COMPLETION. BY 110 FRAMES IT HAS STOPPED THE
		// CAR, HIDDEN ITS CONTROLS, OPENED THE NEXT TASK POINT, TURNED ITSELF OFF AND WRITTEN THE
		// SAVE FILE.
		Host.Frames(90);
		Assert.True(l.Task.gameObject.activeSelf);
		Host.Frames(20);
		Assert.True(l.Car.StopOperating);
		Assert.False(l.Task.PedalsObject.activeSelf || l.SteerControls[0].activeSelf || l.Task.MiniMap.activeSelf || l.Task.Message.activeSelf);
		Assert.True(l.Task.NextTaskPoint.activeSelf);
		Assert.False(l.Task.gameObject.activeSelf);
		Assert.True(Saved());

		// SECOND PASS, WITH THE SWITCH BUTTON ON. FOUR CHECKS SHOW THE NEXT TASK BUTTON INSTEAD OF
		// ENDING THE TASK. ANY CHECK LEAVING HIDES IT AGAIN. A TAP ON IT ENDS THE TASK, AND 101
		// FRAMES LATER LEVEL COMPLETE IS SHOWN.
		l = LoadLevel(x => (x.TaskComp.UsingSwitchTaskButton, x.TaskComp.SwitchTaskButt) = (true, x.Task.NextTaskButt));
		OpenTask(l);
		Enter(l.TaskComp, "OnTriggerEnter", l.CarPosChecks);
		Assert.True(l.Task.NextTaskButt.activeSelf);
		Enter(l.TaskComp, "OnTriggerExit", l.CarPosChecks[0]);
		Assert.False(l.Task.NextTaskButt.activeSelf);
		Enter(l.TaskComp, "OnTriggerEnter", l.CarPosChecks[0]);
		Tap(l.Task.NextTaskButtColl, 101);
		Assert.True(l.LevelComplete.gameObject.activeSelf);

		// THIRD PASS: A REAL VEHICLE INSIDE THE TASK AND A FAKE ONE OUT IN THE WORLD SWAP PLACES.
		// ON OPEN, THE REAL ONE IS ACTIVE WITH NO PARENT AND HOLDS THE HIDDEN FAKE. ON COMPLETION,
		// THE FAKE IS SHOWN UNDER FinalVeichle AND HOLDS THE HIDDEN REAL ONE.
		l = LoadLevel(x =>
		{
			TaskCompVeichle5 c = x.TaskComp;
			(c.NeedRealVeichle, c.Realveichle, c.FakeVeichle, c.FinalVeichle) = (true, Obj("Real Forklift", c, 0, 0, 0, false), Obj("Fake Forklift", null, 5, 0, 50), Obj("Trailer", null, 5, 1, 50).transform);
		});
		OpenTask(l);
		GameObject real = l.TaskComp.Realveichle, fake = l.TaskComp.FakeVeichle;
		Assert.True(real.activeSelf && !fake.activeInHierarchy && real.transform.parent == null);
		Assert.Same(real.transform, fake.transform.parent);
		Enter(l.TaskComp, "OnTriggerEnter", l.CarPosChecks);
		Assert.True(fake.activeSelf && !real.activeInHierarchy);
		Assert.Same(fake.transform, real.transform.parent);
		Assert.Same(l.TaskComp.FinalVeichle, fake.transform.parent);
	}

	[Fact]
	public void SlabsCountAsPlacedFallOrDropDustAndTheTaskEndsOnceNoLoaderIsInTheWay ()
	{
		TaskCompSlabs5 s = null;
		LoaderCheckCollider5 loader = null;
		Transform marker = null;
		// TWO liftobject SLABS AT X 10 AND 12, EACH WITH A DISABLED BrokenSlab5 THAT DROPS THE
		// DUST PREFAB. THE DUST'S ProjectorFollow MOVES THE MARKER TO WHERE THE DUST IS. TWO SLABS
		// MUST BE PLACED, AND THEY END UP ON THE TRUCK BED.
		Level l = LoadLevel(x =>
		{
			s = Add<TaskCompSlabs5>("Slab Spot", x.Task);
			GameObject dust = Obj("Dust", Obj("Prefabs", null, 0, 0, 0, false).transform);
			marker = Obj("Marker", null).transform;
			(dust.AddComponent<ProjectorFollow>().Target, dust.GetComponent<ProjectorFollow>().ThisTransform) = (dust.transform, marker);
			s.AllObjects = new[] { Tagged("liftobject", null, 10).gameObject, Tagged("liftobject", null, 12).gameObject };
			foreach (GameObject slab in s.AllObjects)
			{
				(slab.AddComponent<BrokenSlab5>().SlabDropEffect, slab.GetComponent<BrokenSlab5>().enabled) = (dust, false);
			}
			(s.ConnectedTaskObj, s.TotalCountNeeded, s.FinalParent, s.NeedKRBInStart, s.SlabsInUse) = (x.Task.gameObject, 2, Obj("Truck Bed", null).transform, true, new Transform[0]);
			(s.SlabsCounterText, s.VeichleToKinematic, s.MessageBox, s.Message) = (Add<TextMesh>("Counter", null, false), x.Car.ThisRigidBody, x.Task.MessageBox, Obj("Placed", x.Task.MessageBox.transform, 0, 0, 0, false));
			loader = Add<LoaderCheckCollider5>("Loader Check");
			(loader.TaskCompSlabScript, loader.TagToCheck) = (s, "loader");
		});
		// ON OPEN, EACH SLAB BECOMES KINEMATIC WITH MASS 50 AND ITS BREAK SCRIPT IS TURNED ON. THE
		// COUNTER READS 0/2, AND THE CAR'S BODY IS MADE KINEMATIC AS WELL.
		OpenTask(l);
		GameObject[] slabs = s.AllObjects;
		Assert.True(slabs.All(g => g.GetComponent<Rigidbody>().isKinematic && g.GetComponent<Rigidbody>().mass == 50 && g.GetComponent<BrokenSlab5>().enabled));
		Assert.Equal("0/2", s.SlabsCounterText.text);
		Assert.True(l.Car.ThisRigidBody.isKinematic);
		// A HIT FROM A veichle ONLY LETS SLAB 0 FALL. A HIT FROM pow ON SLAB 1 SPAWNS EXACTLY ONE
		// DUST CLONE; THE MARKER GOES TO THE SLAB'S X OF 12, AND THE CLONE IS GONE WITHIN 100
		// FRAMES.
		slabs[0].SendMessage("OnCollisionEnter", new Collision(Tagged("veichle")));
		Assert.False(slabs[0].GetComponent<Rigidbody>().isKinematic);
		slabs[1].SendMessage("OnCollisionEnter", new Collision(Tagged("pow")));
		Host.Frame();
		Assert.Single(Host.Find("Dust(Clone)"));
		Assert.Equal(12, marker.position.x);
		Host.Frames(100);
		Assert.Empty(Host.Find("Dust(Clone)"));

		// ENTERING THE SPOT COUNTS A SLAB ONLY ONCE: LEAVING AND ENTERING AGAIN KEEPS "1 / 2". THE
		// COUNTER READS "0/2" BEFORE THE FIRST COUNT AND HAS SPACES FROM THEN ON. THE PLACED
		// MESSAGE IS GONE 101 FRAMES LATER.
		Enter(s, "OnTriggerEnter", slabs[0].GetComponent<Collider>());
		Assert.Equal("1 / 2", s.SlabsCounterText.text);
		Assert.True(s.Message.activeSelf);
		Enter(s, "OnTriggerExit", slabs[0].GetComponent<Collider>());
		Enter(s, "OnTriggerEnter", slabs[0].GetComponent<Collider>());
		Assert.Equal("1 / 2", s.SlabsCounterText.text);
		Host.Frames(101);
		Assert.False(s.Message.activeSelf);
		// WHILE A loader IS INSIDE THE CHECK, EVEN THE SECOND SLAB DOES NOT END THE TASK. WITHIN 2
		// FRAMES OF THE LOADER LEAVING, BOTH SLABS ARE FIXED TO THE TRUCK BED WITH NO COLLIDER,
		// BREAK SCRIPT OR RIGIDBODY. THE COUNTER HIDES, THE CAR IS NO LONGER KINEMATIC AND THE
		// LEVEL COMPLETES.
		Enter(loader, "OnTriggerEnter", Tagged("loader"));
		Enter(s, "OnTriggerEnter", slabs[1].GetComponent<Collider>());
		Host.Frames(110);
		Assert.False(l.LevelComplete.gameObject.activeSelf);
		Enter(loader, "OnTriggerExit", Tagged("loader"));
		Host.Frames(2);
		Assert.True(slabs.All(g => g.transform.parent == s.FinalParent && !g.GetComponent<Collider>().enabled && !g.GetComponent<BrokenSlab5>().enabled && g.GetComponent<Rigidbody>() == null));
		Assert.False(s.SlabsCounterText.gameObject.activeSelf);
		Assert.False(l.Car.ThisRigidBody.isKinematic);
		Assert.True(l.LevelComplete.gameObject.activeSelf);
	}

	[Fact]
	public void GuideMarksTakeLoadsOneAtATimeAndTheLastEndsTheTask ()
	{
		TaskCompObjects5 marks = null;
		// TWO MARKS, BOTH INACTIVE AT FIRST, EACH NEEDING A LOAD TO ENTER TWICE. THE OWNER NEEDS
		// BOTH MARKS DONE TO END THE TASK.
		Level l = LoadLevel(x =>
		{
			marks = Add<TaskCompObjects5>("Guide Marks", x.Task);
			(marks.TotalCountNeeded, marks.ConnectedTask) = (2, x.Task.gameObject);
			for (int i = 0; i < 2; i++)
			{
				JobCompObjects5 j = Add<JobCompObjects5>("Mark " + i, marks, false);
				(j.TotalObjectsCount, j.ThisObject, j.MessageBox, j.Message, j.NeedCollisions) = (marks, j.gameObject, x.Task.MessageBox, Obj("Delivered", j, 0, 0, 0, false), 2);
				(j.LiftSensor, j.FinalParent) = (Obj("Lift Sensor", null, 0, 0, 0, false), Obj("Yard", null).transform);
			}
		});
		OpenTask(l);
		JobCompObjects5[] j = Enumerable.Range(0, 2).Select(i => marks.transform.GetChild(i).GetComponent<JobCompObjects5>()).ToArray();
		// ON OPEN, ONLY MARK 0 AND ITS LIFT SENSOR ARE ACTIVE.
		Assert.True(j[0].gameObject.activeSelf && j[0].LiftSensor.activeSelf);
		Assert.False(j[1].gameObject.activeSelf);
		for (int i = 0; i < 2; i++)
		{
			// EACH LOAD HAS A HOOK POINT AND A ROPE AS CHILDREN. THE ROPE IS STILL SHOWN AFTER THE
			// FIRST ENTRY. THE SECOND ENTRY HIDES IT, MOVES THE LOAD UNDER THE YARD AND SHOWS THE
			// MESSAGE. 101 FRAMES LATER THE MARK TURNS ITSELF OFF.
			Collider load = Tagged("liftobject");
			Obj("Hook Point", load);
			GameObject rope = Obj("Rope", load);
			Enter(j[i], "OnTriggerEnter", load);
			Assert.True(rope.activeSelf);
			Enter(j[i], "OnTriggerEnter", load);
			Assert.False(rope.activeSelf);
			Assert.Same(j[i].FinalParent, load.transform.parent);
			Assert.True(j[i].Message.activeSelf);
			Host.Frames(101);
			Assert.False(j[i].gameObject.activeSelf);
		}
		// THE SECOND MARK'S LIFT SENSOR HAS BEEN TURNED ON, AND THE SECOND MARK COMPLETING
		// FINISHES THE LEVEL.
		Assert.True(j[1].LiftSensor.activeSelf);
		Assert.True(l.LevelComplete.gameObject.activeSelf);
	}

	[Fact]
	public void LuggageBeltCarriesEachBagToTheDollyThenOpensTheNextTask ()
	{
		LuggageTask5 t = null;
		// THE BELT TASK RUNS BY ITSELF. TWO BAG PREFABS UNDER AN INACTIVE PARENT ARE CLONED AT
		// Start (0, 0, 60) AND MOVED AT SPEED 5 TOWARD End (2, 0, 60). EACH BAG THAT ARRIVES SHOWS
		// ITS BAG ON THE DOLLY.
		Level l = LoadLevel(x =>
		{
			t = SavedTask<LuggageTask5>(x);
			Transform prefabs = Obj("Prefabs", null, 0, 0, 0, false).transform;
			(t.CamScreenFade, t.VeichleScript, t.ObjectsSaveLoad, t.LuggBeltSound, t.StartPoint, t.EndPoint) = (x.Task.CamScreenFade, x.Car, x.SaveLoad, Add<AudioSource>("Belt Sound"), Obj("Start", null, 0, 0, 60).transform, Obj("End", null, 2, 0, 60).transform);
			(t.ObjectsToMove, t.Speed, t.LuggageOnDolly, t.BeltRenderer) = (new[] { Obj("Bag 0", prefabs).transform, Obj("Bag 1", prefabs).transform }, 5, new[] { Obj("Dolly Bag 0", null, 0, 0, 0, false), Obj("Dolly Bag 1", null, 0, 0, 0, false) }, Add<Renderer>("Belt"));
			(t.PauseButton, t.MainCamScript, t.TaskID, t.NextTaskPoint, t.CameraTarget) = (x.PauseButton.gameObject, x.MainCam, 1, Obj("Task 2", null, 0, 0, 0, false), t.BeltRenderer.transform);
			t.BeltRenderer.gameObject.AddComponent<Rigidbody>();
		});
		// AFTER 10 FRAMES THE CAMERA IS WATCHING THE BELT, THE BELT SOUND IS PLAYING AND THE CAR
		// IS STOPPED. THE BELT TEXTURE HAS SCROLLED, AND BAG 0 IS ABOUT 0.9 ALONG THE 2-UNIT BELT.
		Host.Frames(10);
		Assert.Same(t.CameraTarget, l.MainCam.target);
		Assert.True(t.LuggBeltSound.isPlaying && l.Car.StopOperating);
		Assert.True(t.BeltRenderer.material.GetTextureOffset("_MainTex").y < 1);
		Near(0.9f, Host.Find("Bag 0(Clone)")[0].transform.position.x, 0.11f);
		Assert.False(t.LuggageOnDolly[0].activeSelf);
		// BY 25 FRAMES BAG 0 HAS ARRIVED AND ITS CLONE IS GONE. BY 75 FRAMES BAG 1 IS ON THE
		// DOLLY, THE SOUND HAS STOPPED, THE NEXT POINT IS OPEN, THE FILE IS SAVED AND THE TASK IS
		// OFF.
		Host.Frames(15);
		Assert.True(t.LuggageOnDolly[0].activeSelf);
		Assert.Empty(Host.Find("Bag 0(Clone)"));
		Assert.False(t.LuggageOnDolly[1].activeSelf);
		Host.Frames(50);
		Assert.True(t.LuggageOnDolly[1].activeSelf);
		Assert.False(t.LuggBeltSound.isPlaying);
		Assert.True(t.NextTaskPoint.activeSelf && Saved());
		Assert.False(t.gameObject.activeSelf);
	}

	[Fact]
	public void PassengersWalkTheWaypointsFromTheOpenBusThenItClosesAndTheNextTaskOpens ()
	{
		PassengerTask5 t = null;
		// PASSENGERS ARE CLONED AT THE BUS DOOR (0, 0, 60) AND WALK AT SPEED 5 TO THE CORNER (1,
		// 0, 60), THEN THE GATE (1, 0, 62). THE DOORS OPEN TO X 1 AND X 2 AND LATER SHUT BACK TO
		// 0.
		Level l = LoadLevel(x =>
		{
			t = SavedTask<PassengerTask5>(x);
			Transform prefabs = Obj("Prefabs", null, 0, 0, 0, false).transform;
			(t.CamScreenFade, t.VeichleScript, t.ObjectsSaveLoad, t.StartPoint, t.Waypoints, t.Speed) = (x.Task.CamScreenFade, x.Car, x.SaveLoad, Obj("Bus Door", null, 0, 0, 60).transform, new[] { Obj("Corner", null, 1, 0, 60).transform, Obj("Gate", null, 1, 0, 62).transform }, 5);
			t.ObjectsToMove = new[] { Obj("Passenger 0", prefabs).transform, Obj("Passenger 1", prefabs).transform };
			(t.BusDoor1, t.BusDoor1OpenPosObj, t.BusDoor1ClosePosObj) = (Obj("Door 1", null).transform, Obj("Door 1 Open", null, 1).transform, Obj("Door 1 Shut", null).transform);
			(t.BusDoor2, t.BusDoor2OpenPosObj, t.BusDoor2ClosePosObj) = (Obj("Door 2", null).transform, Obj("Door 2 Open", null, 2).transform, Obj("Door 2 Shut", null).transform);
			(t.PauseButton, t.MainCamScript, t.TaskID, t.NextTaskPoint, t.CameraTarget) = (x.PauseButton.gameObject, x.MainCam, 1, Obj("Task 2", null, 0, 0, 0, false), x.Car.transform);
		});
		// WITHIN 5 FRAMES BOTH DOORS ARE OPEN. PASSENGER 0 FACES +X TOWARD THE CORNER, THEN +Z
		// TOWARD THE GATE, AND IS REMOVED AT THE END. PASSENGER 1 FOLLOWS. THE NEXT POINT OPENS
		// ONLY AFTER IT IS GONE AND BOTH DOORS HAVE SHUT.
		Host.Frames(5);
		Assert.Equal(1, t.BusDoor1.position.x);
		Assert.Equal(2, t.BusDoor2.position.x);
		Near(Vector3.right, Host.Find("Passenger 0(Clone)")[0].transform.forward);
		Host.Frames(15);
		Near(Vector3.forward, Host.Find("Passenger 0(Clone)")[0].transform.forward);
		Host.Frames(15);
		Assert.Empty(Host.Find("Passenger 0(Clone)"));
		Host.Frames(25);
		Assert.Single(Host.Find("Passenger 1(Clone)"));
		Assert.False(t.NextTaskPoint.activeSelf);
		Host.Frames(40);
		Assert.Empty(Host.Find("Passenger 1(Clone)"));
		Assert.Equal(0, t.BusDoor1.position.x + t.BusDoor2.position.x);
		Assert.True(t.NextTaskPoint.activeSelf && Saved());
		Assert.False(t.gameObject.activeSelf);
	}

	[Fact]
	public void LoaderTruckStopsOnFourLoaderChecksUnloadsThenDrivesOn ()
	{
		// RUN ONCE AS A LUGGAGE LOADER AND ONCE AS A PASSENGER LOADER. EACH COUNTS ONLY ITS OWN
		// TAG, SO THE OTHER TAG IN THE FIRST BATCH IS IGNORED. THE FIFTH ENTRY IS THE FOURTH
		// MATCH, AND THAT IS WHAT STOPS THE CAR.
		foreach (var (luggage, tag, other) in new[] { (true, "luggageloader", "passengerloader"), (false, "passengerloader", "luggageloader") })
		{
			JobCompPassLugg5 j = null;
			Level l = LoadLevel(x =>
			{
				j = Add<JobCompPassLugg5>("Loader", x.Car);
				Transform prefabs = Obj("Prefabs", null, 0, 0, 0, false).transform;
				(j.VeichleScript, j.StartPoint, j.EndPoint, j.Speed, j.LuggageLoader) = (x.Car, Obj("Start", null, 0, 0, 60).transform, Obj("End", null, 0, 2, 60).transform, 5, luggage);
				(j.ObjectsToMove, j.LuggageOnDolly, j.BeltRenderer) = (new[] { Obj("Load 0", prefabs).transform, Obj("Load 1", prefabs).transform }, new[] { Obj("Dolly Bag 0", null, 0, 0, 0, false), Obj("Dolly Bag 1", null, 0, 0, 0, false) }, Add<Renderer>("Belt"));
			});
			OpenTask(l);
			Enter(j, "OnTriggerEnter", Tagged(tag), Tagged(tag), Tagged(tag), Tagged(other));
			Assert.False(l.Car.StopOperating);
			Enter(j, "OnTriggerEnter", Tagged(tag));
			Assert.True(l.Car.StopOperating);
			// LOADS MOVE FROM Start (0, 0, 60) TO End (0, 2, 60). ONLY THE LUGGAGE LOADER SHOWS
			// DOLLY BAGS AND SCROLLS THE BELT TEXTURE TO ABOUT 0.7. THE PASSENGER LOADER LEAVES
			// THE OFFSET AT 0.
			Host.Frames(10);
			Near(new Vector3(0, 1, 60), Host.Find("Load 0(Clone)")[0].transform.position, 0.11f);
			Host.Frames(20);
			Assert.Empty(Host.Find("Load 0(Clone)"));
			Assert.Equal(luggage, j.LuggageOnDolly[0].activeSelf);
			Assert.False(j.LuggageOnDolly[1].activeSelf);
			Near(luggage ? 0.7f : 0, j.BeltRenderer.material.GetTextureOffset("_MainTex").y);
			// THE CAR STAYS STOPPED FOR A WHILE AFTER THE SECOND LOAD, THEN DRIVES ON. A LATER
			// EXIT AND ENTRY DOES NOT STOP IT AGAIN.
			Host.Frames(45);
			Assert.Equal(luggage, j.LuggageOnDolly[1].activeSelf);
			Assert.True(l.Car.StopOperating);
			Host.Frames(55);
			Assert.False(l.Car.StopOperating);
			Enter(j, "OnTriggerExit", Tagged(tag));
			Enter(j, "OnTriggerEnter", Tagged(tag));
			Assert.False(l.Car.StopOperating);
		}
	}

	[Fact]
	public void RefuelRaisesThePipeFillsTheBarSaysFullLowersItAndOpensTheNextTask ()
	{
		RefuelTask5 t = null;
		Level l = LoadLevel(x =>
		{
			t = SavedTask<RefuelTask5>(x);
			(t.CamScreenFade, t.PauseButton, t.MainCamScript, t.TaskID, t.NextTaskPoint, t.CameraTarget) = (x.Task.CamScreenFade, x.PauseButton.gameObject, x.MainCam, 1, Obj("Task 2", null, 0, 0, 0, false), x.Car.transform);
			(t.FuelPipe, t.FuelProgressBarT, t.FuelSound, t.FullText) = (Obj("Pipe", null, 0, -1, 0).transform, Obj("Fuel Bar", null).transform, Add<AudioSource>("Fuel Sound"), Obj("Full", null, 0, 0, 0, false));
			// THE BAR STARTS EMPTY, AT X SCALE 0, AND THE PIPE STARTS AT LOCAL Y -1.
			t.FuelProgressBarT.localScale = new Vector3(0, 1, 1);
		});
		// THE SAVED TASK STAYS AT 1 WHILE THE TASK RUNS. THE PIPE RISES FROM -1: IT IS PART WAY UP
		// AT 130 FRAMES AND AT 0.2 BY 265. BY THEN THE SOUND IS PLAYING AND THE BAR HAS PARTLY
		// FILLED.
		Host.Frames(130);
		Assert.Equal(1, PlayerPrefs.GetInt("Level 1", -1));
		Assert.InRange(t.FuelPipe.localPosition.y, -0.7f, -0.3f);
		Host.Frames(135);
		Assert.Equal(0.2f, t.FuelPipe.localPosition.y);
		Assert.True(t.FuelSound.isPlaying);
		Assert.InRange(t.FuelProgressBarT.localScale.x, 0.1f, 0.9f);
		// AFTER 20 MORE FRAMES THE FULL TEXT SHOWS AND THE SOUND STOPS. THE PIPE IS BACK AT -1 BY
		// 455 FRAMES. THE NEXT POINT OPENS AND THE TASK SHUTS ONLY AFTER THAT, BY 555.
		Host.Frames(20);
		Assert.True(t.FullText.activeSelf);
		Assert.False(t.FuelSound.isPlaying);
		Host.Frames(170);
		Assert.Equal(-1, t.FuelPipe.localPosition.y);
		Assert.False(t.NextTaskPoint.activeSelf);
		Host.Frames(100);
		Assert.True(t.NextTaskPoint.activeSelf);
		Assert.False(t.gameObject.activeSelf);
	}

	[Fact]
	public void RecoveryButtonWindsTheRopeAndMovesTheVehicleWhileHeldThenTheTaskEnds ()
	{
		// RUN ONCE LOADING, WHERE THE ROPE SHORTENS AND THE BROKEN CAR MOVES +Z, AND ONCE
		// UNLOADING, WHERE THE ROPE LENGTHENS AND THE CAR MOVES -Z.
		foreach (bool loading in new[] { true, false })
		{
			VeichleRecoveryTask t = null;
			Level l = LoadLevel(x =>
			{
				t = SavedTask<VeichleRecoveryTask>(x);
				(t.TaskID, t.MessageBox, t.Message, t.NextTaskPoint, t.ThisTaskPoint, t.CamScreenFade) = (1, x.Task.MessageBox, Obj("Pull It Out", x.Task.MessageBox.transform, 0, 0, 0, false), Obj("Task 2", null, 0, 0, 0, false), t.gameObject, x.Task.CamScreenFade);
				(t.Rope, t.NowPlay, t.ControlsCam, t.MainCamScript, t.ObjectsSaveLoad, t.Loading, t.Unloading) = (Obj("Rope", null, 0, 0, 40).transform, Add<AudioSource>("Winch Sound"), Cam, x.MainCam, x.SaveLoad, loading, !loading);
				(t.Veichle, t.RotationToFollow, t.PullPushButton) = (Obj("Broken Car", null, 0, 0, 60).transform, Obj("Hook", null, 0, 0, 60).transform, Button("Pull Push", null, 0, -3, false).gameObject);
				t.Veichle.gameObject.AddComponent<Rigidbody>();
				t.ColliderWheels = new[] { Obj("Wheel", t.Veichle).AddComponent<WheelCollider>() };
				t.VisualWheels = new[] { Obj("Wheel Mesh", t.Veichle).transform };
				Add<OnBoardTaskComp5>("On Board", t.Veichle).ConnectedTaskObj = t.gameObject;
			});
			// ON OPEN, THE TASK SHOWS ITS BUTTON AND MESSAGE, SETS THE WHEEL'S BRAKE TORQUE TO
			// 5000 AND POINTS THE CAMERA AT THE BROKEN CAR.
			Host.Frames(2);
			Assert.True(t.PullPushButton.activeSelf && t.Message.activeSelf);
			Assert.Equal(5000, t.ColliderWheels[0].brakeTorque);
			Assert.Same(t.Veichle, l.MainCam.target);
			// HOLDING THE BUTTON FOR THE TAP PLUS 5 STATIONARY FRAMES CHANGES THE ROPE'S Z SCALE
			// BY 0.5 FROM 1. IT GIVES THE CAR A SPEED OF 1 ALONG Z AND TURNS THE WHEEL MESH 12
			// DEGREES (348 = -12). THE ROPE AT Z 40 STILL POINTS +Z TOWARD THE HOOK AT Z 60.
			Tap(t.PullPushButton.GetComponent<Collider>());
			for (int i = 0; i < 5; i++)
			{
				Host.Frame(T(t.PullPushButton.GetComponent<Collider>(), TouchPhase.Stationary));
			}
			Near(new Vector3(1, 1, loading ? 0.5f : 1.5f), t.Rope.localScale);
			Near(new Vector3(0, 0, loading ? 1 : -1), t.Veichle.GetComponent<Rigidbody>().velocity);
			Near(loading ? 12 : 348, t.VisualWheels[0].localRotation.eulerAngles.x, 0.1f);
			Near(Vector3.forward, t.Rope.forward);
			// AFTER THE BUTTON IS RELEASED, THE ROPE KEEPS CHANGING FOR A FURTHER 0.1 OVER 5
			// FRAMES.
			Host.Frame(T(t.PullPushButton.GetComponent<Collider>(), TouchPhase.Ended));
			Host.Frames(5);
			Near(new Vector3(1, 1, loading ? 0.4f : 1.6f), t.Rope.localScale);
			// THE ON BOARD CHECK ON THE BROKEN CAR MEETING A taskcomp TRIGGER ENDS THE TASK. THE
			// BUTTON, MESSAGE AND TASK TURN OFF, THE NEXT POINT OPENS AND THE FILE IS SAVED.
			Enter(t.Veichle.Find("On Board"), "OnTriggerEnter", Tagged("taskcomp"));
			Assert.False(t.PullPushButton.activeSelf || t.Message.activeSelf || t.gameObject.activeSelf);
			Assert.True(t.NextTaskPoint.activeSelf && Saved());
		}
	}

	[Fact]
	public void TaskInfoHidesOnItsTapAndAMessageShowsForTwoSeconds ()
	{
		TaskStartInfo5 info = null;
		ShowMessage5 show = null;
		// A BARE SCENE WITH ONLY A CONTROLS CAMERA, THE INFO BUTTON AT THE ORIGIN, A SECOND BUTTON
		// AT X 3 AND AN INACTIVE MESSAGE SHOWER.
		Load(() =>
		{
			Ui();
			info = Button("Task Info", null, 0, 0).gameObject.AddComponent<TaskStartInfo5>();
			(info.ThisGameObject, info.ThisCollider, info.ControlsCam) = (info.gameObject, info.GetComponent<Collider>(), Cam);
			Button("Elsewhere", null, 3, 0);
			show = Add<ShowMessage5>("Show Message", null, false);
			(show.MessageBox, show.Message) = (Obj("Box", null, 0, 0, 0, false), Obj("Text", null, 0, 0, 0, false));
		});
		Host.Frame();
		// A TAP ON THE OTHER BUTTON LEAVES THE INFO UP. ONLY A TAP ON ITS OWN COLLIDER HIDES IT.
		Tap(Host.Find("Elsewhere")[0].GetComponent<Collider>());
		Assert.True(info.gameObject.activeSelf);
		Tap(info.ThisCollider);
		Assert.False(info.gameObject.activeSelf);
		// TURNING ON THE SHOWER SHOWS THE BOX AND THE TEXT AT ONCE. THEY ARE STILL UP AFTER 99
		// FRAMES AND BOTH GONE BY 101.
		show.gameObject.SetActive(true);
		Assert.True(show.MessageBox.activeSelf && show.Message.activeSelf);
		Host.Frames(99);
		Assert.True(show.Message.activeSelf);
		Host.Frames(2);
		Assert.False(show.MessageBox.activeSelf || show.Message.activeSelf);
	}
}
