using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

//BUILDS THE TESTS' SCENES THROUGH THE HOST AND TOUCHES THEM THROUGH THE CONTROLS CAMERA
public static class Scene
{
	/// <summary>
	/// TAPS AIM THROUGH Cam, SO Ui AND LoadLevel RESET IT FOR EACH SCENE; Cam AND L ARE SHARED,
	/// HENCE NO PARALLEL TESTS.
	/// </summary>
	public static Camera Cam;
	public static Level L;

	//A NEW RUN (ON path's PREFS IF GIVEN) WITH BUILD INDICES 0..29 ("Main Menu", "Level 1".., "Free Mode"); build MAKES THE ONE LOADED
	public static void Load (Action build, int index = 1, int width = 1280, int height = 720, string path = null)
	{
		// A NEW TEMP FOLDER PER RUN KEEPS PREFS AND SAVE FILES FROM LEAKING BETWEEN TESTS.
		Host.Reset(path ?? Directory.CreateTempSubdirectory("drivesim").FullName, width, height);
		for (int i = 0; i < 30; i++)
		{
			// ONLY index GETS build; ANY OTHER INDEX LOADS AN EMPTY SCENE.
			Host.AddScene(i == 0 ? "Main Menu" : i == 29 ? "Free Mode" : "Level " + i, i == index ? build : () => { });
		}
		Host.Load(index);
	}

	//THE EXAMPLE'S LEVEL; more ADDS TO IT BEFORE IT WAKES
	public static Level LoadLevel (Action<Level> more = null, int index = 1)
	{
		Load(() => { L = global::Level.Build(); Cam = L.ControlsCam; more?.Invoke(L); }, index);
		return L;
	}

	public static Camera Ui ()
	{
		return Cam = Obj("Controls Camera", null).AddComponent<Camera>();
	}

	public static GameObject Obj (string name, Component parent, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		return global::Level.Obj(name, parent?.transform, x, y, z, active);
	}

	public static Collider Button (string name, Component parent, float x, float y, bool active = true)
	{
		return global::Level.Button(name, parent?.transform, x, y, active);
	}

	public static T Add<T> (string name, Component parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, 0, 0, 0, active).AddComponent<T>();
	}

	public static Touch T (Component on, TouchPhase phase = TouchPhase.Began, int finger = 0, float dx = 0, float dy = 0)
	{
		return global::Level.Touch(Cam, on, phase, finger, dx, dy);
	}

	public static void Tap (Component on, int frames = 0)
	{
		// ONE Began FRAME, THEN frames MORE, SO Tap(x, 10) RUNS ELEVEN.
		Host.Frame(T(on));
		Host.Frames(frames);
	}

	//TAP PLAY ON THE START MENU AND LET THE CAR START
	public static void OpenTask (Level l)
	{
		// ONE FRAME WAKES THE START MENU; 110 FRAMES AFTER PLAY LET THE CAR DRIVE.
		Host.Frame();
		Tap(l.StartMenu.PlayButtonColl, 110);
	}

	public static void Near (float expected, float actual, float within = 0.01f)
	{
		Assert.InRange(actual, expected - within, expected + within);
	}

	public static void Near (Vector2 expected, Vector2 actual, float within = 0.01f)
	{
		// A Vector2 BECOMES Z 0.
		Near((Vector3)expected, (Vector3)actual, within);
	}

	public static void Near (Vector3 expected, Vector3 actual, float within = 0.01f)
	{
		// VECTORS COMPARE BY DISTANCE, NOT PER AXIS.
		Assert.True((expected - actual).magnitude <= within, "expected " + expected + ", got " + actual);
	}
}
