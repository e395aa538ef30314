// Stand-in for the maker's ad and cross-promotion config SDK: page actions, popups and store
// clicks are recorded; the menu-ad config (inspector fields) is handed to ImageLoader.
using System.Collections.Generic;
using UnityEngine;

public class gameConfigs : MonoBehaviour
{
	public const string MENU_page = "menu";
	public const string INGAME_page = "ingame";
	public const string LEVELFAIL_page = "levelfail";
	public const string LEVELCOMPLETE_page = "levelcomplete";

	public static gameConfigs mee;
	public static bool ForMobile = true;
	public static string gamePackageID = "";
	public static string menuAdClickLink = "";
	public static AndroidJavaClass jo;

	// Inspector: the menu-ad config the SDK would have fetched ("1" shows the ad).
	public string menuAd = "0";
	public string menuAdImageUrl = "";
	public string menuAdLink = "";

	// Host: what the game asked for, in order.
	public static readonly List<string> RunPages = new List<string>();
	public static int HidePopupCalls;
	public static readonly List<(float x, float y, int z)> PopupPositions = new List<(float x, float y, int z)>();
	public static readonly List<(string id, string source)> StoreClicks = new List<(string id, string source)>();

	ImageLoader handedTo;

	void Awake()
	{
		mee = this;
		DontDestroyOnLoad(gameObject);
	}

	// Once an ImageLoader has started, it gets the menu-ad config (once per ImageLoader).
	void Update()
	{
		ImageLoader loader = ImageLoader.mee;
		if (loader != null && loader != handedTo)
		{
			handedTo = loader;
			menuAdClickLink = menuAdLink;
			loader.loadImageForMenuAd(menuAd, menuAdImageUrl);
		}
	}

	public void runActions(string page)
	{
		RunPages.Add(page);
	}

	public void hidePoup()
	{
		HidePopupCalls++;
	}

	public void setPoupPos(float x, float y, int z)
	{
		PopupPositions.Add((x, y, z));
	}

	public void clickstorePHP(string id, string source)
	{
		StoreClicks.Add((id, source));
	}

	public static void ResetStandIn()
	{
		mee = null;
		ForMobile = true;
		gamePackageID = "";
		menuAdClickLink = "";
		jo = null;
		RunPages.Clear();
		HidePopupCalls = 0;
		PopupPositions.Clear();
		StoreClicks.Clear();
	}
}
