/*
 * DRIVES THE MAIN MENU, START MENU, PAUSE MENU, SETTINGS, LEVEL COMPLETE, SAVE/LOAD AND FREE-MODE
 * SCREENS OF BUILT SCENES AND CHECKS WHAT THEY WRITE TO PLAYERPREFS, WHICH BUILD INDEX ENDS UP
 * ACTIVE AND WHICH OBJECTS ARE SHOWN. EACH TEST STARTS A NEW RUN WITH Scene.Load OR
 * Scene.LoadLevel AND WIRES EXTRA PARTS INSIDE THE BUILD CALLBACK, SO THEY ALREADY EXIST WHEN THE
 * SCENE WAKES. IT THEN MOVES THE SCENE ON WITH TAPS AND COUNTED HOST FRAMES. MainMenu AND FreeMode
 * ARE SHARED BUILDERS: THE FIRST PUTS A MAIN MENU ON A FRESH CONTROLS CAMERA, THE SECOND TURNS THE
 * EXAMPLE LEVEL INTO FREE MODE. PREFS WRITTEN DURING A RUN ARE STILL THERE AFTER A LATER Host.Load
 * IN THE SAME RUN, AND SEVERAL TESTS DEPEND ON THAT.
 */
using System.IO;

//JOBS 1 TO 8: MENUS AND FLOW
public class MenuTests
{
	/// <summary>
	/// BUILDS A MAIN MENU ON A NEW CONTROLS CAMERA. Ui ALSO STORES THAT CAMERA IN Scene.Cam, AND
	/// Tap AIMS ITS TOUCHES THROUGH IT. fresh IS THE TEXTURE THE CONTINUE BUTTON IS EXPECTED TO
	/// SHOW WHEN A RESTART IS FLAGGED.
	/// </summary>
	static MainMenu5 MainMenu (Texture fresh)
	{
		Camera cam = Ui();
		MainMenu5 m = cam.gameObject.AddComponent<MainMenu5>();
		m.MainCam = cam;
		m.MainCamT = cam.transform;
		string[] names = { "Settings", "Continue", "Play", "Facebook", "Twitter", "Rate", "Quit" };
		// SEVEN BUTTONS IN A ROW, 1.5 APART, STARTING AT X = -4.5. BUTTON i SITS AT -4.5 + 1.5i,
		// SO SETTINGS IS AT -4.5, PLAY AT -1.5 AND QUIT AT 4.5. THE TUPLE BELOW HANDS THEM OUT IN
		// names ORDER.
		Collider[] b = names.Select((n, i) => Button(n, null, -4.5f + i * 1.5f, 0)).ToArray();
		(m.SettingsButtColl, m.ContinueButtColl, m.PlayButtColl, m.FacebookButtColl, m.TwitterButtColl, m.RateButtColl, m.QuitButtColl) = (b[0], b[1], b[2], b[3], b[4], b[5], b[6]);
		// BACK SITS AT X = 20, THE SAME X AS SettingsMenuPosObj, WHICH IS WHERE THE CAMERA IS
		// EXPECTED TO BE WHEN BACK IS TAPPED. ONLY THE FIRST THREE BUTTONS AND BACK GET AN
		// ANIMATION HANDED TO THE MENU.
		m.BackButtColl = Button("Back", null, 20, 0);
		(m.SettingsButtAnimation, m.ContinueButtAnimation, m.PlayButtAnimation, m.BackButtAnimation) = (b[0].GetComponent<Animation>(), b[1].GetComponent<Animation>(), b[2].GetComponent<Animation>(), m.BackButtColl.GetComponent<Animation>());
		m.ButtonSound = Add<AudioSource>("Sound");
		m.ContButtNewTexure = fresh;
		// THE LOADING SIGN STARTS INACTIVE. THE TEST EXPECTS IT TO TURN ON ONLY WHEN CONTINUE
		// REALLY LOADS A LEVEL.
		m.LoadLevelSign = Obj("Loading", null, 0, 0, 0, false);
		m.SettingsMenuPosObj = Obj("Settings Pos", null, 20).transform;
		m.MainMenuPosObj = Obj("Main Pos", null).transform;
		return m;
	}

	[Fact]
	public void MainMenuContinuesOnlyASavedLevelAndMovesBetweenScreens ()
	{
		var fresh = new Texture();
		MainMenu5 m = null;
		// Restart IS SET INSIDE THE BUILD CALLBACK, SO IT IS ALREADY IN THE PREFS WHEN THE MENU
		// WAKES. INDEX 0 IS THE MAIN MENU SCENE IN Scene.Load.
		Load(() => { PlayerPrefs.SetInt("Restart", 1); m = MainMenu(fresh); }, 0);
		Host.Frame();
		// ONE FRAME IS ENOUGH FOR THE MENU TO CLEAR THE RESTART FLAG AND PUT fresh ON THE CONTINUE
		// BUTTON.
		Assert.Equal(0, PlayerPrefs.GetInt("Restart", 1));
		Assert.Same(fresh, m.ContinueButtColl.GetComponent<Renderer>().material.mainTexture);
		// NO SavedLevel EXISTS YET, SO CONTINUE LEAVES SCENE 0 ACTIVE AND THE SIGN OFF, EVEN AFTER
		// 5 EXTRA FRAMES.
		Tap(m.ContinueButtColl, 5);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.False(m.LoadLevelSign.activeSelf);

		// TEN FRAMES AFTER THE TAP THE CAMERA HAS MOVED FROM X 0 TO ABOUT X 2, PART OF THE WAY TO
		// THE SETTINGS SPOT AT X 20. THIS PINS DOWN HOW FAST THE CAMERA MOVES.
		Tap(m.SettingsButtColl, 10);
		Near(2, m.MainCamT.position.x);
		// PLAY IS TAPPED WHILE THE SETTINGS SCREEN IS UP. AFTER 100 FRAMES THE CAMERA HAS REACHED
		// THE SETTINGS SPOT AND NO LEVEL HAS LOADED, SO PLAY DOES NOTHING THERE.
		Tap(m.PlayButtColl, 100);
		Near(m.SettingsMenuPosObj.position, m.MainCamT.position);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		// BACK RETURNS THE CAMERA TO MainMenuPosObj AT THE ORIGIN.
		Tap(m.BackButtColl, 105);
		Near(m.MainMenuPosObj.position, m.MainCamT.position);

		// THESE TAPS RUN NO EXTRA FRAMES, SO EACH ACTION MUST HAPPEN IN THE TAP'S OWN FRAME.
		// FACEBOOK, TWITTER AND RATE EACH LOG ONE URL OPEN, AND QUIT LOGS A QUIT.
		foreach (Collider b in new[] { m.FacebookButtColl, m.TwitterButtColl, m.RateButtColl, m.QuitButtColl })
		{
			Tap(b);
		}
		Assert.Equal(3, Host.Log.Count(e => e.StartsWith("OpenURL https://")));
		Assert.Contains("Quit", Host.Log);
		// PLAY FROM THE MAIN SCREEN LOADS BUILD INDEX 29, WHICH Scene.Load NAMES FREE MODE.
		Tap(m.PlayButtColl, 1);
		Assert.Equal(29, SceneManager.GetActiveScene().buildIndex);

		// Host.Load(0) RELOADS THE MAIN MENU SCENE, AND ITS BUILD CALLBACK ASSIGNS m AGAIN. WITH
		// SavedLevel SET TO 5, CONTINUE NOW SHOWS THE SIGN AND LOADS BUILD INDEX 5.
		PlayerPrefs.SetInt("SavedLevel", 5);
		Host.Load(0);
		Tap(m.ContinueButtColl, 1);
		Assert.True(m.LoadLevelSign.activeSelf);
		Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void SettingsHideTheTaskControlsAndBringBackTheChosenSteering ()
	{
		Level l = LoadLevel();
		OpenTask(l);
		// PAUSE, THEN SETTINGS FROM THE PAUSE MENU. THE PEDALS AND STEERING CONTROL ARE HIDDEN
		// WHILE SETTINGS IS OPEN, AND TICK 0 IS ON FOR THE STARTING STEERING.
		Tap(l.PauseButton);
		Tap(l.PauseMenu.SettingsMenuButtColl, 1);
		Assert.True(l.Settings.gameObject.activeSelf);
		Assert.False(l.Task.PedalsObject.activeSelf);
		Assert.False(l.SteerControls[0].activeSelf);
		Assert.True(l.Settings.AllTickMarks[0].activeSelf);

		// COLLIDER 1 PICKS STEERING 1. IT IS SAVED AS SteerID, AND THE TICK MOVES FROM 0 TO 1.
		Tap(l.Settings.AllColliders[1], 1);
		Assert.Equal(1, PlayerPrefs.GetInt("SteerID", 0));
		Assert.True(l.Settings.AllTickMarks[1].activeSelf);
		Assert.False(l.Settings.AllTickMarks[0].activeSelf);
		// COLLIDER 3 TOGGLES SOUND. THE FIRST TAP SETS THE LISTENER VOLUME TO 0 AND SHOWS ITS
		// TICK. THE SECOND TAP SETS THE VOLUME BACK TO 1 AND CLEARS THE TICK.
		Tap(l.Settings.AllColliders[3], 1);
		Assert.Equal(0, AudioListener.volume);
		Assert.True(l.Settings.AllTickMarks[3].activeSelf);
		Tap(l.Settings.AllColliders[3], 1);
		Assert.Equal(1, AudioListener.volume);
		Assert.False(l.Settings.AllTickMarks[3].activeSelf);

		// COLLIDER 4 CLOSES SETTINGS AND RETURNS TO THE STILL-OPEN PAUSE MENU. IT SHOWS THE PEDALS
		// AGAIN WITH STEERING CONTROL 1 IN PLACE OF 0.
		Tap(l.Settings.AllColliders[4], 2);
		Assert.False(l.Settings.gameObject.activeSelf);
		Assert.True(l.PauseMenu.gameObject.activeSelf);
		Assert.True(l.Task.PedalsObject.activeSelf);
		Assert.True(l.SteerControls[1].activeSelf);
		Assert.False(l.SteerControls[0].activeSelf);
		// A BEGAN TOUCH AND THEN A STATIONARY TOUCH ON THE RIGHT STEER BUTTON MUST GIVE WHEEL 0 A
		// POSITIVE ANGLE. THIS SHOWS THAT STEERING 1 REALLY DRIVES THE WHEELS.
		Host.Frame(T(l.SteerButtons.rightbuttoncoll));
		Host.Frame(T(l.SteerButtons.rightbuttoncoll, TouchPhase.Stationary));
		Assert.True(l.Wheels[0].steerAngle > 0);
	}

	[Fact]
	public void LevelStartsAtTaskZeroOrResumesTheSavedTaskWithItsPoses ()
	{
		// A SECOND, INACTIVE TASK IS ADDED SO THAT A SAVED TASK OF 1 HAS SOMETHING TO OPEN. THE
		// PLAY ANIMATION IS SET TO 0.5, AND THE TIMING BELOW DEPENDS ON IT: THE TASK IS STILL SHUT
		// 10 FRAMES AFTER THE TAP AND OPEN 20 FRAMES LATER.
		LoadLevel(x =>
		{
			x.Organizer.AllTasks = new[] { x.Task.gameObject, Obj("Task 1", null, 0, 0, 0, false) };
			x.StartMenu.PlayButtonAnimation.clip.length = 0.5f;
		});
		Host.Frame();
		// WITH NOTHING SAVED, THE LEVEL WRITES TASK 0 UNDER THE KEY Level 1 AND SHOWS ITS START
		// MENU.
		Assert.Equal(0, PlayerPrefs.GetInt("Level 1", -1));
		Assert.True(L.StartMenu.gameObject.activeSelf);
		Tap(L.StartMenu.PlayButtonColl, 10);
		Assert.False(L.Task.gameObject.activeSelf);
		Host.Frames(20);
		Assert.True(L.Task.gameObject.activeSelf);
		Assert.False(L.StartMenu.gameObject.activeSelf);

		// THE CAR IS MOVED TO (5, 0, 60) AND KEY A IS PRESSED. THE LAST PART OF THIS TEST EXPECTS
		// THIS POSE BACK, SO KEY A SAVES IT.
		L.Car.transform.position = new Vector3(5, 0, 60);
		Host.Frame(null, new[] { KeyCode.A });
		// 20 IS THE VALUE LEVEL COMPLETE WRITES, AS A LATER TEST SHOWS. LOADING A LEVEL SAVED AT
		// 20 STARTS OVER: THE START MENU SHOWS, THE KEY IS RESET TO 0, AND THE CAR GOES TO ITS
		// START POSE (0, 0, 50) INSTEAD OF THE SAVED ONE.
		PlayerPrefs.SetInt("Level 1", 20);
		Host.Load(1);
		Host.Frame();
		Assert.True(L.StartMenu.gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Level 1", -1));
		Near(new Vector3(0, 0, 50), L.Car.transform.position);

		// A SAVED TASK OF 1 SKIPS THE START MENU, OPENS AllTasks[1] AND PUTS THE CAR BACK AT THE
		// (5, 0, 60) SAVED WITH KEY A.
		PlayerPrefs.SetInt("Level 1", 1);
		Host.Load(1);
		Host.Frame();
		Assert.False(L.StartMenu.gameObject.activeSelf);
		Assert.True(L.Organizer.AllTasks[1].activeSelf);
		Near(new Vector3(5, 0, 60), L.Car.transform.position);
	}

	[Fact]
	public void PauseStopsTheCarAndItsButtonsGoHomeRestartOrToFreeMode ()
	{
		Level l = LoadLevel();
		OpenTask(l);
		// PAUSING OPENS THE PAUSE MENU, HIDES THE AI CARS AND THE PAUSE BUTTON, AND STOPS THE CAR.
		// IT ALSO MOVES THE TASK MESSAGE UNDER THE PAUSE MENU, PLACED AT TaskInfoMsgPos.
		Tap(l.PauseButton, 1);
		Assert.True(l.PauseMenu.gameObject.activeSelf);
		Assert.False(l.AICars.activeSelf);
		Assert.False(l.PauseButton.gameObject.activeSelf);
		Assert.True(l.Car.StopOperating);
		Assert.Same(l.PauseMenu.transform, l.Task.Message.transform.parent);
		Near(l.PauseButton.TaskInfoMsgPos.position, l.Task.Message.transform.position);
		// CLOSE BRINGS BACK THE PAUSE BUTTON AND THE AI CARS AND CLEARS menuopen AT ONCE. THE CAR
		// IS ONLY EXPECTED TO DRIVE AGAIN 55 FRAMES LATER.
		Tap(l.PauseMenu.CloseButtColl, 1);
		Assert.True(l.PauseButton.gameObject.activeSelf);
		Assert.True(l.AICars.activeSelf);
		Assert.False(MainCamera5.menuopen);
		Host.Frames(55);
		Assert.False(l.Car.StopOperating);

		// EACH BUTTON IS TRIED ON A FRESH LEVEL, SO L IS REPLACED EACH TIME WHILE l STAYS THE
		// FIRST LEVEL. EVERY CHOICE STORES 1 AS SavedLevel, THEN LOADS SCENE 0 (MAIN MENU), 1
		// (THIS LEVEL) OR 29 (FREE MODE).
		foreach (var (button, scene) in new[] { ("Home", 0), ("Restart", 1), ("Free Mode", 29) })
		{
			OpenTask(LoadLevel());
			Tap(L.PauseButton);
			Tap(L.PauseMenu.ThisMenu.transform.Find(button).GetComponent<Collider>(), 1);
			Assert.Equal(1, PlayerPrefs.GetInt("SavedLevel", -1));
			Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
		}
		// CHECKS THAT THE RELOADS REPLACED L, SO THE LOOP TESTED NEW LEVELS AND NOT THE FIRST ONE
		// AGAIN.
		Assert.NotSame(l, L);
	}

	[Fact]
	public void LevelCompleteRecordsProgressAndLoadsTheNextLevelHomeOrFreeMode ()
	{
		LoadLevel();
		// TURNING ON THE LEVEL COMPLETE SCREEN IS ENOUGH TO RECORD PROGRESS. IT WRITES 20 FOR
		// LEVEL 1, SETS ITS DoneOnce FLAG, WRITES TASK 0 FOR LEVEL 2, STORES 2 AS SavedLevel AND
		// MARKS A MENU AS OPEN.
		L.LevelComplete.gameObject.SetActive(true);
		Assert.Equal(20, PlayerPrefs.GetInt("Level 1", -1));
		Assert.Equal(1, PlayerPrefs.GetInt("Level 1DoneOnce", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("Level 2", -1));
		Assert.Equal(2, PlayerPrefs.GetInt("SavedLevel", -1));
		Assert.True(MainCamera5.menuopen);
		Tap(L.LevelComplete.NextLevButtColl, 1);
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);

		// ON THE LAST LEVEL, SavedLevel BECOMES 29 AND NEXT LEVEL LOADS FREE MODE. ON ANY OTHER
		// LEVEL, SavedLevel BECOMES 2. A Level 2 VALUE OF 20 SET BEFORE THE SCENE WAKES IS
		// EXPECTED TO STAY 20, SO COMPLETION DOES NOT RESET A LEVEL THAT IS ALREADY DONE.
		foreach (var (last, button, scene) in new[] { (true, "Next Level", 29), (false, "Home", 0), (false, "Free Mode", 29) })
		{
			LoadLevel(x => { x.LevelComplete.LastLevel = last; PlayerPrefs.SetInt("Level 2", 20); });
			L.LevelComplete.gameObject.SetActive(true);
			Assert.Equal(last ? 29 : 2, PlayerPrefs.GetInt("SavedLevel", -1));
			Assert.Equal(20, PlayerPrefs.GetInt("Level 2", -1));
			Tap(L.LevelComplete.transform.Find(button).GetComponent<Collider>(), 1);
			Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
		}
	}

	[Fact]
	public void ProgressSavedInOneRunIsContinuedInTheNext ()
	{
		LoadLevel();
		L.LevelComplete.gameObject.SetActive(true);
		MainMenu5 m = null;
		// path REUSES THE FINISHED RUN'S PERSISTENT DATA PATH, SO THE NEW RUN'S MAIN MENU READS
		// THE SavedLevel 2 THAT LEVEL COMPLETE WROTE, AND CONTINUE LOADS SCENE 2.
		Load(() => m = MainMenu(new Texture()), 0, path: Application.persistentDataPath);
		Host.Frame();
		Tap(m.ContinueButtColl, 1);
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void SavedPosesComeBackWithTheirParentsAndABadFileChangesNothing ()
	{
		SaveLoadJava5 s = null;
		SaveLoadPP5 pp = null;
		Transform a = null, b = null;
		// NO LEVEL IS BUILT. SCENE 1 HOLDS ONLY A FILE SAVER WITH TWO PARENTS AND TWO OBJECTS: A
		// HAS NO PARENT AND SITS AT (1, 2, 3), B SITS UNDER PARENT 1 WITH AN X OF 1. THERE IS ALSO
		// A PREFS SAVER FOR A ALONE.
		Load(() =>
		{
			s = Add<SaveLoadJava5>("Save");
			s.AllParents = new[] { Obj("Parent 0", null).transform, Obj("Parent 1", null, 10).transform };
			a = Obj("A", null, 1, 2, 3).transform;
			b = Obj("B", s.AllParents[1], 1).transform;
			s.AllObjects = new[] { a, b };
			pp = Add<SaveLoadPP5>("Prefs Save");
			pp.AllObjects = new[] { a };
		});
		// KEY B LOADS. WITH NOTHING SAVED YET, A IS EXPECTED TO STAY AT (1, 2, 3).
		Host.Frame(null, new[] { KeyCode.B });
		Near(new Vector3(1, 2, 3), a.position);

		a.eulerAngles = new Vector3(0, 90, 0);
		// KEY A WRITES THE FILE AND pp.Save WRITES THE PREFS. THEN A'S POSE AND B'S PARENT ARE
		// CHANGED, SO THE NEXT LOAD HAS SOMETHING TO UNDO.
		Host.Frame(null, new[] { KeyCode.A });
		pp.Save();
		a.position = new Vector3(9, 9, 9);
		a.eulerAngles = Vector3.zero;
		b.parent = s.AllParents[0];
		// B GOES BACK UNDER PARENT 1 AT (11, 0, 0), WHICH IS PARENT 1'S X OF 10 PLUS B'S 1. A GETS
		// ITS POSITION AND 90 DEGREE TURN BACK AND STAYS WITHOUT A PARENT.
		Host.Frame(null, new[] { KeyCode.B });
		Near(new Vector3(1, 2, 3), a.position);
		Near(90, a.eulerAngles.y);
		Assert.Null(a.parent);
		Assert.Same(s.AllParents[1], b.parent);
		Near(new Vector3(11, 0, 0), b.position);

		// A FILE THAT CANNOT BE READ LEAVES A WHERE IT IS WHEN LOADED. THE PREFS KEYS STILL HOLD
		// A'S SAVED Z OF 3 AND Y ROTATION OF 90.
		File.WriteAllText(Application.persistentDataPath + "/Level 1.dat", "{ broken");
		a.position = Vector3.zero;
		Host.Frame(null, new[] { KeyCode.B });
		Near(Vector3.zero, a.position);
		Assert.Equal(3, PlayerPrefs.GetFloat("L1O0PZ", 0));
		Near(90, PlayerPrefs.GetFloat("L1O0RY", 0));
	}

	//THE EXAMPLE'S LEVEL TURNED INTO FREE MODE: NO TASKS, THE FREE-MODE ORGANIZER, ITS TUTORIAL AND THE CAR'S POSITION CHECK
	static TaskOrganizerFreeMode5 FreeMode (Level x)
	{
		// THE LEVEL'S TASK ORGANIZER IS SWITCHED OFF. THE FREE-MODE ORGANIZER TAKES OVER THE SAME
		// CAR, PAUSE BUTTON, PEDALS, STEER CONTROLS AND WHEELS.
		x.Organizer.gameObject.SetActive(false);
		var o = Add<TaskOrganizerFreeMode5>("Free Mode Organizer");
		(o.PlayerCar, o.PlayerCarScript, o.PauseMenuButtScript, o.PedalsObject, o.SteerControls, o.WheelsForSteer) = (x.Car.transform, x.Car, x.PauseButton, x.Task.PedalsObject, x.SteerControls, x.Task.WheelsForSteer);
		var t = Add<TutorialMenu5>("Tutorial", Cam, false);
		(t.ControlsCam, t.TaskOrganizerScript, t.NextScreenButtColl, t.ButtonSound) = (Cam, o, Button("Next", t, 0, -3), Add<AudioSource>("Tutorial Sound", t));
		// FOUR TUTORIAL SCREENS, WITH ONLY SCREEN 0 ACTIVE. THE TUTORIAL ITSELF STARTS INACTIVE
		// AND IS HANDED TO THE ORGANIZER, WHICH DECIDES WHETHER TO SHOW IT.
		t.AllScreens = Enumerable.Range(0, 4).Select(i => Obj("Screen " + i, t, 0, 0, 0, i == 0)).ToArray();
		t.NextScreenButtAnim = t.NextScreenButtColl.GetComponent<Animation>();
		o.Tutorialmenu = t.gameObject;
		// SETTINGS, THE PAUSE MENU AND THE PAUSE BUTTON ARE ALL SET TO FREE MODE. THE PAUSE BUTTON
		// IS TURNED ON FROM THE START, BECAUSE NO START MENU TAP HAPPENS HERE TO SHOW IT.
		x.Settings.FreeMode = x.PauseMenu.FreeMode = x.PauseButton.FreeMode = true;
		x.Settings.TaskOrganizerFreeModeScript = o;
		x.PauseButton.gameObject.SetActive(true);
		// THE POSITION CHECK GOES ON THE CAR. THE PAUSE MENU SHARES ITS INACTIVE TRIGGER PARENT
		// AND GETS THE CHECK AS SavePosition; THE HOME TEST BELOW SHOWS THIS SAVES THE CAR'S POSE.
		var p = x.Car.gameObject.AddComponent<PosCheck_ModeMenuTrig5>();
		(p.PlayerCar, p.AllPosCheckTriggers) = (x.Car.transform, Obj("Pos Checks", null, 0, 0, 0, false));
		(x.PauseMenu.AllPosCheckTriggers, x.PauseMenu.SavePosition) = (p.AllPosCheckTriggers, p);
		return o;
	}

	[Fact]
	public void FreeModePutsTheCarAtItsSavedPoseShowsTheTutorialOnceThenStartsTheGame ()
	{
		TaskOrganizerFreeMode5 o = null;
		// WHEEL 0 IS UNTAGGED SO THE TEST CAN SEE THE TAG THE GAME SETS WHEN IT STARTS. WITH NO
		// SAVED POSE, THE CAR IS ALREADY AT (59, -2.5, -118), FACING 180, BEFORE ANY FRAME RUNS.
		LoadLevel(x => { o = FreeMode(x); x.Wheels[0].tag = "Untagged"; }, 29);
		Near(new Vector3(59, -2.5f, -118), L.Car.transform.position);
		Near(180, L.Car.transform.eulerAngles.y);
		// ON THE FIRST RUN DoneOnce IS NOT SET, SO AFTER ONE FRAME THE TUTORIAL IS SHOWN AND THE
		// PEDALS STAY HIDDEN.
		Host.Frame();
		TutorialMenu5 t = o.Tutorialmenu.GetComponent<TutorialMenu5>();
		Assert.True(t.gameObject.activeSelf);
		Assert.False(L.Task.PedalsObject.activeSelf);
		// EACH NEXT TAP MOVES ON ONE SCREEN. THE FOURTH TAP, MADE ON THE LAST SCREEN, CLOSES THE
		// TUTORIAL, SHOWS THE CONTROLS AND TAGS WHEEL 0 AS 30. BY 110 FRAMES LATER THE CAR CAN
		// DRIVE.
		for (int i = 1; i < 4; i++)
		{
			Tap(t.NextScreenButtColl, 1);
			Assert.True(t.AllScreens[i].activeSelf);
			Assert.False(t.AllScreens[i - 1].activeSelf);
		}
		Tap(t.NextScreenButtColl, 1);
		Assert.False(t.gameObject.activeSelf);
		Assert.True(L.Task.PedalsObject.activeSelf);
		Assert.True(L.SteerControls[0].activeSelf);
		Assert.Equal("30", L.Wheels[0].tag);
		Host.Frames(110);
		Assert.False(L.Car.StopOperating);

		// THE RESTART FLAG WINS OVER THE SAVED X OF 10. THE CAR GOES TO THE START POSE (0, 0, 50)
		// AND THE FLAG IS CLEARED. THE TUTORIAL, ALREADY FINISHED ONCE, STAYS SHUT.
		PlayerPrefs.SetInt("Restart", 1);
		PlayerPrefs.SetFloat("Free ModePosX", 10);
		Host.Load(29);
		Near(new Vector3(0, 0, 50), L.Car.transform.position);
		Assert.Equal(0, PlayerPrefs.GetInt("Restart", 1));
		Host.Frame();
		Assert.False(o.Tutorialmenu.activeSelf);
		Assert.True(L.Task.PedalsObject.activeSelf);
		// WITHOUT THE FLAG, THE SAVED X OF 10 REPLACES 59. ONLY X WAS SAVED, SO Y AND Z STAY AT
		// -2.5 AND -118.
		Host.Load(29);
		Near(new Vector3(10, -2.5f, -118), L.Car.transform.position);
	}

	[Fact]
	public void FreeModePauseSavesTheCarPoseOnHomeAndMarksARestart ()
	{
		// DoneOnce IS SET BEFORE THE SCENE WAKES, SO NO TUTORIAL OPENS AND THE PAUSE BUTTON CAN BE
		// USED STRAIGHT AWAY.
		LoadLevel(x => { FreeMode(x); PlayerPrefs.SetInt("Free ModeDoneOnce", 1); }, 29);
		Host.Frame();
		Tap(L.PauseButton, 1);
		// IN FREE MODE THE PAUSE MENU HIDES ITS OWN FREE MODE BUTTON.
		Assert.False(L.PauseMenu.freeModeButt.activeSelf);
		// SETTINGS WORKS AS IT DOES IN A LEVEL. AFTER IT CLOSES, THE CAR STAYS STOPPED, BECAUSE
		// THE PAUSE MENU UNDER IT IS STILL OPEN.
		Tap(L.PauseMenu.SettingsMenuButtColl, 1);
		Assert.False(L.Task.PedalsObject.activeSelf || L.SteerControls[0].activeSelf);
		Tap(L.Settings.AllColliders[1], 1);
		Tap(L.Settings.AllColliders[4], 2);
		Assert.True(L.Task.PedalsObject.activeSelf && L.SteerControls[1].activeSelf);
		Assert.True(L.Car.StopOperating);
		// HOME SAVES THE CAR'S POSE (Z = 4 HERE), STORES 29 AS SavedLevel, LEAVES THE RESTART FLAG
		// AT 0 AND LOADS THE MAIN MENU.
		L.Car.transform.position = new Vector3(3, 0, 4);
		Tap(L.PauseMenu.HomeButtColl, 1);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal(29, PlayerPrefs.GetInt("SavedLevel", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("Restart", 1));
		Assert.Equal(4, PlayerPrefs.GetFloat("Free ModePosZ", 0));

		Host.Load(29);
		Host.Frame();
		Tap(L.PauseButton);
		// RESTART RELOADS FREE MODE AT THE START POSE AND LEAVES THE FLAG AT 0, THE SAME RESULT AS
		// THE Restart = 1 LOAD IN THE PREVIOUS TEST.
		Tap(L.PauseMenu.RestartButtColl, 1);
		Assert.Equal(29, SceneManager.GetActiveScene().buildIndex);
		Near(new Vector3(0, 0, 50), L.Car.transform.position);
		Assert.Equal(0, PlayerPrefs.GetInt("Restart", 1));
	}

	[Fact]
	public void ModeTriggerShowsItsLevelsMenuWhereOnlyUnlockedLevelsLoad ()
	{
		ModeMenu5 menu = null;
		ModeMenuButton5 button = null;
		Texture[] textures = { new Texture(), new Texture() };
		// FREE MODE WITH LEVEL 1 SAVED AT 20 AND LEVEL 2 AT 0. THERE IS A HIDDEN MODE BUTTON WHOSE
		// SECOND MODE MENU IS menu. THAT MENU HOLDS THREE LEVEL BUTTONS AT X -2, 0 AND 2 (i * 2 -
		// 4), EACH WITH HIDDEN DONE AND LOCKED LOGOS.
		LoadLevel(x =>
		{
			FreeMode(x);
			PlayerPrefs.SetInt("Free ModeDoneOnce", 1);
			PlayerPrefs.SetInt("Level 1", 20);
			PlayerPrefs.SetInt("Level 2", 0);
			button = Button("Mode Button", null, 6, 3, false).gameObject.AddComponent<ModeMenuButton5>();
			(button.PlayerCarScript, button.ThisCollider, button.ControlsCam) = (x.Car, button.GetComponent<Collider>(), Cam);
			button.ThisAnimation = button.GetComponent<Animation>();
			menu = Add<ModeMenu5>("Mode Menu 1", null, false);
			button.AllModeMenus = new[] { Obj("Mode Menu 0", null, 0, 0, 0, false), menu.gameObject };
			PosCheck_ModeMenuTrig5 p = x.Car.GetComponent<PosCheck_ModeMenuTrig5>();
			(p.ModeMenuButt, p.ModeMenuButtRend, p.ButtonTextures) = (button.gameObject, button.GetComponent<Renderer>(), textures);
			menu.AllLevels = Enumerable.Range(1, 3).Select(i => Button("Level " + i, menu, i * 2 - 4, 0).gameObject).ToArray();
			menu.CompletedLogos = menu.AllLevels.Select(g => Obj("Done", g.transform, 0, 0, 0, false)).ToArray();
			menu.LockedLogos = menu.AllLevels.Select(g => Obj("Locked", g.transform, 0, 0, 0, false)).ToArray();
			(menu.PlayerCarScript, menu.ProgressText, menu.ThisModeMenu, menu.ModeMenuButt, menu.controlscam) = (x.Car, Add<TextMesh>("Progress", menu), menu.gameObject, button.gameObject, Cam);
			menu.CloseButtColl = Button("Close", menu, 0, 3);
			menu.CloseButtAnimation = menu.CloseButtColl.GetComponent<Animation>();
			(menu.AudioSound, menu.AllPosCheckTriggers, menu.SavePosition) = (Add<AudioSource>("Menu Sound", menu), p.AllPosCheckTriggers, p);
		}, 29);
		// THE TRIGGER IS NAMED 1 AND TAGGED modetrigger. ENTERING IT SHOWS THE MODE BUTTON WITH
		// TEXTURE 1 AND COPIES THE NAME 1 INTO THE BUTTON'S TAG. LEAVING IT HIDES THE BUTTON.
		Host.Frames(110);
		Collider trigger = Button("1", null, 0, 0).gameObject.GetComponent<Collider>();
		trigger.tag = "modetrigger";
		L.Car.SendMessage("OnTriggerEnter", trigger);
		Assert.True(button.gameObject.activeSelf);
		Assert.Same(textures[1], button.GetComponent<Renderer>().material.mainTexture);
		Assert.Equal("1", button.tag);
		L.Car.SendMessage("OnTriggerExit", trigger);
		Assert.False(button.gameObject.activeSelf);
		// THE CAR RE-ENTERS AND THE TRIGGER IS THEN SWITCHED OFF WITH NO EXIT SENT, SO THE BUTTON
		// STAYS UP FOR THE TAP BELOW.
		L.Car.SendMessage("OnTriggerEnter", trigger);
		trigger.gameObject.SetActive(false);

		// THE TAP OPENS MODE MENU 1 (AllModeMenus[1]), HIDES THE BUTTON AND STOPS THE CAR. LEVELS
		// WITH A SAVED VALUE (1 AT 20, 2 AT 0) ARE TAGGED UNLOCKED, AND LEVEL 3, WITH NO VALUE, IS
		// LOCKED. ONLY LEVEL 1, AT 20, SHOWS AS DONE, WHICH GIVES "1 / 3".
		Tap(button.ThisCollider, 1);
		Assert.True(menu.gameObject.activeSelf);
		Assert.False(button.gameObject.activeSelf);
		Assert.Equal(new[] { "unlocked", "unlocked", "locked" }, menu.AllLevels.Select(g => g.tag));
		Assert.Equal(new[] { true, false, false }, menu.CompletedLogos.Select(g => g.activeSelf));
		Assert.Equal(new[] { false, false, true }, menu.LockedLogos.Select(g => g.activeSelf));
		Assert.Equal("Progress : 1 / 3", menu.ProgressText.text);
		Assert.True(L.Car.StopOperating);
		// TAPPING THE LOCKED LEVEL 3 LOADS NOTHING. CLOSE HIDES THE MENU AND BRINGS THE MODE
		// BUTTON BACK.
		Tap(menu.AllLevels[2].GetComponent<Collider>(), 5);
		Assert.Equal(29, SceneManager.GetActiveScene().buildIndex);
		Tap(menu.CloseButtColl, 1);
		Assert.True(button.gameObject.activeSelf);
		Assert.False(menu.gameObject.activeSelf);

		// A carposcheck TRIGGER WITH A CHILD POSE AT X 7. AFTER THE CAR LEAVES IT, TAPPING LEVEL 2
		// SAVES THE CAR'S OWN X. WHILE THE CAR IS INSIDE IT, THE TAP SAVES THE CHILD'S X OF 7 AS
		// THE FREE-MODE POSE, AND ONE FRAME LATER SCENE 2 IS LOADED.
		Tap(button.ThisCollider, 1);
		Collider spot = Obj("Spot", null, 0, 0, 50).AddComponent<Collider>();
		spot.tag = "carposcheck";
		Obj("Spot Pose", spot, 7, 0, 8);
		L.Car.SendMessage("OnTriggerEnter", spot);
		L.Car.SendMessage("OnTriggerExit", spot);
		Tap(menu.AllLevels[1].GetComponent<Collider>());
		Assert.Equal(L.Car.transform.position.x, PlayerPrefs.GetFloat("Free ModePosX", 0));
		L.Car.SendMessage("OnTriggerEnter", spot);
		Tap(menu.AllLevels[1].GetComponent<Collider>(), 1);
		Assert.Equal(7, PlayerPrefs.GetFloat("Free ModePosX", 0));
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
	}
}
