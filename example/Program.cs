/*
 * Plays one scripted session of Level 1 against the stub host: it registers two scenes, loads the
 * level, taps Play, holds the gas pedal, turns the steering wheel and fakes the car reaching its
 * spot. After each step it prints the state the scripts left behind. Every step is one Host.Frame
 * or a run of them, and each touch is built from a control's position by Level.Touch.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

//THE UNITY PLAYER'S PART: LOAD THE LEVEL, SEND ITS FRAMES AND TOUCHES, PRINT WHAT THE SCRIPTS DID

public static class Program
{
	public static void Main ()
	{
		// Deleting the data folder first keeps prefs from an earlier run out of the final print.
		string data = Path.Combine(Path.GetTempPath(), "drivesimulator-example");
		if (Directory.Exists(data))
		{
			Directory.Delete(data, true);
		}
		Host.Reset(data, 1280, 720);
		Level level = null;
		Host.AddScene("Main Menu", () => { });
		// Index 0 is the main menu, so Load(1) builds Level 1 and fills level.
		Host.AddScene("Level 1", () => level = Level.Build());
		Host.Load(1);
		Host.Frame();
		Console.WriteLine("level loaded: " + SceneManager.GetActiveScene().name + ", start menu shown: " + level.StartMenu.gameObject.activeSelf);

		Host.Frame(Level.Touch(level.ControlsCam, level.StartMenu.PlayButtonColl));
		// 110 frames of 0.02 s give 2.2 s of game time for anything that waits after Play.
		Host.Frames(110);
		Console.WriteLine("tap Play: task 0 open: " + level.Task.gameObject.activeSelf + ", start menu shown: " + level.StartMenu.gameObject.activeSelf + ", car running: " + !level.Car.StopOperating);

		Host.Frame(Level.Touch(level.ControlsCam, level.Pedals[0]));
		for (int i = 0; i < 20; i++)
		{
			Host.Frame(Level.Touch(level.ControlsCam, level.Pedals[0], TouchPhase.Stationary));
		}
		Console.WriteLine("gas pedal held: front wheels' motor torque " + level.Wheels[0].motorTorque + ", brake torque " + level.Wheels[0].brakeTorque);

		Collider wheel = level.SteerWheel.SteerWheelColl;
		// Finger 1 starts 50 px above the wheel's centre and then moves to 50 px right of it: a
		// quarter turn clockwise.
		Host.Frame(Level.Touch(level.ControlsCam, wheel, TouchPhase.Began, 1, 0, 50));
		Host.Frame(Level.Touch(level.ControlsCam, wheel, TouchPhase.Moved, 1, 50, 0));
		Host.Frame(Level.Touch(level.ControlsCam, wheel, TouchPhase.Stationary, 1, 50, 0));
		Console.WriteLine("steering wheel turned a quarter right: steer angle " + level.Wheels[0].steerAngle.ToString("F2") + " / " + level.Wheels[1].steerAngle.ToString("F2"));

		Host.Frame(Level.Touch(level.ControlsCam, level.Pedals[0], TouchPhase.Ended));
		foreach (Collider check in level.CarPosChecks)
		{
			// No physics runs, so each check's trigger is delivered by hand.
			level.TaskComp.SendMessage("OnTriggerEnter", check);
		}
		Console.WriteLine("four carposcheck triggers in the spot: message shown: " + level.TaskComp.Message.activeInHierarchy);
		Host.Frames(110);
		Console.WriteLine("task finished: car stopped: " + level.Car.StopOperating + ", brake torque " + level.Wheels[0].brakeTorque + ", pedals shown: " + level.Task.PedalsObject.activeSelf + ", mini map shown: " + level.Task.MiniMap.activeSelf);
		Console.WriteLine("level complete menu shown: " + level.LevelComplete.gameObject.activeSelf);
		Console.WriteLine("prefs: Level 1 = " + PlayerPrefs.GetInt("Level 1", -1) + ", Level 1DoneOnce = " + PlayerPrefs.GetInt("Level 1DoneOnce", -1) + ", SavedLevel = " + PlayerPrefs.GetInt("SavedLevel", -1) + ", Level 2 = " + PlayerPrefs.GetInt("Level 2", -1));
	}
}
