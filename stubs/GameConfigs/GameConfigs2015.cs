// Stand-in for the maker's SDK settings object: the computer-rival flag, the install referrer and
// the more-games link.
using UnityEngine;

public class GameConfigs2015
{
	public static GameConfigs2015 mee = new GameConfigs2015();
	public static bool isAIActivated;
	public static string myrefff = "";

	// Host: the link moreGames opens.
	public static string MoreGamesLink = "market://search?q=pub:YOUR_PUBLISHER_NAME";

	public void myreferrer(string referrerId)
	{
		myrefff = referrerId;
	}

	public static void moreGames()
	{
		Application.OpenURL(MoreGamesLink);
	}

	public static void ResetStandIn()
	{
		mee = new GameConfigs2015();
		isAIActivated = false;
		myrefff = "";
		MoreGamesLink = "market://search?q=pub:YOUR_PUBLISHER_NAME";
	}
}
