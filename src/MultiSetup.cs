/*
 * Handles taps on the multiplayer menu by raycasting from the main camera and matching the hit
 * object's name. Each button sets shared static flags, such as multiplayerMode,
 * MenuPage.isSinglePlayer, missionsScript.missionsEnabled and
 * MironoMultiManager.requiredPlayerstoStart. It then either schedules a scene load through
 * LoadingScene or, for online modes, goes to character selection or the invitation inbox once
 * signed in to Play Game Services. Most buttons are ignored while PopupManager's blur board is
 * active; quickRun and singlePlayer do not check it.
 */
using UnityEngine;

public class MultiSetup : Prime31.MonoBehaviourGUI
{
	public static string multiplayerMode;
	RaycastHit		hit;
	Ray				ray;
	void Start()
	{
		// Every time this scene starts, the mode is reset to invitations until a button chooses
		// another.
		multiplayerMode = "invitations";
		PlayGameServices.enableDebugLog( false );
		MironoMultiManager.mee.allPagesStart ();
		PopupManager.mee.hideAllPopups ();

		gameConfigs.mee.hidePoup ();
		print (" multisetup start should not come on menu");

	}
	void Update()
	{
		if( Input.GetMouseButtonDown( 0 ) )
		{
			ray				= Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit))
			{

			if(hit.transform.name == "back" && PopupManager.mee.blurBoard.activeInHierarchy == false)
			{
					// The target scene is stored in Loading.levelName before LoadingScene is
					// loaded, because the Loading script there reads it to load the real scene.
					Loading.levelName = "Menu";
					Invoke("LoadLevelwithDealy",0.5f);
				print ("this is back button");
			}

			if(hit.transform.name == "missions" && PopupManager.mee.blurBoard.activeInHierarchy == false)
			{
					missionsScript.missionsEnabled = true;
						MenuPage.isSinglePlayer = true;
					Loading.levelName = "LevelSelection";
					Invoke("LoadLevelwithDealy",0.5f);
				print ("this is back button");
			}

			if(hit.transform.name == "invitations" && PopupManager.mee.blurBoard.activeInHierarchy == false)
			{
						// When not signed in, this tap only starts authentication; the inbox is
						// opened only in the signed-in branch.
						if( ! PlayGameServices.isSignedIn() )
						{
							PlayGameServices.authenticate();
						}
						else
						{
							GPGSMultiplayerEventListener.alreadyCheckingInvitation = true;
							multiplayerMode = "invitations";
							MenuPage.isSinglePlayer = false;
							PopupManager.mee.showLoadAnimBlur();
							GPGMultiplayer.showInvitationInbox();
						}
			}
			if(hit.transform.name == "runWithFriends" && PopupManager.mee.blurBoard.activeInHierarchy == false)
			{
					multiplayerMode = "runWithFriends";
						// Set before the sign-in check, so the required player count of 2 holds
						// whichever branch runs.
						MironoMultiManager.requiredPlayerstoStart = 2;
						if( ! PlayGameServices.isSignedIn() )
						{
							PlayGameServices.authenticate();
						}
						else
						{
							runwithFrndsFun();
						}
						MenuPage.isSinglePlayer = false;
						if(Analytics.Instance)
							Analytics.gua.sendEventHit("pages","MultiPlayer Race With 2",null,-1);
			}

			if(hit.transform.name == "runWithFriends4" && PopupManager.mee.blurBoard.activeInHierarchy == false)
			{
					multiplayerMode = "runWithFriends";
					MenuPage.isSinglePlayer = false;
						MironoMultiManager.requiredPlayerstoStart = 4;
						if( ! PlayGameServices.isSignedIn() )
						{
							PlayGameServices.authenticate();
						}
						else
						{
							runwithFrndsFun();
						}
						if(Analytics.Instance)
							Analytics.gua.sendEventHit("pages","MultiPlayer Race With 4",null,-1);
			}


			// quickRun does not set requiredPlayerstoStart, so it keeps whatever value was set
			// last.
			if(hit.transform.name == "quickRun")
			{
				MenuPage.isSinglePlayer = false;
				multiplayerMode = "quickRun";
					if( ! PlayGameServices.isSignedIn() )
					{
						PlayGameServices.authenticate();
					}
					else
					{
						runwithFrndsFun();
					}
					if(Analytics.Instance)
						Analytics.gua.sendEventHit("pages","MultiPlayer Quick Race",null,-1);
			}

			if(hit.transform.name == "singlePlayer")
			{
					MenuPage.isSinglePlayer = true;
					missionsScript.missionsEnabled = false;
					Invoke("_gotoCharSel",0.5f);
			}


			}
		}

	}
	/// <summary>
	/// Static, so the shared flag, the load overlay and the move to character selection can be
	/// triggered without an instance.
	/// </summary>
	public static void runwithFrndsFun ()
	{
		MenuPage.isSinglePlayer = false;
		PopupManager.mee.showLoadAnimBlur();
		MironoMultiManager.mee.gotoCharSel();
	}
	/// <summary>
	/// Called through Invoke after 0.5 s; LoadingScene then loads the scene named in
	/// Loading.levelName.
	/// </summary>
	void LoadLevelwithDealy (){
		Application.LoadLevel ("LoadingScene");
	}
	void _gotoCharSel ()
	{
		MironoMultiManager.mee.gotoCharSel();
	}
}
