// Job 24: the effects and small scripts, one short test each.
using System.Linq;
using UnityEngine;
using Xunit;
using static GameScene;

/// <summary>
/// Gives each small effect script one short test. Make builds a camera and one object carrying the
/// component, then the test advances frames or time and checks transforms, material values, colours
/// or spawned objects. Two tests use DemoScenes.Strip for a ready-built leaderboard strip, and the
/// rematch test builds the shared managers.
/// </summary>
public class EffectTests : GameTest
{
	// Builds one object with component T (set up before its Awake, as the inspector does).
	static T Make<T>(System.Action<T> setup = null, Vector3 at = default(Vector3)) where T : Component
	{
		T c = null;
		Host.Build(() =>
		{
			// Each Make call adds its own Main Camera, so a test that calls it twice has two.
			DemoScenes.Cam(new Vector3(0, 0, -10));
			c = Obj(typeof(T).Name, null, at).AddComponent<T>();
			// A null setup is skipped, so the component keeps its default values.
			setup?.Invoke(c);
		});
		return c;
	}

	[Fact]
	public void ArrowPanelAnimationScrollsItsMaterial()
	{
		ArrowPanelAnimation side = Make<ArrowPanelAnimation>(a => { a.gameObject.AddComponent<MeshRenderer>(); a.AnimationSpeed = 2; });
		ArrowPanelAnimation back = Make<ArrowPanelAnimation>(a => { a.gameObject.AddComponent<MeshRenderer>(); a.front = a.backward = true; });
		Host.Run(1);
		// Speed 2 over one second puts x at 2. With front and backward set, the default speed
		// moves y to -1.
		Assert.Equal(2, side.renderer.material.mainTextureOffset.x, 2);
		Assert.Equal(-1, back.renderer.material.mainTextureOffset.y, 2);
	}

	[Fact]
	public void BlinkEffectPulsesAfterItsDelay()
	{
		blinkEffect b = Make<blinkEffect>(e => { e.gameObject.AddComponent<SpriteRenderer>(); e.col1 = Color.red; });
		Host.Run(1.9f);
		// No tween exists before about 2 s. The first pulse reaches scale 1.1 near 3 s, with green
		// near 0 under col1 red.
		Assert.Null(b.GetComponent<iTween>());
		Host.RunUntil(() => b.transform.localScale.x >= 1.0999f, 2);
		Assert.InRange(Time.time, 3, 3.3f);
		Assert.InRange(b.GetComponent<SpriteRenderer>().color.g, 0, 0.01f);
	}

	[Fact]
	public void PlayButtonScriptAnswersATapAndPulsesLater()
	{
		playButtonScript p = Make<playButtonScript>(b => { Box(b.gameObject, Vector3.one, false); b.gameObject.AddComponent<SpriteRenderer>(); b.scale = b.fade = b.posY = true; });
		// One tap shrinks, fades and lowers the button at once. By 0.6 s it is back to scale 1 at
		// y 0, and later an idle pulse grows it past 1.
		Host.Tap(p.gameObject);
		Assert.InRange(p.transform.localScale.x, 0.8f, 0.95f);
		Assert.InRange(p.GetComponent<SpriteRenderer>().color.a, 0.5f, 0.9f);
		Assert.InRange(p.transform.position.y, -0.1f, -0.02f);
		Host.Run(0.6f);
		Assert.Equal(Vector3.one, p.transform.localScale);
		Assert.Equal(0, p.transform.position.y);
		Host.Run(5);
		Assert.True(p.transform.localScale.x > 1.01f);
	}

	[Fact]
	public void OnMouseDownEffectTweensOnceAndHidesTheStrip()
	{
		OnMouseDownEffect e = Make<OnMouseDownEffect>(b => { Box(b.gameObject, Vector3.one, false); b.scale = true; DemoScenes.Strip(Camera.main); });
		GameObject tile = GameObject.Find("Button0");
		Host.Tap(e.gameObject);
		Host.Tap(e.gameObject);
		// The second tap, made while the first tween runs, adds no second iTween.
		Assert.Single(e.GetComponents<iTween>());
		Host.Run(0.2f);
		// Within 0.2 s the strip is forced hidden and its tile destroyed.
		Assert.True(SliderControlHorizontal.IsForcedHide);
		Assert.False(tile);
		Host.Run(0.5f);
		Assert.Equal(Vector3.one, e.transform.localScale);
	}

	[Fact]
	public void RaysAnimTurnsToHalfATurnAndLoops()
	{
		raysAnim r = Make<raysAnim>();
		Host.Run(1.6f);
		// Near 1.6 s the z angle is about 90. After another 1.6 s it has looped back to between 0
		// and 20.
		Assert.InRange(r.transform.eulerAngles.z, 85, 95);
		Host.Run(1.6f);
		Assert.InRange(r.transform.eulerAngles.z, 0, 20);
	}

	[Fact]
	public void SpinnerTurnsAndMovesItsHeroWithTheArrows()
	{
		spinner s = Make<spinner>(x => x.myHero = Obj("hero"));
		Host.Step(30);
		// Thirty steps give 30 degrees, one per frame. Left arrow sets the hero's local x to 16
		// and right arrow to 25.
		Assert.Equal(30, s.transform.eulerAngles.y, 1);
		Host.Key(KeyCode.LeftArrow);
		Assert.Equal(16, s.myHero.transform.localPosition.x);
		Host.Key(KeyCode.RightArrow);
		Assert.Equal(25, s.myHero.transform.localPosition.x);
	}

	[Fact]
	public void TireRevolveAndTestCircleLoopTurnEachFrame()
	{
		tireRevolve t = Make<tireRevolve>(x => x._z = 2);
		TestCircleLoop c = Make<TestCircleLoop>();
		Host.Step(10);
		// _z 2 over ten frames gives 20 degrees. TestCircleLoop turns 0.03 per frame, 0.3 in all.
		Assert.Equal(20, t.transform.eulerAngles.z, 2);
		Assert.Equal(0.3f, c.transform.eulerAngles.z, 2);
	}

	[Fact]
	public void PingPong2BobsAroundItsCentre()
	{
		pingPong2 p = Make<pingPong2>(x => x.yCenter = 3);
		Host.Run(1);
		// With its centre at 3, y is 0 after 1 s and 6 after 6 s, a swing of 3 either side.
		Assert.Equal(0, p.transform.position.y, 1);
		Host.Run(5);
		Assert.Equal(6, p.transform.position.y, 1);
	}

	[Fact]
	public void JumpingObjectIsThrownAndPutBackEveryDelay()
	{
		jumpingObject j = Make<jumpingObject>(x => x.gameObject.AddComponent<Rigidbody>(), new Vector3(0, 5, 0));
		Host.Run(1);
		// Thrown past x 15 within a second, then put back exactly at (0, 5, 0) and thrown again.
		Assert.True(j.transform.position.x > 15);
		Host.RunUntil(() => j.transform.position.x < 1, 3.5f);
		Assert.Equal(new Vector3(0, 5, 0), j.transform.position);
		Host.Run(0.5f);
		Assert.True(j.transform.position.x > 5);
	}

	[Fact]
	public void NxtMissionAnimAndDummyScriptSweepTheirShader()
	{
		nxtMissionAnim n = Make<nxtMissionAnim>(x => x.gameObject.AddComponent<MeshRenderer>());
		dummyScript d = Make<dummyScript>(x => x.gameObject.AddComponent<MeshRenderer>());
		Material nm = n.renderer.material, dm = d.renderer.material;
		// The sweep values are read at the moment dummyScript's _ProgressRev first reaches 1.
		Host.RunUntil(() => dm.GetFloat("_ProgressRev") >= 1, 10);
		Assert.InRange(nm.GetFloat("_Progress"), 0.95f, 0.97f);
		Assert.InRange(nm.GetFloat("_ProgressRev"), 0.8f, 0.82f);
		Assert.InRange(dm.GetFloat("_Progress"), 1, 1.02f);
		Host.Run(1);
		Assert.InRange(dm.GetFloat("_ProgressRev"), 1, 1.02f);
		n.enabled = false;
		n.enabled = true;
		Host.Step();
		// Disabling and re-enabling restarts nxtMissionAnim, so after one step _Progress is back
		// at 0.01.
		Assert.Equal(0.01f, nm.GetFloat("_Progress"), 3);
	}

	[Fact]
	public void CharSelectLoaderHidesAndSpinsWhenShown()
	{
		charSelectLoader c = Make<charSelectLoader>();
		// Hidden from the start. Once shown it turns about 90 degrees in a quarter second and
		// later gets an iTween.
		Assert.False(c.gameObject.activeSelf);
		c.gameObject.SetActive(true);
		Host.Run(0.25f);
		Assert.InRange(c.transform.eulerAngles.z, 80, 100);
		Host.Run(1);
		Assert.NotNull(c.GetComponent<iTween>());
	}

	[Fact]
	public void TestwordbseSwapsLettersOnTheAKey()
	{
		// Twenty-six prefabs, A to Z, each spawning an object named by its letter plus "(Clone)".
		testwordbse w = Make<testwordbse>(x => x.alphabets = Enumerable.Range(0, 26).Select(i => Host.Prefab(null, () => Obj(((char)('A' + i)).ToString()))).ToArray());
		Assert.NotNull(GameObject.Find("B(Clone)"));
		// Each A press removes the current letter object and spawns the next one.
		Host.Key(KeyCode.A);
		Assert.Equal("B", w.str);
		Assert.Null(GameObject.Find("B(Clone)"));
		Assert.NotNull(GameObject.Find("H(Clone)"));
		for (int i = 0; i < 5; i++) Host.Key(KeyCode.A);
		Assert.Equal("", w.str);
		Assert.Equal("RAT", w.word);
		Assert.NotNull(GameObject.Find("R(Clone)"));
		// After the word is used up, exactly one letter clone is left: the first letter of the
		// next word.
		Assert.Single(Object.FindObjectsOfType<GameObject>(), g => g.name.EndsWith("(Clone)"));
		// After the last word the first comes again.
		for (int i = 0; i < 31; i++) Host.Key(KeyCode.A);
		Assert.Equal("BHASSU", w.word);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MironoTest1KeepsTheMailIdFromJava()
	{
		MironoTest1 m = Make<MironoTest1>();
		Host.Step();
		m.SendMessage("fromJavaCall", "player@example.com");
		// The string sent by the message is kept in the static field.
		Assert.Equal("player@example.com", MironoTest1.MyMailID);
	}

	[Fact]
	public void HideFBScrollerHidesTheStrip()
	{
		Host.Build(() => DemoScenes.Strip(DemoScenes.Cam(Vector3.zero).camera));
		GameObject tile = GameObject.Find("Button1");
		// Stepping first lets the strip start before HideFBScroller is added. The hider then hides
		// the strip, destroys its tiles and clears the loader's visibility flag.
		Host.Step();
		Host.Build(() => Obj("popup").AddComponent<HideFBScroller>());
		Host.Step();
		Assert.True(SliderControlHorizontal.IsForcedHide);
		Assert.False(tile);
		Assert.False(parseScoreLoaderScript.obj.visibleList);
	}

	[Fact]
	public void DontDestroyKeepsItsObjectAcrossALoad()
	{
		DontDestroy d = Make<DontDestroy>();
		Host.Scene("Next", () => { });
		Application.LoadLevel("Next");
		Host.Step();
		Assert.True(d);
		// The kept object survives the load, while the Main Camera that Make built is gone.
		Assert.Null(GameObject.Find("Main Camera"));
	}

	[Fact]
	public void PrintMyLogsOnlyTextWithADoubleUnderscore()
	{
		printMy.printMyResult("mission __ 3");
		printMy.printMyResult("mission _ 4");
		// Only the message with a double underscore reaches the log.
		Assert.Equal(new[] { "mission __ 3" }, Host.Log);
	}

	[Fact]
	public void GuiControlSizesTheRematchPopup()
	{
		// The 400 x 200 box of a 480-wide page, scaled to the 1280-wide screen.
		Host.Build(Managers);
		GUITexture box = GameObject.Find("rematchBox").guiTexture;
		Host.Step();
		// 400 * 1280 / 480 ≈ 1066.67 wide and 200 * 1280 / 480 ≈ 533.33 high.
		Assert.Equal(400 * 1280 / 480f, box.pixelInset.width, 2);
		Assert.Equal(200 * 1280 / 480f, box.pixelInset.height, 2);
	}
}
