/*
 * Holds Play Games leaderboard and achievement id strings. On mobile builds it also starts Play
 * Games and listens for sign-in. A successful sign-in sets isSignG and can resume a pending
 * multiplayer choice on the game-mode scene.
 */
using UnityEngine;

public class GSConfig : MonoBehaviour {
	
	public static bool isSignG;

	/// <summary>
	/// One leaderboard id, and below it twenty achievement ids from ACH_1 to ACH_20.
	/// </summary>
	public static string LB_1 = "LEADERBOARD_ID_1";

	public static string ACH_1 = "ACHIEVEMENT_ID_1";
	public static string ACH_2 = "ACHIEVEMENT_ID_2";
	public static string ACH_3 = "ACHIEVEMENT_ID_3";
	public static string ACH_4 = "ACHIEVEMENT_ID_4";
	public static string ACH_5 = "ACHIEVEMENT_ID_5";
	public static string ACH_6 = "ACHIEVEMENT_ID_6";
	public static string ACH_7 = "ACHIEVEMENT_ID_7";
	public static string ACH_8 = "ACHIEVEMENT_ID_8";
	public static string ACH_9 = "ACHIEVEMENT_ID_9";
	public static string ACH_10 = "ACHIEVEMENT_ID_10";
	public static string ACH_11 = "ACHIEVEMENT_ID_11";
	public static string ACH_12 = "ACHIEVEMENT_ID_12";
	public static string ACH_13 = "ACHIEVEMENT_ID_13";
	public static string ACH_14 = "ACHIEVEMENT_ID_14";
	public static string ACH_15 = "ACHIEVEMENT_ID_15";
	public static string ACH_16 = "ACHIEVEMENT_ID_16";
	public static string ACH_17 = "ACHIEVEMENT_ID_17";
	public static string ACH_18 = "ACHIEVEMENT_ID_18";
	public static string ACH_19 = "ACHIEVEMENT_ID_19";
	public static string ACH_20 = "ACHIEVEMENT_ID_20";


	void Start () {
		if(gameConfigs.ForMobile)
		{
			// The subscription is made only on mobile and only once, because Start runs once per
			// object.
			PlayGameServices.init("YOUR_PLAY_GAMES_APP_ID",true, true, true);
			GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		}
	}
	
	void Update () {

	}
	
	void OnDisable()
	{
		// Mirrors the mobile-only subscription in Start. Re-enabling the object does not subscribe
		// again, because Start does not rerun.
		if(gameConfigs.ForMobile)
		{
			GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		}
	}
	
	
	void authenticationSucceededEvent (string param)
	{
		isSignG = true;
		Debug.Log ("balamulti authenticationSucceededEvent in GSConfigs");

		// Only quickRun and runWithFriends are resumed, and only from the selectYourGameMode
		// scene. Any other mode or scene just records the sign-in.
		if (MultiSetup.multiplayerMode == "quickRun" || MultiSetup.multiplayerMode == "runWithFriends") {
			if (Application.loadedLevelName == "selectYourGameMode") {
				Debug.Log ("balutm your prev action is quickrace || runWithFriends");
				MultiSetup.runwithFrndsFun();
			}
		}
	}

	public static void checkAchievments () {
		if (gameConfigs.ForMobile) {
		}
	}
}
