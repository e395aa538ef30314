// Job 23: the physics demos.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs the demo selection and the three physics demos that DemoScenes.Demos registers. The tests
/// drive them with GUI taps, screen taps, keys and simulated time, and check positions and drawn
/// GUI text. The first five tests build the demos and tap the selection button at y 20, 50 or 80 to
/// enter one. The last two build small scenes of their own with Host.Build. At reads a named
/// object's world position.
/// </summary>
public class DemoTests : GameTest
{
	static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

	[Fact]
	public void TheDemoMenuLoadsEachDemoAndEscapeComesBack()
	{
		DemoScenes.Demos();
		string[] demos = { "GravityTestScene", "ProjectileDemo", "BuoyancyDemo" };
		for (int i = 0; i < 3; i++)
		{
			// The selection buttons are 30 pixels apart starting at y 20. Escape in each demo must
			// return to the selection.
			Host.TapGui(200, 20 + 30 * i);
			Assert.Equal(demos[i], Application.loadedLevelName);
			Host.Key(KeyCode.Escape);
			Assert.Equal("DemoSelection", Application.loadedLevelName);
		}
	}

	[Fact]
	public void TheBlackHolePullsOrPushesAndSwallowsAPlanetAndResetReloads()
	{
		DemoScenes.Demos();
		Host.TapGui(200, 20);
		Host.Run(0.3f);
		// After 0.3 s the near planet at x 5 has moved inward. The far one at 30, outside the
		// hole's 10-unit reach, has not moved at all.
		Assert.True(At("Planet").x < 4.9f);
		Assert.Equal(30, At("FarPlanet").x);

		// In the gravity scene the same GUI spot toggles the mode. Anti-gravity pushes the planet
		// out by more than a unit in a second.
		Host.TapGui(200, 20);
		Host.Step();
		Assert.Contains("Button:Gravity Type :: AntiGravity", Host.Drawn);
		float x = At("Planet").x;
		Host.Run(1);
		Assert.True(At("Planet").x > x + 1);

		// The button at x 50 reloads the scene, so the planet is back near 5 and the mode reads
		// Gravity again.
		Host.TapGui(50, 20);
		Host.Step();
		Assert.InRange(At("Planet").x, 4.9f, 5);
		Assert.Contains("Button:Gravity Type :: Gravity", Host.Drawn);
		GameObject planet = GameObject.Find("Planet");
		Host.RunUntil(() => !planet.activeSelf, 3);
		Assert.False(planet.activeSelf);
		// The planet is switched off on reaching the hole, between 0.9 and 1.5 units from its
		// centre.
		Assert.InRange(planet.transform.position.x, 0.9f, 1.5f);

		// A black hole with a body on the planets' layer is not pulled by itself.
		GameObject hole = GameObject.Find("Blackhole");
		hole.layer = DemoScenes.PlanetLayer;
		// With engine gravity off, any movement of the hole could only come from the script's own
		// pull.
		hole.AddComponent<Rigidbody>().useGravity = false;
		Host.Run(0.5f);
		Assert.Equal(Vector3.zero, hole.transform.position);
	}

	[Fact]
	public void AClickLaunchesAProjectileThatLandsNearThePoint()
	{
		DemoScenes.Demos();
		Host.TapGui(200, 50);
		// A point 150 units out is too far, so no projectile spawns and an out-of-range label is
		// drawn. The point at (60, 0, 20), about 63 units away, is accepted.
		Vector3 s = Camera.main.WorldToScreenPoint(new Vector3(-150, 0, 0));
		Host.Tap(s.x, s.y);
		Assert.Contains("Label:Out Of Range!!!", Host.Drawn);
		Assert.Null(GameObject.Find("Projectile(Clone)"));

		s = Camera.main.WorldToScreenPoint(new Vector3(60, 0, 20));
		Host.Tap(s.x, s.y);
		Assert.DoesNotContain("Label:Out Of Range!!!", Host.Drawn);
		GameObject p = GameObject.Find("Projectile(Clone)");
		Host.Run(1);
		Assert.True(p.transform.position.y > 5);
		// On landing the projectile turns kinematic and drops its collider, within a few units of
		// the tapped point.
		Host.RunUntil(() => p.rigidbody.isKinematic, 3);
		Assert.InRange(p.transform.position.x, 55, 62);
		Assert.InRange(p.transform.position.z, 18, 21);
		Assert.False(p.collider.enabled);
		Host.Run(5.1f);
		// A destroyed Unity object converts to false, so this checks it was destroyed about five
		// seconds after landing.
		Assert.False(p);

		// Show Info reports the peak the next projectile reaches above the launcher.
		Host.TapGui(400, 40);
		Host.Tap(s.x, s.y);
		p = GameObject.Find("Projectile(Clone)");
		float peak = 0;
		// Tracks the highest y above the launcher's 0.2 height each frame until landing. The
		// reported height must be within 5% of it.
		Host.RunUntil(() => { peak = Mathf.Max(peak, p.transform.position.y - 0.2f); return p.rigidbody.isKinematic; }, 4);
		string info = Host.Drawn.First(d => d.Contains("Maximum Height Reached"));
		// Takes the number after the last ": " and drops the " m" unit.
		float reported = float.Parse(info.Substring(info.LastIndexOf(": ") + 2).Replace(" m", ""));
		Assert.InRange(reported, peak * 0.95f, peak * 1.05f);
	}

	[Fact]
	public void ABodyFloatsUpInTheFluidAndADragMovesTheCrate()
	{
		DemoScenes.Demos();
		Host.TapGui(200, 80);
		Transform body = GameObject.Find("Body").transform;
		// The body starts at y 2, sinks below -1 in the water, then buoyancy brings it back above
		// -0.2.
		Host.RunUntil(() => body.position.y < -1, 2);
		Assert.True(body.position.y < -1);
		Host.RunUntil(() => body.position.y > -0.2f, 5);
		Assert.True(body.position.y > -0.2f);

		// The floor has no body to drag: a click on it picks nothing.
		Vector3 floor = Camera.main.WorldToScreenPoint(At("Floor") + new Vector3(1.5f, 0, 0));
		Host.Tap(floor.x, floor.y);
		Assert.Empty(Host.Errors);

		GameObject crate = GameObject.Find("Crate");
		Vector3 s = Camera.main.WorldToScreenPoint(crate.transform.position);
		Host.Press(s.x, s.y);
		Host.Step();
		// While held, the crate is frozen in position and rotation, so its motion follows the
		// pointer, not physics.
		Assert.Equal(RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition, crate.rigidbody.constraints);
		// The crate moves from (7, 0) to about (5, 2), so 144 pixels is 2 units at this depth, 72
		// pixels per unit.
		Host.Drag(s.x - 144, s.y + 144);
		Host.Run(0.5f);
		Assert.InRange(crate.transform.position.x, 4.9f, 5.1f);
		Assert.InRange(crate.transform.position.y, 1.9f, 2.1f);
		Host.Release();
		Host.Run(1);
		// On release the constraints clear and the crate drops back to y 0, resting on the floor
		// top at -0.5.
		Assert.Equal(RigidbodyConstraints.None, crate.rigidbody.constraints);
		Assert.InRange(crate.transform.position.y, -0.01f, 0.01f);
	}

	[Fact]
	public void ABodyKeptActiveWhileUnseenFallsFromTheStart()
	{
		DemoScenes.Demos();
		Host.TapGui(200, 80);
		Transform body = GameObject.Find("Body").transform;
		// With this flag off before the first frame, the body stays non-kinematic from the start
		// and drops from y 2.
		body.GetComponent<BuoyancyObject>().DeactiveUponInvisibiltiy = false;
		Host.Run(0.5f);
		Assert.False(body.rigidbody.isKinematic);
		Assert.True(body.position.y < 1.5f);
	}

	[Fact]
	public void TheWallTheWaterAndTheCamerasRunFromTheirStart()
	{
		Transform center = null, orbit = null, look = null;
		Renderer water = null;
		Host.Build(() =>
		{
			WallCreator w = GameScene.Obj("MainBrick", null, new Vector3(0, 0, 0)).AddComponent<WallCreator>();
			w.LengthTimes = 3;
			w.HeightTimes = 2;
			water = GameScene.Obj("Water").AddComponent<MeshRenderer>();
			water.gameObject.AddComponent<WaterSurfaceSimulation>().Speed = 0.5f;
			center = GameScene.Obj("Center").transform;
			CFX_Demo_RotateCamera r = GameScene.Obj("Orbit", null, new Vector3(10, 0, 0)).AddComponent<CFX_Demo_RotateCamera>();
			r.rotationCenter = center;
			r.speed = 90;
			orbit = r.transform;
			look = GameScene.Obj("Look").transform;
			look.gameObject.AddComponent<PlayerCamera>().target = GameScene.Obj("Target", null, new Vector3(10, 0, 0)).transform;
		});
		Host.Run(1);
		// Minus the MainBrick itself, the clones number 3 x 2 = 6. One of them stands at (0, 5,
		// 15).
		Assert.Equal(6, Object.FindObjectsOfType<WallCreator>().Length - 1);
		Assert.NotNull(GameObject.Find("MainBrick(Clone)"));
		Assert.Contains(Object.FindObjectsOfType<WallCreator>(), b => b.transform.position == new Vector3(0, 5, 15));
		// Speed 0.5 over one second moves the main texture offset x to 0.5 and the _Detail offset
		// y to -0.25.
		Assert.Equal(0.5f, water.sharedMaterial.mainTextureOffset.x, 2);
		Assert.Equal(-0.25f, water.sharedMaterial.GetTextureOffset("_Detail").y, 2);
		// At 90 degrees a second for one second, the orbit turns a quarter around the centre, from
		// (10, 0, 0) to (0, 0, -10).
		Assert.Equal(0, orbit.position.x, 2);
		Assert.Equal(-10, orbit.position.z, 2);
		// PlayerCamera ends facing along +x, toward the target at (10, 0, 0).
		Assert.True(look.forward.x > 0.99f);
	}

	[Fact]
	public void PlayerControlPushesByTiltThenByKeysAndButtons()
	{
		Rigidbody body = null;
		Host.Build(() =>
		{
			body = GameScene.Obj("Rope").AddComponent<Rigidbody>();
			body.useGravity = false;
			body.gameObject.AddComponent<HingeJoint>();
			body.gameObject.AddComponent<playerControl>();
		});
		Host.Tilt(new Vector3(0.5f, 0, 0));
		Host.Run(1);
		// A tilt of 0.5 on x gives an x velocity of 60 after one second.
		Assert.Equal(60, body.velocity.x, 0);

		// This GUI tap switches off tilt control, so after the reset the velocity stays 0.
		Host.TapGui(50, 25);
		body.velocity = Vector3.zero;
		Host.Run(0.5f);
		Assert.Equal(0, body.velocity.x);
		// Holding near the right edge for half a second gives about 30. Holding the left arrow for
		// a second then brings it to about -30.
		Host.Press(1280 - 50, 75);
		Host.Run(0.5f);
		Host.Release();
		Assert.InRange(body.velocity.x, 28, 31);
		Host.KeyDown(KeyCode.LeftArrow);
		Host.Run(1);
		Host.KeyUp(KeyCode.LeftArrow);
		Assert.InRange(body.velocity.x, -32, -29);
		Host.Key(KeyCode.DownArrow);
		// Down arrow removes the HingeJoint.
		Assert.Null(body.gameObject.hingeJoint);
	}
}
