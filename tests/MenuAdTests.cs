// Job 22: the menu ad.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the menu ad scene built by DemoScenes.MenuAd. With the flag on and an image that loads,
/// the ad fills the screen, and a tap opens the store link and then the menu. The close button also
/// goes to the menu, and the menu still loads when the flag is off or the download fails. Ad
/// returns the first GUITexture found, or null once the ad is gone.
/// </summary>
public class MenuAdTests : GameTest
{
	static GUITexture Ad()
	{
		return Object.FindObjectsOfType<GUITexture>().FirstOrDefault();
	}

	/// <summary>
	/// A link without a referrer gets one appended. A link that already has one opens unchanged.
	/// </summary>
	[Theory]
	[InlineData("market://details?id=com.other.game", "market://details?id=com.other.game&referrer=com.me.runner_menuad")]
	[InlineData("market://details?id=com.other.game&referrer=mine", "market://details?id=com.other.game&referrer=mine")]
	public void TheImageShowsFullScreenAndATapOpensTheLinkAndTheMenu(string link, string opened)
	{
		DemoScenes.MenuAd("1", DemoScenes.PngUrl(), link);
		Host.Step(3);
		GUITexture ad = Ad();
		Assert.Equal(new Rect(0, 0, 1280, 720), ad.GetScreenRect());
		Assert.Equal(1, ad.texture.width);
		Assert.Contains("Button:", Host.Drawn);

		Host.Tap(400, 300);
		Assert.Equal(new[] { opened }, Host.OpenedUrls);
		Assert.StartsWith("com.other.game", gameConfigs.StoreClicks.Single().id);
		Assert.Equal("menuad", gameConfigs.StoreClicks.Single().source);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Null(Ad());
	}

	[Fact]
	public void TheCloseButtonClosesTheAdAndLoadsTheMenu()
	{
		DemoScenes.RateMe rate = DemoScenes.MenuAd("1", DemoScenes.PngUrl(), "market://details?id=com.other.game");
		Host.Step(3);
		// 1280 - 1280 / 12 + 40 ≈ 1213, inside the rightmost twelfth of the screen.
		Host.TapGui(1280 - 1280 / 12 + 40, 50);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(1, rate.told);
		Assert.Empty(Host.OpenedUrls);
		Assert.Contains(Analytics.Hits, h => h.Action == "MenuAdClosed");
	}

	[Fact]
	public void WithTheAdOffOrAFailedDownloadTheMenuLoads()
	{
		DemoScenes.RateMe rate = DemoScenes.MenuAd("0", DemoScenes.PngUrl(), "");
		Host.Run(2.9f);
		// With the flag off, the rate-me message arrives at once, but the menu loads only after
		// about three seconds.
		Assert.Equal(1, rate.told);
		Assert.Null(Ad());
		Assert.Equal("", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("Menu", Application.loadedLevelName);

		Host.Reset();
		// A missing file makes the download fail, and the menu still loads.
		DemoScenes.MenuAd("1", "file:///no/such/image.png", "");
		Host.Step(3);
		Assert.Equal("Menu", Application.loadedLevelName);
	}
}
