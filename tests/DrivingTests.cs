//JOBS 9 TO 13: DRIVING
public class DrivingTests
{
	/// <summary>
	/// Builds a raw touch at a screen pixel position with a delta, for drags on open screen rather
	/// than on a control's collider. It uses finger 0 and Moved unless told otherwise.
	/// </summary>
	static Touch Finger (float x, float y, float dx, float dy, int id = 0, TouchPhase phase = TouchPhase.Moved)
	{
		return new Touch { fingerId = id, phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy) };
	}

	[Fact]
	public void CarStartsDrivesOnEachPedalShiftsGearAndStops ()
	{
		Level l = LoadLevel();
		Host.Frame();
		// Tapping play starts the engine sound and frees the brakes while the car stays stopped.
		// After 100 frames the engine loop plays its clip and the car runs.
		Tap(l.StartMenu.PlayButtonColl, 3);
		Assert.Equal(0, l.Wheels[0].brakeTorque);
		Assert.True(l.Car.EngineStartSound.isPlaying);
		Assert.True(l.Car.StopOperating);
		Host.Frames(100);
		Assert.True(l.Car.VeichleSound.isPlaying);
		Assert.Same(l.Car.VeichleSoundClip, l.Car.VeichleSound.clip);
		Assert.False(l.Car.StopOperating);

		for (int j = 0; j < 3; j++)
		{
			// Each pedal, pressed and held, shrinks to 0.8 in x and sets its brake torque, its
			// light and a motor torque of 25 × MoveTheCar[j]. Only pedal 0 shows smoke, and only
			// pedal 1 plays the reverse sound.
			Host.Frame(T(l.Pedals[j]));
			Host.Frame(T(l.Pedals[j], TouchPhase.Stationary));
			Assert.Equal(0.8f, l.Car.Pedals[j].localScale.x);
			Assert.Equal(l.Car.BrakeTorque[j], l.Wheels[3].brakeTorque);
			Assert.Equal(l.Car.SwitchLights[j], l.Car.Lights[j].activeSelf);
			Assert.Equal(25f * l.Car.MoveTheCar[j], l.Wheels[2].motorTorque);
			Assert.Equal(j == 0, l.Car.smoke.isPlaying);
			Assert.Equal(j == 1, l.Car.ReverseSound.isPlaying);
			// Released and given 55 frames, the pedal is back to full size and both torques are 0.
			Host.Frame(T(l.Pedals[j], TouchPhase.Ended));
			Host.Frames(55);
			Assert.Equal(1, l.Car.Pedals[j].localScale.x);
			Assert.Equal(0, l.Wheels[3].brakeTorque);
			Assert.Equal(0, l.Wheels[2].motorTorque);
		}
		// Light 2 is off again after the last release.
		Assert.False(l.Car.Lights[2].activeSelf);

		Host.Frame(T(l.Pedals[0]));
		foreach (WheelCollider w in l.Wheels)
		{
			// With every wheel set to 200 rpm while pedal 0 is held, the next frame is expected to
			// give a motor torque of 50.
			w.rpm = 200;
		}
		Host.Frame(T(l.Pedals[0], TouchPhase.Stationary));
		Assert.Equal(50, l.Wheels[0].motorTorque);

		// A collision with the task's collider plays crash through the Collision Sound source.
		l.Car.SendMessage("OnCollisionEnter", new Collision(l.Task.TaskCompScript.GetComponent<Collider>()));
		Assert.Contains("PlayOneShot Collision Sound crash", Host.Log);
		l.Car.ThisRigidBody.velocity = new Vector3(0, 0, 8);
		// Pausing at 8 units/s stops the car: brake torque goes to 10000, the engine loop stops
		// and the velocity drops to near zero.
		Tap(l.PauseButton, 1);
		Assert.True(l.Car.StopOperating);
		Assert.Equal(10000, l.Wheels[1].brakeTorque);
		Assert.False(l.Car.VeichleSound.isPlaying);
		Near(Vector3.zero, l.Car.ThisRigidBody.velocity);
	}

	[Fact]
	public void EachSteeringControlTurnsTheWheelsWithinTheMaxAngleAndSignThenBackToZero ()
	{
		for (int id = 0; id < 3; id++)
		{
			// Each steering id is saved in SteerID before the level loads. Wheel 1 is tagged -1
			// and must still match wheel 0's angle.
			Level l = LoadLevel(x => { PlayerPrefs.SetInt("SteerID", id); x.Wheels[1].tag = "-1"; });
			OpenTask(l);
			if (id == 0)
			{
				Collider wheel = l.SteerWheel.SteerWheelColl;
				// Five deltas move the finger round the wheel from a start 50 pixels off. The
				// wheel ends at -29.88°, inside the 30° magnitude that the button and joystick
				// cases reach.
				Host.Frame(T(wheel, TouchPhase.Began, 0, 0, 50));
				foreach (var (dx, dy) in new[] { (50, 0), (0, -50), (-50, 0), (0, 50), (50, 0) })
				{
					Host.Frame(T(wheel, TouchPhase.Moved, 0, dx, dy));
				}
				Host.Frame(T(wheel, TouchPhase.Stationary, 0, 50, 0));
				Near(-29.88f, l.Wheels[0].steerAngle);
				Host.Frame(T(wheel, TouchPhase.Ended, 0, 50, 0));
			}
			else if (id == 1)
			{
				Host.Frame(T(l.SteerButtons.rightbuttoncoll));
				for (int i = 0; i < 30; i++)
				{
					// Holding the right button for 30 frames reaches -30°, so steering right gives
					// a negative angle.
					Host.Frame(T(l.SteerButtons.rightbuttoncoll, TouchPhase.Stationary));
				}
				Near(-30, l.Wheels[0].steerAngle);
				Host.Frame(T(l.SteerButtons.rightbuttoncoll, TouchPhase.Ended));
			}
			else
			{
				Host.Frame(T(l.Joystick.thumbcoll));
				for (int i = 0; i < 10; i++)
				{
					// Ten moves of -20 pixels in x on the joystick thumb also reach -30°.
					Host.Frame(T(l.Joystick.thumbcoll, TouchPhase.Moved, 0, -20));
				}
				Host.Frame(T(l.Joystick.thumbcoll, TouchPhase.Stationary));
				Near(-30, l.Wheels[0].steerAngle);
				Host.Frame(T(l.Joystick.thumbcoll, TouchPhase.Ended));
			}
			Assert.Equal(l.Wheels[0].steerAngle, l.Wheels[1].steerAngle);
			// 80 frames after release, both wheels are back at 0.
			Host.Frames(80);
			Assert.Equal(0, l.Wheels[0].steerAngle);
			Assert.Equal(0, l.Wheels[1].steerAngle);
		}
	}

	[Fact]
	public void FollowCameraStaysBehindOrbitsZoomsIgnoresPedalsAndSwapsSide ()
	{
		Level l = LoadLevel();
		OpenTask(l);
		Transform cam = l.MainCam.maincamT;
		Transform car = l.Car.transform;
		Host.Frames(100);
		// After 100 frames the camera sits 6 units from the car at z 44.8, looking straight at it
		// (the dot of its forward and the direction to the car is 1).
		Near(6, Vector3.Distance(cam.position, car.position), 0.05f);
		Near(44.8f, cam.position.z, 0.05f);
		Near(1, Vector3.Dot(cam.forward, (car.position - cam.position).normalized), 0.001f);

		// A drag that starts on pedal 1 does not orbit the camera, so x stays at 0.
		Host.Frame(T(l.Pedals[1], TouchPhase.Began, 0, 30, 0));
		Host.Frame(T(l.Pedals[1], TouchPhase.Moved, 0, 30, 0));
		Host.Frames(50);
		Near(0, cam.position.x, 0.05f);
		Host.Frame(T(l.Pedals[1], TouchPhase.Ended));

		// Ten 30-pixel drags on open screen orbit the camera more than 3 units to the side.
		for (int i = 0; i < 10; i++)
		{
			Host.Frame(Finger(640, 500, 30, 0));
		}
		Host.Frames(100);
		Assert.True(System.Math.Abs(cam.position.x) > 3);
		// Two fingers spreading from 80 to 370 pixels apart (680 + 29 × 10 - 600 = 370) zoom in to
		// 3 units.
		for (int i = 0; i < 30; i++)
		{
			Host.Frame(Finger(600, 360, 0, 0), Finger(680 + i * 10, 360, 0, 0, 1));
		}
		Host.Frames(100);
		Near(3, Vector3.Distance(cam.position, car.position), 0.05f);

		// Reversing at 6 units/s in -z puts the camera more than 2 units in front of the car.
		l.Car.ThisRigidBody.velocity = new Vector3(0, 0, -6);
		Host.Frames(100);
		Assert.True(cam.position.z > car.position.z + 2);
	}

	[Fact]
	public void MiniMapFollowsTheCarPointsAtTheTargetAndOpensFullScreen ()
	{
		Level l = LoadLevel(x => x.Task.MiniMapTargetIcon.gameObject.AddComponent<MiniMapTarget5>().MiniMapScript = x.MiniMap);
		OpenTask(l);
		Camera mini = l.MiniMap.minicam;
		// The small map's rect ends at 0.99 of the screen in x and y, and height × 720 ≈ width ×
		// 1280 keeps it square in pixels.
		Near(0.99f, mini.rect.max.x);
		Near(0.99f, mini.rect.max.y);
		Near(mini.rect.height * 720, mini.rect.width * 1280, 1);
		l.Car.transform.position = new Vector3(10, 0, 70);
		Host.Frame();
		// The map camera hangs 100 units above the car. The in-car icon sits 35 units ahead of its
		// parent, which faces the target.
		Near(new Vector3(10, 100, 70), mini.transform.position);
		Near(new Vector3(0, 0, 35), l.Task.MiniMapInCarIconChild.localPosition);
		Near(new Vector3(-1, 0, 1).normalized, l.Task.MiniMapInCarIconParent.forward);

		// Tapping the map widens it to 0.9 of the screen with size 75 and sets minimapfing. The
		// icon then sits on the target itself, and the close button sits at viewport 0.925, 0.9.
		Tap(l.MiniMap.minicamcollobjcoll);
		Assert.Equal(0.9f, mini.rect.width);
		Assert.Equal(75, mini.orthographicSize);
		Assert.True(MainCamera5.minimapfing);
		Near(l.Task.MiniMapTargetIcon.position, l.Task.MiniMapInCarIconChild.position);
		Vector3 corner = Cam.WorldToViewportPoint(l.MiniMap.closebuttonT.position);
		Near(0.925f, corner.x);
		Near(0.9f, corner.y);
		// Ten finger drags of 100, -50 pixels pan the map camera from the car's 10, 70 to -215,
		// 65.
		for (int i = 0; i < 10; i++)
		{
			Host.Frame(Finger(300, 300, 100, -50));
		}
		Assert.Equal(-215, mini.transform.position.x);
		Assert.Equal(65, mini.transform.position.z);
		// Closing restores size 40, the corner rect and minimapfing false.
		Tap(l.MiniMap.closebuttoncoll);
		Assert.Equal(40, mini.orthographicSize);
		Near(0.99f, mini.rect.max.x);
		Assert.False(MainCamera5.minimapfing);

		Transform icon = l.Task.MiniMapInCarIconChild;
		// A visible target takes the icon off its parent and onto the target. Once the target is
		// invisible, the icon goes back under its parent, 35 units ahead.
		l.Task.MiniMapTargetIcon.SendMessage("OnBecameVisible");
		Host.Frame();
		Assert.Null(icon.parent);
		Near(l.Task.MiniMapTargetIcon.position, icon.position);
		l.Task.MiniMapTargetIcon.SendMessage("OnBecameInvisible");
		Host.Frame();
		Assert.Same(l.Task.MiniMapInCarIconParent, icon.parent);
		Near(new Vector3(0, 0, 35), icon.localPosition);
	}

	[Fact]
	public void FreeModeMiniMapMovesOnlyTheIconOfTheTargetSeen ()
	{
		MiniMapFreeMode5 m = null;
		Load(() =>
		{
			Ui();
			m = Add<MiniMapFreeMode5>("Mini Map");
			m.controlscam = Cam;
			m.PlayerCar = Obj("Car", null, 0, 0, 50).transform;
			m.minicam = Add<Camera>("Mini Camera");
			m.minicamT = m.minicam.transform;
			m.minicamcollobjcoll = Button("Mini Map Collider", null, 0, 0);
			m.minicamcollobjT = m.minicamcollobjcoll.transform;
			(m.minicamcollobj, m.minicammask, m.minicamoutline, m.minicamborderline) = (m.minicamcollobjcoll.gameObject, Obj("Mask", null), Obj("Outline", null), Obj("Border", null));
			m.closebuttonT = (m.closebuttonGO = Obj("Close", null)).transform;
			m.InCarIconParents = new[] { Obj("Parent 0", m.PlayerCar).transform, Obj("Parent 1", m.PlayerCar).transform };
			m.InCarIconChilds = m.InCarIconParents.Select(p => Obj("Icon", p).transform).ToArray();
			// Target 0 at z 90 lies straight ahead of the car at z 50. Target 1 at x 40, z 50 lies
			// level with the car to its right. So their parents face forward and right.
			m.TargetIconsT = new[] { Obj("Target 0", null, 0, 0, 90).transform, Obj("Target 1", null, 40, 0, 50).transform };
			foreach (Transform t in m.TargetIconsT)
			{
				t.gameObject.AddComponent<MiniMapTargetFreeMode5>().MiniMapScript = m;
			}
		});
		Host.Frame();
		// Only target 1 is made visible, so only its icon leaves its parent for the target, and it
		// stays there after the map is tapped.
		m.TargetIconsT[1].SendMessage("OnBecameVisible");
		Host.Frame();
		Near(m.TargetIconsT[1].position, m.InCarIconChilds[1].position);
		Assert.Null(m.InCarIconChilds[1].parent);
		Assert.Same(m.InCarIconParents[0], m.InCarIconChilds[0].parent);
		Near(Vector3.forward, m.InCarIconParents[0].forward);
		m.TargetIconsT[1].SendMessage("OnBecameInvisible");
		Host.Frame();
		Near(Vector3.right, m.InCarIconParents[1].forward);
		Tap(m.minicamcollobjcoll);
		Near(m.TargetIconsT[1].position, m.InCarIconChilds[1].position);
	}

	[Fact]
	public void ControlsSitAtTheirCornerInsetByTheirSizeAndShrinkOnIpad ()
	{
		FixedPosition5[] c = null;
		Transform bar = null;
		Load(() =>
		{
			Ui();
			var where = new[] { SelectedPosition.TopLeft, SelectedPosition.BottomRight, SelectedPosition.InTheMiddle, SelectedPosition.RightMiddle, SelectedPosition.TopMiddle };
			c = where.Select((p, i) => Button(i == 1 ? "gas collider" : "control", null, 0, 0).gameObject.AddComponent<FixedPosition5>()).ToArray();
			for (int i = 0; i < c.Length; i++)
			{
				(c[i].ControlsCam, c[i].SelectPosition, c[i].YAxisDist) = (Cam, where[i], 5);
			}
			bar = Obj("Bar", null, 0, 0, 2, false).transform;
			bar.gameObject.AddComponent<SetThumbPos5>();
			Obj("Thumb", bar, 0.5f, 0, 0);
		});
		// Pixels on 1280 by 720. The top-left control sits 50 from the left and 72 from the top
		// (720 - 648). The bottom-right one sits 50 from the right (1280 - 1230) and 72 from the
		// bottom. Middle positions use 640 and 360.
		var expected = new[] { (50, 648), (1230, 72), (640, 360), (1230, 360), (640, 648) };
		for (int i = 0; i < c.Length; i++)
		{
			Vector3 s = Cam.WorldToScreenPoint(c[i].transform.position);
			Near(expected[i].Item1, s.x, 0.5f);
			Near(expected[i].Item2, s.y, 0.5f);
		}
		// Activating the bar lets SetThumbPos5 move its thumb from x 0.5 to the centre.
		bar.gameObject.SetActive(true);
		Near(Vector3.zero, bar.GetChild(0).localPosition);

		Host.Load(1);
		// On a 1024 by 768 screen, only the control named gas collider shrinks to 0.7 and sits at
		// 983, 141. The other keeps scale 1 at 971 (1024 - 53).
		Host.Reset(Application.persistentDataPath, 1024, 768);
		Load(() => { Ui(); c = new[] { Button("gas collider", null, 0, 0).gameObject.AddComponent<FixedPosition5>(), Button("other", null, 0, 0).gameObject.AddComponent<FixedPosition5>() }; c[0].ControlsCam = c[1].ControlsCam = Cam; c[0].SelectPosition = c[1].SelectPosition = SelectedPosition.BottomRight; }, 1, 1024, 768);
		Near(new Vector3(0.7f, 0.7f, 1), c[0].transform.localScale);
		Near(983, Cam.WorldToScreenPoint(c[0].transform.position).x, 0.5f);
		Near(141, Cam.WorldToScreenPoint(c[0].transform.position).y, 0.5f);
		Near(Vector3.one, c[1].transform.localScale);
		Near(1024 - 53, Cam.WorldToScreenPoint(c[1].transform.position).x, 0.5f);
	}
}
