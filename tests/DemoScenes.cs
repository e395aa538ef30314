// Scenes for the menu ad, the physics demos and the effect scripts (jobs 22 to 24): the objects,
// names, tags and inspector values the scripts read; art left blank.
using System;
using System.IO;
using UnityEngine;
using static GameScene;

public static class DemoScenes
{
	// The menu's rate-me object: counts ImageLoader's messages.
	public class RateMe : MonoBehaviour
	{
		public int told;
		void onMenuPageAdEvent() { told++; }
	}

	// A 1 x 1 PNG written to disk, served by a file:// URL.
	public static string PngUrl()
	{
		string path = Path.Combine(Path.GetTempPath(), "menuad-" + Guid.NewGuid() + ".png");
		File.WriteAllBytes(path, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
		return new Uri(path).AbsoluteUri;
	}

	// The first scene: the ad config (flag, image, click link), the rate-me object and the loader.
	public static RateMe MenuAd(string flag, string imageUrl, string link)
	{
		Host.Scene("Menu", () => { });
		RateMe rate = null;
		Host.Build(() =>
		{
			gameConfigs c = Obj("gameConfigs").AddComponent<gameConfigs>();
			c.menuAd = flag;
			c.menuAdImageUrl = imageUrl;
			c.menuAdLink = link;
			rate = Obj("RateMeListener").AddComponent<RateMe>();
			ImageLoader loader = Obj("ImageLoader").AddComponent<ImageLoader>();
			loader.menuLevelName = "Menu";
			loader.gamePackageName = "com.me.runner";
			loader.closeBtn = new GUIStyle();
			loader.closeBtn.normal.background = new Texture2D(80, 80);
		});
		return rate;
	}

	public static GameObject Cam(Vector3 at)
	{
		GameObject c = Obj("Main Camera", null, at, "MainCamera");
		c.AddComponent<Camera>();
		return c;
	}

	// The demo selection (level 0) and the three demo scenes it loads.
	public static void Demos()
	{
		Host.Scene("DemoSelection", () => Obj("Selection").AddComponent<SelectionScript>());
		Host.Scene("GravityTestScene", Gravity);
		Host.Scene("ProjectileDemo", Projectiles);
		Host.Scene("BuoyancyDemo", Buoyancy);
		Host.LoadScene("DemoSelection");
	}

	public const int PlanetLayer = 8;

	// A black hole pulling the planets on its layer within 10 units; one planet near, one far.
	static void Gravity()
	{
		Cam(new Vector3(0, 0, -20));
		GameObject hole = Obj("Blackhole");
		Box(hole, Vector3.one, false);
		PlanetaryGravity g = hole.AddComponent<PlanetaryGravity>();
		g.Mass = 50;
		g.layerMask = 1 << PlanetLayer;
		foreach (string name in new[] { "Planet", "FarPlanet" })
		{
			GameObject p = Obj(name, null, new Vector3(name == "Planet" ? 5 : 30, 0, 0));
			p.layer = PlanetLayer;
			Box(p, Vector3.one, false);
			p.AddComponent<Rigidbody>().useGravity = false;
			p.AddComponent<PlanetDestruction>();
		}
		Obj("GUI").AddComponent<GravityGUI>().BlackHoleGravity = g;
	}

	// A launcher on the ground seen from above (200 units of screen height); projectiles of 0.2.
	static void Projectiles()
	{
		GameObject cam = Cam(new Vector3(0, 50, 0));
		cam.transform.eulerAngles = new Vector3(90, 0, 0);
		cam.camera.orthographicSize = 100;
		Box(Obj("Ground", null, new Vector3(0, -0.5f, 0)), new Vector3(400, 1, 400), false);
		ProjectileController pc = Obj("Launcher", null, new Vector3(0, 0.2f, 0)).AddComponent<ProjectileController>();
		pc.MaxSpeed = 30;
		pc.projectilePrefab = Host.Prefab(null, () =>
		{
			GameObject p = Obj("Projectile");
			p.transform.localScale = Vector3.one * 0.2f;
			Box(p, Vector3.one, false);
			p.AddComponent<Rigidbody>();
			p.AddComponent<DestroyProjectile>();
			return p;
		});
	}

	// Water (top at y 0) with a body of volume 2 and mass 1 above it; a crate on a floor beside it.
	static void Buoyancy()
	{
		Cam(new Vector3(0, 0, -20)).AddComponent<TouchAndDrag>();
		GameObject water = Obj("Water", null, new Vector3(0, -5, 0), "Fluid");
		Box(water, new Vector3(10, 10, 10), false);
		water.AddComponent<BuoyancyFluid>();
		GameObject body = Obj("Body", null, new Vector3(0, 2, 0));
		Box(body, Vector3.one, false);
		body.AddComponent<Rigidbody>();
		body.AddComponent<MeshRenderer>();
		Mesh m = body.AddComponent<MeshFilter>().mesh;
		m.vertices = new[] { Vector3.zero, new Vector3(2, 0, 0), new Vector3(0, 2, 0), new Vector3(0, 0, 3) };
		m.triangles = new[] { 0, 2, 1, 0, 1, 3, 0, 3, 2, 1, 2, 3 };
		body.AddComponent<BuoyancyObject>();
		Box(Obj("Floor", null, new Vector3(7, -1, 0)), new Vector3(4, 1, 10), false);
		Box(Obj("Crate", null, new Vector3(7, 0, 0)), Vector3.one, false).gameObject.AddComponent<Rigidbody>();
	}

	// A built leaderboard strip: the scroller collider, the score loader and two tiles.
	public static SliderControlHorizontal Strip(Camera cam)
	{
		Obj("ScoreLoader").AddComponent<parseScoreLoaderScript>();
		GameObject s = Obj("Slider");
		Box(Obj("ScrollerCollider", s.transform), Vector3.one, false);
		SliderControlHorizontal sc = s.AddComponent<SliderControlHorizontal>();
		sc.ScrollCamera = cam;
		sc.sliderpage = s;
		sc.totalButtons = 2;
		sc.itemArray = new[] { Gui("Button0", s.transform).gameObject, Gui("Button1", s.transform).gameObject };
		sc.itemsCreated = true;
		return sc;
	}
}
