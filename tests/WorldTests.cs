//JOBS 26 TO 30: TRAFFIC, AEROPLANE, BARRIER, EFFECTS AND SCENE HELPERS
public class WorldTests
{
	/// <summary>
	/// Builds a collider whose tag is the given string, so the tested components can react to it by
	/// tag when it is sent with SendMessage.
	/// </summary>
	static Collider Tagged (string tag)
	{
		Collider c = Obj(tag, null, 0, 0, 500).AddComponent<Collider>();
		c.tag = tag;
		return c;
	}

	/// <summary>
	/// Turns x/z pairs into transforms at height zero, used as waypoint loops and as starting car
	/// positions.
	/// </summary>
	static Transform[] Points (params (float X, float Z)[] at)
	{
		return at.Select(p => Obj("Point", null, p.X, 0, p.Z).transform).ToArray();
	}

	[Fact]
	public void TrafficDrivesTheLoopStopsOnAHitOrAnObstacleAndGoesOnTwoSecondsLater ()
	{
		// Declared outside Load so the asserts after it can reach the component that the setup
		// callback creates.
		WayPoints5 w = null;
		Load(() =>
		{
			w = Add<WayPoints5>("Traffic");
			(w.waypoints, w.carsT, w.carsnextpos) = (Points((0, 0), (10, 0), (10, 10), (0, 10)), Points((0, 0), (10, 10)), new[] { 1, 3 });
			w.carsT[0].gameObject.AddComponent<AICarCollision5>().mainscript = w;
			w.carsT[0].gameObject.AddComponent<AICarTrigger5>().mainscript = w;
		});
		// After 50 frames car 0 has covered half of the 10 units from (0, 0) to waypoint 1 at (10,
		// 0), so it moves 0.1 per frame.
		Host.Frames(50);
		Near(new Vector3(5, 0, 0), w.carsT[0].position);
		Host.Frames(60);
		// Car 0 reached waypoint 1 and now aims at 2. Car 1 went the same 10 units from (10, 10)
		// to waypoint 3 and wrapped to index 0, so indices run around the loop.
		Assert.Equal(new[] { 2, 0 }, w.carsnextpos);
		Assert.True(w.carsT[0].position.z > 0.5f);
		// A dot product within 0 to 1 of the forward axis means the car is turning from +x toward
		// the next waypoint at +z, not that it already faces it.
		Near(0.5f, Vector3.Dot(w.carsT[0].forward, Vector3.forward), 0.5f);

		GameObject car = w.carsT[0].gameObject;
		// The same round is run for a collision with an "AI Car" and for a stay inside a "barrier"
		// trigger.
		foreach (string message in new[] { "OnCollisionEnter", "OnTriggerStay" })
		{
			Vector3 at = car.transform.position;
			// A "pavement" trigger must not stop the car: it still moves in the next frame.
			car.SendMessage("OnTriggerStay", Tagged("pavement"));
			Host.Frame();
			Assert.NotEqual(at, car.transform.position);
			at = car.transform.position;
			// The cast to object gives both branches of the conditional one type, because Collider
			// and Collision share no other type here.
			car.SendMessage(message, message == "OnTriggerStay" ? Tagged("barrier") : (object)new Collision(Tagged("AI Car")));
			Host.Frames(10);
			Assert.Equal(at, car.transform.position);
			car.SendMessage(message == "OnTriggerStay" ? "OnTriggerExit" : "OnCollisionExit", message == "OnTriggerStay" ? Tagged("barrier") : (object)new Collision(Tagged("AI Car")));
			// After the exit the car stays put for 99 frames and moves again by the 101st. That is
			// the two seconds of the test name if each frame is 0.02 seconds.
			Host.Frames(99);
			Assert.Equal(at, car.transform.position);
			Host.Frames(2);
			Assert.NotEqual(at, car.transform.position);
		}
	}

	[Fact]
	public void AeroplaneFliesItsWaypointsPitchesAndSpeedsUpOrDownOnItsTriggers ()
	{
		AIAeroplane5 p = null;
		Load(() =>
		{
			p = Add<AIAeroplane5>("Plane");
			(p.ThisPlane, p.Waypoints) = (p.transform, Points((0, 20), (100, 20)));
		});
		Host.Frames(11);
		// 11 frames give 0.22 along z, so the plane starts at 0.02 per frame.
		Near(0.22f, p.ThisPlane.position.z, 0.001f);
		p.SendMessage("OnTriggerEnter", Tagged("planemove"));
		// "planemove" sets the speed to 2 at once. The next asserts expect 8 after 100 more frames
		// and 10 after another 30.
		Assert.Equal(2, p.CurrrentSpeed);
		Host.Frames(100);
		Assert.Equal(8, p.CurrrentSpeed);
		Host.Frames(30);
		Assert.Equal(10, p.CurrrentSpeed);
		p.SendMessage("OnTriggerEnter", Tagged("planestop"));
		Host.Frames(150);
		// "planestop" brings the speed down to 1 within 150 frames.
		Assert.Equal(1, p.CurrrentSpeed);

		p.SendMessage("OnTriggerEnter", Tagged("planeup"));
		Host.Frames(200);
		Assert.True(p.ThisPlane.forward.y > 0.3f);
		p.SendMessage("OnTriggerEnter", Tagged("planedown"));
		Host.Frames(300);
		// After "planedown" the plane is level again and faces +x, toward waypoint (100, 20).
		Near(0, p.ThisPlane.forward.y, 0.01f);
		Near(Vector3.right, p.ThisPlane.forward);
		Near(new Vector3(19.82f, 0, 19.52f), p.ThisPlane.position);
	}

	[Fact]
	public void BarrierOpensForVehiclesAndTrailersAndClosesWhenAllHaveLeft ()
	{
		Barrier5 b = null;
		Load(() =>
		{
			b = Add<Barrier5>("Barrier Trigger");
			(b.barrier, b.direction) = (Obj("Barrier", null).transform, new Vector3(0, 0, 90));
		});
		Host.Frame();
		b.SendMessage("OnTriggerEnter", Tagged("pedestrian"));
		Host.Frames(10);
		// A "pedestrian" tag leaves the barrier closed.
		Assert.Equal(0, b.barrier.localRotation.eulerAngles.z);
		b.SendMessage("OnTriggerEnter", Tagged("veichle"));
		b.SendMessage("OnTriggerEnter", Tagged("trailer"));
		Host.Frames(10);
		// 351.2 degrees is -8.8 degrees: after 10 frames the barrier is swinging toward -90 about
		// z, set by direction (0, 0, 90).
		Near(351.2f, b.barrier.localRotation.eulerAngles.z);
		Host.Frames(140);
		Near(270, b.barrier.localRotation.eulerAngles.z);
		b.SendMessage("OnTriggerExit", Tagged("veichle"));
		Host.Frames(10);
		// With the trailer still inside, the barrier stays open after the vehicle leaves. It
		// closes only when both have exited.
		Near(270, b.barrier.localRotation.eulerAngles.z);
		b.SendMessage("OnTriggerExit", Tagged("trailer"));
		Host.Frames(150);
		Near(0, Quaternion.Angle(Quaternion.identity, b.barrier.localRotation));
	}

	[Fact]
	public void EffectsBlinkScrollFadeAndFollowTheirTargets ()
	{
		HazardLights5 hazard = null;
		ScrollTexture5 scrollX = null, scrollY = null;
		ExcavatorChain5 chain = null;
		Trailer5 trailer = null;
		Hydraulics5 hydraulics = null;
		FollowPosition5 follow = null;
		ProjectorFollow projector = null;
		GameObject fade = null, curve = null;
		Load(() =>
		{
			hazard = Add<HazardLights5>("Hazard");
			hazard.IndicatorsObject = Obj("Indicators", null, 0, 0, 0, false);
			(scrollX, scrollY) = (Add<ScrollTexture5>("Belt X"), Add<ScrollTexture5>("Belt Y"));
			scrollX.gameObject.AddComponent<Renderer>();
			scrollY.gameObject.AddComponent<Renderer>();
			scrollY.DirectionAxis = Axis3.Y;
			chain = Add<ExcavatorChain5>("Excavator");
			(chain.BothInnerTextures, chain.BothOuterTextures) = (new[] { Add<Renderer>("In L"), Add<Renderer>("In R") }, new[] { Add<Renderer>("Out L"), Add<Renderer>("Out R") });
			(chain.CarRigidBody, chain.CarTransform, chain.AnyWheel) = (chain.gameObject.AddComponent<Rigidbody>(), chain.transform, Add<WheelCollider>("Wheel"));
			chain.CarRigidBody.velocity = new Vector3(0, 0, 2);
			trailer = Add<Trailer5>("Trailer");
			(trailer.ColliderWheels, trailer.VisualWheels) = (new[] { Obj("Trailer Wheel", null, 3, 1, 2).AddComponent<WheelCollider>() }, new[] { Obj("Trailer Mesh", null).transform });
			trailer.ColliderWheels[0].steerAngle = 30;
			hydraulics = Add<Hydraulics5>("Hydraulics");
			(hydraulics.HydraulicHolder, hydraulics.HydraulicShaft, hydraulics.HydraulicShaftPosObj) = (Obj("Holder", null).transform, Obj("Shaft", null).transform, Obj("Shaft Pos", null, 0, 4, 0).transform);
			follow = Add<FollowPosition5>("Follow");
			(follow.mytransform, follow.PositionToFollow) = (follow.transform, Obj("Leader", null, 1, 2, 3).transform);
			projector = Add<ProjectorFollow>("Projector");
			(projector.ThisTransform, projector.Target) = (Obj("Projector Light", null, 0, 9, 0).transform, follow.PositionToFollow);
			fade = Obj("Fade", null, 0, 0, 0, false);
			fade.AddComponent<Renderer>();
			fade.AddComponent<CamScreenFade>();
			curve = Obj("Curve Point", null, 1, 0, 0);
			curve.AddComponent<CurvePointShow>().next = Obj("Next Point", null, 2, 0, 0).transform;
		});
		fade.SetActive(true);
		// The fade renderer's alpha is already 0.592 at the moment the object is activated, before
		// any frame runs.
		Near(0.592f, fade.GetComponent<Renderer>().material.color.a, 0.001f);
		Host.Frames(20);
		Assert.True(hazard.IndicatorsObject.activeSelf);
		// 20 frames move the offset to 1.2 along the chosen axis, about 0.06 per frame. The y belt
		// shows that DirectionAxis switches the component.
		Near(1.2f, scrollX.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x, 0.011f);
		Near(new Vector2(0, 1.2f), scrollY.GetComponent<Renderer>().material.GetTextureOffset("_MainTex"), 0.011f);
		// With the body moving at 2 along z, inner chain textures scroll +0.8 and outer ones -0.8
		// in 20 frames.
		Near(new Vector2(0, 0.8f), chain.BothInnerTextures[1].material.GetTextureOffset("_MainTex"));
		Near(new Vector2(0, -0.8f), chain.BothOuterTextures[0].material.GetTextureOffset("_MainTex"));
		Near(new Vector3(3, 1, 2), trailer.VisualWheels[0].position);
		// The visual wheel copies the collider wheel's position (3, 1, 2) and its 30-degree steer
		// angle.
		Near(30, trailer.VisualWheels[0].rotation.eulerAngles.y);
		Near(Vector3.up, hydraulics.HydraulicHolder.forward);
		Near(new Vector3(0, 4, 0), hydraulics.HydraulicShaft.position);
		Near(new Vector3(1, 2, 3), follow.transform.position);
		// The projector takes the leader's x and z but keeps its own height of 9.
		Near(new Vector3(1, 9, 3), projector.ThisTransform.position);
		Host.Frames(20);
		Assert.False(hazard.IndicatorsObject.activeSelf);
		Host.Frames(35);
		// Indicators are on at frame 20, off at 40 and on again at 75, so they blink on a fixed
		// cycle.
		Assert.True(hazard.IndicatorsObject.activeSelf);
		Assert.True(fade.activeSelf);
		Host.Frames(50);
		// The fade object switches itself off between frame 75 and frame 125.
		Assert.False(fade.activeSelf);
		curve.SendMessage("OnDrawGizmos");
		// Host.Log records the gizmo calls: a 0.2 cube at the point and a line to the next point.
		Assert.Contains("DrawCube (1.00, 0.00, 0.00) (0.20, 0.20, 0.20)", Host.Log);
		Assert.Contains("DrawLine (1.00, 0.00, 0.00) (2.00, 0.00, 0.00)", Host.Log);
	}

	[Fact]
	public void SceneHelpersSetKinematicSwitchWheelCollidersAndWindTheCraneBackOnA ()
	{
		Rigidbody[] bodies = null;
		GameObject[] wheels = null;
		WindUpCrane5 wind = null;
		Transform tip = null;
		Load(() =>
		{
			bodies = new[] { Add<Rigidbody>("Kinematic"), Add<Rigidbody>("Unkinematic") };
			bodies[1].isKinematic = true;
			bodies[0].gameObject.AddComponent<makeKinematicTeldetix>().RigidBody = bodies[0];
			bodies[1].gameObject.AddComponent<makeunkinematicTeldetix>().RigidBody = bodies[1];
			wheels = Enumerable.Range(0, 12).Select(i => Obj("Wheel " + i, null, 0, 0, 0, i < 6)).ToArray();
			var off = Add<DisableWheelcollidersTeldetix>("Disable");
			(off.wheelcollider1, off.wheelcollider2, off.wheelcollider3, off.wheelcollider4, off.wheelcollider5, off.wheelcollider6) = (wheels[0], wheels[1], wheels[2], wheels[3], wheels[4], wheels[5]);
			var on = Add<EnableWheelcollidersTeldetix>("Enable");
			(on.wheelcollider1, on.wheelcollider2, on.wheelcollider3, on.wheelcollider4, on.wheelcollider5, on.wheelcollider6) = (wheels[6], wheels[7], wheels[8], wheels[9], wheels[10], wheels[11]);
			wind = Add<WindUpCrane5>("Wind Up");
			(wind.CraneBase, wind.ArmBars) = (Obj("Base", null).transform, new[] { Obj("Arm", null, 0, 0, -0.5f).transform });
			wind.CraneArmHolder = Obj("Holder", wind.CraneBase).transform;
			tip = Obj("Tip", Obj("Hook", wind.CraneArmHolder, 0, 0, 10).transform, 0, 0, 5).transform;
			tip.parent.localRotation = Quaternion.Euler(0, 90, 0);
			(wind.CraneBase.localRotation, wind.CraneArmHolder.localRotation) = (Quaternion.Euler(0, 10, 0), Quaternion.Euler(6, 0, 0));
		});
		Host.Frames(300);
		Assert.True(bodies[0].isKinematic);
		Assert.False(bodies[1].isKinematic);
		// The first six wheel objects start active and must be switched off. The last six start
		// inactive and must be switched on.
		Assert.True(wheels.Take(6).All(w => !w.activeSelf) && wheels.Skip(6).All(w => w.activeSelf));
		// Without the A key, 300 frames leave the arm bar at its start.
		Assert.Equal(-0.5f, wind.ArmBars[0].localPosition.z);
		Host.Frame(new[] { KeyCode.A }, null);
		Host.Frame(new[] { KeyCode.A }, null);
		// Two frames with A held move the bar only once, by 0.2 times deltaTime.
		Near(-0.5f + 0.2f * Time.deltaTime, wind.ArmBars[0].localPosition.z, 1e-4f);
		Host.Frames(400);
		// Held or not, A starts a wind-back that ends with the bar at -0.05 and both rotations at
		// zero.
		Assert.Equal(-0.05f, wind.ArmBars[0].localPosition.z);
		Assert.Equal(0, wind.CraneBase.localRotation.y);
		Assert.Equal(0, wind.CraneArmHolder.localRotation.x);
		// The hook sits 10 along the holder's z and is turned 90 degrees in yaw. So the tip's
		// local offset of 5 along z ends up along world x, at (5, 0, 10).
		Near(new Vector3(5, 0, 10), tip.position);
	}
}
